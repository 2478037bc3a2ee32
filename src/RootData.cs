/*
 * Plain data records for the game's tables: units, heroes, enemies, summons, skills, attack
 * styles, maps, talks and intros. BaseData holds the index, name, sort and visibility fields that
 * every record shares. The unit classes copy through a virtual Compare, where each subclass runs
 * the base copy and then adds its own fields. A call on a HeroData or EnemyData target therefore
 * also copies the derived fields when the source has the same type.
 */
using UnityEngine;
using System.Collections.Generic;


[System.Serializable]
public abstract class BaseData
{
    public int Iindex_ = 0;
    public int iName_ = 0;
    public int iSort_ = 0;
    public bool isShow_ = true;

    public BaseData()
    {
    }
    /// <summary>
    /// Copies only the four shared fields; subclasses fill in the rest.
    /// </summary>
    public BaseData(BaseData _data)
    {
        Iindex_ = _data.Iindex_;
        iName_ = _data.iName_;
        isShow_ = _data.isShow_;
        iSort_ = _data.iSort_;
    }
};

public class TextData : BaseData
{
    public TextData()
    {
    }
}

//===========================================
public class UnitData : BaseData
{
    /// <summary>
    /// Type, style and class default to MAX until the data is filled in.
    /// </summary>
    public eUNITTYPE unitType_ = eUNITTYPE.MAX;
    public eUNITSTYLE unitStyle_ = eUNITSTYLE.MAX;
    public eUNITCLASS unitClass_ = eUNITCLASS.MAX;
    public float fScale_ = 1f;
    public string info_;
    public string sprite_;

    public string skillDesc_;
    public string hit_;
    public string die_;
    
    /// <summary>
    /// Level and speed start at 1, while the stat values start at 0 until they are filled in.
    /// </summary>
    public int iRank_ = 0;
    public int iLevel_ = 1;
    public float fDwelltime_ = 0f;
    public float fAtt_ = 0f;
    public float fSkill_ = 0f;
    public float fHp_ = 0f;
    public float fMaxHp_ = 0f;
    public float fSpeed_ = 1f;
    public int iCriticalRate_ = 10;
    public int iAvoide_ = 10;
    public eUNITSTYLE immunityAttack_ = eUNITSTYLE.MAX;

    public float fRatioAtt_ = 0f;
    public float fRatioSkill_ = 0f;
    public float fRatioHp_ = 0f;
    public AttackStyle pAttack_;
    public SkillInfo pSkill_;


    public UnitData()
    {
    }
    /// <summary>
    /// The base constructor copies the shared fields, and Compare copies everything.
    /// </summary>
    public UnitData(UnitData _data)
        : base(_data)
    {
        Compare(_data);
    }
    /// <summary>
    /// Copies _data's fields into this instance. pAttack_ and pSkill_ are shared references, not
    /// clones.
    /// </summary>
    public virtual void Compare(UnitData _data)
    {
        Iindex_ = _data.Iindex_;
        iName_ = _data.iName_;
        isShow_ = _data.isShow_;
        iSort_ = _data.iSort_;
        unitType_ = _data.unitType_;
        unitStyle_ = _data.unitStyle_;
        unitClass_ = _data.unitClass_;
        fScale_ = _data.fScale_;
        info_ = _data.info_;
        sprite_ = _data.sprite_;
        skillDesc_ = _data.skillDesc_;
        hit_ = _data.hit_;
        die_ = _data.die_;
        iRank_ = _data.iRank_;
        iLevel_ = _data.iLevel_;
        fDwelltime_ = _data.fDwelltime_;
        fAtt_ = _data.fAtt_;
        fSkill_ = _data.fSkill_;
        fHp_ = _data.fHp_;
        fMaxHp_ = _data.fMaxHp_;
        fSpeed_ = _data.fSpeed_;
        iCriticalRate_ = _data.iCriticalRate_;
        iAvoide_ = _data.iAvoide_;
        immunityAttack_ = _data.immunityAttack_;
        fRatioAtt_ = _data.fRatioAtt_;
        fRatioSkill_ = _data.fRatioSkill_;
        fRatioHp_ = _data.fRatioHp_;
        pAttack_ = _data.pAttack_;
        pSkill_ = _data.pSkill_;
    }
};
//===========================================
public class HeroData : UnitData
{
    public int iCatch_ = 0;
    public int iEvolutionID_ = 0;

