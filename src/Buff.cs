/*
 * Tracks a unit's buffs. cBuffControl keeps at most one cBuff per eBUFFTYPE in an array indexed by
 * type, so pushing a type again stacks onto the entry already held. Buffs pushed with a positive
 * duration also go into a list that Update counts down every frame until they are terminated. The
 * skill overload of PushBuff adds extra effects, such as raising the targets' HP and attaching a
 * particle to the owner.
 */
using UnityEngine;
using System.Collections.Generic;


public class cBuff
{
	public int iType_;
	public float fAttribue_;
	public float fLimit_;
	public float fFrame_;

	public string sprite_;

	public cBuff() {}
	public cBuff( eBUFFTYPE _type, float _fAttribue, float _fLimit = 0f )
	{
		iType_		= (int)_type;
		fAttribue_	= _fAttribue;
		fLimit_		= _fLimit;
	}

	/// <summary>
	/// Adds frame time, and each time a full second has built up it resets the timer and takes one
	/// second off fLimit_. It returns false once fLimit_ is at or below zero, so fLimit_ 3 expires
	/// on the third elapsed second.
	/// </summary>
	public bool UpdateDuration()
	{
		fFrame_ 	+= Time.deltaTime;
		
		if ( fFrame_ >= 1f )
		{
			fFrame_	 	= 0f;
			fLimit_		--;
		}

		if ( fLimit_ <= 0f )
			return false;

		return true;
	}

	public void Terminate()
	{
		fFrame_ = 0f;
	}
}

public class cBuffControl
{
	private List<cMover> pTargetList_;
	public int iActiveCount { get; set; }

	private cBuff[] buffArray_			= new cBuff[(int)eBUFFTYPE.MAX];
	private List<cBuff> endList_ 		= new List<cBuff>();

	public cBuffControl ()
	{
		iActiveCount = 0;
	}

	public cBuffControl ( List<cMover> _pList ) : this ()
	{
		pTargetList_ = _pList;
	}

	public void Update()
	{
		if ( endList_.Count <= 0 )
			return;

		// Terminate already takes the expired buff out of endList_, so the index steps back to
		// visit the entry that slid into its place.
		for ( int i=0; i<endList_.Count; ++i )
		{
			cBuff info = endList_[i];

			if ( !info.UpdateDuration() )
			{
				Terminate( info );
				endList_.Remove( info );
				--i;
				if ( endList_.Count <= 0 )
					endList_.Clear();
				continue;
			}
		}
	}

	public void TerminateAll()
	{
		// Empty slots reach Terminate as null and are skipped, so iActiveCount drops only for
		// buffs actually held.
		for( int i=0; i<(short)eBUFFTYPE.MAX; ++i )
		{
			Terminate( (eBUFFTYPE)i );
		}
	}

	public void Terminate( cBuff _pBuff )
	{
		if ( _pBuff == null )
			return;

		_pBuff.Terminate();
		// Frees the slot so IsEquals reports false and takes the buff off the countdown; the counter
		// drops per terminated buff.
		buffArray_[_pBuff.iType_] = null;
		endList_.Remove( _pBuff );
		_pBuff = null;
		iActiveCount--;
	}

	public void Terminate( eBUFFTYPE _type )
	{
		cBuff info = buffArray_[(int)_type];
		Terminate( info );
	}

	public bool IsEquals( eBUFFTYPE _type )
	{
		return buffArray_[(int)_type] != null;
	}
	#region "Buff event function"
	/// <summary>
	/// Adds the pair's signed amount to the shield and leaves the pair untouched. For example,
	/// shield 50 and amount -80 leave -30, which ends the shield while the full -80 still goes
	/// through.
	/// </summary>
	public void ShieldHp( ref tagPairHp _pair )
	{
		cBuff info = buffArray_[(int)eBUFFTYPE.SHIELD];
		if ( info != null )
		{
			info.fAttribue_ += _pair.fAttribue_;
			if ( info.fAttribue_ <= 0f )
				Terminate( eBUFFTYPE.SHIELD );
		}
	}

	public void ShieldHp( ref float _fAttribue )
	{
		cBuff info = buffArray_[(int)eBUFFTYPE.SHIELD];
		// Shield 50 with -20 leaves 30 and hands back 0. Shield 50 with -80 leaves -30, hands back
		// -30 and ends the shield.
		if ( info != null && _fAttribue < 0f )
		{
			info.fAttribue_ += _fAttribue;
			// Hands back the damage the shield could not hold; a heal passes it untouched.
			_fAttribue = Mathf.Min( info.fAttribue_, 0f );
			if ( info.fAttribue_ <= 0f )
				Terminate( eBUFFTYPE.SHIELD );
		}
	}

