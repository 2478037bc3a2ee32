/*
 * Covers missions and achievements in two ways. A separate game run seeds saved mission progress,
 * plays a battle, buys an upgrade and claims rewards from the quest list. The in-process Rules
 * tests call the mission, score and achievement statics directly against a temporary prefs folder.
 * Screens are compared by printed text and by miracle counts, and the saved prefs file confirms
 * each claim and level-up.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

// Missions and achievements: battle events count, a finished mission and a reached achievement pay once.
public class MissionTests
{
	static string Prefs(GameRun run)
	{
		// Called after Play returns, so it reads what the game wrote during the run.
		return File.ReadAllText(Path.Combine(run.Prefs, "PlayerPrefs.txt"));
	}

	[Fact]
	public void AfterABattleAFinishedMissionAndTheFirstUpgradeAchievementPay()
	{
		using (GameRun run = new GameRun())
		{
			// The critical-kill mission (the list's last row, the one `tap` reaches) starts finished: 10/10.
			Directory.CreateDirectory(run.Prefs);
			File.WriteAllText(Path.Combine(run.Prefs, "PlayerPrefs.txt"), "int\tMission_10802\t10\n");
			// In order, the script boots, starts the first adventure stage, waits out the battle,
			// leaves it, takes the ad reward and buys one upgrade. It then opens the quest list
			// and claims on the mission tab and on the M2 tab.
			string[] s = run.Play("wait 6\nscreen\n"
				+ "tap ButtonAdventure\nwait 1\ntap ButtonStart\nwait 5\ntap TwoButton\ntap ButtonComplete\nwait 40\nscreen\ntap ButtonExit\nwait 8\nkey escape\nwait 1\n"
				+ "tap ButtonAds\nwait 1\ntap Yes\nwait 1\ntap ButtonClose\ntap ButtonItemLagacy\nwait 1\ntap UpgradeLagacy\nwait 1\nkey escape\nwait 1\n"
				+ "tap ButtonQuestList\nwait 1\nscreen\ntap ButtonGetReward\nwait 1\nscreen\ntap M2\nwait 1\nscreen\ntap ButtonGetReward\nwait 1\nscreen\n").Split("> screen");

			// The seeded 10/10 already shows the new-mission badge in the lobby before any battle.
			Assert.Contains("GameQuestNew <Icon_New>", s[1]);
			Assert.Contains("Defeat foes with critical hits[fffd3c] 10/10", s[3]);
			// Claimed: +2 miracles (reward 2 x level 1), level 2 needs 20 and pays 4; the badge goes out.
			Assert.Matches(@"critical hits\[fffd3c\] \d+/20", s[4]);
			Assert.Contains("RewardText: [3ae0da]4", s[4]);
			Assert.DoesNotContain("GameQuestNew", s[4]);
			Assert.Contains("int\tMission_Level_10802\t2", Prefs(run));
			// The upgrade (5 miracles) reached FirstUpgrade: its row, the last, is open and pays 5 once.
			Assert.Contains("First upgrade\n  SprReward <Img_Miracle>\n  RewardText: [3ae0da]5\n  BackBtnText", s[5].Replace("\r", ""));
			// After the claim, the same row gains a block sprite, so the reward can't be claimed
			// again.
			Assert.Contains("First upgrade\n  SprReward <Img_Miracle>\n  RewardText: [3ae0da]5\n  SprBlock <Img_Block>\n  BackBtnText", s[6].Replace("\r", ""));
			Assert.Contains("int\tAchieveReward_FirstUpgrade\t1", Prefs(run));
			// Each miracle total differs from the one before its claim by exactly the reward.
			Assert.Equal(Miracles(s[3]) + 2, Miracles(s[4]));
			Assert.Equal(Miracles(s[5]) + 5, Miracles(s[6]));
		}
	}

	static int Miracles(string screen)
	{
		// If the pattern is missing, the group is empty and int.Parse throws, which fails the
		// test.
		return int.Parse(System.Text.RegularExpressions.Regex.Match(screen, @"MiracleText: \[3ae0da\](\d+)").Groups[1].Value);
	}

	[Collection("InProcess")]
	public class Rules
	{
		public Rules()
		{
			// xUnit builds a new instance per test, so each test starts from its own empty prefs
			// folder.
			UnityHost.PrefsFolder = Path.Combine(Path.GetTempPath(), "missionprefs-" + System.Guid.NewGuid().ToString("N"));
		}

		[Fact]
		public void KillsCountTheGeneralAndTheTypeMissionAndAClaimKeepsTheSurplus()
		{
			DataTable table = DataTable.Instance;
			// questTable_ is shared by every in-process test. It is copied here, replaced by four
			// made-up rows, and restored in finally.
			Dictionary<int, QuestData> saved = new Dictionary<int, QuestData>(table.questTable_);
			UnityHost.ProjectRoot = GameRun.Root;
			GameObject ui = new GameObject("UiManager", typeof(UiManager));   // AddMission asks it for the battle HUD
			try
			{
				table.questTable_.Clear();
				int[] ids = { 10101, 10103, 10301, 10102 };
				for (int i = 0; i < ids.Length; i++)
					table.questTable_[ids[i]] = new QuestData { Iindex_ = ids[i], iSort_ = i, iNeed_ = 2, isShow_ = true };
				gMission.InitMission(ids.Length);
				foreach (QuestData q in table.questTable_.Values) gMission.InitMission(q);

				gMission.AddMission(eQUESTTYPE.Kill, (int)eENEMYTYPE.Slime);
				gMission.AddMission(eQUESTTYPE.Kill, (int)eENEMYTYPE.Orc);
				gMission.AddMission(eQUESTTYPE.Kill, (int)eENEMYTYPE.Slime);
				gMission.AddMission(eQUESTTYPE.ItemUse, 1);
				gMission.AddMission(eQUESTTYPE.Kill, 1);   // a boss (or wave leader) kill as cEnemy reports it: the boss mission, not the slimes'
				// The general kill row counts all four kills. The type row counts only the two
				// slimes, the third row the one item use, and the last row only the kill reported
				// as 1. Rows one and two reach the level-1 target of 2, which gives NewCount 2.
				Assert.Equal(new[] { 4, 2, 1, 1 }, new[] { gMission.GetCount(0), gMission.GetCount(1), gMission.GetCount(2), gMission.GetCount(3) });
				Assert.Equal(2, gMission.NewCount);
				Assert.Equal(4, PlayerPrefs.GetInt("Mission_10101"));

				// A claim takes the level's target (2 x 1) and keeps the rest; the next target is 2 x 2.
				QuestData kill = table.questTable_[10101];
				gMission.SetNew(kill, false);
				// SetCount runs before SetLevel because the surplus is taken against the current
				// level's target: 4 - 2 x 1 = 2 shows level 1 was used.
				gMission.SetCount(kill);
				gMission.SetLevel(kill);
				Assert.Equal(2, gMission.GetCount(0));
				Assert.Equal(2, PlayerPrefs.GetInt("Mission_Level_10101"));
				// With 2 of 4 the claimed row is no longer finished, leaving only the type row
				// new.
				Assert.Equal(1, gMission.NewCount);
			}
			finally
			{
				// Runs even when an assert fails, so the real rows and a clean UiManager are back
				// for the next test.
				Object.DestroyImmediate(ui);
				table.questTable_.Clear();
				foreach (KeyValuePair<int, QuestData> q in saved) table.questTable_[q.Key] = q.Value;
			}
		}

		[Fact]
		public void AFinishedCashMissionPaysTheGoldItShows()
		{
			UnityHost.ProjectRoot = GameRun.Root;
			GameObject ui = new GameObject("UiManager", typeof(UiManager));
			GameObject go = Object.Instantiate(Resources.Load<GameObject>("Prefab/Ui/Clone/QuestSlot"));
			try
			{
				UiManager.Instance.LoadUI<uAlertView>(uBase.eType.CommonAlertView, "Common/AlertView");   // the claim's alert
				QuestData cash = new QuestData { Iindex_ = 10101, iSort_ = 0, iNeed_ = 2, iReward_ = 30, rewardType_ = eSHOPBUYTYPE.Cash };
				// A saved count of 2 meets iNeed_ 2 at level 1. The mission loads as finished, so
				// the button claim pays the 30 gold.
				PlayerPrefs.SetInt("Mission_10101", 2);
				gMission.InitMission(1);
				gMission.InitMission(cash);
				int gold = gScore.iGold_;
				uQuestSlot slot = go.GetComponent<uQuestSlot>();
				slot.SetInfo(cash);
				slot.ButtonGetReward();

				Assert.Equal(gold + 30, gScore.iGold_);
			}
			finally
			{
				Object.DestroyImmediate(go);
				Object.DestroyImmediate(ui);
			}
		}

		[Fact]
		public void AReportedAchievementIsReachedLocallyAndSaved()
		{
			// Loads the saved state of every achievement type from 0 to 15 before the report.
			for (int i = 0; i < 16; i++) gAchieve.LoadAchieve((eACHEIVEMENTTYPE)i);

			// The reported type is marked reached and saved as 1 but not rewarded, and other types
			// stay unreached.
			Listener.Inst.LoadAcheive(eACHEIVEMENTTYPE.ClearStage1);

			Assert.True(gAchieve.IsClear(eACHEIVEMENTTYPE.ClearStage1));
			Assert.False(gAchieve.IsClear(eACHEIVEMENTTYPE.AllHero));
			Assert.False(gAchieve.IsReward(eACHEIVEMENTTYPE.ClearStage1));
			Assert.Equal(1, PlayerPrefs.GetInt("Achieve_ClearStage1"));
		}
	}
}
