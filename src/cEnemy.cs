/*
 * Enemy unit that scales its stats by the fight's stage level and can be promoted to a build-up or
 * boss variant with stronger stats, a bigger scale and a power skill. Setting IsDead to true pays
 * out rewards: gold first, then miracle, potion and equip rolls, whose chances are doubled for
 * bosses and build-ups, plus score, mission progress and fever. A boss kill also spawns an
 * explosion, clears the boss display and zooms the object camera. Enemies attack heroes they touch
 * through the trigger callback.
 */
using UnityEngine;

public class cEnemy : cUnit 
{
	public EnemyData EnemyInfo { get; set; }
	public bool		 isBuildUp { get; set; }
	public bool		 isBoss	   { get; set; }

	public override bool IsDead
	{
		get { return isDead_; }
		set
		{
			if( true == value )
			{
				// Stops a pending power-skill call so that a dead unit does not fire it.
				CancelInvoke("PowerSkillStart");

				GetGold();
			
				if (isBoss || isBuildUp)
				{
					nMonoSingleton<AudioManager>.Instance.PlaySfx("UnitDeath");

					GetMiracle(12);
					GetItem(eITEMTYPE.Potion, 24);
					GetItem(eITEMTYPE.Equip,  16);

					gScore.SetScore(eGetScroe.KillBoss, 1);
					gMission.AddMission(eQUESTTYPE.Kill, (int)eENEMYTYPE.Boss, 1);

					// Random.Range with int arguments excludes the upper bound, so fever gain is 3
					// or 4 here and 1 or 2 in the normal branch.
					FightManager.Inst.PushFever( Random.Range(3, 5) );

					if (isBoss)
					{
						GameObject obj = nMonoSingleton<ObjectManager>.Instance.LoadParticleObject(ePARTICLE.Explosion01, null);
						Local.SetPosition(obj, trans_);

						uGameProgress prof = UiManager.Instance.GetUI(uBase.eType.GameProgress) as uGameProgress;
						if( prof != null ) 
							prof.SetBossData(null);
						
						nMonoSingleton<CameraManager>.Instance.OCam_HighLight(eCAMERAEFFECT.ZoomIn);
					}
				}
				else
				{
					GetMiracle(6);
					GetItem(eITEMTYPE.Potion, 12);
					GetItem(eITEMTYPE.Equip,   8);

					FightManager.Inst.PushFever( Random.Range(1, 3) );
				}

				// The reward is read after SetAbillity and any promotion have multiplied it, and
				// it is truncated to an int, so 37.5 becomes 37.
				gScore.SetScore(eGetScroe.Score, (int)EnemyInfo.fRewardScroe_);
				gScore.SetScore(eGetScroe.KillMonster, 1);
				gMission.AddMission(eQUESTTYPE.Kill, (int)EnemyInfo.enemyType_, 1);
			}

			isDead_ = value;
		}
	}

	public override void SetAbillity(eUNITTYPE _type, UnitData _pOriginalData)
	{
		base.SetAbillity(_type, _pOriginalData);

		// EnemyInfo caches Info cast to EnemyData; it stays null if Info is another type.
		if( null == EnemyInfo )
			EnemyInfo = Info as EnemyData;

		// Stage level multiplies attack, skill and HP first, and then the per-unit ratios apply.
		// For example, level 3 with fHp_ 100 and fRatioHp_ 1.5 gives 450, which also becomes
		// fMaxHp_. A level of 0 or below leaves stats and rewards untouched.
		int stage_level = FightManager.Inst.iGameLevel_;
		if (stage_level > 0)
		{
			Info.fAtt_   *= stage_level;
			Info.fSkill_ *= stage_level;
			Info.fHp_    *= stage_level;

			// Ratio 값
			Info.fAtt_   *= Info.fRatioAtt_;
			Info.fSkill_ *= Info.fRatioSkill_;
			Info.fHp_    *= Info.fRatioHp_;

			Info.fMaxHp_ = Info.fHp_;

			EnemyInfo.fRewardGold_  *= stage_level;
			EnemyInfo.fRewardScroe_ *= stage_level;
		}
	}

	public override void SetBattleInit(FightManager _instance)
	{
		base.SetBattleInit(_instance);

		if ( null != Fight )
		{
			// Enemies take the fight manager's enemy buff and debuff once a fight is set.
			Buff   = FightManager.Inst.EnemyBuff;
			Debuff = FightManager.Inst.EnemyDebuff;
		}
	}

	protected override void Awake()
	{
		base.Awake();

		mover_ = new cMover(this);
		isBuildUp = isBoss = false;
	}

	protected override void Start()
	{
		base.Start();

		// Only the Bow and Magician styles start the attack coroutine here, and only if none is
		// running yet; sAttackUpdate_ is built from the attack's fTime_ before the start.
		switch (info_.unitStyle_)
		{
		case eUNITSTYLE.Bow:
		case eUNITSTYLE.Magician:
			if( null != Info.pAttack_ && null == cAttackStyle_ )
			{
				sAttackUpdate_	= new WaitForSeconds(Info.pAttack_.fTime_);
				cAttackStyle_	= StartCoroutine(AttackProcess(Info.pAttack_));
			}
			break;
		}
		
		if( null != mover_ )
			mover_.SetAuto(true, 0.0f );
	}

