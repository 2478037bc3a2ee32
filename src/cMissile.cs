/*
 * Drives one projectile from launch to removal. An Initialize overload copies the damage pair,
 * resolves type, sprite, speed and scale, picks the opposing unit list from the attacker's tag,
 * and activates the missile at once or after a delay. Activation places it on the attacker, aims
 * it at the target and, for every type except CITE, schedules removal after 2.5 seconds. Update
 * moves it according to its type. A trigger hit on the opposing side applies the damage, after
 * which CITE may jump on to further targets.
 */
using UnityEngine;
using System.Collections.Generic;

public class cMissile : cBaseObject
{
	/// <summary>
	/// Launch direction captured at activation; only the straight-flight default branch uses it.
	/// </summary>
	private Vector3	vLook		= Vector3.zero;
	
	private bool isSpear_			= false;	//spears(long thin stick)
	private bool isRotation_ 		= false;	//rotation
	
	private eMISSILETYPE curruntId_	= eMISSILETYPE.MAX;
	private float fSpeed_			= 10.0f;
	private float fScale_			= 1f;
	
	private CallbackUnit cb_	= null;
	private cUnit invader_		= null;		//attacker
	private cUnit target_		= null;		//defender
	
	private List<cMover> targetList_ = null;
	private string invaderTag_ = string.Empty;
	private tagPairHp pairHp_;
	
	#region "Missile Attribute"
	private int iHitCount			= 0;
	#endregion "Missile Attribute"
	
	
	protected override void Awake()
	{
		base.Awake();
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Guided types chase the target at constant speed, and ROTGUIDE types interpolate
		// deltaTime * fSpeed_ of the way toward it each frame. Any other type moves fSpeed_ units
		// per frame along vLook, whatever the frame time. A guided missile is removed once its
		// target is null.
		switch ( curruntId_ )
		{
		case eMISSILETYPE.DIRGUIDE:
		case eMISSILETYPE.ROT_DIRGUIDE:
		case eMISSILETYPE.CITE:
			if ( target_ == null )
			{
				DestroyEffect();
				break;
			}

			trans_.position = Vector3.MoveTowards( trans_.position, target_.trans_.position, Time.deltaTime * fSpeed_ );
			break;

		case eMISSILETYPE.ROTGUIDE:
		case eMISSILETYPE.ROT_ROTGUIDE:
			if ( target_ == null )
			{
				DestroyEffect();
				break;
			}

			trans_.position = Vector3.Slerp( trans_.position, target_.trans_.position, Time.deltaTime * fSpeed_ );
			break;

		default:
			trans_.localPosition += vLook.normalized * fSpeed_;
			break;
		}
		
		if ( isRotation_ )
		{
			Vector3 euler = trans_.localEulerAngles;
			euler.z += 30f;
			gameObject.transform.localEulerAngles = euler;
		}
	}
	
	private void CollisionComplete()
	{
		FightManager.Inst.UpdateHpByCritical( pairHp_ );

		// CITE jumps at most three times. It takes the first listed unit that is not the current
		// target, so it can return to a unit it hit earlier. Each jump retargets the pair and
		// multiplies the speed by 1.2: 1.5, 1.8, 2.16, 2.592.
		if ( (curruntId_ == eMISSILETYPE.CITE) && (targetList_ != null) )
		{
			if ( (iHitCount < 3) && (targetList_.Count > 0) )
			{
				cUnit pNext = null;
				for ( int i=0; i<targetList_.Count; ++i )
				{
					cUnit pick = targetList_[i].m_characterInfo_;
					if ( target_ == pick )
						continue;

					pNext = pick;
					break;
				}

				if ( pNext != null )
				{
					target_ = pNext;
					pairHp_.target_ = target_;
					fSpeed_ *= 1.2f;
					++iHitCount;
					return;
				}
			}
		}

		base.StopAllCoroutines();
		DestroyEffect();
	}
	
	
	
	#region "Properties Function"
	/// <summary>
	/// The missile type ends up as the skill's ID, not _id. Speed is 13 except for CITE, which gets
	/// 1.5, and a null skill removes the missile.
	/// </summary>
	public void Initialize( eMISSILETYPE _id, tagPairHp _pair, SkillData _skillInfo, float _fDelay = 0f )
	{
		curruntId_ = _id;
		pairHp_ = new tagPairHp(_pair);
		
		if ( _skillInfo != null )
		{
			float fSpeed = 13f;
			switch ( (eMISSILETYPE)_skillInfo.iID_ )
			{
			case eMISSILETYPE.CITE:
				fSpeed = 1.5f;
				break;
			}
			Initialize( (eMISSILETYPE)_skillInfo.iID_, _skillInfo.sprite_, pairHp_.invader_ , pairHp_.target_, fSpeed, 1f, _fDelay );
		}
		else
			DestroyEffect();
	}
	
