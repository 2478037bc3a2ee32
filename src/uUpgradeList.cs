/*
 * Fills one row of the upgrade shop and handles buying from it. SetInfo sorts the row into three
 * kinds: Hidden unlocks a hero, Item covers upgrade types whose enum name contains ITEM, and Hero
 * covers the rest. It then fills the name, description, level and price. The price is always
 * iUpgradeNeedPoint_ times the current level. ShowUpgradeInformation builds the text for an icon
 * popup. UpgradeLagacy checks the player's money, applies the unlock or the level-up, takes the
 * cost and redraws the row through SetInfo.
 */
using Messaging;
using UnityEngine;

public class uUpgradeList : MonoBehaviour
{
    private string ItemName_ = string.Empty;
    private string ItemDesc_ = string.Empty;
    private UILabel lbl_Name_;
    private UILabel lbl_Desc_;
    private UILabel lbl_Level_;
    private UILabel lbl_Upgrade_;
    private UISprite spr_Icon_;
    private UISprite spr_Upgrade_;
    private UISprite spr_Block_;
    private int iLevel_;
    private float fPower_;
    private bool bLevelMax_;
    private Vector3 vDefaultNamePost;
    private eUpgradeListType upgradeListType_ = eUpgradeListType.MAX;
    /// <summary>
    /// Hidden rows set this to false so the popup leaves out the level line.
    /// </summary>
    private bool bLevelPopupShow_ = true;

    public UpgradeData Info { get; set; }

    void Awake()
    {
        UILabel[] _lbl = gameObject.GetComponentsInChildren<UILabel>(true);

        foreach (UILabel _l in _lbl)
        {
            if (_l.name == "name")
                lbl_Name_ = _l;
            else if (_l.name == "desc")
                lbl_Desc_ = _l;
            else if (_l.name == "UpgradeLevelText")
                lbl_Level_ = _l;
            else if (_l.name == "UpgradeText")
                lbl_Upgrade_ = _l;
        }

        UISprite[] _spr = gameObject.GetComponentsInChildren<UISprite>(true);

        foreach (UISprite _s in _spr)
        {
            if (_s.name == "sprIcon")
                spr_Icon_ = _s;
            else if (_s.name == "UpgradeFront")
                spr_Upgrade_ = _s;
            else if (_s.name == "UpgradeBlock")
                spr_Block_ = _s;
        }

        if (lbl_Name_ != null)
            vDefaultNamePost = lbl_Name_.transform.localPosition;

        uBase.SetActive(spr_Block_, false);
    }

    public void SetInfo(UpgradeData _data)
    {
        Info = _data;
        // Set before the null check, so a null argument leaves Info null and UpgradeLagacy then
        // returns early.
        bLevelPopupShow_ = true;

        if (_data == null)
            return;

        eUPGRADE eType = (eUPGRADE)_data.iType_;

        gameObject.SetActive(true);
        // The block starts hidden and is shown again only for rows at the maximum level.
        uBase.SetActive(spr_Block_, false);

        //강화에 드는 비용
        ItemName_ = nMonoSingleton<DataTable>.Instance.GetItemString(_data.iName_);
        ItemDesc_ = nMonoSingleton<DataTable>.Instance.GetItemString(_data.iDesc_);

        // For example, a base cost of 100 at level 3 gives 300. At level 0 the cost is 0.
        int iNeedPoint = _data.iUpgradeNeedPoint_ * gUpgrade.GetLevel(eType);

        // Any other currency leaves the price icon and text as they were.
        switch (_data.upgradeType_)
        {
            case eSHOPBUYTYPE.Gold:
                spr_Upgrade_.spriteName = "Img_Gold";
                lbl_Upgrade_.text = "[ffd02d]" + Local.NumberingText(iNeedPoint, true);
                break;
            case eSHOPBUYTYPE.Miracle:
                spr_Upgrade_.spriteName = "Img_Miracle";
                lbl_Upgrade_.text = "[3ae0da]" + Local.NumberingText(iNeedPoint, true);
                break;
        }
        spr_Upgrade_.MakePixelPerfect();

        switch (eType)
        {
            case eUPGRADE.HIDDEN:
                int iUNIT_UID = _data.iReference_;
                UnitData pUnitTable = nMonoSingleton<DataTable>.Instance.GetNpcTable(iUNIT_UID);

                if (pUnitTable != null)
                {
                    this.ItemName_ = nMonoSingleton<DataTable>.Instance.GetObjectString(pUnitTable.iName_);
                    this.ItemDesc_ = DataDescription.GetSkillTitle(pUnitTable);
                    this.SetItemSprite("Icon", pUnitTable.sprite_, 1.5f);
                }
                lbl_Level_.text = string.Empty;

                // For a hero the player already owns, the price is replaced by a check mark.
                if (SaveInfo.IsHaveHero(iUNIT_UID))
                {
                    spr_Upgrade_.spriteName = "Icon_Check";
                    spr_Upgrade_.MakePixelPerfect();
                    lbl_Upgrade_.text = string.Empty;
                }
                this.bLevelPopupShow_ = false;

                upgradeListType_ = eUpgradeListType.Hidden;
                break;
            default:
                // These two are updated only for rows that are not Hidden; a Hidden row keeps
                // whatever values they held before.
                iLevel_ = gUpgrade.GetLevel((int)eType);
                fPower_ = gUpgrade.GetPower(eType);

                // The row kind comes from the text of the enum name, not from a separate field.
                if (eType.ToString().Contains("ITEM"))
                {
                    upgradeListType_ = eUpgradeListType.Item;
                    int iItemUID = _data.iReference_;
                    ItemBaseData pItemData = nMonoSingleton<DataTable>.Instance.GetItemTable(iItemUID);
                    if (pItemData != null)
                    {
                        SetItemSprite("Item", pItemData.sprite_, 1.7f);
                        ItemName_ = nMonoSingleton<DataTable>.Instance.GetItemString(pItemData.iName_);
                        ItemDesc_ = nMonoSingleton<DataTable>.Instance.GetItemString(pItemData.iDesc_);
                    }
                }
                else
                {
                    upgradeListType_ = eUpgradeListType.Hero;
                    SetItemSprite("Item", _data.sprite_, 1.2f);
                    // The description is a format string whose {0} is filled with the current
                    // power.
                    ItemDesc_ = string.Format(nMonoSingleton<DataTable>.Instance.GetItemString(_data.iDesc_), fPower_);
                }

                // At the maximum level the block is shown, the level reads MAX and the price is
                // cleared.
                if (iLevel_ >= Info.iLevelMax_)
                {
                    uBase.SetActive(spr_Block_, true);
                    lbl_Level_.text = "[fffd3c]MAX";
                    lbl_Upgrade_.text = string.Empty;
                    bLevelMax_ = true;
                }
                else
                {
                    lbl_Level_.text = "[fffd3c]" + string.Format("Lv.{0}", iLevel_.ToString());

                    bLevelMax_ = false;
                }
                break;
        }
        lbl_Name_.text = ItemName_;
        lbl_Desc_.text = ItemDesc_;
    }

