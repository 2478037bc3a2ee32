/*
 * Holds the player's owned heroes and maps, lists of not-yet-seen hero and map ids, the intro and
 * review flags, the current map index, the sound volumes and the control type as static state, and
 * writes most changes straight to PlayerPrefs. Ids are kept as short, so every lookup casts its
 * int argument first. Map ownership is restored by calling LoadHaveMap for each map, which feeds
 * AddHaveMap. The "new" lists live only in memory, and ResetAll clears memory without removing any
 * saved keys.
 */
using System.Collections.Generic;
using UnityEngine;

public static class SaveInfo
{
    /// <summary>
    /// Set by LoadHaveMap when an owned map has the INFINITEOPEN stage type, and cleared only by
    /// ResetAll.
    /// </summary>
    public static bool InfinitedMap = false;
    public static bool IsIntroView { set; get; }
    public static int NowMapIndex { set; get; }
    public static bool IsReview { set; get; }

    /// <summary>
    /// Owned ids in the order they were added; the Contains checks in the Add methods keep
    /// duplicates out.
    /// </summary>
    static List<short> haveHero_        = new List<short>();
    static List<short> haveMap_         = new List<short>();

    /// <summary>
    /// Ids flagged as new for display. The AddNew methods skip ids that are already owned, so an id
    /// owned before it is flagged never appears here.
    /// </summary>
    static List<short> newHeroList_     = new List<short>();
    static List<short> newMapList_      = new List<short>();

    public static float fBgm_ = 0.0f;
    public static float fSfx_ = 0.0f;
    public static eCONTROLTYPE controlType_ = eCONTROLTYPE.None;

    /// <summary>
    /// Leaves IsReview, fBgm_ and fSfx_ at their current values and writes nothing to PlayerPrefs.
    /// </summary>
    public static void ResetAll()
    {
        haveHero_.Clear();  haveMap_.Clear();
        newHeroList_.Clear(); newMapList_.Clear();
        IsIntroView = false;
        NowMapIndex = 0;
        InfinitedMap = false;
        controlType_ = eCONTROLTYPE.None;
    }

    public static void SaveReview()
    {
        IsReview = true;
        PlayerPrefs.SetInt("WriteReview", 1);
    }

    /// <summary>
    /// Writes the IntroView key at most once per session, because later calls return early.
    /// </summary>
    public static void IntroViewSuccess()
    {
        if (IsIntroView)
            return;

        IsIntroView = true;
        PlayerPrefs.SetInt("IntroView", 1);
    }

    public static void SaveNowMapIndex(int _iID)
    {
        NowMapIndex = _iID;
        PlayerPrefs.SetInt("Now_MapIndex", NowMapIndex);
    }

    /// <summary>
    /// Saves the id itself as the value under Hero_{id}, so a nonzero id reads back as a positive
    /// marker.
    /// </summary>
    public static void AddHaveHero(int _iID)
    {
        short ikey = (short)_iID;
        if (false == haveHero_.Contains(ikey))
        {
            haveHero_.Add(ikey);
            PlayerPrefs.SetInt(string.Format("Hero_{0}", _iID), _iID);
        }
    }

    public static bool IsHaveHero(int _iID)
    {
        short ikey = (short)_iID;
        return haveHero_.Contains(ikey);
    }

    public static void HeroClear()
    {
        haveHero_.Clear();
    }

    public static int HaveHeroCount()
    {
        return haveHero_.Count;
    }

    public static void LoadInfiniteMode()
    {
    }

    /// <summary>
    /// PlayerPrefs.GetInt yields 0 for a missing key, so only maps that AddHaveMap has saved count
    /// as owned. Example: AddHaveMap(10102) writes Map_10102 = 10102, and a later LoadHaveMap for
    /// that map reads 10102, re-adds the map and returns true.
    /// </summary>
    public static bool LoadHaveMap(MapData _pMap)
    {
        int iHaveMap = PlayerPrefs.GetInt("Map_" + _pMap.Iindex_);
        if (iHaveMap > 0)
        {
            AddHaveMap(_pMap.Iindex_);
            if (_pMap.type_ == eSTAGETYPE.INFINITEOPEN)
            {
                InfinitedMap = true;
            }
            return true;
        }
        return false;
    }

    /// <summary>
    /// Maps a position in the owned list to a map id. Positions at or past Count fall back to map
    /// index 10101.
    /// </summary>
    public static int GetHaveMapIndex(int _iIdx)
    {
        if (haveMap_.Count > _iIdx)
            return haveMap_[_iIdx];

        return 10101;
    }