	/// <summary>
	/// Initialize the specified _id, _pair, _attStyle and _fDelay.
	/// </summary>
	/// <param name="_id">_id.</param>
	/// <param name="_pair">_pair.</param>
	/// <param name="_attStyle">_att style. attack's style</param>
	/// <param name="_fDelay">_f delay.</param>
	public void Initialize( eMISSILETYPE _id, tagPairHp _pair, AttackStyle _attStyle, float _fDelay = 0f )
	{
		curruntId_ = _id;
		pairHp_ = new tagPairHp(_pair);
		
		if ( _attStyle != null )
		{
			Initialize( (eMISSILETYPE)_attStyle.iID_, _attStyle.sprite_, pairHp_.invader_ , pairHp_.target_, _attStyle.fLauncherSpeed_, _attStyle.fScale_, _fDelay );
		}
		else
			DestroyEffect();
	}
	
	public void Initialize( eMISSILETYPE _id, string _sprite, cUnit _invader, cUnit _target, float _fSpeed, float _fScale, float _fDelay = 0f )
	{
		curruntId_ = _id;
		invader_ = _invader;
		invaderTag_ = invader_ != null ? invader_.tag : string.Empty;
		target_ = _target;
		spriteName_ = _sprite;
		fSpeed_ = _fSpeed;
		fScale_ = _fScale;
		
		spriteObj_.spriteName = _sprite;
		if ( curruntId_ == eMISSILETYPE.MAGIC )
			spriteObj_.spriteName = string.Format("{0}_0", spriteName_);

		// An Enemy attacker targets connectList_ and a Unit attacker targets monsterList_; any
		// other tag keeps the previous list.
		if ( invaderTag_.CompareTo("Enemy") == 0 )
			targetList_ = MoverManager.Inst.connectList_;
		else if ( invaderTag_.CompareTo("Unit") == 0 )
			targetList_ = MoverManager.Inst.monsterList_;

		spriteObj_.MakePixelPerfect();
		
		// A delayed missile stays hidden until Invoke runs SetActiveMissile.
		if ( _fDelay <= 0f )
			SetActiveMissile();
		else
		{
			go_.SetActive(false);
			Invoke( "SetActiveMissile", _fDelay );
		}
	}
	#endregion "Properties Function"
	
	
	#region "Functioning"
	private void SetActiveMissile()
	{
		if ( !invader_ ||
		     !target_ )
		{
			DestroyEffect();
			return;
		}
		go_.SetActive(true);

		SetPosition( invader_.trans_.localPosition );

		vLook = (target_.trans_.localPosition - trans_.localPosition);
		// Turns the sprite toward the target; a target straight above gives Atan2 90 degrees.
		float fAngle = Mathf.Atan2(vLook.y, vLook.x) * Mathf.Rad2Deg;
		trans_.localRotation = Quaternion.Euler( new Vector3( 0, 0, fAngle ) );
		trans_.localScale = Vector3.one * fScale_;

		switch ( curruntId_ )
		{
		case eMISSILETYPE.SPEAR:
			isSpear_ = true;
			break;

		case eMISSILETYPE.ROTATION:
		case eMISSILETYPE.ROT_DIRGUIDE:
		case eMISSILETYPE.ROT_ROTGUIDE:
		case eMISSILETYPE.CITE:
			isRotation_ = true;
			break;
			
		case eMISSILETYPE.MAGIC :
			EffectData data = nMonoSingleton<DataTable>.Instance.GetEffectTable(spriteName_);
			if ( data != null )
			{
				iSpriteId_		= 0;
				trans_.localScale 	= data.vScale_;
				Frame			= data.fTime_;
				if ( data.iCount_ <= 0 )
					data.iCount_ = FindSpriteCount();
				iSpriteMax_		= data.iCount_;
			}

			// Frame names are built on this prefix, and the animation coroutine runs only when
			// there is more than one frame.
			spriteName_ = spriteName_ + "_";
			if ( iSpriteMax_ > 1 )
				StartCoroutine( UpdateSprteProgress() );
			break;		
		}
		
		nMonoSingleton<AudioManager>.Instance.PlayMissileSfx( spriteName_ );

		// CITE has no timeout and lives until its chain ends or its target is lost.
		switch ( curruntId_ )
		{
		case eMISSILETYPE.CITE:
			break;

		default:
			Invoke ("DestroyEffect", 2.5f );
			break;
		}
	}
	
	private void DestroyEffect()
	{
		StopAllCoroutines();
		nMonoSingleton<ObjectManager>.Instance.RemoveCloneObject(this);
	}
	#endregion "Functioning"
	
	#region "nGUI Event Function"
	void OnTriggerEnter2D( Collider2D _col )
	{
		switch ( _col.tag )
		{
		case "Brick" :
			DestroyEffect();
			break;
			
		default :
		{
			if ( invader_ == null )
			{
				DestroyEffect();
				return;
			}
			
			if ( invaderTag_.CompareTo("Unit") == 0 && 
			    _col.CompareTag("Enemy"))
			{
				// Hits count only against the opposing tag. The pending 2.5 second removal is
				// cancelled first, because CollisionComplete now decides how the missile ends.
				CancelInvoke("DestroyEffect");
				CollisionComplete();
			}
			else if ( invaderTag_.CompareTo("Enemy") == 0 &&
			         		_col.CompareTag("Unit"))
			{
				CancelInvoke("DestroyEffect");
				CollisionComplete();
			}
		}
			break;
		}
	}
	#endregion "nGUI Event Function"
}