    void SetItemSprite(string atals, string sprite, float fScale = 1f)
    {
        spr_Icon_.atlas = ResourcesManager.Instance.GetAtlas(atals, sprite);
        // If no atlas is found, the method returns and leaves the sprite name and the scale
        // unchanged. A name missing from the atlas clears the sprite instead.
        if (spr_Icon_.atlas == null)
            return;

        if (spr_Icon_.atlas.GetSprite(sprite) != null)
            spr_Icon_.spriteName = sprite;
        else
            spr_Icon_.spriteName = string.Empty;

        spr_Icon_.MakePixelPerfect();
        spr_Icon_.transform.localScale = Vector3.one * fScale;
    }

    /// <summary>
    /// Picks a suffix from 1 to 5 by level band. With a gap of 15, levels 0 to 14 give 1, 15 to 29
    /// give 2, and 60 or more give 5.
    /// </summary>
    private string GetLagacySprite(int _iLevel, int _iGap = 15)
    {
        if (_iLevel >= (_iGap * 4))
            return this.Info.sprite_ + "5";
        if (_iLevel >= (_iGap * 3))
            return this.Info.sprite_ + "4";
        if (_iLevel >= (_iGap * 2))
            return this.Info.sprite_ + "3";
        if (_iLevel >= (_iGap * 1))
            return this.Info.sprite_ + "2";
        return this.Info.sprite_ + "1";
    }

    public void ShowUpgradeInformation()
    {
        string sLevel = iLevel_.ToString();
        if (bLevelMax_)
            sLevel = "MAX";

        string sInform = "[2ff23c]";

        if (bLevelPopupShow_)
        {
            // System string 292 is a format string that takes the level text.
            sInform += string.Format(nMonoSingleton<DataTable>.Instance.GetSystemString(292), sLevel);
            sInform += "[FFFFFF]";
            sInform += string.Format("\n{0}", ItemName_);
        }
        else
        {
            sInform += ItemName_;
            sInform += "[FFFFFF]";
        }
        sInform += string.Format("\n{0}", ItemDesc_);

        switch (upgradeListType_)
        {
            case eUpgradeListType.Hero:
                break;
            case eUpgradeListType.Hidden:
                break;
            case eUpgradeListType.Item:
                int iItemUID = this.Info.iReference_;
                // Item rows also add the item's ability text, looked up again from the item table.
                sInform += "\n" + DataDescription.GetItemDescAbillity(nMonoSingleton<DataTable>.Instance.GetItemTable(iItemUID));
                break;
        }
        // Passing spr_Icon_ makes the popup copy its atlas, sprite, color and alpha.
        PopupIcon pop = new PopupIcon(sInform, spr_Icon_);
        GraphicSystem.Instance.PushMessege(new MSG_AlertPopup(pop));
    }

