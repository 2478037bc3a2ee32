using System.IO;
using UnityEngine;
using Xunit;

// Score screen: lifetime totals, the data reset (the game is a fresh save's: lobby lists, control selector, battle), the how-to intro, the credits.
public class ScoreTests
{
	[Fact]
	public void TotalsAfterABattleAndTheResetZeroesThemAndAStageStillStarts()
	{
		using (GameRun run = new GameRun())
		{
			// Earlier play left a mission count, a cleared achievement and a found artifact.
			Directory.CreateDirectory(run.Prefs);
			File.WriteAllText(Path.Combine(run.Prefs, "PlayerPrefs.txt"), "int\tMission_10101\t20\nint\tAchieve_ClearStage1\t1\nint\tArtifactList_2\t2\n");
			string[] s = run.Play("wait 6\ntap ButtonAdventure\nwait 1\ntap ButtonStart\nwait 5\ntap TwoButton\ntap ButtonComplete\nwait 40\n"
				+ "tap ButtonExit\nwait 8\nkey escape\nwait 1\ntap ButtonScoreInfomation\nwait 1\nscreen\n"
				+ "tap ButtonDataReset\nwait 1\ntap Yes\nwait 1\nscreen\n"
				+ "tap ButtonBack\nwait 1\ntap ButtonQuestList\nwait 1\nscreen\ntap M2\nwait 1\nscreen\nkey escape\nwait 1\ntap ButtonArtifact\nwait 1\nscreen\nkey escape\nwait 1\n"
				+ "tap ButtonAdventure\nwait 1\ntap ButtonStart\nwait 5\nscreen\ntap VirtualButton\ntap ButtonComplete\nwait 1\nscreen\n").Split("> screen");

			Assert.Contains("TitleText: Total dungeons\n  ScoreText: 1", s[1].Replace("\r", ""));
			// Yes: every row reads 0 and the game service's achievements are reset.
			Assert.Contains("[social] achievements reset", s[1]);
			Assert.Contains("TitleText: Total dungeons\n  ScoreText: 0", s[2].Replace("\r", ""));
			Assert.DoesNotMatch(@"ScoreText: [1-9]", s[2].Substring(s[2].IndexOf("[GameScore]")));
			// Missions, achievements and artifacts read the emptied saves: nothing counted, claimable or found.
			Assert.Contains("Defeat monsters[fffd3c] 0/20", s[3]);
			Assert.DoesNotContain("GameQuestNew", s[3]);
			Assert.Contains("Stage 1 cleared\n  SprReward <Img_Miracle>\n  RewardText: [3ae0da]5\n  SprBlock", s[4].Replace("\r", ""));
			Assert.DoesNotMatch(@"ArtifactLevel: [1-9]", s[5]);
			// The first stage is owned again; as on a fresh save the control selector opens, and its starter leads.
			Assert.Contains("[ControlSelector]", s[6]);
			Assert.Contains("[GameProgress]", s[7]);
			Assert.Contains(" leader", s[7]);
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
		public void TheCreditsListWrapsOnceItHasMovedItsFullHeight()
		{
			UnityHost.ProjectRoot = GameRun.Root;
			Transform list = Resources.Load<GameObject>("Prefab/Ui/Lobby/Creator").transform.Find("List");
			list.localPosition = new Vector3(0f, -300f, 0f);   // a list that starts lower down
			GameObject go = Object.Instantiate(list.parent.gameObject);
			list.localPosition = Vector3.zero;
			try
			{
				// 7 rows of 80 at 100 a second: back at -300 after 5.6 s, about 100 higher at 6.7 s.
				for (int i = 0; i < 200; i++) UnityHost.Frame();
				Assert.InRange(go.transform.Find("List").localPosition.y, -220f, -170f);
			}
			finally
			{
				Object.DestroyImmediate(go);
			}
		}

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
