/*
 * Runs the rank-mode start screen: Show collects the owned starter heroes and shows the remembered
 * starter and the best wave, and the arrow buttons cycle through that list. A start either begins
 * at wave 1 or, once the best wave is 6 or more, first asks whether to pay gold to skip ahead.
 * Both paths end in BattleStart, which sends the game-start message for the chosen hero.
 */
using UnityEngine;
using Messaging;
using System.Collections.Generic;

public class uRankMode : uBase
{
    [SerializeField]
    cFakeUnit startUnit_;
    [SerializeField]
    UILabel lbl_Wave_;

    List<int> heroKeyList_ = new List<int>();

    /// <summary>
    /// Index into heroKeyList_, kept across Show calls so that the last starter is shown again.
    /// </summary>
    int iStartUnit_;

    public override void Show()
    {
        base.Show();

        // Only owned heroes of rank 1 or lower can be starters; the list is rebuilt on each Show, so it follows a data reset.
        heroKeyList_.Clear();
        foreach(var iter in DataTable.Instance.heroTable_)
        {
            if(SaveInfo.IsHaveHero(iter.Key) && iter.Value.iRank_ <= 1)
            {
                heroKeyList_.Add(iter.Key);
            }
        }

        AudioManager.Instance.PlaySfx(SfxIndex.UiOpen);

        ChoiceStarter(iStartUnit_);

        // Shows gScore.iInfinitedWave_, the value on which the gold offer is based.
        lbl_Wave_.text = gScore.iInfinitedWave_.ToString();
    }

    public override void LocalizingUI()
    {
        UILabel[] viewObjs = go_.GetComponentsInChildren<UILabel>(true);
        foreach (UILabel item in viewObjs)
        {
            if (item.name == "TitleText")
                item.text = DataTable.Instance.GetSystemString(8);
            else if (item.name == "RankModeText")
                item.text = DataTable.Instance.GetSystemString(256);
            else if (item.name == "StartText")
                item.text = DataTable.Instance.GetSystemString(12);
            else if (item.name == "BackBtnText")
                item.text = DataTable.Instance.GetSystemString(37);
            else if (item.name == "InfinitedScoreTitle")
                item.text = DataTable.Instance.GetSystemString(257);
            else if (item.name == "ArtifactDesc")
                item.text = DataTable.Instance.GetSystemString(294);

            item.trueTypeFont = ResourcesManager.Instance.GetLanguageFont();
        }
    }

    public override void Hide()
    {
        base.Hide();

        // Hiding this screen also hides the common inventory screen.
        UiManager.Instance.Hide(eType.CommonInven);
    }

    /// <summary>
    /// Wrapping happens before the empty check: with 3 heroes, index 3 becomes 0 and -1 becomes 2;
    /// with no heroes the method returns and the index stays unchanged.
    /// </summary>
    void ChoiceStarter(int _iID)
    {
        // 스타팅 캐릭터 변경하기 - 무한 루프로 변경하기..
        if (_iID < 0)
            _iID = heroKeyList_.Count - 1;
        else if (_iID >= heroKeyList_.Count)
            _iID = 0;

        if (heroKeyList_.Count <= 0)
            return;

        UnitData unitData = DataTable.Instance.GetHeroTable(heroKeyList_[_iID]);
        if (unitData != null)
        {
            startUnit_.SetInfo(unitData);
            startUnit_.SetScale(Vector3.one * unitData.fScale_);
        }

        iStartUnit_ = _iID;
    }

    void BattleStart(int iStartGamewave = 1)
    {
        Msg_GameStart msg = new Msg_GameStart();
        // Uses the index that ChoiceStarter last set; ButtonGameStart calls this only when the
        // list is not empty.
        msg.iStarter_ = heroKeyList_[iStartUnit_];
        msg.iMapIndex_ = 10109;
        msg.mode_ = eGAMEMODE.RankMode;
        msg.iGamewave_ = iStartGamewave;

        GraphicSystem.Instance.PushMessege(msg);

        Listener.Inst.LoadAcheive(eACHEIVEMENTTYPE.InfiniteStart);
        AudioManager.Instance.PlaySfx(SfxIndex.BattleMove);
    }

    void DirectWave(bool bOk)
    {
        if(bOk == true)
        {
            // The skip target is half the best wave, rounded down, at 50 gold per target wave: a
            // best wave of 9 gives wave 4 for 200 gold, which is deducted before the start.
            int iWave = gScore.iInfinitedWave_ / 2;
            int iNeedGold = 50 * iWave;             //무한 모드 2웨이브 당 50골드
            if(gScore.iGold_ >= iNeedGold)
            {
                gScore.SetScore(eGetScroe.Gold, -iNeedGold);
                BattleStart(iWave);
            }
            else
            {
                // With too little gold an error is shown and nothing starts; declining the offer
                // starts at wave 1.
                string text = DataTable.Instance.GetSystemString(135);
                GraphicSystem.Instance.PushMessege(new MSG_AlertView(text, eALERTTYPE.Error));
                AudioManager.Instance.PlaySfx(SfxIndex.UiBlockSelect);
            }
        }
        else
            BattleStart();
    }

    #region 버튼 이벤트
    public void ButtonGameStart()
    {
        // Nothing happens when no maps or no starters are owned.
        if (SaveInfo.HaveMapCount() <= 0 || heroKeyList_.Count <= 0)
            return;

        //두번째 웨이브 부터 골드를 사용하여 시작할 수 있다..
        if(gScore.iInfinitedWave_ >= 6)
        {
            // For example, a best wave of 6 offers wave 3 for 150 gold; below 6 the game starts at
            // wave 1 without asking.
            int iWave = gScore.iInfinitedWave_ / 2;
            int iNeedGold = 50 * iWave;             //무한 모드 2웨이브 당 50골드

            string text = string.Format(DataTable.Instance.GetSystemString(285), iNeedGold, iWave);

            PopupYesNo popup = new PopupYesNo(text, DirectWave);
            GraphicSystem.Instance.PushMessege(new MSG_AlertPopup(popup));
        }
        else
            BattleStart();
    }
    
    public void ButtonSelectStartUnit(GameObject _go)
    {
        switch (_go.name)
        {
            case "RSwitch": ChoiceStarter(iStartUnit_ + 1); break;
            case "LSwitch": ChoiceStarter(iStartUnit_ - 1); break;
        }

        AudioManager.Instance.PlaySfx(SfxIndex.UiSelect);
    }
    #endregion
}