    /// <summary>
    /// Returns false, with no write, for an id that is already owned.
    /// </summary>
    public static bool AddHaveMap(int _iID)
    {
        short sKey = (short)_iID;
        if (false == haveMap_.Contains(sKey))
        {
            haveMap_.Add(sKey);            
            PlayerPrefs.SetInt(string.Format("Map_{0}", _iID), _iID);
            return true;
        }
        return false;
    }

    public static bool IsHaveMap(int _iID)
    {
        short ikey = (short)_iID;
        return haveMap_.Contains(ikey);
    }

    public static void MapClear()
    {
        haveMap_.Clear();
    }

    public static int HaveMapCount()
    {
        return haveMap_.Count;
    }

    public static void AddNewHeroList(int _iKey)
    {
        short ikey = (short)_iKey;
        if (haveHero_.Contains(ikey))
            return;

        if (false == newHeroList_.Contains(ikey))
            newHeroList_.Add(ikey);
    }

    public static void AddNewMapList(int _iKey)
    {
        short ikey = (short)_iKey;
        if (haveMap_.Contains(ikey))
            return;

        if (false == newMapList_.Contains(ikey))
            newMapList_.Add(ikey);
    }

    public static int GetNewHero(int _iIndex)
    {
        if (newHeroList_.Count > _iIndex)
            return newHeroList_[_iIndex];

        return 0;
    }

    public static bool IsNewHeroList(int _iKey)
    {
        short ikey = (short)_iKey;
        return newHeroList_.Contains(ikey);
    }

    public static bool IsNewMapList(int _iKey)
    {
        short ikey = (short)_iKey;
        return newMapList_.Contains(ikey);
    }

    /// <summary>
    /// Removes one matching id; unknown ids are ignored.
    /// </summary>
    public static void RemoveNewHeroList(int _iKey)
    {
        short ikey = (short)_iKey;
        if (newHeroList_.Contains(ikey))
            newHeroList_.Remove(ikey);

        if (newHeroList_.Count <= 0)
            newHeroList_.Clear();
    }

    public static void RemoveNewMapList(int _iKey)
    {
        short ikey = (short)_iKey;
        if (newMapList_.Contains(ikey))
            newMapList_.Remove(ikey);

        if (newMapList_.Count <= 0)
            newMapList_.Clear();
    }

    public static int NewHeroCount()
    {
        return newHeroList_.Count;
    }

    public static int NewMapCount()
    {
        return newMapList_.Count;
    }

    public static void ClearNewList()
    {
        newHeroList_.Clear();
        newMapList_.Clear();
    }

    public static void SaveBgmVolume(float _fVolume)
    {
        fBgm_ = _fVolume;
        // Until the intro has been viewed, a zero or negative volume is replaced by 0.5; after
        // that the value is stored as given. Example: SaveBgmVolume(0) before the intro stores
        // 0.5, and after it stores 0.
        if (false == IsIntroView && _fVolume <= 0.0f)
        {
            fBgm_ = 0.5f;
        }
        PlayerPrefs.SetFloat(eOptionType.Bgm.ToString(), fBgm_);
    }

    public static void SaveSfxVolume(float _fVolume)
    {
        fSfx_ = _fVolume;
        if (false == IsIntroView && _fVolume <= 0.0f)
        {
            fSfx_ = 0.5f;
        }
        PlayerPrefs.SetFloat(eOptionType.Sfx.ToString(), fSfx_);
    }

    /// <summary>
    /// A missing key reads as 0, which is cast to eCONTROLTYPE; only a negative stored value leaves
    /// controlType_ unchanged.
    /// </summary>
    public static void LoadControl()
    {
        int nControlType = PlayerPrefs.GetInt("CONTROLTYPE");
        if (nControlType >= 0)
        {
            controlType_ = (eCONTROLTYPE)nControlType;
        }
    }
    public static void SaveControl(eCONTROLTYPE _type)
    {
        // Writes only when the type changes, so repeated calls with the same type make no
        // PlayerPrefs write.
        if (controlType_ != _type)
        {
            PlayerPrefs.SetInt("CONTROLTYPE", (int)_type);
            controlType_ = _type;
        }
    }
    /// <summary>
    /// Any option other than Bgm and Sfx returns 0.
    /// </summary>
    public static float GetOptionVolume(eOptionType _type)
    {
        switch (_type)
        {
            case eOptionType.Bgm:
                return fBgm_;
            case eOptionType.Sfx:
                return fSfx_;
        }
        return 0.0f;
    }
    public static eCONTROLTYPE GetControlType()
    {
        return controlType_;
    }
}
