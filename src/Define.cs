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