    // 데이터 등록
    public void UpgradeLagacy()
    {
        Debug.Log("UpgradeLagacy");

        // 예외처리
        if (Info == null)
            return;

        // 구매 가능 여부
        bool bBuy = false;
        string sKr = string.Empty;
        // The same formula as SetInfo, using the level before this purchase.
        int iNeedPoint = Info.iUpgradeNeedPoint_ * gUpgrade.GetLevel(Info.iType_);

        //구매 처리
        if (Info.upgradeType_ == eSHOPBUYTYPE.Gold)
        {
            if (gScore.iGold_ >= iNeedPoint)
            {
                bBuy = true;
            }
            else
            {
                sKr = nMonoSingleton<DataTable>.Instance.GetSystemString(135);
                PurchaseBroken(sKr);
                InduceAdvertisement();
                return;
            }

        }
        else if (Info.upgradeType_ == eSHOPBUYTYPE.Miracle)
        {
            if (gScore.iMiracle_ >= iNeedPoint)
            {
                bBuy = true;
            }
            else
            {
                sKr = nMonoSingleton<DataTable>.Instance.GetSystemString(136);
                PurchaseBroken(sKr);
                InduceAdvertisement();
                return;
            }
        }

        if (bBuy)
        {
            eUPGRADE eType = (eUPGRADE)Info.iType_;

            switch (eType)
            {
                case eUPGRADE.HIDDEN:
                    int iUNIT_UID = this.Info.iReference_;
                    { 
                        // An already owned hero is refused with system string 207 before any money
                        // is taken.
                        if (SaveInfo.IsHaveHero(iUNIT_UID))
                        {
                            sKr = nMonoSingleton<DataTable>.Instance.GetSystemString(207);
                            PurchaseBroken(sKr);
                            return;
                        }
                        else
                        {
                            SaveInfo.AddNewHeroList(iUNIT_UID);
                            SaveInfo.AddHaveHero(iUNIT_UID);
                        }
                    
                        // The lobby is shown and refreshed for the newly unlocked unit.
                        uGameLobby pLobby = UiManager.Instance.GetUI(uBase.eType.Lobby) as uGameLobby;
                        pLobby.Show();
                        pLobby.RefreshLobby(iUNIT_UID);
                    }
                    break;
                default:
                    {
                        // A row already at the maximum level is refused with system string 208,
                        // and no money is taken.
                        if (gUpgrade.GetLevel((int)eType) >= Info.iLevelMax_)
                        {
                            sKr = nMonoSingleton<DataTable>.Instance.GetSystemString(208);
                            PurchaseBroken(sKr);
                            return;
                        }
                        gUpgrade.AddUpgradeLevel(eType);
                    }
                    break;
            }
         
            // The cost is taken by passing a negative amount, for example SetScore(Gold, -300).
            if (Info.upgradeType_ == eSHOPBUYTYPE.Gold)
                gScore.SetScore(eGetScroe.Gold, -iNeedPoint);
            else if (Info.upgradeType_ == eSHOPBUYTYPE.Miracle)
                gScore.SetScore(eGetScroe.Miracle, -iNeedPoint);

            //메세지
            sKr = string.Format("{0} : {1}{2}", nMonoSingleton<DataTable>.Instance.GetSystemString(209), "[2ff23c]", ItemName_);
            GraphicSystem.Instance.PushMessege(new MSG_AlertView(sKr, eALERTTYPE.Normal));

            // Redraws the row, so the new level and the next price are shown.
            SetInfo(Info);
            Listener.Inst.LoadAcheive(eACHEIVEMENTTYPE.FirstUpgrade);
            nMonoSingleton<AudioManager>.Instance.PlaySfx("UiNew2");
        }
    }

    private void PurchaseBroken(string _textMag)
    {
        // The shared failure feedback is an error alert, a small shake of the UI camera and the
        // block sound.
        GraphicSystem.Instance.PushMessege(new MSG_AlertView(_textMag, eALERTTYPE.Error));
        GraphicSystem.Instance.PushMessege(new Msg_CameraShake(eCAMERATYPE.Ui, 0.01f, 0.01f, 0.1f));
        nMonoSingleton<AudioManager>.Instance.PlaySfx("UiBlockSelect");
    }

    private void InduceAdvertisement()
    {
        // Offers an ad through the logo UI only when that UI exists.
        uGameLogo pLogo = UiManager.Instance.GetUI(uBase.eType.LobbyLogo) as uGameLogo;
        if (pLogo != null)
            pLogo.ButtonAds();
    }

    public enum eUpgradeListType
    {
        Hero,
        Hidden,
        Item,
        /// <summary>
        /// The starting value before SetInfo runs. ShowUpgradeInformation adds no extra text for
        /// it.
        /// </summary>
        MAX,
    }
}
