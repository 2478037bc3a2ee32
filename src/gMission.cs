/*
 * Tracks progress for each quest as a counter, a level and a completion alert flag, all indexed by
 * QuestData.iSort_. InitMission(int) allocates the arrays and must come before the per-quest
 * InitMission(QuestData), which reloads the counter and level from PlayerPrefs keyed by the
 * quest's Iindex_. AddMission turns a game event into a quest index, adds to that quest's counter
 * and saves it. Reaching need × level raises the alert. Claiming then goes through SetCount, which
 * subtracts that target, and SetLevel, which raises the level.
 */
using UnityEngine;

public static class gMission
{
    static int[] iCount = null;

    static int[] iLevel = null;
    static bool[] isNew_ = null;
    static int iNewCount_ = 0;
    /// <summary>
    /// The number of quests currently flagged, recomputed by every SetNew call.
    /// </summary>
    public static int NewCount { get { return iNewCount_; } }

    public static void InitMission(int _iCount)
    {
        iLevel  = new int[_iCount];
        iCount  = new int[_iCount];
        isNew_  = new bool[_iCount];
        iNewCount_ = 0;
        for (int i=0;i<_iCount;++i)
        {
            isNew_[i] = false;
        }
    }

    public static void InitMission(QuestData _data)
    {
        int iSort = _data.iSort_;
        iCount[iSort] = PlayerPrefs.GetInt("Mission_" + _data.Iindex_.ToString());
        iLevel[iSort] = PlayerPrefs.GetInt("Mission_Level_" + _data.Iindex_.ToString());

        // 최초값 1
        if (iLevel[iSort] <= 0)
            iLevel[iSort] = 1;

        // Example: need 10 at level 2 gives a target of 20, so a loaded count of 23 flags the
        // quest.
        int iMaxCount = _data.iNeed_ * iLevel[iSort];
        // 완료시 알림 출력
        if (iCount[iSort] >= iMaxCount)
            SetNew(iSort, true);
    }

    public static void AddMission(eQUESTTYPE _type, int _iOption, int _iCount = 1 )
    {
        // The battle quest on the HUD (rank mode) advances on the same events.
        uGameProgress progress = UiManager.Instance.GetUI(uBase.eType.GameProgress) as uGameProgress;
        if (progress != null)
            progress.PushQuest(_type, _iOption, _iCount);

        // iIndex stays 0 when no branch or case matches; only a non-null quest lookup is counted.
        int iIndex = 0;
        QuestData info = null;
        if (_type == eQUESTTYPE.Kill)
        {
            switch ((eENEMYTYPE)_iOption)
            {
                case eENEMYTYPE.Boss:   iIndex = 10102; break;
                case eENEMYTYPE.Slime:  iIndex = 10103; break;
                case eENEMYTYPE.Pirate: iIndex = 10104; break;
                case eENEMYTYPE.Clown:  iIndex = 10105; break;
                case eENEMYTYPE.Zombie: iIndex = 10106; break;
                case eENEMYTYPE.Bone:   iIndex = 10107; break;
                case eENEMYTYPE.Orc:    iIndex = 10108; break;
                case eENEMYTYPE.Alien:  iIndex = 10109; break;
            }
            // Every Kill event also credits quest 10101, whatever the enemy type, in addition to
            // the per-enemy quest.
            QuestData killInfo = nMonoSingleton<DataTable>.Instance.GetQuestData(10101);
            if (killInfo != null)
            {
                iCount[killInfo.iSort_] += _iCount;
                PlayerPrefs.SetInt("Mission_" + killInfo.Iindex_.ToString(), iCount[killInfo.iSort_]);

                // 완료시 알림 출력
                if (iCount[killInfo.iSort_] >= (killInfo.iNeed_ * GetLevel(killInfo.iSort_)))
                    SetNew(killInfo, true);
            }
        }
        else if (_type == eQUESTTYPE.ItemUse)
        {
            iIndex = 10301;
        }
        else if (_type == eQUESTTYPE.Summon)
        {
            iIndex = 10401;
        }
        else if (_type == eQUESTTYPE.KillEnd)
        {
            switch ((eUNITSTYLE)_iOption)
            {
                case eUNITSTYLE.Knight:   iIndex = 10601; break;
                case eUNITSTYLE.Bow:      iIndex = 10602; break;
                case eUNITSTYLE.Magician: iIndex = 10603; break;
            }
        }
        else if (_type == eQUESTTYPE.KillType)
        {
            switch ((eDAMAGETYPE)_iOption)
            {
                case eDAMAGETYPE.OneKill:  iIndex = 10801; break;
                case eDAMAGETYPE.Critical: iIndex = 10802; break;
            }
        }
        // Runs for every event type, including Kill.
        info = nMonoSingleton<DataTable>.Instance.GetQuestData(iIndex);
        if (info != null)
        {
            iCount[info.iSort_] += _iCount;
            int iMaxCount = info.iNeed_ * GetLevel(info.iSort_);
            PlayerPrefs.SetInt("Mission_" + info.Iindex_.ToString(), iCount[info.iSort_]);
            
            // 완료시 알림 출력
            if (iCount[info.iSort_] >= iMaxCount)
                SetNew(info.iSort_, true);
        }
    }

    public static int GetLevel(int _iID) { return iLevel[_iID]; }
    /// <summary>
    /// The level is saved under Mission_Level_ plus Iindex_, and InitMission treats a saved 0 as
    /// level 1.
    /// </summary>
    public static void SetLevel(QuestData _data)
    {
        int id = _data.iSort_;
        iLevel[id] += 1;
        PlayerPrefs.SetInt("Mission_Level_" + _data.Iindex_.ToString(), iLevel[id]);
    }
    
    public static int GetCount(int _iID) { return iCount[_iID]; }
    public static void SetNew(QuestData _data, bool _isOk){
        SetNew(_data.iSort_, _isOk);
    }
    /// <summary>
    /// The local iCount here hides the static counter array and only counts the set flags.
    /// </summary>
    public static void SetNew(int _iID, bool _isOk) {

        isNew_[_iID] = _isOk;
        int iCount = 0;
        for (int i = 0; i < isNew_.Length; ++i)
        {
            if (isNew_[i])
                iCount++;
        }
        iNewCount_ = iCount;
    }
    /// <summary>
    /// Subtracts the target at the current level and keeps any surplus; the alert flag is left to
    /// SetNew. Example: need 10, level 2 and count 23 leave 3. Calling SetLevel first would raise
    /// the target to 30 and leave -7.
    /// </summary>
    public static void SetCount(QuestData _data)
    {
        int iSort = _data.iSort_;
        int iNeedCount = _data.iNeed_ * GetLevel(iSort);
        iCount[iSort] -= iNeedCount;
        PlayerPrefs.SetInt("Mission_" + _data.Iindex_.ToString(), iCount[iSort]);
    }
}
