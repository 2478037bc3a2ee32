/*
 * Summoned unit that takes its side from an owner. SetOwner copies the owner's buffs and tag,
 * loads stats from the summon table by the summon's own index, and then starts its lifetime timer
 * and attack coroutine. The Helly class is not collidable, hides its shadow, follows 210 units
 * above its owner each frame and dies when the owner is gone.
 */
using UnityEngine;

public class cSummon : cUnit 
{
	private cUnit		pOwner_;
	private eUNITCLASS	myClass_;
	
	/****************************************************************************/
	/* 시작시 셋팅                                                              */
	/****************************************************************************/
	private void SetTag(string _tag)
	{
		go_.tag = _tag;
	}
	
	private void SetType(eUNITTYPE _type)
	{
		// Unit types other than Enemy, Hero and Hidden leave Buff and Debuff unchanged.
		switch( _type )
		{
		case eUNITTYPE.Enemy:
			Buff   = Fight.EnemyBuff;
			Debuff = Fight.EnemyDebuff;
			break;
		case eUNITTYPE.Hero:
		case eUNITTYPE.Hidden:
			Buff   = Fight.HeroBuff;
			Debuff = Fight.HeroDebuff;
			break;
		default:
			break;
		}

	}

	private void PlaySummon()
	{
		// A zero or negative dwell time means the summon never expires on its own.
		if( Info.fDwelltime_ > 0.0f )
			Invoke("Suicide", Info.fDwelltime_);

		if( null != Info.pAttack_ && null == cAttackStyle_ )
		{
			sAttackUpdate_	= new WaitForSeconds(Info.pAttack_.fTime_);
			cAttackStyle_	= StartCoroutine(AttackProcess(Info.pAttack_));
		}

		// 렐리 특수
		if( this.myClass_ == eUNITCLASS.Helly )
		{
			IsColsPossible = false;

			sprShadow_.gameObject.SetActive(false);
		}
	}

	public void SetOwner(cUnit _owner)
	{
		SetType ( _owner.Info.unitType_ );
		SetTag( _owner.tag );

		// The table lookup uses this summon's own index, read before SetAbillity applies the new
		// data.
		UnitData data = nMonoSingleton<DataTable>.Instance.GetSummonTable ( Info.Iindex_ );
		SetAbillity( _owner.Info.unitType_, data );

		this.pOwner_ = _owner;

		PlaySummon();
	}
	/****************************************************************************/
	/* 레벨업 부터                                                              */
	/****************************************************************************/
	public override void SetInfo(UnitData _data)
	{
		base.SetInfo(_data);
		this.myClass_ = Info.unitClass_;
	}

	public void Suicide()
	{
		this.IsDead = true;
	}

	protected override void Awake()
	{
		base.Awake();
		mover_ = new cMover(this);
	}

	protected override void Update()
	{
		base.Update();

		if( this.myClass_ == eUNITCLASS.Helly )
		{
			// Unity's overloaded equality also treats a destroyed owner as null here, so the
			// summon dies with it.
			if( this.pOwner_ == null )
			{
				this.IsDead = true;
			}else{
				Vector3 pos = this.pOwner_.trans_.localPosition;
				pos.y += 210.0f;
				SetPosition( pos );
			}
		}
	}
}
