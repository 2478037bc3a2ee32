/*
 * Holds a level and a power for each of the 19 upgrade slots, indexed by eUPGRADE. FindIndexing
 * maps a slot to its upgrade table id, which is used to look up the UpgradeData. Levels are saved
 * under the enum name. Power is the base plus the increase for each level above 1. Example: base
 * 10, increase 2 and level 4 give 10 + 2 × 3 = 16.
 */
using UnityEngine;

public static class gUpgrade
{
    const int NUM_UPGRADE = 19;

    private static int[]    iLevel_ = new int[NUM_UPGRADE];
    private static float[]  fPower_ = new float[NUM_UPGRADE];


    /// <summary>
    /// Unlisted types return 0.
    /// </summary>
    public static int FindIndexing(eUPGRADE _type)
    {
        switch(_type)
        {
            case eUPGRADE.ATK:  return 10101;
            case eUPGRADE.BOW:  return 10102;
            case eUPGRADE.MAG:  return 10103;
            case eUPGRADE.HP:   return 10104;
            case eUPGRADE.SPELL:return 10105;
            case eUPGRADE.LINKCOUNT: return 10106;
            case eUPGRADE.RANKTIME: return 10107;
            case eUPGRADE.HIDDEN: return 20101;
            case eUPGRADE.HIDDEN_POWER: return 20201;
            case eUPGRADE.HIDDEN_COME: return 20202;
            case eUPGRADE.ITEM1: return 30101;
            case eUPGRADE.ITEM2: return 30102;
            case eUPGRADE.ITEM3: return 30103;
            case eUPGRADE.ITEM4: return 30104;
            case eUPGRADE.ITEM5: return 30105;
            case eUPGRADE.ITEM6: return 30106;
            case eUPGRADE.ITEM7: return 30107;
            case eUPGRADE.ITEM8: return 30108;
            case eUPGRADE.ITEM9: return 30109;
            default: return 0;
        }
    }

    /// <summary>
    /// Sets every slot to level 1 in memory without writing PlayerPrefs. At level 1, fAttribue_ ×
    /// level equals the base used by the other formula. Slots with no table entry keep their old
    /// power.
    /// </summary>
    public static void Reset()
    {
        for (int i = 0; i < NUM_UPGRADE; ++i)
        {
            iLevel_[i] = 1;
            UpgradeData info = nMonoSingleton<DataTable>.Instance.GetUpgradeTable(FindIndexing((eUPGRADE)i));
            if (info != null)
                fPower_[i] = info.fAttribue_ * iLevel_[i];
        }
    }

    /// <summary>
    /// The slot is the data's iType_, which must be below 19. A missing saved level reads as 0 and
    /// becomes 1.
    /// </summary>
    public static void InitLagacy(UpgradeData _data)
    {
        eUPGRADE type = (eUPGRADE)_data.iType_;
        int load = PlayerPrefs.GetInt(type.ToString());
        // If Empty Data
        if (load <= 0)
            load = 1;

        iLevel_[_data.iType_] = load;
        fPower_[_data.iType_] = _data.fAttribue_ + (_data.fIncrease_ * (load - 1));
    }

    /// <summary>
    /// Does nothing when the table has no entry for the type.
    /// </summary>
    public static void AddUpgradeLevel(eUPGRADE _type)
    {
        UpgradeData info = nMonoSingleton<DataTable>.Instance.GetUpgradeTable(FindIndexing(_type));
        if(info != null)
        {
            iLevel_[(int)_type] += 1;
            fPower_[(int)_type] = info.fAttribue_ + (info.fIncrease_ * (iLevel_[(int)_type] - 1));
            PlayerPrefs.SetInt(_type.ToString(), iLevel_[(int)_type]);
        }
    }

    /* Get Value */
    public static int GetLevel(int _iID) {
        return iLevel_[_iID];
    }
    public static int GetLevel(eUPGRADE _id)
    {
        return GetLevel((int)_id);
    }

    public static float GetPower(int _iID) {
        return fPower_[_iID];
    }
    public static float GetPower(eUPGRADE _id)
    {
        return GetPower((int)_id);
    }
    /// <summary>
    /// Unit styles other than Knight, Bow and Magician get 0.
    /// </summary>
    public static float GetPowerByUnitStyle(eUNITSTYLE _id)
    {
        switch(_id)
        {
            case eUNITSTYLE.Knight: return GetPower(eUPGRADE.ATK);
            case eUNITSTYLE.Bow: return GetPower(eUPGRADE.BOW);
            case eUNITSTYLE.Magician: return GetPower(eUPGRADE.MAG);
        }
        return 0.0f;
    }
}
