/*
 * Keeps each artifact's level and derived power in arrays sized by InitArtifact. That call must
 * come before any other, since the arrays start null. Levels are saved under ArtifactList_ plus
 * the artifact's iSort_. Power is the level times the artifact's iPoint_, scaled by 0.01 for the
 * four speed artifacts. Newly gained artifacts are listed by Iindex_ for alerts, in memory only.
 */
using System.Collections.Generic;
using UnityEngine;

public static class gArtifact
{
    static int[] iLevel_ = null;
    static float[] fPower_ = null;
    static List<int> newArtifactList_ = new List<int>();

	public static void InitArtifact(List<ArtifactData> _list) {

        iLevel_ = new int[_list.Count];
        fPower_ = new float[_list.Count];
        for (int i=0; i< _list.Count;++i)
        {
            ArtifactData info = _list[i];
            iLevel_[i] = PlayerPrefs.GetInt("ArtifactList_" + info.iSort_);
            SetPower(i, info.iPoint_);
        }
    }
    public static void AddArtifact(int _iID)
    {
        // Looks up the artifact by its list position in the DataTable.
        ArtifactData pData = nMonoSingleton<DataTable>.Instance.artifactList_[_iID];
        AddArtifact(pData);
    }
    public static void AddArtifact(ArtifactData _info)
    {
        if(_info != null)
        {
            int id = _info.iSort_;
            // The slot is iSort_, so iSort_ must be below the list count passed to InitArtifact.
            // The alert list below takes each Iindex_ at most once.
            iLevel_[id]++;
            PlayerPrefs.SetInt("ArtifactList_" + _info.iSort_, iLevel_[id]);
            SetPower(id, _info.iPoint_);

            // 알람 리스트에 등록
            if (!newArtifactList_.Contains(_info.Iindex_))
                newArtifactList_.Add(_info.Iindex_);

            Debug.Log("Artifact Push : " + _info.Iindex_.ToString());
        }
    }

    /// <summary>
    /// Picks the scaling by casting the slot index to eARTIFACT. Example: level 3 and point 5 give
    /// 15, or 0.15 for MoveSpd.
    /// </summary>
    static void SetPower(int _Idx, float _fPower)
    {
        fPower_[_Idx] = iLevel_[_Idx] * _fPower;
        switch ((eARTIFACT)_Idx)
        {
            case eARTIFACT.MeleeSpd:
            case eARTIFACT.RangeSpd:
            case eARTIFACT.MagicSpd:
            case eARTIFACT.MoveSpd:
                fPower_[_Idx] *= 0.01f;
                break;
        }
       
    }

    /* 아티팩트 알림 리스트 */
    public static void NewClear()
    {
        newArtifactList_.Clear();
    }

    public static int NewCount()
    {
        return newArtifactList_.Count;
    }

    public static bool ContainsNew(int _iID)
    {
        return newArtifactList_.Contains(_iID);
    }

    public static void ReleaseNew(int _iID)
    {
        if (newArtifactList_.Contains(_iID))
            newArtifactList_.Remove(_iID);
    }

    /* Value */ 
    public static int GetLevel(int _iID) {
        return iLevel_[_iID];
    }

    public static float GetPower(int _iID)
    {
        return fPower_[_iID];
    }
    public static float GetPower(eARTIFACT _id)
    {
        return GetPower((int)_id);
    }
}
