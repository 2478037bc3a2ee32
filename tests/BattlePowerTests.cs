using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// Battle powers: item boxes fill the equip slots or feed the fever gauge, fever boosts and runs
// out, skills lay buffs and debuffs that stack and expire, a unit dodges and resists as its row says;
// effects step at the effect table's frame time and end once.
[Collection("InProcess")]
public class BattlePowerTests
{
	// Saves in a fresh folder; upgrade levels and artifact levels come from them.
	static void Saves(params (string key, int value)[] saves)
	{
		UnityHost.PrefsFolder = Path.Combine(Path.GetTempPath(), "powerprefs-" + System.Guid.NewGuid().ToString("N"));
		foreach (var save in saves) PlayerPrefs.SetInt(save.key, save.value);
	}

	// An upgrade row as Upgrade.txt has it: power = base + increase x (saved level - 1).
	static void Upgrade(eUPGRADE type, float power, float increase)
	{
		gUpgrade.InitLagacy(new UpgradeData { iType_ = (int)type, fAttribue_ = power, fIncrease_ = increase });
	}

	static ItemBaseData Item(int id, int sort, eITEMTYPE type, int subId, float attribute, int charges)
	{
		return new ItemBaseData { Iindex_ = id, iSort_ = sort, itemType_ = type, iID_ = subId, fAttribute_ = attribute, iTargetCnt_ = charges, hitID_ = "Powerup1" };
	}

	// Upgrades and owned heroes for a strong party.
	const string Prefs = "int\tATK\t40\nint\tHP\t40\nint\tLINKCOUNT\t4\nint\tHIDDEN_COME\t14\n"
		+ "int\tHero_10003\t10003\nint\tHero_10004\t10004\nint\tHero_30001\t30001\n";

	[Fact]
	public void TheLeaderPicksUpAnAmuletThenAnEvolvedKnightCastsWarCry()
	{
		using (GameRun run = new GameRun())
		{
			Directory.CreateDirectory(run.Prefs);
			File.WriteAllText(Path.Combine(run.Prefs, "PlayerPrefs.txt"), Prefs);
			// The pilot steers to item boxes first. Which item drops is luck: on seed 4 the first equip box holds the
			// Guard Amulet (about 44 battle seconds in), then a second Knight joins the Knight leader.
			Pilot pilot = new Pilot(run, 4) { Boxes = true };
			string s = pilot.Fly(60, x => x.Contains("Icon <equip_"));
			Assert.Contains("Icon <equip_amulet>\n  Count: 10", s);
			s = run.Send("tap EquipSlot2\nscreen");
			Assert.Contains("Title: Guard Amulet\n  Desc: Lends weight to critical hits | [fffd3c]Critical multiplier 0.1", s);

			s = pilot.Fly(60, x => x.Contains("SkillName: [fffd3c]War Cry"));
			Assert.Matches(@"unit cHero Knight Commander tile \d+ hp (\d+)/\1 leader", s);
			Assert.NotNull(pilot.Fly(5, x => x.Contains("Icon <skill_warcry>")));
		}
	}

	static void Run(System.Action update, float seconds)
	{
		for (float t = 0; t < seconds; t += Time.deltaTime) update();
	}

	[Fact]
	public void EquipTakesItsSlotWithChargesAndAmuletAndRingAddTheirPowerPerCharge()
	{
		Saves(("ITEM9", 3));
		Upgrade(eUPGRADE.ITEM8, 0.2f, 0.02f);
		Upgrade(eUPGRADE.ITEM9, 8f, 1f);
		FightItem gear = new FightItem();
		gear.PushItem(Item(4004, 3, eITEMTYPE.Equip, (int)eEQUIPTYPE.Blade, 0f, 10), 1, 0f);
		gear.PushItem(Item(4006, 5, eITEMTYPE.Equip, (int)eEQUIPTYPE.Ring, 0f, 10), 120, 0f);
		gear.PushItem(Item(4008, 7, eITEMTYPE.Equip, (int)eEQUIPTYPE.Amulet, 0f, 15), 1, 0f);
		Assert.Equal(4004, gear.data_[(int)eEQUIPINDEX.Weapon].data_.Iindex_);
		Assert.Equal(10 + 2, gear.data_[(int)eEQUIPINDEX.Ring].iCount_);
		Assert.Equal(15, gear.data_[(int)eEQUIPINDEX.Amulet].iCount_);

		// A second ring takes the ring slot over.
		gear.PushItem(Item(4009, 8, eITEMTYPE.Equip, (int)eEQUIPTYPE.Ring, 0f, 15), 1, 0f);
		Assert.Equal(3, gear.iActiveCount_);
		Assert.Equal(4009, gear.data_[(int)eEQUIPINDEX.Ring].data_.Iindex_);

		// Each read adds the item's upgrade power (dodge, critical power) and spends a charge.
		Assert.Equal(10f, gear.GetAttribute(eEQUIPINDEX.Ring));
		Assert.Equal(0.2f, gear.GetAttribute(eEQUIPINDEX.Amulet));
		Assert.Equal(14, gear.data_[(int)eEQUIPINDEX.Ring].iCount_);
		gear.data_[(int)eEQUIPINDEX.Ring].iCount_ = 1;
		Assert.Equal(0f, gear.GetAttribute(eEQUIPINDEX.Ring));
		Assert.False(gear.data_[(int)eEQUIPINDEX.Ring].bSet);
	}

