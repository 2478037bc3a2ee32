/*
 * Tracks a cleared flag and a reward-claimed flag for each achievement in two 16-slot arrays
 * indexed by the enum value. The flags are mirrored in PlayerPrefs under Achieve_ and
 * AchieveReward_ plus the enum name. Enum values of 16 or more fall outside the arrays.
 */
using System.Collections.Generic;
using UnityEngine;

public static class gAchieve
{
    static bool[] bClear     = new bool[16];
    static bool[] bGetReward = new bool[16];

    /// <summary>
    /// Clear Get Check
    /// </summary>
    public static bool IsClear(eACHEIVEMENTTYPE _id)
    {
        short id = (short)_id;
        return bClear[id];
    }

    /// <summary>
    /// Reward Get Check
    /// </summary>
    public static bool IsReward(eACHEIVEMENTTYPE _id)
    {
        short id = (short)_id;
        return bGetReward[id];
    }

    /// <summary>
    /// Load Achieve List
    /// </summary>
    public static void LoadAchieve(eACHEIVEMENTTYPE _id)
    {
        short id = (short)_id;

        // A missing key reads as 0, which leaves the flag false.
        int nGet = PlayerPrefs.GetInt("Achieve_" + _id.ToString());
        bClear[id] = (nGet > 0);

        nGet = PlayerPrefs.GetInt("AchieveReward_" + _id.ToString());
        bGetReward[id] = (nGet > 0);
    }

    /// <summary>
    /// Save Achieve List
    /// </summary>
    public static void SaveAchieve(eACHEIVEMENTTYPE _id)
    {
        short id = (short)_id;
        bClear[id] = true;
        PlayerPrefs.SetInt("Achieve_" + _id.ToString(), 1);
    }

    /// <summary>
    /// Reward Achieve
    /// </summary>
    public static void RewardAchieve(eACHEIVEMENTTYPE _id)
    {
        // Does not check the cleared flag; the two flags are set independently of each other.
        short id = (short)_id;
        bGetReward[id] = true;
        PlayerPrefs.SetInt("AchieveReward_" + _id.ToString(), 1);
    }
}
