/*
 * Keeps the currencies (point, gold and miracle), the infinite-mode wave, and current, total and
 * best counts for each category, indexed by eGetScroe. Gold, miracle, best and total values are
 * saved in PlayerPrefs as strings, while current scores and iPoint_ stay in memory. SetScore moves
 * a currency, the current score and the running total together. LoadScore restores one category at
 * a time.
 */
using UnityEngine;

/// <summary>
/// Currency totals and per-category current, total and best scores; ids must be below eGetScroe.MAX.
/// </summary>
public static class gScore
{
	public static int iPoint_		= 0;
    public static int iGold_        = 0;
    public static int iMiracle_     = 0;
    public static int iInfinitedWave_ = 0;

    static int[] iNowScore_         = new int[(int)eGetScroe.MAX];
    static int[] iTotalScore_       = new int[(int)eGetScroe.MAX];
    static int[] iBestScore_        = new int[(int)eGetScroe.MAX];

    public static void LoadInifiniteWave()
    {
        int iLoadWave = PlayerPrefs.GetInt("InfinitedWave");
        // A missing or zero saved wave starts at 1.
        iInfinitedWave_ = (iLoadWave > 0) ? iLoadWave : 1;
    }

    public static void SetInifiniteWave(int iWave)
    {
        iInfinitedWave_ = iWave;
        PlayerPrefs.SetInt("InfinitedWave", iInfinitedWave_);
    }

    public static void SaveResource(eGetScroe _type)
    {
        switch (_type)
        {
            case eGetScroe.Gold:
                PlayerPrefs.SetString(eGetScroe.Gold.ToString(), iGold_.ToString()); break;
            case eGetScroe.Miracle:
                PlayerPrefs.SetString(eGetScroe.Miracle.ToString(), iMiracle_.ToString()); break;
        }
    }

    /// <summary>
    /// Ids at or beyond the array length return 0.
    /// </summary>
    public static int GetNowScore(eGetScroe _type)
    {
        short uId = (short)_type;
        if (iNowScore_.Length > uId)
            return iNowScore_[(int)uId];
        return 0;
    }

    public static int GetTotalScore(eGetScroe _type)
    {
        short uId = (short)_type;
        if (iTotalScore_.Length > uId)
            return iTotalScore_[(int)uId];
        return 0;
    }

    public static int GetBestScore(eGetScroe _type)
    {
        short uId = (short)_type;
        if (iBestScore_.Length > uId)
            return iBestScore_[(int)uId];
        return 0;
    }

    /// <summary>
    /// A negative amount lowers the currency and the current score but leaves the total unchanged.
    /// Example: SetScore(Gold, -50) saves gold 50 lower and subtracts 50 from the current gold
    /// score, while the total stays the same. Ids other than Score, Gold and Miracle change only
    /// the arrays.
    /// </summary>
    public static void SetScore(eGetScroe _ID, int _iArribute = 1)
    {
        switch (_ID)
        {
            case eGetScroe.Score: iPoint_ += _iArribute; break;
            case eGetScroe.Gold: iGold_ += _iArribute; SaveResource(_ID); break;
            case eGetScroe.Miracle: iMiracle_ += _iArribute; SaveResource(_ID); break;
        }

        iNowScore_[(int)_ID] += _iArribute;
        SaveTotalScore(_ID, _iArribute);
    }

    /// <summary>
    /// The best score only rises; an equal or lower score returns false with no write.
    /// </summary>
    public static bool SetBestScore(eGetScroe _ID, int _iNewScore)
    {
        if (_ID == eGetScroe.MAX)
            return false;

        short uKey = (short)_ID;
        if (iBestScore_[uKey] < _iNewScore)
        {
            iBestScore_[uKey] = _iNewScore;
            PlayerPrefs.SetString("Best_" + _ID.ToString(), _iNewScore.ToString());
            return true;
        }
        return false;
    }

    // 누적 재화
    static void SaveTotalScore(eGetScroe _score, int _iArribute)
    {
        if (_iArribute <= 0)
            return;

        short uKey = (short)_score;
        iTotalScore_[uKey] += _iArribute;
        
        PlayerPrefs.SetString("Total_" + _score.ToString(), iTotalScore_[uKey].ToString());
    }

    /// <summary>
    /// Clears only the current scores, leaving totals, best scores and currencies as they are.
    /// </summary>
    public static void ResetNowScore()
    {
        for (int i = 0; i < (int)eGetScroe.MAX; ++i)
        {
            iNowScore_[i] = 0;
        }
    }

    /// <summary>
    /// Zeroes the three arrays in memory only; the currencies and PlayerPrefs keep their values.
    /// </summary>
    public static void ResetAll()
    {
        for (int i = 0; i < (int)eGetScroe.MAX; ++i)
        {
            iBestScore_[i] = 0;
            iNowScore_[i] = 0;
            iTotalScore_[i] = 0;
        }
    }

    /// <summary>
    /// A missing key leaves its field as it is, and a non-numeric stored string makes int.Parse
    /// throw.
    /// </summary>
    public static void LoadScore(eGetScroe _id)
    {
        short uId = (short)_id;
        string stValue = string.Empty;
        string stKey = _id.ToString();

        switch (_id)
        {
            case eGetScroe.Gold:
                stValue = PlayerPrefs.GetString(eGetScroe.Gold.ToString());
                if (stValue != null && stValue != string.Empty)
                {
                    iGold_ = int.Parse(stValue);
                }
                break;
            case eGetScroe.Miracle:
                stValue = PlayerPrefs.GetString(eGetScroe.Miracle.ToString());
                if (stValue != null && stValue != string.Empty)
                {
                    iMiracle_ = int.Parse(stValue);
                }
                break;
        }

        stValue = PlayerPrefs.GetString("Best_" + stKey);
        if (stValue != null && stValue != string.Empty)
        {
            iBestScore_[uId] = int.Parse(stValue);
        }
        stValue = PlayerPrefs.GetString("Total_" + stKey);
        if (stValue != null && stValue != string.Empty)
        {
            iTotalScore_[uId] = int.Parse(stValue);
        }
    }
}
