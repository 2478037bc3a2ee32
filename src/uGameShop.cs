/*
 * Runs the item shop panel. Awake builds five reusable item rows. Show opens the shared inventory
 * beside the panel and fills the Potion tab. ButtonMenu switches tabs through GetItemType and
 * SetItemList. Hide closes the inventory, resumes a paused game and reports the panel as inactive.
 */
using UnityEngine;
using System.Collections.Generic;

public class uGameShop : uBase
{
    #region GameObject
    [SerializeField] UIScrollView scroll_ = null;
    [SerializeField] UIGrid menuGrid_ = null;
    [SerializeField] UIGrid itemGrid_ = null;

    [SerializeField] GameObject goInvenParent_ = null;
    #endregion GameObject

    #region Valuable
    /// <summary>
    /// Fixed pool of row widgets reused for every tab; its size caps how many items a tab can show.
    /// </summary>
    List<uItemList> itemList_ = new List<uItemList>();

    /// <summary>
    /// Tab currently shown; MAX means none yet, and ButtonMenu uses it to ignore presses on the
    /// open tab.
    /// </summary>
    eITEMTYPE curruntTab_ = eITEMTYPE.MAX;
    #endregion Valuable

    #region Override
    protected override void Awake()
    {
        base.Awake();
        GameObject origial = LoadCloneUi("ItemList");

        // Five rows are created once; a tab with more matching items shows only the first five.
        for (int ix = 0; ix < 5; ix++)
        {
            GameObject goUi = GameObject.Instantiate(origial);
            Local.AddChildNGUI(itemGrid_.gameObject, goUi);
            itemList_.Add(goUi.GetComponent<uItemList>());
        }
    }
    public override void LocalizingUI()
    {
        UILabel[] labels = go_.GetComponentsInChildren<UILabel>(true);
        foreach (UILabel label in labels)
        {
            if (label.name == "TitleText")
            {
                label.text = nMonoSingleton<DataTable>.Instance.GetSystemString(6);
            }
            else if (label.name == "M1Text")
            {
                label.text = nMonoSingleton<DataTable>.Instance.GetSystemString(123);
            }
            else if (label.name == "M2Text")
            {
                label.text = nMonoSingleton<DataTable>.Instance.GetSystemString(124);
            }
            else if (label.name == "M3Text")
            {
                label.text = nMonoSingleton<DataTable>.Instance.GetSystemString(182);
            }
            else if (label.name == "M4Text")
            {
                label.text = nMonoSingleton<DataTable>.Instance.GetSystemString(183);
            }
            else if (label.name == "M5Text")
            {
                label.text = nMonoSingleton<DataTable>.Instance.GetSystemString(125);
            }
            else if (label.name == "BackBtnText")
            {
                label.text = nMonoSingleton<DataTable>.Instance.GetSystemString(37);
            }

            label.trueTypeFont = ResourcesManager.Instance.GetLanguageFont();
        }
    }
    public override void Show()
    {
        base.Show();
        nMonoSingleton<AudioManager>.Instance.PlaySfx("UiOpen");

        uInven inven = UiManager.Instance.Show(eType.CommonInven) as uInven;
        // The inventory is placed at goInvenParent_'s local position so it sits within the shop's
        // layout.
        inven.SetLocalPosition(goInvenParent_.transform.localPosition);

        SetItemList(eITEMTYPE.Potion);
    }
    public override void Hide()
    {
        base.Hide();

        UiManager.Instance.Hide(eType.CommonInven);

        // The game is resumed on closing only if it is currently paused.
        if( GameSystem.isGamePause_)
        {
            nMonoSingleton<GameSystem>.Instance.GamePause(false, 0.0f);
        }
        
        nMonoSingleton<GraphicSystem>.Instance.PushMessege(new Messaging.MSG_UiActive(type_, false));
    }

    public void SetItemList(eITEMTYPE _type)
    {
        if (itemList_.Count <= 0) return;

        curruntTab_ = _type;

        // 탭의 아이템을 줄마다 채우고, 남는 줄은 숨긴다
        int iRow = 0;
        foreach (ItemBaseData info in nMonoSingleton<DataTable>.Instance.itemTable_.Values)
        {
            // Items of other types are skipped, and so are matching items once all rows are used,
            // in table enumeration order. With 7 potions the first 5 fill rows 0-4; with 3 potions
            // rows 0-2 are filled and the loop below hides rows 3 and 4.
            if (info.itemType_ != _type || iRow >= itemList_.Count) continue;

            itemList_[iRow].SetInfo(info);
            SetActive(itemList_[iRow], true);
            iRow++;
        }

        // Hides every row this tab did not fill, so rows from the previous tab do not linger.
        for (; iRow < itemList_.Count; iRow++)
        {
            SetActive(itemList_[iRow], false);
        }
    }
    #endregion Override
    #region Button
    // 무기 방어구
    public void ButtonMenu(GameObject _go)
    {
        eITEMTYPE type = GetItemType(_go.name);
        // Pressing the tab that is already open does nothing, not even the sound.
        if (curruntTab_ == type) return;
        nMonoSingleton<AudioManager>.Instance.PlaySfx("UiSelect");
        SetItemList(type);
    }
    #endregion Button
    eITEMTYPE GetItemType(string _name)
    {
        // Only "M2" maps to Potion; any other name returns MAX, which SetItemList then receives as
        // the tab type.
        eITEMTYPE itemType = eITEMTYPE.MAX;
        switch (_name)
        {
            case "M2":
                {
                    itemType = eITEMTYPE.Potion;
                    break;
                }
        }

        return itemType;
    }
}
