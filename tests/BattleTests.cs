using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Xunit;

// Story battle: the first stage played to the clear; the leader change; losing the leader alone; pause, hero list
// and leaving.
public class BattleTests
{
	// Lobby -> StoryMode card -> battle; a first run gets the control selector: the VirtualButton pad.
	const string Start = "wait 6\ntap ButtonAdventure\nwait 1\ntap ButtonStart\nwait 5\ntap VirtualButton\ntap ButtonComplete\n";

	// Stage 10101 on seed 1, recorded by steering from what `screen` showed (any change to the battle's use of
	// randomness asks for a new recording): a pad button (L U D R), C the leader change, S a screen, W nothing;
	// then the frames to wait (30 a second).
	const string Stage1Path = "S L20 R20 L20 R20 L12 R56 D20 R12 L8 R4 L8 R8 L12 R4 S U120 R8 L8 R8 L4 R8 L4 R8 L4 R8 L4 R8 L4 R8 L4 R8 L4 R4 L4 R12 L4 S268 D132 U4 S D96 R8 U36 L4 S4 U156 R96 S92 D4 R4 D84 L28 D120 L4 U92 L28 S132 U104 R148 U4 L48 D8 R76 D192 R4 U140 L52 S72 D100 R44 U80 L16 D8 R4 D248 L48 U28 S R100 U28 L128 D36 S8 R40 U92 R4 S4 U8 R20 D8 L16 D4 R28 D4 L48 D16 L4 D32 R80 U60 L32 D4 L20 D8 R60 D36 L20 U8 L36 U8 R20 U60 L64 U32 L24 U8 R36 D100 R4 U44 R4 D32 R84 U4 L176 U8 R220 U152 L64 D4 R40 U20 L8 D20 R8 D92 L88 D4 R40 D24 R8 U92 C S68 C S4 L4 D176 R8 U76 L200 U20 R152 D88 L88 U48 R70 S";

	static string Commands(string path)
	{
		StringBuilder sb = new StringBuilder();
		foreach (string token in path.Split(' '))
		{
			switch (token[0])
			{
			case 'L': sb.Append("touch 1040 190\n"); break;
			case 'U': sb.Append("touch 1180 190\n"); break;
			case 'D': sb.Append("touch 1040 70\n"); break;
			case 'R': sb.Append("touch 1180 70\n"); break;
			case 'C': sb.Append("tap ButtonLeaderChange\n"); break;
			case 'S': sb.Append("screen\n"); break;
			}
			if (token.Length > 1)
				sb.Append("wait ").Append((int.Parse(token.Substring(1)) / 30.0).ToString("0.####", CultureInfo.InvariantCulture)).Append('\n');
		}
		return sb.ToString();
	}

	static string Leader(string screen)
	{
		Match m = Regex.Match(screen, @"unit cHero .* tile (\d+) hp \S+ leader");
		return m.Success ? m.Groups[1].Value : null;
	}

	[Fact]
	public void FirstStoryStagePlaysToTheClear()
	{
		using (GameRun run = new GameRun())
		{
			string output = run.Play(Start + Commands(Stage1Path) + "wait 8\nscreen\n");
			Assert.DoesNotContain("no active button", output);
			Assert.Contains("LinkText: 3/4", output);
			Assert.Contains("WaveNowText: 2", output);
			Assert.Contains("BossName: Slime King", output);
			Assert.Contains("BannerText: StageClear!", output);
			string[] screens = output.Split("> screen");
			Assert.Contains("[GameResult]", screens[screens.Length - 1]);
			// The clear makes the next stage the lobby's current one.
			Assert.Contains("int\tNow_MapIndex\t1", File.ReadAllText(Path.Combine(run.Prefs, "PlayerPrefs.txt")));
		}
	}

	[Fact]
	public void LeaderChangeSendsTheLeaderToTheTailWhereItFollowsTheNewOne()
	{
		using (GameRun run = new GameRun())
		{
			// The stage path up to its fifth screen: the Knight leads, the Cleric follows (2/4).
			string path = string.Join(" ", Stage1Path.Split(' ').Take(46));
			string[] s = run.Play(Start + Commands(path) + "tap ButtonLeaderChange\nscreen\n"
				+ string.Concat(Enumerable.Repeat("wait 0.2\nscreen\n", 7))).Split("> screen");
			Assert.Matches(@"unit cHero Knight tile \d+ hp \S+ leader", s[5]);
			Assert.Matches(@"unit cHero Knight tile \d+ hp \S+ chain", s[6]);
			Assert.Matches(@"unit cHero Cleric tile \d+ hp \S+ leader", s[6]);
			// The old leader walks where the new one walked (it turns with it), not on by itself.
			string[] led = s.Skip(6).Select(x => Regex.Match(x, @"Cleric tile (\d+)").Groups[1].Value).ToArray();
			for (int i = 7; i < s.Length; i++)
				Assert.Contains(Regex.Match(s[i], @"Knight tile (\d+)").Groups[1].Value, led);
		}
	}

	[Fact]
	public void LeaderAloneRunningOffTheBoardEndsTheBattleUncleared()
	{
		using (GameRun run = new GameRun())
		{
			// Nobody steers: the starter walks right from tile 171 off the board's edge.
			string[] screens = run.Play(Start + "screen\nwait 8\nscreen\n").Split("> screen");
			Assert.Equal("171", Leader(screens[1]));
			Assert.Contains("[GameResult]", screens[2]);
			Assert.DoesNotContain("[GameProgress]", screens[2]);
			Assert.Null(Leader(screens[2]));
			Assert.DoesNotContain("StageClear", screens[2]);
			Assert.Contains("int\tNow_MapIndex\t0", File.ReadAllText(Path.Combine(run.Prefs, "PlayerPrefs.txt")));
		}
	}

	[Fact]
	public void PauseAndHeroListStopTheBattleClosingResumesAndLeavingGoesToTheLobby()
	{
		using (GameRun run = new GameRun())
		{
			string[] s = run.Play(Start + "wait 1\ntap ButtonPause\nscreen\nwait 2\nscreen\nkey escape\nwait 1\nscreen\n"
				+ "tap ButtonHeroList\nscreen\nwait 1\nscreen\ntap ButtonBack\nwait 0.5\nscreen\n"
				+ "tap ButtonPause\ntap ButtonLobbyOut\nscreen\ntap Yes\nwait 4\nscreen\n").Split("> screen");
			Assert.Contains("[Option]", s[1]);
			Assert.Equal(Leader(s[1]), Leader(s[2]));
			Assert.DoesNotContain("[Option]", s[3]);
			Assert.NotEqual(Leader(s[2]), Leader(s[3]));
			Assert.Contains("[GameHeroList]", s[4]);
			Assert.Equal(Leader(s[4]), Leader(s[5]));
			Assert.DoesNotContain("[GameHeroList]", s[6]);
			Assert.NotEqual(Leader(s[5]), Leader(s[6]));
			Assert.Contains("Text: Give up the battle and go back to the lobby?", s[7]);
			Assert.Contains("[GameLobby]", s[8]);
			Assert.DoesNotContain("[GameProgress]", s[8]);
		}
	}
}