	// A unit dodges as often as its row says (a boss with 0 never) and shrugs off the style its row names.
	[Fact]
	public void AUnitDodgesAndIsImmuneAsItsRowSays()
	{
		Saves();
		gArtifact.InitArtifact(Enumerable.Range(0, 7).Select(i => new ArtifactData { iSort_ = i }).ToList());
		GameObject res = new GameObject("res", typeof(ResourcesManager));
		cEnemy boss = nMonoSingleton<ObjectManager>.Instance.LoadBaseObject(eOBJECT.Enemy) as cEnemy;
		boss.SetInfo(new EnemyData { Iindex_ = 20101, sprite_ = "slimeking", unitType_ = eUNITTYPE.Enemy, unitStyle_ = eUNITSTYLE.Knight, iAvoide_ = 0, immunityAttack_ = eUNITSTYLE.Bow });
		Assert.Equal(0, boss.GetAvoide());
		Assert.Equal(eUNITSTYLE.Bow, boss.Info.immunityAttack_);
		Object.DestroyImmediate(boss.gameObject);
		Object.DestroyImmediate(res);
	}

	[Fact]
	public void PotionAndKillsFillTheGaugeFeverBoostsForItsTimeThenResets()
	{
		// Fever potion 5 + ITEM1 power 2 at level 3; FeverTime artifact at level 2.
		Saves(("ITEM1", 3), ("ArtifactList_6", 2));
		Upgrade(eUPGRADE.ITEM1, 0f, 1f);
		List<ArtifactData> artifacts = new List<ArtifactData>();
		for (int i = 0; i < 7; i++) artifacts.Add(new ArtifactData { iSort_ = i, iPoint_ = 1 });
		gArtifact.InitArtifact(artifacts);
		FightManager fight = new FightManager();
		GameObject ui = new GameObject("ui", typeof(UiManager));
		fight.UseItemList(Item(4001, 0, eITEMTYPE.Potion, (int)ePOTIONTYPE.FeverPoint, 5f, 1));
		Object.DestroyImmediate(ui);
		fight.PushFever(2);
		float gauge = 5f + 2f + 2f;
		Assert.Equal(gauge, fight.Fever.FeverCount);

		// Outside fever the gauge drains 0.2 a second.
		Run(fight.Update, 5f);
		Assert.Equal(gauge - 1f, fight.Fever.FeverCount, 1);

		fight.Fever.FeverStart();
		Assert.Equal(3f + 2f, fight.Fever.FeverPower);
		Assert.Equal(12f + 3f * 2f, fight.Fever.FeverTime);
		float during = fight.Fever.FeverCount;
		fight.PushFever(4);
		Assert.Equal(during, fight.Fever.FeverCount);

		Run(fight.Update, 17.9f);
		Assert.True(fight.Fever.isFever);
		Run(fight.Update, 0.2f);
		Assert.False(fight.Fever.isFever);
		Assert.Equal(1f, fight.Fever.FeverPower);
		Assert.Equal(0f, fight.Fever.FeverCount);
	}

