using UnityEngine;

public enum eTAB
{
    Home = 0,
    Battle,

    Max
}

public enum eQUEST
{
    First = 0,
    First_Stage_Complite,
    Tutorial_Find,
    Tutorial,
    Hidden,
    Max
}
public static class DEFAULT
{
    public const int iITEMMAXPOINT						= 100;
	public static  Vector3 BASESTARTPOINT				= new Vector3(-600.0f, -320.0f, 0.0f);
}

public enum eBATTLESTATE
{
    LOAD = 0,
    PREVDISPLAY,
    START,
    END,
    CLEAR,

    MAX
}

public enum eBTN_CATEGORY
{
    CHARACTER = 0,
    ITEM,
}

/// <summary>
/// Values are cast from table data, so the order must stay as it is.
/// </summary>
public enum eUNITTYPE
{
    Hero = 0,
    Enemy,
    Hidden,
    Summon,
    MAX,
}


public enum eDIRECTIONSPRITE
{
    LEFT = 0,
    RIGHT,

    MAX,
}

/// <summary>
/// MAX is returned for a zero HP change.
/// </summary>
public enum eDAMAGEINFO
{
    Heal = 0,
    Hurt,
    Shield,

    MAX,
}

public enum eINPUTSTATE
{
    NONE = 0,
    ONPRESS,
    ONDRAG,
    ONRELEASE,
    ONCLICK,
}

public enum eATTACK_STYLE
{
    TARGETATTACK = 0,
    LINEATTACK,
    INFOATTACK,
    DIRECTATTACK
}

public enum eREWARDSTATE
{
    Normal = 0,
    Green      ,
    Blue       ,
    Purple     ,
    Orange     ,
    EscapeGreen ,
    EscapeBlue  ,
    EscapePurple ,
    EscapeOrange ,
    Special ,
    EscapeSpecial ,
    MAX
}

public enum eSTAT
{
    ATTACK = 0,
    SPELL,
    SPEED,
    HP,
}

//===========================================
// 시스템
//===========================================

/// <summary>
/// Scene order: GraphicSystem steps to the previous or next scene with -- and ++.
/// MAX means no scene.
/// </summary>
public enum eSCENEID
{
    LOGO = 0,
    LOBBY,
    GAME,

    MAX,
}

/// <summary>
/// Root objects of GraphicSystem (GameObject[5]), found in this order.
/// </summary>
public enum eAceessGroup
{
    Objects = 0,
    ObjectsPool,
    Effects,
    Ui,
    UiEffects,
}

/// <summary>
/// A non-Real build shows its name on the logo and debug alerts.
/// </summary>
public enum eGAMEBUILD
{
    Real = 0,
    Test,
}

/// <summary>
/// One column per language in the string tables (kor, eng, jap). Saved by name.
/// MAX means not set yet.
/// </summary>
public enum eGAMELANGUAGE
{
    Korea = 0,
    English,
    Japanese,

    MAX,
}

/// <summary>
/// Compared with eGAMELANGUAGE by value.
/// </summary>
public enum eLanguage
{
    KOR = 0,
}

public enum eGAMEMODE
{
    StoryMode = 0,
    RankMode,

    MAX,
}

public enum eGAMESPEED
{
    Normal = 0,
    Slow,
    VerySlow,
    Fast,
}

public enum eGAMESTARTTYPE
{
    GameStart = 0,
    GameClear,
    FeverTime,

    MAX,
}

/// <summary>
/// Saved as an int ("CONTROLTYPE"); a first run reads 0, so 0 is Swife: the battle then opens the
/// control selector and the player picks a scheme. None is -1: it is never loaded back
/// (SaveInfo.LoadControl keeps only values >= 0) and has no hint widget in the battle screen.
/// Indexes the selector markers and the battle hints (uGameProgress.ControllTutorial toggles every index from 0).
/// </summary>
public enum eCONTROLTYPE
{
    None = -1,
    Swife = 0,
    Button,
    ButtonFour,
    VirtualButton,

    MAX,
}

/// <summary>
/// Indexes the option volume labels in this order. Saved by name.
/// </summary>
public enum eOptionType
{
    Bgm = 0,
    Sfx,
}

public enum eALERTTYPE
{
    Normal = 0,
    Warning,
    Error,
    Impact,

    MAX,
}

public enum eLoadingType
{
    Hero = 0,
    Item,
    Artifact,
}

/// <summary>
/// Exactly three, saved by name ("ads_" + name).
/// </summary>
public enum eUNITYADSID
{
    Main = 0,
    ResultGold,
    ResultMiracle,
}

//===========================================
// 리소스
//===========================================

