/*
 * Fills one list row with either an achievement or a daily mission and pays out its reward. Each
 * SetInfo overload stores its data, clears the other kind, and sets isMission_ so that
 * ButtonGetReward knows which clear routine to run. isBlock_ decides whether the reward can be
 * claimed and is shown by sprBlock_. The clear routines first check the block, then pay through
 * gScore and show an alert with the new total, and finally call SetInfo again to redraw the row.
 */
using UnityEngine;
using Messaging;
using UnityEngine.UI;

public class uQuestSlot : MonoBehaviour
{
    UILabel lbl_Name_;
    UILabel lbl_Desc_;
    UILabel lbl_Reward_;
    UISprite sprReward_;
    UISprite sprBlock_;

    /// <summary>
    /// True means the reward cannot be claimed yet; sprBlock_ is shown while it is true.
    /// </summary>
    bool isBlock_ = false;
    bool isMission_ = false;

    /// <summary>
    /// After a SetInfo call only one of these two is non-null.
    /// </summary>
    QuestData pMissionInfo_ = null;
    AcheivementData pAcheiveInfo_ = null;

    void Awake()
    {
        UILabel[] _lbl = gameObject.GetComponentsInChildren<UILabel>(true);

        foreach (UILabel _l in _lbl)
        {
            if (_l.name == "NameText")
                lbl_Name_ = _l;
            else if (_l.name == "DescText")
                lbl_Desc_ = _l;
            else if (_l.name == "RewardText")
                lbl_Reward_ = _l;
        }

        UISprite[] _spr = gameObject.GetComponentsInChildren<UISprite>(true);

        foreach (UISprite _s in _spr)
        {
            if (_s.name == "SprReward")
                sprReward_ = _s;
            else if (_s.name == "SprBlock")
                sprBlock_ = _s;
        }
    }

    /// <summary>
    /// Refreshes mission rows only. On an achievement row pMissionInfo_ is null, so SetInfo returns
    /// at once and the row stays as it is.
    /// </summary>
    public void InfoRefresh()
    {
        SetInfo(pMissionInfo_);
    }

    public void SetActive (bool bActive)
    {
        gameObject.SetActive( bActive );
    }

    public void SetInfo (AcheivementData _data)
    {
        SetActive(true);

        pAcheiveInfo_ = _data;
        pMissionInfo_ = null;

        if ((int)nMonoSingleton<GameSystem>.Instance.GameLANGUAGE == (int)eLanguage.KOR)
        {
            lbl_Name_.text = "[FFFFFF]" + _data.strKor_;
        }
        else
        {
            lbl_Name_.text = "[FFFFFF]" + _data.strEng_;
        }

        // Achievement rows have no description, so the name moves to the vertical middle. Mission
        // rows put it at y 21.
        lbl_Name_.transform.localPosition = new Vector3(0f, -1.5f, 0f);
        lbl_Desc_.text = string.Empty;

        // iType_ is the list kind (eACHIEVEMENT); the achievement itself is the row's position.
        eACHEIVEMENTTYPE eType = (eACHEIVEMENTTYPE)nMonoSingleton<DataTable>.Instance.acheiveList_.IndexOf(_data);
        bool bCheck = gAchieve.IsClear(eType);
        bool bReward = gAchieve.IsReward(eType);

        // The reward can be claimed only when the achievement is cleared and not yet rewarded. Not
        // cleared, or already rewarded, keeps the row blocked.
        isBlock_ = true;
        if (bCheck && (bReward == false))
        {
            isBlock_ = false;
        }
        else
        {
            isBlock_ = true;
        }
        uBase.SetActive(sprBlock_, isBlock_);

        sprReward_.spriteName = "Img_Miracle";
        lbl_Reward_.text = "[3ae0da]" + _data.fReward_.ToString();

        isMission_ = false;
    }

