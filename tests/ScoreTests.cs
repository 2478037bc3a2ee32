using System.IO;
using UnityEngine;
using Xunit;

// Score screen: lifetime totals, the data reset (the lobby and a battle still work after it), the how-to intro.
public class ScoreTests
{
	[Fact]
	public void TotalsAfterABattleAndTheResetZeroesThemAndAStageStillStarts()
	{
		using (GameRun run = new GameRun())
		{
			string[] s = run.Play("wait 6\ntap ButtonAdventure\nwait 1\ntap ButtonStart\nwait 5\ntap TwoButton\ntap ButtonComplete\nwait 40\n"
				+ "tap ButtonExit\nwait 8\nkey escape\nwait 1\ntap ButtonScoreInfomation\nwait 1\nscreen\n"
				+ "tap ButtonDataReset\nwait 1\ntap Yes\nwait 1\nscreen\n"
				+ "tap ButtonBack\nwait 1\ntap ButtonAdventure\nwait 1\ntap ButtonStart\nwait 5\nscreen\n").Split("> screen");

			Assert.Contains("TitleText: Total dungeons\n  ScoreText: 1", s[1].Replace("\r", ""));
			// Yes: every row reads 0 and the game service's achievements are reset.
			Assert.Contains("[social] achievements reset", s[1]);
			Assert.Contains("TitleText: Total dungeons\n  ScoreText: 0", s[2].Replace("\r", ""));
			Assert.DoesNotMatch(@"ScoreText: [1-9]", s[2].Substring(s[2].IndexOf("[GameScore]")));
			// The first stage is owned again and its starter leads the new battle.
			Assert.Contains("[GameProgress]", s[3]);
			Assert.Contains(" leader", s[3]);
		}
	}

	[Fact]
	public void TheIntroScrollsItsPanelsThenEndsAndIsSaved()
	{
		using (GameRun run = new GameRun())
		{
			string[] s = run.Play("wait 6\ntap ButtonScoreInfomation\nwait 1\ntap ButtonIntro\nwait 1\ntap Yes\nwait 30\nscreen\nwait 50\nscreen\n").Split("> screen");

			Assert.Contains("[Intro]", s[1]);
			Assert.DoesNotContain("[Intro]", s[2]);
			Assert.Contains("int\tIntroView\t1", File.ReadAllText(Path.Combine(run.Prefs, "PlayerPrefs.txt")));
		}
	}

	[Collection("InProcess")]
	public class Rules
	{
		[Fact]
		public void TotalsCountOnlyGainsAndComeBackAfterARestart()
		{
			UnityHost.PrefsFolder = Path.Combine(Path.GetTempPath(), "scoreprefs-" + System.Guid.NewGuid().ToString("N"));
			gScore.ResetAll();
			gScore.iGold_ = 0;

			gScore.SetScore(eGetScroe.Gold, 300);
			gScore.SetScore(eGetScroe.Gold, -100);
			gScore.SetScore(eGetScroe.KillMonster);
			Assert.Equal(200, gScore.iGold_);
			Assert.Equal(300, gScore.GetTotalScore(eGetScroe.Gold));

			gScore.ResetAll();
			for (int i = 0; i < 12; i++) gScore.LoadScore((eGetScroe)i);
			Assert.Equal(300, gScore.GetTotalScore(eGetScroe.Gold));
			Assert.Equal(1, gScore.GetTotalScore(eGetScroe.KillMonster));
		}
	}
}