    public HeroData()
    {
    }
    /// <summary>
    /// Chains to the parameterless base, so all copying, shared fields included, happens in
    /// Compare.
    /// </summary>
    public HeroData(HeroData _data)
    {
        Compare(_data);
    }
    public override void Compare(UnitData _data)
    {
        base.Compare(_data);
        // When _data is a plain UnitData the cast gives null, and iCatch_ and iEvolutionID_ keep
        // their current values.
        HeroData info = _data as HeroData;
        if (info != null)
        {
            iCatch_ = info.iCatch_;
            iEvolutionID_ = info.iEvolutionID_;
        }
    }
};
//===========================================
public class EnemyData : UnitData
{
    public eENEMYTYPE enemyType_;
    public int iAdventStage_ = 0;
    public float fRewardGold_ = 0f;
    public float fRewardScroe_ = 0f;
    /// <summary>
    /// The constructor does not create this list, so it stays null until it is assigned.
    /// </summary>
    public List<SkillInfo> pSkillAddList_;
    public EnemyData()
    {
    }
    public EnemyData(EnemyData _data)
    {
        Compare(_data);
    }
    public override void Compare(UnitData _data)
    {
        base.Compare(_data);
        // _data must be an EnemyData: for any other UnitData the cast gives null and the next line
        // throws NullReferenceException.
        EnemyData info = _data as EnemyData;
        enemyType_ = info.enemyType_;
        iAdventStage_ = info.iAdventStage_;
        fRewardGold_ = info.fRewardGold_;
        fRewardScroe_ = info.fRewardScroe_;
        // The list is shared with the source, not copied, so adding to one changes both.
        pSkillAddList_ = info.pSkillAddList_;
    }
};

//===========================================
public class SummonData : UnitData
{
    public SummonData()
    {
    }
};

public class SkillInfo
{
    public int iID_ = 0;
    public float fAttribute_ = 0f;
    public float fRange_ = 0f;
    public int iTargetCnt_ = 0;

    public SkillInfo()
    {
    }

    /// <summary>
    /// Sets every field in one call; the parameterless form leaves them all at zero.
    /// </summary>
    public SkillInfo(int _iID, float _fAttribute, float _fRange, int _iTargetCnt)
    {
        iID_ = _iID;
        fAttribute_ = _fAttribute;
        fRange_ = _fRange;
        iTargetCnt_ = _iTargetCnt;
    }
}
public class SkillData : BaseData
{
    public string icon_ = string.Empty;
    public string sprite_ = string.Empty;
    public int iDesc_ = 0;
    public int iVitality_ = 0;

    public int iType_ = 0;
    public int iID_ = 0;
    public float fActionTime_ = 0f;
    public float fActionRange_ = 0f;
    public int iTargetID_ = 0;
    public int iOption_ = 0;
    public string actID_;
    public string hitID_;
    public SkillData()
    {
    }
    /// <summary>
    /// Only the type is set; every other field keeps its default.
    /// </summary>
    public SkillData(int _iType)
    {
        iType_ = _iType;
    }
}

public class AttackStyle : BaseData
{
    public int iUnitType_ = 0;
    public int iID_ = 0;
    public string sprite_;
    public float fTime_ = 0f;
    public float fRange_ = 0f;
    public int iTargetCnt_ = 0;
    public int iLauncherCnt_ = 0;
    public float fScale_ = 0f;
    public float fLauncherSpeed_ = 0f;
    public string actID_;
    public string hitID_;
}
//===========================================
public class MapData : BaseData
{
    public eSTAGETYPE type_;
    public int iWave = 0;
    public int iRewardHero_ = 0;
    public int iRewardStage_ = 0;
    /// <summary>
    /// Fixed at eight slots per map; writing to a ninth index throws.
    /// </summary>
    public int[] iEnemy_ = new int[8];
    public int iTalkStart_ = 0;
    public int iTalkEnd_ = 0;
    public int iLevel_ = 0;
    public int iStartUnit_ = 0;
    public int iBoss_ = 0;
    public eBRICKTYPE brickType_ = eBRICKTYPE.MAX;
    public int iBrickCount_ = 0;

    public MapData()
    {
    }
}
//===========================================
public class TerrainData : BaseData
{

    public TerrainData()
    {
    }
}
//===========================================


//===========================================
//===========================================

public class TalkData : BaseData
{
    public eTALKTYPE talkType_;
    /// <summary>
    /// Created empty so a new instance can be filled without a null check.
    /// </summary>
    public List<TalkInfo> talkList_ = new List<TalkInfo>();
    public TalkData()
    {
    }
}
public class TalkInfo
{
    public int iTo_ = 0;
    public int iSand_ = 0;
    public string talk_;
}
//===========================================
public class IntroData : BaseData
{
    public eTALKTYPE talkType_;
    public List<IntroInfo> introList_ = new List<IntroInfo>();
    public IntroData()
    {
    }
}

public class IntroInfo
{
    public eINTROTYPE type_;
    /// <summary>
    /// Each intro step gets its own unit id list, created empty.
    /// </summary>
    public List<int> unitList_ = new List<int>();
    public string text_;
}