    public void SetInfo(QuestData _data)
    {
        if (_data == null)
            return;

        SetActive( true );

        pAcheiveInfo_ = null;
        pMissionInfo_ = _data;

        // The need and the reward both scale with the mission level. For example, iNeed_ 10 and
        // iReward_ 5 at level 3 give a need of 30 and a reward of 15, and a count of 12 shows as "
        // 12/30".
        int iCount = gMission.GetCount(_data.iSort_);
        int iNeed = _data.iNeed_ * gMission.GetLevel(_data.iSort_);
        int iReward = _data.iReward_ * gMission.GetLevel(_data.iSort_);

        lbl_Name_.text = "[2ff23c]" + nMonoSingleton<DataTable>.Instance.GetObjectString(_data.iName_);
        lbl_Name_.transform.localPosition = new Vector3(0f, 21f, 0f);
        lbl_Desc_.text = nMonoSingleton<DataTable>.Instance.GetObjectString(_data.iDesc_);
        lbl_Desc_.text += "[fffd3c]" + string.Format(" {0}/{1}", iCount, iNeed);

        // The row stays blocked until the count reaches the need.
        if (iCount >= iNeed)
            isBlock_ = false;
        else
            isBlock_ = true;
        uBase.SetActive(sprBlock_, isBlock_);

        switch (_data.rewardType_)
        {
            // Gold and Cash share the gold icon, and on claim both pay gold.
            case eSHOPBUYTYPE.Gold:
            case eSHOPBUYTYPE.Cash:
                sprReward_.spriteName = "Img_Gold";
                lbl_Reward_.text = "[ffd02d]" + iReward.ToString();
                break;
            case eSHOPBUYTYPE.Miracle:
                sprReward_.spriteName = "Img_Miracle";
                lbl_Reward_.text = "[3ae0da]" + iReward.ToString();
                break;
        }

        isMission_ = true;
    }

    public void ButtonGetReward()
    {
        if (isMission_)
            MissionClear();
        else
            AcheiveClear();       
    }

    /// <summary>
    /// When the row is blocked, shows system string 47 as an alert, plays the block sound and
    /// returns true so the caller stops.
    /// </summary>
    private bool BlockQuest()
    {
        if (isBlock_)
        {
            string strKR = nMonoSingleton<DataTable>.Instance.GetSystemString(47);
            GraphicSystem.Instance.PushMessege(new MSG_AlertView(strKR, eALERTTYPE.Normal));
            nMonoSingleton<AudioManager>.Instance.PlaySfx("UiBlockSelect");
            return true;
        }
        return false;
    }

    //성과 클리어 - 보상처리
    private void AcheiveClear()
    {
        if (pAcheiveInfo_ == null)
            return;

        Debug.Log("AcheiveClear");

        if (BlockQuest())
            return;

        //보상계산
        int iReward = (int)pAcheiveInfo_.fReward_;
        gScore.SetScore(eGetScroe.Miracle, iReward);

        // As in SetInfo, the achievement's position in the list is used as its achievement type.
        gAchieve.RewardAchieve((eACHEIVEMENTTYPE)nMonoSingleton<DataTable>.Instance.acheiveList_.IndexOf(pAcheiveInfo_));

        string MiracleMsg = nMonoSingleton<DataTable>.Instance.GetSystemString(111);
        // The message shows the total after SetScore has added the reward.
        MiracleMsg += " : [3ae0da]" + Local.IntToNumber(gScore.iMiracle_);
        GraphicSystem.Instance.PushMessege(new MSG_AlertView(MiracleMsg, eALERTTYPE.Normal));

        nMonoSingleton<AudioManager>.Instance.PlaySfx("Get_Miracle");

        //UI Info Refresh
        SetInfo(pAcheiveInfo_);
    }

    //일반 퀘스트 클리어
    private void MissionClear()
    {
        if (pMissionInfo_ == null)
            return;

        Debug.Log("MissionClear");

        if (BlockQuest())
            return;

        string sMsg = string.Empty;
        // The reward is worked out before SetLevel, so it uses the level at the moment of the
        // claim and matches what the row showed.
        int iReward = pMissionInfo_.iReward_ * gMission.GetLevel(pMissionInfo_.iSort_);

        switch (pMissionInfo_.rewardType_)
        {
            case eSHOPBUYTYPE.Cash:
            case eSHOPBUYTYPE.Gold:
                gScore.SetScore(eGetScroe.Gold, iReward);
                sMsg = nMonoSingleton<DataTable>.Instance.GetSystemString(110);
                sMsg += " : [ffd02d]" + Local.IntToNumber(gScore.iGold_);
                GraphicSystem.Instance.PushMessege(new MSG_AlertView(sMsg, eALERTTYPE.Normal));
                nMonoSingleton<AudioManager>.Instance.PlaySfx("Get_Gold");
                break;
            case eSHOPBUYTYPE.Miracle:
                gScore.SetScore(eGetScroe.Miracle, iReward);
                sMsg = nMonoSingleton<DataTable>.Instance.GetSystemString(111);
                sMsg += " : [3ae0da]" + Local.IntToNumber(gScore.iMiracle_);
                GraphicSystem.Instance.PushMessege(new MSG_AlertView(sMsg, eALERTTYPE.Normal));
                nMonoSingleton<AudioManager>.Instance.PlaySfx("Get_Miracle");
                break;
        }

        // The mission progress is updated after the payment; SetInfo then redraws the row from the
        // updated values.
        gMission.SetNew(pMissionInfo_, false);
        gMission.SetCount(pMissionInfo_);
        gMission.SetLevel(pMissionInfo_);

        SetInfo(pMissionInfo_);
    }
}