	[Fact]
	public void BuffsStackAndExpireShieldSoaksHitsStunNeedsATime()
	{
		cBuffControl buff = new cBuffControl(new List<cMover>());
		buff.PushBuff(eBUFFTYPE.ATKBUFF, 60f, 10f);
		buff.PushBuff(eBUFFTYPE.ATKBUFF, 60f, 10f);
		Assert.Equal(120f, buff.GetBuffAttribute(eBUFFTYPE.ATKBUFF));

		buff.PushBuff(eBUFFTYPE.SHIELD, 50f, 0f);
		float hit = -30f;
		buff.ShieldHp(ref hit);
		Assert.True(buff.IsEquals(eBUFFTYPE.SHIELD));
		hit = -30f;
		buff.ShieldHp(ref hit);
		Assert.False(buff.IsEquals(eBUFFTYPE.SHIELD));

		Run(buff.Update, 19.5f);
		Assert.True(buff.IsEquals(eBUFFTYPE.ATKBUFF));
		Run(buff.Update, 0.6f);
		Assert.False(buff.IsEquals(eBUFFTYPE.ATKBUFF));

		SkillData stun = new SkillData { iType_ = (int)eSKILLTYPE.DEBUFF, iID_ = (int)eDEBUFFTYPE.STERN, icon_ = "stun" };
		cDeBuffControl debuff = new cDeBuffControl(new List<cMover>());
		debuff.PushDebuff(stun, 10f, 0f, null);
		Assert.False(debuff.IsImpossoble());
		debuff.PushDebuff(stun, 10f, 2f, null);
		Assert.True(debuff.IsImpossoble());
		Assert.Equal("skill_stun", debuff.GetDeBuffIcon(eDEBUFFTYPE.STERN));
		Run(debuff.Update, 2.1f);
		Assert.False(debuff.IsImpossoble());
	}

