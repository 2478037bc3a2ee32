/*
 * Seeds prefs for an owned endless map, a best wave and some gold, then plays the endless lobby in
 * a separate run. The checks cover the start prompt, the gold spent, the starter unit and the best
 * wave kept afterwards. The in-process Rules test drives the result screen twice to check that the
 * saved best only rises.
 */
using System.IO;
using UnityEngine;
using Xunit;

// Endless (rank) mode: opened by an owned endless map, the starter pick, paying gold to start at half
// the best wave, and the best wave the result keeps.
public class RankModeTests
{
	static string Play(GameRun run, string prefs, string commands)
	{
		Directory.CreateDirectory(run.Prefs);
		File.WriteAllText(Path.Combine(run.Prefs, "PlayerPrefs.txt"), prefs);
		// The seed file is written before the run, so the game boots with exactly those values.
		// Carriage returns are dropped so the asserts see plain newlines.
		return run.Play(commands).Replace("\r", "");
	}

	[Fact]
	public void ASwitchedStarterPaysToStartAtHalfTheBestWave()
	{
		using (GameRun run = new GameRun())
		{
			// s[1] is the endless lobby, s[2] follows the starter switch, s[3] is the late-start
			// prompt, s[4] is the battle, s[5] is the quest popup and s[6] is the result after the
			// game over.
			string[] s = Play(run, "int\tMap_10109\t10109\nint\tInfinitedWave\t9\nstring\tGold\t1000\n",
				"wait 6\ntap ButtonInfinitedMode\nwait 1\nscreen\ntap RSwitch\nwait 0.5\nscreen\ntap ButtonGameStart\nwait 0.5\nscreen\n"
				+ "tap Yes\nwait 5\ntap TwoButton\ntap ButtonComplete\nwait 1\nscreen\ntap ButtonQuestInfo\nwait 0.5\nscreen\ntap ButtonClose\nwait 15\nscreen\n").Split("> screen");

			Assert.Contains("WaveText: 9", s[1]);
			Assert.Contains("NameText: Knight", s[1]);
			Assert.Contains("NameText: Archer", s[2]);
			// Best 9: start at wave 9/2 = 4 for 50 x 4 gold.
			Assert.Contains("Text: Start from wave 4 for 200 gold?", s[3]);
			Assert.Contains("[social] achievement ACH_INFINITE_START 100", s[3]);
			Assert.Contains("WaveNowText: 4", s[4]);
			// 1000 gold less the 200 cost leaves 800, which is also the value saved at the end.
			Assert.Contains("GoldText: 800", s[4]);
			Assert.Contains("unit cHero Archer tile", s[4]);
			// The battle quest: its progress in a popup that pauses; closing it plays on.
			Assert.Contains("[AlertPopup]", s[5]);
			Assert.Contains("[FFFFFF]0 / ", s[5]);
			// The run ends in a game over; the endless best is not lowered by a shorter run.
			Assert.Contains("NameText: Endless Mode", s[6]);
			string prefs = File.ReadAllText(Path.Combine(run.Prefs, "PlayerPrefs.txt"));
			Assert.Contains("string\tGold\t800", prefs);
			Assert.Contains("int\tInfinitedWave\t9", prefs);
		}
	}

	[Fact]
	public void WithoutTheGoldTheLateStartIsRefusedAndNoStartsAtWaveOne()
	{
		using (GameRun run = new GameRun())
		{
			string[] s = Play(run, "int\tMap_10109\t10109\nint\tInfinitedWave\t14\nstring\tGold\t300\n",
				"wait 6\ntap ButtonInfinitedMode\nwait 1\ntap ButtonGameStart\nwait 0.5\nscreen\ntap Yes\nwait 0.5\nscreen\n"
				+ "tap ButtonGameStart\nwait 0.5\ntap No\nwait 5\ntap TwoButton\ntap ButtonComplete\nwait 1\nscreen\n").Split("> screen");

			// A best of 14 gives wave 7 for 50 x 7 = 350 gold, which is more than the 300 held.
			// Yes is refused and the lobby stays up, while No starts at wave 1 and spends nothing.
			Assert.Contains("Text: Start from wave 7 for 350 gold?", s[1]);
			Assert.Contains("Not enough gold", s[2]);
			Assert.Contains("[RankMode]", s[2]);
			Assert.DoesNotContain("[GameProgress]", s[2]);
			Assert.Contains("WaveNowText: 1", s[3]);
			Assert.Contains("GoldText: 300", s[3]);
		}
	}

	[Collection("InProcess")]
	public class Rules
	{
		[Fact]
		public void TheResultRaisesTheBestWaveButNeverLowersIt()
		{
			UnityHost.ProjectRoot = GameRun.Root;
			UnityHost.PrefsFolder = Path.Combine(Path.GetTempPath(), "rankprefs-" + System.Guid.NewGuid().ToString("N"));
			// Data and rank mode on the endless map are set up before the score is reset and the
			// saved best is set to 3.
			DataTable.Instance.Init();
			GameSystem.Instance.DungeonGameMode(new Messaging.Msg_GameStart(eGAMEMODE.RankMode, 10001, 10109));
			gScore.ResetAll();
			gScore.SetInifiniteWave(3);
			GameObject res = new GameObject("res", typeof(ResourcesManager));
			try
			{
				// A run reaching 5 raises the best from 3 to 5. The next run reaches only 2 and
				// must leave both the saved and the in-memory best at 5, checked after each pass.
				foreach (int wave in new[] { 5, 2 })
				{
					gScore.ResetNowScore();
					gScore.iPoint_ = 0;
					GameObject go = Object.Instantiate(Resources.Load<GameObject>("Prefab/Ui/Game/GameResult"));
					uGameResult result = go.GetComponent<uGameResult>();
					result.SetMapClear(false);
					result.SetMapData(new MapData { Iindex_ = 10109, type_ = eSTAGETYPE.INFINITEOPEN }, wave);
					result.ProcessStart();
					// The result screen works over frames, so 200 frames are pumped before the
					// saved best is read.
					for (int i = 0; i < 200; i++) UnityHost.Frame();
					Object.DestroyImmediate(go);
					Assert.Equal(5, PlayerPrefs.GetInt("InfinitedWave"));
					Assert.Equal(5, gScore.iInfinitedWave_);
				}
			}
			finally
			{
				// isGameEnd_ is static, so it is cleared here to keep it from carrying into other
				// in-process tests.
				GameSystem.isGameEnd_ = false;
				Object.DestroyImmediate(res);
			}
		}
	}
}
