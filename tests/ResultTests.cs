using System.IO;
using UnityEngine;
using Xunit;

// Result screen: the rows count up against the saved bests, a retry plays a new battle whose result
// counts afresh; a story clear opens the reward stage as the next start.
public class ResultTests
{
	[Fact]
	public void AGameOverTalliesAndSavesBestsAndARetryCountsAfresh()
	{
		using (GameRun run = new GameRun())
		{
			// No steering: the leader walks off the board, a game over (twice: Retry replays the stage).
			string[] s = run.Play("wait 6\ntap ButtonAdventure\nwait 1\ntap ButtonStart\nwait 5\ntap TwoButton\ntap ButtonComplete\nwait 12\nscreen\n"
				+ "tap ButtonRestart\nwait 3\nscreen\nwait 11\nscreen\ntap ButtonExit\nwait 5\nscreen\n").Replace("\r", "").Split("> screen");

			// First result: best / now per row, wave 1 is a new best; the total is the rows' sum.
			Assert.Contains("NameText: Green Fields", s[1]);
			Assert.Contains("Waves\n  ScoreListText: 0  /  [2ff23c]1", s[1]);
			Assert.Contains("ScoreAddText: [fffd3c]+1", s[1]);
			Assert.Contains("StartText: Retry", s[1]);
			Assert.Contains("[social] score LB_BEST_WAVE 1", s[0]);
			// Retry: a new battle on its own board.
			Assert.Contains("[GameProgress]", s[2]);
			Assert.Contains(" leader", s[2]);
			// Second result: the saved bests on the left, and its rows counted again into the total.
			Assert.Contains("Waves\n  ScoreListText: 1  /  [2ff23c]1", s[3]);
			Assert.Contains("Score\n  ScoreListText: 1  /  [2ff23c]0", s[3]);
			Assert.Contains("[GameResult]\n  GoldIcon <Img_Gold>\n  GoldText: 0\n  ScoreText: 1\n", s[3]);
			Assert.Contains("[GameLobby]", s[4]);
			string prefs = File.ReadAllText(Path.Combine(run.Prefs, "PlayerPrefs.txt"));
			Assert.Contains("string\tBest_GameWave\t1", prefs);
			Assert.Contains("string\tBest_Score\t1", prefs);
			Assert.Contains("string\tTotal_Dungeon\t2", prefs);
		}
	}

	[Collection("InProcess")]
	public class Rules
	{
		[Fact]
		public void AStoryClearUnlocksTheRewardStageAsTheNextStartAndTheHeroCaughtThereIsItsReward()
		{
			UnityHost.ProjectRoot = GameRun.Root;
			UnityHost.PrefsFolder = Path.Combine(Path.GetTempPath(), "resultprefs-" + System.Guid.NewGuid().ToString("N"));
			DataTable table = DataTable.Instance;
			table.Init();
			MapData stage = new MapData { Iindex_ = 19103, iSort_ = 2, type_ = eSTAGETYPE.NORMAL, iRewardStage_ = 19109 };
			MapData next = new MapData { Iindex_ = 19109, iSort_ = 3, type_ = eSTAGETYPE.INFINITEOPEN, iStartUnit_ = 19001 };
			table.mapTable_[stage.Iindex_] = stage;
			table.mapTable_[next.Iindex_] = next;
			GameObject res = new GameObject("res", typeof(ResourcesManager));
			GameObject go = Object.Instantiate(Resources.Load<GameObject>("Prefab/Ui/Game/GameResult"));
			try
			{
				// Loading a hero caught on a stage makes it that stage's reward (no stage card needed).
				table.AddUnitTable(new HeroData { Iindex_ = 19003, unitType_ = eUNITTYPE.Hero, iCatch_ = 19109 });
				Assert.Equal(19003, next.iRewardHero_);

				GameSystem.Instance.DungeonGameMode(new Messaging.Msg_GameStart(eGAMEMODE.StoryMode, 19002, stage.Iindex_));
				gScore.ResetAll();
				gScore.ResetNowScore();
				gScore.iPoint_ = 0;
				uGameResult result = go.GetComponent<uGameResult>();
				result.SetMapClear(true);
				result.SetMapData(stage, 3);
				result.ProcessStart();
				for (int i = 0; i < 200; i++) UnityHost.Frame();

				// Saved as owned, shown next in the lobby (its sort), and what Retry now plays.
				Assert.Equal(19109, PlayerPrefs.GetInt("Map_19109"));
				Assert.Equal(3, PlayerPrefs.GetInt("Now_MapIndex"));
				Assert.Equal(19109, GameSystem.Instance.iMapIndex_);
				Assert.Equal(19001, GameSystem.Instance.iStarter_);

				// The same screen shown for a next match counts that match's rows afresh.
				gScore.SetScore(eGetScroe.KillMonster, 4);
				result.ProcessStart();
				for (int i = 0; i < 200; i++) UnityHost.Frame();
				Assert.Equal("[fffd3c]+4", System.Array.Find(go.GetComponentsInChildren<UILabel>(true), l => l.name == "ScoreAddText").text);
			}
			finally
			{
				GameSystem.isGameEnd_ = false;
				table.mapTable_.Remove(stage.Iindex_);
				table.mapTable_.Remove(next.Iindex_);
				table.heroTable_.Remove(19003);
				Object.DestroyImmediate(go);
				Object.DestroyImmediate(res);
			}
		}
	}
}
