/*
 * Mirrors the buff control for debuffs, holding one cDebuff per eDEBUFFTYPE in an array and
 * counting every pushed debuff down in a list. Each elapsed second raises a tick flag that Update
 * consumes to deal bleed damage to every target. Each push plays a sound chosen by type, and a
 * held STERN makes IsImpossoble report true.
 */
using UnityEngine;
using System.Collections.Generic;

public class cDebuff
{
	public eDEBUFFTYPE type_;
	public float fAttribue_;
	public float fLimit_;
	public float fFrame_;
	public bool  bHit_;

	public string sprite_;

	public cDebuff() {}
	public cDebuff( eDEBUFFTYPE _type, float _fAttribue, float _fLimit )
	{
		type_		= _type;
		fAttribue_	= _fAttribue;
		fLimit_		= _fLimit;
	}

	/// <summary>
	/// Returns false only when the time is spent and no tick is pending, so the last second's tick
	/// is still handled. With fLimit_ 1, the limit reaches 0 with bHit_ set, Update bleeds and
	/// clears the flag, and the debuff expires on the next frame.
	/// </summary>
	public bool UpdateDuration()
	{
		fFrame_ += Time.deltaTime;
		
		if ( fFrame_ >= 1f )
		{
			bHit_		= true;
			fFrame_		= 0f;
			fLimit_		--;
		}

		if ( fLimit_ <= 0f && !bHit_ )
			return false;

		return true;
	}
}

public class cDeBuffControl
{
	private List<cMover> targetList_;
	public int iActiveCount{get;set;}

	private cDebuff[] debuffArray_	= new cDebuff[(int)eDEBUFFTYPE.MAX];
	private List<cDebuff> endList_ = new List<cDebuff>();

	public cDeBuffControl() {}
	public cDeBuffControl(List<cMover> _list) { targetList_ = _list; }

	public void Update ()
	{
		if ( endList_.Count <= 0 )
			return;

		for ( int i=0; i<endList_.Count; ++i )
		{
			cDebuff info = endList_[i];

			if ( !info.UpdateDuration() )
			{
				Terminate( info );
				endList_.Remove( info );
				--i;
				if ( endList_.Count <= 0 )
					endList_.Clear();
				continue;
			}

			if ( info.bHit_ )
			{
				info.bHit_ = false;
				
				switch ( info.type_ )
				{
				case eDEBUFFTYPE.HEMORRHAGE :
					
					// Each tick hits every target with a new pair that has no attacker, the
					// negated amount and a crit rate of 20. targetList_ comes only from the list
					// constructor.
					for ( int j=0; j<targetList_.Count; ++j )
					{
						cUnit unit = targetList_[j].m_characterInfo_;
						tagPairHp pair = new tagPairHp();
						pair.invader_ = null;
						pair.target_ = unit;
						pair.fAttribue_ = -info.fAttribue_;
						pair.iCriRate_ = 20;
						pair.resultType_ = eDAMAGETYPE.Normal;

						FightManager.Inst.UpdateHpByCritical( pair );
					}
					break;

				case eDEBUFFTYPE.STERN :
					break;

				case eDEBUFFTYPE.SLOW :
					break;
				}
			}
		}
	}

	public void TerminateAll()
	{
		for ( int i=0; i<(short)eDEBUFFTYPE.MAX; ++i )
		{
			Terminate( (eDEBUFFTYPE)i );
		}
	}

	public void Terminate( cDebuff _info )
	{
		if ( _info != null ) 
		{
			debuffArray_[(int)_info.type_] = null;
			endList_.Remove( _info );
			_info = null;
			iActiveCount--;
		}
	}
	public void Terminate( eDEBUFFTYPE _type )
	{	
		Terminate( debuffArray_[(int)_type] );
	}
	
	public void PushDebuff( SkillData _pSkill, float _fAttribue, float _fLimit, cUnit _pOwner )
	{
		// Non-positive durations are ignored, so every held debuff is on the countdown list.
		// Stacking adds to the amount and the remaining time, and the sound plays again.
		if ( _fLimit <= 0f )
			return;

		int iid = _pSkill.iID_;
		if ( debuffArray_[iid] == null )
		{
			++iActiveCount;
			debuffArray_[iid] = new cDebuff( (eDEBUFFTYPE)iid, _fAttribue, _fLimit );
			endList_.Add( debuffArray_[iid] );
		}
		else
		{
			debuffArray_[iid].fAttribue_ += _fAttribue;
			debuffArray_[iid].fLimit_ += _fLimit;
		}
		
		debuffArray_[iid].sprite_ = DataDescription.GetSkillIcon( _pSkill );
		PushDebuff( debuffArray_[iid] );
	}
	
	private void PushDebuff( cDebuff _debuff )
	{
		switch ( _debuff.type_ )
		{
		case eDEBUFFTYPE.SLOW :
			nMonoSingleton<AudioManager>.Instance.PlaySfx("Action_Sleep");
			break;
		
		case eDEBUFFTYPE.STERN :
			nMonoSingleton<AudioManager>.Instance.PlaySfx("Action_Stern");
			break;
			
		case eDEBUFFTYPE.HEMORRHAGE :
			nMonoSingleton<AudioManager>.Instance.PlaySfx("Action_hemorrhage");
			break;
		}
	}

	public bool IsEquals( eDEBUFFTYPE _type )
	{
		return debuffArray_[(int)_type] != null;
	}

	public bool IsImpossoble()
	{
		//기절이 우선순위가 높다.			stern first important.
		if ( IsEquals( eDEBUFFTYPE.STERN ) )
			return true;

		return false;
	}

	public string GetDeBuffIcon( eDEBUFFTYPE _type )
	{
		cDebuff info = debuffArray_[(int)_type];
		
		return info != null ? info.sprite_ : string.Empty;
	}
}
