/*
 * Carries one HP change between two units for FightManager: attacker, target, signed amount
 * (negative hurts), critical power and rate, and the resulting damage type.
 */
using UnityEngine;

public struct tagPairHp
{
    public cUnit    invader_;
	public cUnit    target_;
    public float    fAttribue_;
    public float    fCriPower_;
    public int      iCriRate_;
    public eDAMAGETYPE resultType_;
    public tagPairHp(cUnit _target, float _fAtt, float _fCri, int _iCri)
    {
        invader_    = null;
		target_     = _target;
        fAttribue_  = _fAtt;
        fCriPower_  = _fCri;
        iCriRate_   = _iCri;
        resultType_ = eDAMAGETYPE.Normal;
    }
    
    /// <summary>
    /// Builds a plain attack from the invader: an attack of 30 gives fAttribue_ = -30, together
    /// with the invader's critical power and rate.
    /// </summary>
    public tagPairHp(cUnit _invader, cUnit _target)
    {
        invader_    = _invader;
		target_     = _target;
        fAttribue_  = - _invader.GetAttack();
        fCriPower_  = _invader.GetCriticalPower();
        iCriRate_   = _invader.GetCriticalRate();
        resultType_ = eDAMAGETYPE.Normal;
    }

    public tagPairHp(tagPairHp _rhs)
    {
        invader_    = _rhs.invader_;
		target_     = _rhs.target_;
        fAttribue_  = _rhs.fAttribue_;
        fCriPower_  = _rhs.fCriPower_;
        iCriRate_   = _rhs.iCriRate_;
        resultType_ = _rhs.resultType_;
    }
}
