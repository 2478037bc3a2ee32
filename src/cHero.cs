/*
 * Hero unit whose combat values layer artifact powers, equipped items and fever state over the
 * base unit's values. MainConnectSuccess turns the head gauge green and starts the attack
 * coroutine with an interval shortened by the style's speed artifact. For rank 2 and up it also
 * schedules ResetUnit after the dwell time. Heroes attack enemies on contact only when connected
 * or at rank 2 or above. SetInfo reports a hero whose sprite lies fully outside the object
 * camera's view.
 */
using UnityEngine;

public class cHero : cUnit 
{
	public void MainConnectSuccess()
	{
		if (Head != null)
		{
			Head.SetGaugeStyle(cUnitHead.eHEADSTYLE.Green);
			Head.SetUnitTypeActive(false);
		}

		if( null != Info.pAttack_ && null == cAttackStyle_ )
		{
			float attack_frame			= Info.pAttack_.fTime_;
			float	 property		= 0.0f;
			switch (info_.unitStyle_)
			{
			case eUNITSTYLE.Bow:
				property = (attack_frame * gArtifact.GetPower(eARTIFACT.RangeSpd));
				break;
			case eUNITSTYLE.Magician:
			case eUNITSTYLE.Heal:
				property = (attack_frame * gArtifact.GetPower(eARTIFACT.MagicSpd));
				break;
			}
			// The interval shrinks by a fraction of itself: fTime_ 1.0 with artifact power 0.2
			// waits 0.8 seconds. Other styles keep the full time.
			sAttackUpdate_	= new WaitForSeconds(attack_frame - property);
			cAttackStyle_	= StartCoroutine(AttackProcess(Info.pAttack_));
		}


		if (Info.iRank_ >= 2)
		{
			HeroData pHeroData = Info as HeroData;
			if( pHeroData != null )
			{
				// Cancelling first leaves only one pending ResetUnit and restarts the dwell timer.
				CancelInvoke("ResetUnit");
				Invoke("ResetUnit", pHeroData.fDwelltime_);
			}
		}
		gMission.AddMission( eQUESTTYPE.RankUp,	Info.Iindex_, 1);

	}

	public override float GetAttack()
	{
		float attack_pwr = base.GetAttack();

		attack_pwr *= Fight.Fever.FeverPower;

		return attack_pwr;
	}
	public override float GetSpeed()
	{	
		float speed = base.GetSpeed();
		float property = speed * gArtifact.GetPower(eARTIFACT.MoveSpd);
		// During fever the speed is a fixed 1.5 whatever the base speed. Otherwise the base speed
		// grows by the MoveSpd fraction, so 2.0 with power 0.25 gives 2.5.
		return (Fight.Fever.isFever ? 1.5f : speed + property);
	}
	public override int GetCriticalRate()
	{
		if (Fight.Fever.isFever)
			return 100;

		return base.GetCriticalRate();
	}
	public override float GetCriticalPower()
	{
		float ciritical_power = base.GetCriticalPower();
		float amulet_equip    = FightManager.Inst.EquipItem.GetAttribute(eEQUIPINDEX.Amulet);
		return (ciritical_power + amulet_equip);
	}
	public override int GetAvoide()
	{
		// The base result is discarded; avoidance is the hero's own iAvoide_ plus the truncated
		// ring attribute.
		base.GetAvoide();
		int hero_avodie = info_.iAvoide_;
		
		float ring_equip = FightManager.Inst.EquipItem.GetAttribute(eEQUIPINDEX.Ring);
		
		return (hero_avodie + (int)ring_equip);
	}
	public override void  ResetPushFrame()
	{
		base.ResetPushFrame();

		float removeTime = PushFrame;
		// PushFrame is cut by the MeleeSpd fraction, so 1.0 with power 0.3 leaves 0.7.
		removeTime *= gArtifact.GetPower(eARTIFACT.MeleeSpd);

		PushFrame -= removeTime;
	}

	public override void SetInfo(UnitData _data)
	{
		base.SetInfo(_data);
		CollisionCamera();
	}

	/****************************************************************************/
	/* 유닛 생성 시 필요한 요소들                                               */
	/****************************************************************************/
	public override bool IsDead
	{
		get { return isDead_; }
		set
		{
			if( true == value )
			{
			}

			isDead_ = value;
		}
	}

	public override void SetBattleInit(FightManager _instance)
	{
		base.SetBattleInit(_instance);

		if ( null != Fight )
		{
			Buff = Fight.HeroBuff;
			Debuff = Fight.HeroDebuff;
		}
	}

	protected override void Awake()
	{
		base.Awake();
		mover_ = new cMover(this);
	}

	protected override void Update() { base.Update(); }
	
	/****************************************************************************/
	/* 충돌 함수                                                                */
	/****************************************************************************/
	private void OnTriggerStay2D(Collider2D _col)
	{
		// 충돌 할수 없는 상태
		if ((null == _col)||
			(false == Spawn))
			return;

		if (PushFrame > 0.0f)
			return;
			
		// 적과 충돌 체크
		if (_col.gameObject.CompareTag("Enemy"))
		{
			cUnit target = _col.gameObject.GetComponent<cUnit>();

			// 스피닝탑, 브론즈는 계속 덤빈다
			if( Mover.IsConnect || Info.iRank_ >= 2 )
				OnAttack(target);
		}
	}

	private void CollisionCamera()
	{
		Camera camera		= nMonoSingleton<CameraManager>.Instance.oCam;
		Vector3 camera_pos	= camera.transform.localPosition;

		Vector3 localPos = trans_.localPosition;

		float half_x = spriteObj_.localSize.x / 2.0f;
		// A 360-unit margin on either side of the camera x bounds the checked strip. Half the
		// sprite width is added so the hero counts as outside only when its whole sprite is past
		// the edge.
		if(( localPos.x + half_x) < (camera_pos.x - 360.0f) )
		{
			nMonoSingleton<GraphicSystem>.Instance.PushMessege( new Messaging.MSG_BattleHeroPos(eDIRECTION.LEFT, this) );
		}
		else if(( localPos.x - half_x) > (camera_pos.x + 360.0f) )
		{
			nMonoSingleton<GraphicSystem>.Instance.PushMessege( new Messaging.MSG_BattleHeroPos(eDIRECTION.RIGHT, this) );
		}
		else
		{
		}
	}

	private void LinkHero()
	{
		MoverManager.Inst.LinkHero(this.Mover);
	}
}
