using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

// Story battle: the first stage played to the clear; the leader change; losing the leader alone; pause, hero list
// and leaving.
public class BattleTests
{
	// Lobby -> StoryMode card -> battle; a first run gets the control selector: the VirtualButton pad.
	const string Start = Pilot.Start + "\n";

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
			// Stage 10101 steered by the pilot. Seed 10: a third hero joins and the stage clears within 200 battle
			// seconds (the pilot clears only some seeds: others take too long or lose the leader).
			Pilot pilot = new Pilot(run, 10);
			bool linked = false, wave2 = false, boss = false;
			string clear = pilot.Fly(200, s =>
			{
				linked |= s.Contains("LinkText: 3/4");
				wave2 |= s.Contains("WaveNowText: 2");
				boss |= s.Contains("BossName: Slime King");
				return s.Contains("BannerText: StageClear!") || s.Contains("[GameResult]");
			});
			Assert.Contains("BannerText: StageClear!", clear);
			Assert.True(linked && wave2 && boss);
			run.Send("wait 8");
			Assert.Contains("[GameResult]", run.Send("screen"));
			// The clear makes the next stage the lobby's current one.
			Assert.Contains("int\tNow_MapIndex\t1", File.ReadAllText(Path.Combine(run.Prefs, "PlayerPrefs.txt")));
		}
	}

	[Fact]
	public void FourButtonQuartersTurnTheLeaderEachWayAndItLinksAHero()
	{
		using (GameRun run = new GameRun())
		{
			Pilot pilot = new Pilot(run, 1, fourButtons: true);
			HashSet<int> steps = new HashSet<int>();
			int last = -1;
			string two = pilot.Fly(60, s =>
			{
				string tile = Leader(s);
				if (tile != null && last >= 0 && int.Parse(tile) != last) steps.Add(int.Parse(tile) - last);
				if (tile != null) last = int.Parse(tile);
				return s.Contains("LinkText: 2/4");
			});
			Assert.NotNull(two);
			Assert.Superset(new HashSet<int> { -18, -1, 1, 18 }, steps);
		}
	}

	[Fact]
	public void LeaderChangeSendsTheLeaderToTheTailWhereItFollowsTheNewOne()
	{
		using (GameRun run = new GameRun())
		{
			// Flown until a second hero follows the leader (2/4) and its joining skill is over.
			Pilot pilot = new Pilot(run, 4);
			string two = pilot.Fly(60, s => s.Contains("LinkText: 2/4") && s.Contains(" chain\n") && !s.Contains("SkillName:"));
			Assert.NotNull(two);
			string old = Regex.Match(two, @"unit cHero (.+) tile \d+ hp \S+ leader").Groups[1].Value;
			string next = Regex.Match(two, @"unit cHero (.+) tile \d+ hp \S+ chain").Groups[1].Value;
			run.Send("tap ButtonLeaderChange");
			List<string> s = new List<string>();
			pilot.Fly(2.4f, x => { s.Add(x); return false; });
			Assert.Matches("unit cHero " + old + @" tile \d+ hp \S+ chain", s[0]);
			Assert.Matches("unit cHero " + next + @" tile \d+ hp \S+ leader", s[0]);
			// The old leader walks where the new one walked (it turns with it), not on by itself.
			string[] led = s.Select(x => Regex.Match(x, next + @" tile (\d+)").Groups[1].Value).ToArray();
			foreach (string x in s.Skip(1))
				Assert.Contains(Regex.Match(x, old + @" tile (\d+)").Groups[1].Value, led);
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