/// <summary>
/// Clips are loaded in this order and indexed by the value; the names are the file names.
/// </summary>
public enum eBGMID
{
    Lobby = 0,
    Battle,
    BattleInfinite,
    Heroic,
}

/// <summary>
/// ResourcesManager load order: Cam_Critical, Cam_Death (emergency), Cam_Point.
/// </summary>
public enum eRES_TEXTUREID
{
    Tex_Critical = 0,
    Tex_Emergency,
    Tex_Point,
}

/// <summary>
/// ResourcesManager load order: Moris, Roboto-Medium.
/// </summary>
public enum eRES_FONTID
{
    font_Moris = 0,
    font_Fritz,
}

/// <summary>
/// Preloaded in this order (the first 10); the name is the prefab "Object/" + name.
/// </summary>
public enum eOBJECT
{
    Terrain = 0,
    UnitLeader,
    UnitHead,
    Effect,
    Missile,
    Revolve,
    ItemBox,
    Enemy,
    Summon,
    Hero,
}

/// <summary>
/// Pool index (ObjectManager.ENUM_MAX slots); the name is the prefab name.
/// </summary>
public enum eOBJECTPOOL
{
    GetDamage = 0,
    GetGold,
    GetDie,
    GetItem,
}

/// <summary>
/// The name is the prefab "Particle/" + name.
/// </summary>
public enum ePARTICLE
{
    Smoke01 = 0,
    Explosion01,
    Charge01,
    SpawnHero,
    SpawnHero2,
    BuffAtk,
    BuffHp,
    BuffSpell,
    BuffShield,
    BuffHaste,
    BuffCritical,
    GainItem,
    PickItem,
    Aura01,
    Aura02,
    Enchance,
    SkillDebuffClear,
    SkillHeal,
}

public enum eANGLE
{
    X = 0,
    Y,
    Z,
}

//===========================================
// 배틀
//===========================================

/// <summary>
/// uGameEmergency loads its textures in this order: Emergency, Critical, Point.
/// </summary>
public enum eEMERGENCYTYPE
{
    Emergency = 0,  // 영웅 사망
    Critical,
    Point,          // 스킬
}

public enum eCHARACTERSTATE
{
    Idle = 0,
    Waking,
    Attack,

    MAX,
}

/// <summary>
/// Written to and read from map files as int.
/// </summary>
public enum eTILETYPE
{
    Normal = 0,
    Brick,
    Break,
    Unit,
}

public enum eDAMAGETYPE
{
    Normal = 0,
    Critical,
    OneKill,
    Avoide,
    Immunity,

    MAX,
}

public enum eGetRewardScore
{
    Equip = 0,
    Potion,
    Gold,
    Miracle,
    Artifact,
}

/// <summary>
/// Exactly 12 values (DataTable.GameDataLoad and gScore arrays); saved by name.
/// </summary>
public enum eGetScroe
{
    KillBoss = 0,
    Score,
    KillMonster,
    Dungeon,
    GameWave,
    Gold,
    Miracle,
    ConnectHero,
    QuestClear,
    FeverCount,
    Advertise,
    ItemGain,

    MAX,
}

/// <summary>
/// Exactly 16 values in table order (DataTable.GameDataLoad, acheiveList_); saved by name.
/// </summary>
public enum eACHEIVEMENTTYPE
{
    AllHero = 0,
    FirstHero,
    FirstFever,
    LeaderBoardWave,
    LeaderBoardSocre,
    ClearStage1,
    ClearStage2,
    ClearStage3,
    ClearStage4,
    ClearStage5,
    ClearStage6,
    ClearStage7,
    ClearStage8,
    ClearStage9,
    InfiniteStart,
    FirstUpgrade,
}

/// <summary>
/// Achievement table type (parsed by name).
/// </summary>
public enum eACHIEVEMENT
{
    Achiement = 0,
}

public enum eSTAGECLEARTYPE
{
    GetPoint = 0,
    HeroLink,
    KillMonster,
    KillBoss,
}

//===========================================
// 테이블 (이름으로 읽는다)
//===========================================

public enum eUNITSTYLE
{
    Knight = 0,
    Bow,
    Magician,
    Heal,
    RANGED,
    HERO,

    MAX,
}

public enum eUNITCLASS
{
    Knight = 0,
    Warrior,
    Rogue,
    Viking,
    Assassin,
    Gunner,
    Paladin,
    Magician,
    Warrock,
    Hunter,
    Berserker,
    Ranger,
    Hulk,
    Supporter,
    Helly,

    MAX,
}