	public float GetBuffAttribute( eBUFFTYPE _type )
	{
		cBuff info = buffArray_[(int)_type];

		return info != null ? info.fAttribue_ : 0f;
	}

	public string GetBuffIcon( eBUFFTYPE _type )
	{
		cBuff info = buffArray_[(int)_type];
		
		return info != null ? info.sprite_ : string.Empty;
	}
	#endregion "Buff event function"

	public void PushBuff( eBUFFTYPE _ID, float _fAttribue, float _fLimit )
	{
		short sNum = (short)_ID;
		// The counter rises once per new buff; a stack onto an existing buff leaves it.
		if ( buffArray_[sNum] == null )
		{
			++iActiveCount;
			buffArray_[sNum] = new cBuff( _ID, _fAttribue, _fLimit );
		}
		else
		{
			buffArray_[sNum].iType_ = sNum;
			buffArray_[sNum].fAttribue_ += _fAttribue;
			buffArray_[sNum].fLimit_ += _fLimit;
		}

		// Only a push with a positive duration joins the countdown, and the Contains check stops a
		// stacked buff from being counted down twice per frame. A buff pushed with no duration
		// stays until it is terminated.
		if ( _fLimit > 0f )
		{
			if ( !endList_.Contains( buffArray_[sNum] ) )
				endList_.Add( buffArray_[sNum] );
		}
		buffArray_[sNum].sprite_ = DataDescription.GetSkillIcon( _ID );
	}

	public void PushBuff( SkillData _pSkill, float _fAttribue, float _fLimit, cUnit _pOwner )
	{
		// The skill ID is used directly as the buff type and slot index, and the skill's own icon
		// replaces the one the type overload set.
		short sNum = (short)_pSkill.iID_;
		PushBuff( (eBUFFTYPE)sNum, _fAttribue, _fLimit );
		buffArray_[sNum].sprite_ = DataDescription.GetSkillIcon( _pSkill );
		cBuff cb = buffArray_[sNum];
		
		cParticle pPar = null;
		switch ( (eBUFFTYPE)cb.iType_ )
		{
		case eBUFFTYPE.ATKBUFF :
		{
			if ( IsEquals( eBUFFTYPE.SKILLBUFF ) )
				_fAttribue *= 0.5f;

			//Particle
			pPar = nMonoSingleton<ObjectManager>.Instance.LoadParticle(ePARTICLE.BuffAtk, null);
		}
			break;

		case eBUFFTYPE.HPBUFF :
		{
			if ( IsEquals( eBUFFTYPE.SKILLBUFF ) )
				_fAttribue *= 2f;

			// pTargetList_ is set only by the list constructor. Each target's HP and max HP rise
			// by the amount, which is doubled while SKILLBUFF is held, so 100 becomes +200.
			for ( int i=0; i<pTargetList_.Count; ++i )
			{
				cUnit pUnit = pTargetList_[i].m_characterInfo_;
				pUnit.Info.fHp_ += _fAttribue;
				pUnit.Info.fMaxHp_ += _fAttribue;
			}

			//Particle
			pPar = nMonoSingleton<ObjectManager>.Instance.LoadParticle(ePARTICLE.BuffHp, null);
		}
			break;

		case eBUFFTYPE.SKILLBUFF :

			pPar = nMonoSingleton<ObjectManager>.Instance.LoadParticle(ePARTICLE.BuffSpell, null);

			break;

		case eBUFFTYPE.SHIELD :

			pPar = nMonoSingleton<ObjectManager>.Instance.LoadParticle(ePARTICLE.BuffShield, null);

			break;

		case eBUFFTYPE.HASTE :

			pPar = nMonoSingleton<ObjectManager>.Instance.LoadParticle(ePARTICLE.BuffHaste, null);

			break;

		case eBUFFTYPE.CRITICAL :

			pPar = nMonoSingleton<ObjectManager>.Instance.LoadParticle(ePARTICLE.BuffCritical, null);
			break;
		}
		
		// The particle follows the owner's transform; types without a case load none.
		if ( pPar != null )
			pPar.SetTransformOwner( _pOwner.trans_ );
	}
}
