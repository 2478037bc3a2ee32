/*
 * Shows Unity Ads rewarded videos through a lazily created singleton and reports each outcome
 * through the cbResult_ delegate. Three UnityAdsInfo entries pair each eUNITYADSID with a
 * placement id and are indexed by the enum value, so ids 0 to 2 must match that array order.
 * Per-ad timestamps are kept in memory and saved as strings under "ads_" plus the enum name. Init
 * must run to load those timestamps back.
 */
using UnityEngine;

using UnityEngine.Advertisements;

public class UnityAdsInfo
{
    public eUNITYADSID id_ = 0;
    public string placementID_ = string.Empty;

    public UnityAdsInfo(eUNITYADSID _id, string _placement)
    {
        id_ = _id;
        placementID_ = _placement;
    }
}

public class UnityAdsCustom
{
    public delegate void CbResult(UnityAdsInfo info, bool bSuccess);
    UnityAdsInfo[]  uAds_       = null;
    UnityAdsInfo    curAds_     = null;
    public CbResult cbResult_ = null;

    /// <summary>
    /// One slot per ad id, indexed by the enum value; zero means no time is stored.
    /// </summary>
    long[] lAdsTIme_ = new long[3];

    public UnityAdsCustom()
    {
        uAds_ = new UnityAdsInfo[3];
        uAds_[0]    = new UnityAdsInfo(eUNITYADSID.Main, "rewardedVideoAdMain");
        uAds_[1]    = new UnityAdsInfo(eUNITYADSID.ResultGold, "rewardedVideoZone");
        uAds_[2]    = new UnityAdsInfo(eUNITYADSID.ResultMiracle, "rewardedVideoAdPlacement2");
    }

    static UnityAdsCustom instance_ = null;
    public static UnityAdsCustom Inst {
        get {
            if (instance_ == null)
                instance_ = new UnityAdsCustom();
            return instance_;
        }
    }

    /// <summary>
    /// GetString returns an empty string for a missing key, which the check skips, so that slot
    /// keeps its current value.
    /// </summary>
    void LoadAdsTime()
    {
        for(int i=0;i<3; ++i)
        {
            string stKey = "ads_" + ((eUNITYADSID)i).ToString();
            string stValue = PlayerPrefs.GetString(stKey);
            if (stValue != null && stValue != string.Empty && stValue != string.Empty)
            {
                lAdsTIme_[i] = long.Parse(stValue);
            }
        }
    }

    public long GetAdsTime(eUNITYADSID _id)
    {
        short id = (short)_id;
        if (lAdsTIme_.Length > id)
        {
            return lAdsTIme_[id];
        }
        return 0;
    }

    /// <summary>
    /// Only positive times reach PlayerPrefs. ResetAds therefore zeroes memory, but a later Init
    /// reloads the last saved times.
    /// </summary>
    public void SaveAdsTime(eUNITYADSID _id, long _lTime)
    {
        lAdsTIme_[(int)_id] = _lTime;

        string stKey = "ads_" + _id.ToString();
        if (_lTime > 0)
        {
            PlayerPrefs.SetString(stKey, _lTime.ToString());
        }
    }

    public void ResetAds()
    {
        for (int i = 0; i < 3; ++i)
        {
            SaveAdsTime((eUNITYADSID)i, 0);
        }
    }

    public void Init()
    {
        LoadAdsTime();
    }

    public void Terminate()
    {
    }

    /// <summary>
    /// A Finished view credits the Advertise score before reporting success, and Failed reports
    /// failure. Any other result, such as Skipped, calls nothing. Both reports pass curAds_, the
    /// info last handed to ShowUnityAds.
    /// </summary>
    void OnAdsShowResultCallBack(ShowResult result)
    {
        Debug.Log(result.ToString());
        // Do the task after ad finished
        if (result == ShowResult.Finished)
        {
            gScore.SetScore(eGetScroe.Advertise);
            if (cbResult_ != null)
            {
                cbResult_(curAds_, true);
            }
        }
        else if (result == ShowResult.Failed)
        {
            if (cbResult_ != null)
            {
                cbResult_(curAds_, false);
            }
        }
    }

    /// <summary>
    /// Ids beyond the array return null, which ShowUnityAds logs and ignores.
    /// </summary>
    public UnityAdsInfo GetInfo(eUNITYADSID _id)
    {
        int idx = (int)_id;
        if (uAds_.Length > idx)
            return uAds_[idx];
        else return null;
    }

    /// <summary>
    /// When the placement is not ready, failure is reported at once and no ad is shown. curAds_ is
    /// set in both cases.
    /// </summary>
    public void ShowUnityAds(UnityAdsInfo _info)
    {
        if (_info == null)
        {
            Debug.Log("UnityAdsInfo Null");
            return;
        }

        Debug.Log("ShowAds " + _info.placementID_);
        if (Advertisement.IsReady(_info.placementID_))
        {
            var options = new ShowOptions
            {
                resultCallback = OnAdsShowResultCallBack
            };
            Advertisement.Show(_info.placementID_, options);
        }
        else if (cbResult_ != null)
        {
            cbResult_(_info, false);
        }

        curAds_ = _info;
    }

    public void ShowUnityAds(eUNITYADSID _id)
    {
        UnityAdsInfo info = GetInfo(_id);
        ShowUnityAds(info);
    }
}