	[Fact]
	public void AnEffectStepsAtItsTableFrameTimeAndAnAuraLeftWithoutItsUnitEndsOnce()
	{
		UnityHost.ProjectRoot = GameRun.Root;
		DataTable.Instance.effectTable_["Slow1"] = new EffectData { ID_ = "Slow1", iCount_ = 4, fTime_ = 0.2f };
		cEffect effect = ObjectManager.Instance.LoadEffect("Slow1");
		// An aura that follows the effect as its unit; its sprite set as a prefab field would be.
		cEffectAura aura = new GameObject("aura", typeof(UISprite)).AddComponent<cEffectAura>();
		typeof(cBaseObject).GetField("spriteObj_", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(aura, aura.GetComponent<UISprite>());
		int ends = 0;
		aura.SetCharacter(effect);
		aura.SetEndEvent(unit => ends++);
		try
		{
			// One 0.2 s step in 0.3 s, not four of the prefab's 0.065 s.
			Run(UnityHost.Frame, 0.3f);
			Assert.Equal("Slow1_1", effect.GetComponentInChildren<UISprite>().spriteName);

			// The unit is gone: the aura's destroy waits 0.1 s, but its end callback runs once.
			Object.DestroyImmediate(effect.gameObject);
			Run(UnityHost.Frame, 0.3f);
			Assert.Equal(1, ends);
		}
		finally { DataTable.Instance.effectTable_.Remove("Slow1"); }
	}

	// Heroes on the board as MoverManager.LoadMover makes them, from the shipped tables (with the object camera their
	// SetInfo looks at, the damage numbers and the HUD missions ask for); what a case made goes again, the loaded
	// tables stay.
	static void OnTheBoard(System.Action<System.Func<int, cUnit>> play)
	{
		UnityHost.ProjectRoot = GameRun.Root;
		UnityHost.Seed = 1;
		Saves();
		List<GameObject> before = new List<GameObject>(UnityHost.Roots);
		DataTable.Instance.Destroy();
		new GameObject("parser", typeof(DsParser));
		for (int i = 0; i < 100 && !DsParser.bLoaded; i++) UnityHost.Frame();
		DataTable.Instance.Init();
		new GameObject("ui", typeof(UiManager));
		GameObject ngui = new GameObject("NGUI");
		new GameObject("CamO", typeof(Camera)).transform.parent = ngui.transform;
		new GameObject("CamU", typeof(Camera)).transform.parent = ngui.transform;
		CameraManager.Instance.Init();
		ObjectManager.Instance.LoadObjectPool(eOBJECTPOOL.GetDamage);
		try
		{
			play(id =>
			{
				cUnit unit = ObjectManager.Instance.LoadBaseObject(eOBJECT.Hero) as cUnit;
				unit.SetBattleInit(FightManager.Inst);
				unit.SetInfo(DataTable.Instance.GetHeroTable(id));
				MoverManager.Inst.connectList_.Add(unit.Mover);
				return unit;
			});
		}
		finally
		{
			UnityHost.Seed = null;
			MoverManager.Inst.connectList_.Clear();
			FightManager.Inst.HeroBuff.TerminateAll();
			FightManager.Inst.HeroDebuff.TerminateAll();
			foreach (GameObject go in UnityHost.Roots)
				if (!before.Contains(go) && go.GetComponent<DataTable>() == null) Object.DestroyImmediate(go);
		}
	}

	[Fact]
	public void OnAHeroAShieldHoldsOnlyItsWorthABleedHitsToItsLastSecondAndHasteSpeedsAMage()
	{
		OnTheBoard(hero =>
		{
			cUnit mage = hero(10003);
			FightManager fight = FightManager.Inst;
			float max = mage.Info.fMaxHp_;
			// Damage past a shield reaches HP, a heal passes a shield, and a shield broken early leaves no timer
			// to end the next one.
			fight.HeroBuff.PushBuff(eBUFFTYPE.SHIELD, 50f, 3f);
			fight.UpdateHp(new tagPairHp(mage, -80f, 1.5f, 0));
			Assert.Equal(max - 30f, mage.Info.fHp_);
			fight.HeroBuff.PushBuff(eBUFFTYPE.SHIELD, 50f, 10f);
			fight.UpdateHp(new tagPairHp(mage, 20f, 1.5f, 0));
			Assert.Equal(max - 10f, mage.Info.fHp_);
			Run(fight.HeroBuff.Update, 3.5f);
			Assert.True(fight.HeroBuff.IsEquals(eBUFFTYPE.SHIELD));
			fight.HeroBuff.TerminateAll();

			// A one-second bleed hits once; a cleared bleed hits no more.
			SkillData bleed = new SkillData { iType_ = (int)eSKILLTYPE.DEBUFF, iID_ = (int)eDEBUFFTYPE.HEMORRHAGE, icon_ = "bleed" };
			mage.Info.iAvoide_ = 0;
			fight.HeroDebuff.PushDebuff(bleed, 10f, 1f, null);
			Run(fight.HeroDebuff.Update, 1.5f);
			Assert.True(mage.Info.fHp_ < max - 10f);
			float hp = mage.Info.fHp_;
			fight.HeroDebuff.PushDebuff(bleed, 10f, 3f, null);
			fight.HeroDebuff.TerminateAll();
			Run(fight.HeroDebuff.Update, 3.5f);
			Assert.Equal(hp, mage.Info.fHp_);

			// Haste adds a quarter, scaled by the style: half of it for a Magician.
			float speed = mage.GetSpeed();
			fight.HeroBuff.PushBuff(eBUFFTYPE.HASTE, 0f, 5f);
			Assert.Equal(speed * 1.125f, mage.GetSpeed(), 3);
		});
	}

	[Fact]
	public void AHeroHitAgainAfterItFellCountsOneKillAndLegendHealFillsThePartyUp()
	{
		OnTheBoard(hero =>
		{
			cUnit knight = hero(10001), mage = hero(10003);
			cUnit slime = ObjectManager.Instance.LoadBaseObject(eOBJECT.Enemy) as cUnit;
			slime.SetBattleInit(FightManager.Inst);
			slime.SetInfo(DataTable.Instance.GetMonsterTable(20001));
			// A slime (Knight style) fells the mage, and a second hit lands before the mage leaves the board.
			int sort = DataTable.Instance.GetQuestData(10601).iSort_, kills = gMission.GetCount(sort);
			FightManager.Inst.UpdateHp(new tagPairHp(slime, mage) { fAttribue_ = -1000f });
			FightManager.Inst.UpdateHp(new tagPairHp(slime, mage));
			Assert.Equal(kills + 1, gMission.GetCount(sort));

			knight.Info.fHp_ = 1f;
			FightManager.Inst.SkillGlobal(eGLOBALSKILL.LEGENDHEAL, knight);
			Assert.Equal(knight.Info.fMaxHp_, knight.Info.fHp_);
		});
	}
}