/// <summary>
/// Quest options (iOption_) and mission reports read these values: 0 is "any enemy", so the types start at 1
/// (cEnemy reports a boss or wave-leader kill as 1).
/// </summary>
public enum eENEMYTYPE
{
    Boss = 1,
    Slime,
    Pirate,
    Clown,
    Zombie,
    Bone,
    Orc,
    Alien,
}

public enum eSTAGETYPE
{
    NORMAL = 0,
    INFINITEOPEN,
}

public enum eBRICKTYPE
{
    MAX = 0,
}

public enum eTALKTYPE
{
    TalkStart = 0,
    TalkEnd,

    MAX,
}

public enum eINTROTYPE
{
}

public enum eITEMTYPE
{
    Equip = 0,
    Potion,

    MAX,
}

/// <summary>
/// The name picks the slot: "Blade" weapon, "Amulet", "Ring".
/// </summary>
public enum eEQUIPTYPE
{
    Blade = 0,
    Amulet,
    Ring,
}

/// <summary>
/// Equip slots (FightItem.data_[3]).
/// </summary>
public enum eEQUIPINDEX
{
    Weapon = 0,
    Amulet,
    Ring,

    MAX,
}

public enum ePOTIONTYPE
{
    Charging = 0,
    FeverPoint,
    FlashBang,
}

/// <summary>
/// Indexes the artifact power and level arrays; list position = iSort_ = value.
/// </summary>
public enum eARTIFACT
{
    ItemDrop = 0,
    Miracle,
    RangeSpd,
    MagicSpd,
    MoveSpd,
    MeleeSpd,
    FeverTime,
}

/// <summary>
/// Exactly 19 values (gUpgrade.NUM_UPGRADE); item upgrades start at 10 (ITEM1 + iSort_).
/// Saved by name; names with "ITEM" or "HIDDEN" pick the upgrade tab.
/// </summary>
public enum eUPGRADE
{
    HIDDEN_COME = 0,
    RANKTIME,
    HIDDEN_POWER,
    HIDDEN,
    SPELL,
    HP,
    ATK,
    BOW,
    MAG,
    LINKCOUNT,
    ITEM1,
    ITEM2,
    ITEM3,
    ITEM4,
    ITEM5,
    ITEM6,
    ITEM7,
    ITEM8,
    ITEM9,

    Blade_Up = ITEM1,   // 아이템 강화 시작 (ToString of 10 still gives ITEM1)
}

public enum eSHOPBUYTYPE
{
    Gold = 0,
    Miracle,
    Cash,

    MAX,
}

public enum eQUESTTYPE
{
    Kill = 0,
    KillEnd,
    KillType,
    RankUp,
    Summon,
    ItemUse,
    GetPoint,
    Link,
    Etc,

    MAX,
}

//===========================================
// 스킬
//===========================================

/// <summary>
/// MAX means no skill.
/// </summary>
public enum eSKILLTYPE
{
    SOLO = 0,
    GLOBAL,
    BUFF,
    DEBUFF,
    MAGIC,
    MISSILE,
    SUMMON,

    MAX,
}

public enum eSKILLTARGET
{
    Connect = 0,
    Leader,
    Enemy,
    Solo,
}

public enum eSOLOSKILLTYPE
{
    KILL = 0,
    CHANGE,
    GIFT,
    FLASH,
    REVOLVE,
}

public enum eSUMMONSKILTYPE
{
    BASIC = 0,
    CLONE,
}

public enum eGLOBALSKILL
{
    DEBUFFCLEAR = 0,
    HOLLY,
    LEGENDHEAL,
}

/// <summary>
/// The name is the sprite "Skill_MAGIC_" + name.
/// </summary>
public enum eMAGICTYPE
{
    FIRE = 0,
    ICE,
    LIGHTNING,
}

public enum eMISSILETYPE
{
    CITE = 0,
    SPEAR,
    MAGIC,
    ROTATION,
    DIRGUIDE,
    ROTGUIDE,
    ROT_DIRGUIDE,
    ROT_ROTGUIDE,

    MAX,
}

/// <summary>
/// Array size and loop bound; the skill bar shows the 7 values before MAX.
/// </summary>
public enum eBUFFTYPE
{
    SHIELD = 0,
    ATKBUFF,
    SKILLBUFF,
    HPBUFF,
    HASTE,
    CRITICAL,
    IMMUNITY,

    MAX,
}

/// <summary>
/// Array size and loop bound; the skill bar reads the 4 values before MAX.
/// </summary>
public enum eDEBUFFTYPE
{
    STERN = 0,
    SLOW,
    HEMORRHAGE,
    SLEEP,

    MAX,
}