	protected override void Update() { base.Update(); }

	private void PowerSkillStart()
	{
		// 보스일경우 스킬 추가
		if( isBoss && null != EnemyInfo.pSkillAddList_ && EnemyInfo.pSkillAddList_.Count > 0 )
		{
			int iRand = Local.GetRand(EnemyInfo.pSkillAddList_.Count);
			Info.pSkill_ = EnemyInfo.pSkillAddList_[iRand];
		}

		if( null != Info.pSkill_ )
		{
			nMonoSingleton<GraphicSystem>.Instance.PushMessege ( new Messaging.MSG_BattleSkillStart (this ) );

			// Only enemies whose type is Boss reschedule every 12 seconds. A build-up enemy fires
			// once, 1 second after promotion.
			if( eENEMYTYPE.Boss == EnemyInfo.enemyType_ )
				Invoke("PowerSkillStart", 12.0f);
		}
	}
	/****************************************************************************/
	/* 레벨업 부터                                                              */
	/****************************************************************************/
	public override void SetInfo(UnitData _data)
	{
		base.SetInfo(_data);

		if( null == EnemyInfo )
			EnemyInfo = Info as EnemyData;
	}

	/// <summary>
	/// Stats are multiplied in place, so a second call compounds them; HP 100 becomes 400 after one
	/// call. isBuildUp is set even when EnemyInfo is null.
	/// </summary>
	public void SetEnemyBuildUp()
	{
		if (null != EnemyInfo)
		{
			EnemyInfo.fAtt_ *= 1.5f;
			EnemyInfo.fSkill_ *= 1.5f;
			EnemyInfo.fHp_ *= 4.0f;
			EnemyInfo.fMaxHp_ = EnemyInfo.fHp_;
			EnemyInfo.fSpeed_ *= 1.5f;
			EnemyInfo.fScale_ *= 1.2f;
			trans_.localScale *= EnemyInfo.fScale_;
			EnemyInfo.fRewardGold_ *= 1.5f;
			EnemyInfo.fRewardScroe_ *= 1.5f;

			Invoke("PowerSkillStart", 1.0f);
		}

		isBuildUp = true;
	}

	/// <summary>
	/// Speed is raised by adding 2, while the other stats are multiplied; HP 100 becomes 500.
	/// </summary>
	public void SetEnemyBoss()
	{
		if (null != EnemyInfo)
		{
			EnemyInfo.fAtt_ *= 2.5f;
			EnemyInfo.fSkill_ *= 2.5f;
			EnemyInfo.fHp_ *= 5.0f;
			EnemyInfo.fMaxHp_ = EnemyInfo.fHp_;
			EnemyInfo.fSpeed_ += 2.0f;
			EnemyInfo.fScale_ *= 1.4f;
			trans_.localScale *= EnemyInfo.fScale_;
			EnemyInfo.fRewardGold_ *= 2.0f;
			EnemyInfo.fRewardScroe_ *= 2.0f;

			Invoke("PowerSkillStart", 1.0f);
		}

		isBoss = true;
	}

	/****************************************************************************/
	/* 보상 계산                                                                */
	/****************************************************************************/
	private	bool GetProbability(int _iProbability)
	{
		// Random.Range(0, 100) yields 0 to 99 and the test is <=, so a chance of 24 succeeds on 25
		// of the 100 values, and 99 or more always succeeds.
		int randomize = Random.Range(0, 100);
		return (randomize <= _iProbability);
	}

	private void GetItem(eITEMTYPE _type, int _iProbability)
	{
		// The ItemDrop artifact power is truncated to an int and added as percentage points to the
		// base chance.
		int property = _iProbability + (int)gArtifact.GetPower(eARTIFACT.ItemDrop);
		if (GetProbability(property))
		{
			switch (_type)
			{
			case eITEMTYPE.Equip:	FightManager.Inst.PushRewardScore(eGetRewardScore.Equip,  1, this);	break;
			case eITEMTYPE.Potion:	FightManager.Inst.PushRewardScore(eGetRewardScore.Potion, 1, this);	break;
			}
		}
	}

	private void GetGold()
	{
		int score = (int)EnemyInfo.fRewardGold_;

		FightManager.Inst.PushRewardScore(eGetRewardScore.Gold, score, this);
	}

	private void GetMiracle(int _iProbability)
	{
		int property = _iProbability + (int)gArtifact.GetPower(eARTIFACT.Miracle);
		if (GetProbability(property))
		{
			FightManager.Inst.PushRewardScore(eGetRewardScore.Miracle, 1, this);
		}
	}

	/****************************************************************************/
	/* 충돌 함수                                                                */
	/****************************************************************************/
	private void OnTriggerStay2D(Collider2D _col)
	{
		// 충돌 할수 없는 상태
		if ((null == _col)||
			(false == Spawn))
			return;
		
		// No attack happens while PushFrame is above zero.
		if (PushFrame > 0.0f)
			return;
		
		// 히어로와 충돌 체크
		if (_col.gameObject.CompareTag("Unit"))
		{
			cUnit unit = _col.gameObject.GetComponent<cUnit>();
			
			// Heroes flagged as not collidable are not attacked.
			if( false == unit.IsColsPossible )
				return;
			
			OnAttack(unit);
		}
	}
}
