/*
 * Drives a unit collection screen with five tabs: three hero styles, a hidden tab filled from the
 * NPC table, and a summon tab. Awake finds the scroll view, the grid and the per-tab new badges by
 * child name, then builds one pool of ten slots that every tab reuses. SetSlot refills that pool
 * from the matching data table and remembers the last type and style, so selecting the same tab
 * again does nothing. Show opens on the Knight tab and lights the badge of each tab that holds a
 * hero recorded as new in save data.
 */
using UnityEngine;
using System.Collections.Generic;


public class uCollection : uBase
{
    private UIScrollView scrollUnit_ = null;
    private UIGrid gridUnit_ = null;
    /// <summary>
    /// The last tab shown. Starting at MAX means the first SetSlot call never matches this cache
    /// and always builds.
    /// </summary>
    private eUNITTYPE unitType_ = eUNITTYPE.MAX;
    private eUNITSTYLE unitStyle_ = eUNITSTYLE.MAX;

    /// <summary>
    /// Table keys for the current tab, in the table's enumeration order; cleared and rebuilt on
    /// each tab change.
    /// </summary>
    private List<int> keyList_ = new List<int>();
    private List<uCollectionUnit> slotList_ = new List<uCollectionUnit>();
    /// <summary>
    /// New badges indexed by eCollectionTab; the summon tab has no entry here.
    /// </summary>
    private GameObject[] goNew_ = new GameObject[(int)eCollectionTab.MAX];

    private enum eCollectionTab
    {
        Near = 0,
        Range,
        Magic,
        Hidden,
        MAX,
    }

    protected override void Awake()
    {
        base.Awake();

        // The search includes inactive children, and if several children share the name, the last
        // one found is kept; the grid and sprite searches below work the same way.
        UIScrollView[] scrollViews = go_.GetComponentsInChildren<UIScrollView>(true);
        for(int i = 0; i < scrollViews.Length; ++i)
        {
            if(scrollViews[i].name == "UnitScroll")
            {
                scrollUnit_ = scrollViews[i];
            }
        }


        UIGrid[] grids = go_.GetComponentsInChildren<UIGrid>(true);
        for (int i = 0; i < grids.Length; ++i)
        {
            if (grids[i].name == "UnitGrid")
            {
                gridUnit_ = grids[i];
            }
        }


        UISprite[] sprites = go_.GetComponentsInChildren<UISprite>(true);
        for (int i = 0; i < sprites.Length; ++i)
        {
            if (sprites[i].name == "M1New")
            {
                goNew_[(int)eCollectionTab.Near] = sprites[i].gameObject;
            }

            if (sprites[i].name == "M2New")
            {
                goNew_[(int)eCollectionTab.Range] = sprites[i].gameObject;
            }

            if (sprites[i].name == "M3New")
            {
                goNew_[(int)eCollectionTab.Magic] = sprites[i].gameObject;
            }

            if(sprites[i].name == "M4New")
            {
                goNew_[(int)eCollectionTab.Hidden] = sprites[i].gameObject;
            }
        }


        // All badges start hidden; within this class only Show turns them on.
        for(int i = 0; i < goNew_.Length; ++i)
        {
            SetActive(goNew_[i], false);
        }

        // The slot pool is built after gridUnit_ is found, because CreateSlot parents each clone
        // under it.
        CreateSlot();
    }

    protected override void Start()
    {
        base.Start();
    }

    public override void LocalizingUI()
    {
        UILabel[] labels = go_.GetComponentsInChildren<UILabel>(true);
        foreach (UILabel lbl in labels)
        {
            if (lbl.name == "M1Text")
            {
                lbl.text = nMonoSingleton<DataTable>.Instance.GetSystemString(87);
            }
            else if (lbl.name == "M2Text")
            {
                lbl.text = nMonoSingleton<DataTable>.Instance.GetSystemString(88);
            }
            else if (lbl.name == "M3Text")
            {
                lbl.text = nMonoSingleton<DataTable>.Instance.GetSystemString(89);
            }
            else if (lbl.name == "M4Text")
            {
                lbl.text = nMonoSingleton<DataTable>.Instance.GetSystemString(90);
            }
            else if (lbl.name == "M5Text")
            {
                lbl.text = nMonoSingleton<DataTable>.Instance.GetSystemString(71);
            }
            else if (lbl.name == "BackBtnText")
            {
                lbl.text = nMonoSingleton<DataTable>.Instance.GetSystemString(37);
            }

            // Every label except the listed value labels gets the language font; the listed ones
            // keep their current font.
            switch (lbl.name)
            {
            case "AttDataText":
            case "SkillDataText":
            case "HpDataText":
            case "CriticalDataText":
            case "SubTitleText":
                break;
            default:
                lbl.trueTypeFont = ResourcesManager.Instance.GetLanguageFont();
                break;
            }
        }


        // Each slot holds its own labels, so each one is localized separately.
        foreach (uCollectionUnit _uUnit in slotList_)
        {
            _uUnit.LocalizingUI();
        }
    }

    private void CreateSlot()
    {
        // 10개씩 잘라서.

        GameObject _goOrigin = LoadCloneUi("CollectionUnit");

        // The pool always has ten slots; SetSlot fills at most slotList_.Count entries per tab.
        for (int i = 0; i < 10; ++i)
        {
            GameObject go = Instantiate(_goOrigin);

            Local.AddChildNGUI(gridUnit_.gameObject, go);

            slotList_.Add(go.GetComponent<uCollectionUnit>());
        }
    }

    private void SetSlot(eUNITTYPE _type, eUNITSTYLE _style = eUNITSTYLE.MAX)
    {
        // Same tab as last time means the slots already hold this data. Hidden and Summon pass the
        // default style MAX, so in practice they compare on type alone.
        if (unitType_ == _type &&
            unitStyle_ == _style)
            return;

        keyList_.Clear();
        if (_type == eUNITTYPE.Hidden)
        {
            // 히든안에는 NPC 및 Boss가 존재함으로 NPC 데이터를 참조하여야함.
            foreach (var _item in nMonoSingleton<DataTable>.Instance.npcTable_)
            {
                keyList_.Add(_item.Key);
            }
        }
        else if (_type == eUNITTYPE.Hero)
        {
            // The hero tab keeps only entries of the chosen style whose iRank_ is at most 1.
            foreach (var _item in nMonoSingleton<DataTable>.Instance.heroTable_)
            {
                if (_item.Value.unitStyle_ == _style
                    && _item.Value.iRank_ <= 1)
                {
                    keyList_.Add(_item.Key);
                }
            }
        }
        else if (_type == eUNITTYPE.Summon)
		{
			foreach(var _item in nMonoSingleton<DataTable>.Instance.summonTable_)
			{
				keyList_.Add (_item.Key);
			}
		}

        // Fills slots in key order and hides the rest. Example: three Summon keys give the labels
        // 1 / 3, 2 / 3 and 3 / 3 on slots 0 to 2, and slots 3 to 9 are hidden.
        for (int i = 0; i < slotList_.Count; ++i)
        {
            if (i < keyList_.Count)
            {
                int iParam = keyList_[i];
                slotList_[i].gameObject.SetActive(true);
				slotList_[i].SetTileLabel(string.Format("{0} / {1}", i + 1, keyList_.Count));
                slotList_[i].SetInfo(nMonoSingleton<DataTable>.Instance.GetUnitTable(_type, iParam));
            }
            else
            {
                slotList_[i].gameObject.SetActive(false);
            }
        }

        // Puts the scroll view back to its start, asks the grid to lay out the changed set of
        // active slots, and recenters. The grid object must carry a UICenterOnChild component.
        scrollUnit_.ResetPosition();
        gridUnit_.repositionNow = true;
        gridUnit_.GetComponent<UICenterOnChild>().Recenter();
        // The cache is written only after the rebuild, so the next identical call returns at the
        // check above.
        unitType_ = _type;
        unitStyle_ = _style;
    }

    public override void Show()
    {
        base.Show();
        nMonoSingleton<AudioManager>.Instance.PlaySfx("UiOpen");
        // Opening always selects the Knight tab; if Knight was already the last tab, the cached
        // slots are kept as they are.
        SetSlot(eUNITTYPE.Hero, eUNITSTYLE.Knight);

        // Each saved new id is looked up as a hero first and as an NPC if that fails, and ids
        // found in neither table are ignored. Hidden units light the hidden-tab badge, other units
        // light the badge for their style, and a style with no case below lights nothing.
        for (int i = 0; i < SaveInfo.NewHeroCount(); ++i)
        {
            int iIndex = SaveInfo.GetNewHero(i);

            UnitData _uUnitData = nMonoSingleton<DataTable>.Instance.GetHeroTable(iIndex);
            if (_uUnitData == null)
            {
                _uUnitData = nMonoSingleton<DataTable>.Instance.GetNpcTable(iIndex);
            }

            if (_uUnitData == null) continue;


            if (_uUnitData.unitType_ == eUNITTYPE.Hidden)
            {
                SetActive(goNew_[(int)eCollectionTab.Hidden], true);
            }
            else
            {
                switch (_uUnitData.unitStyle_)
                {
                case eUNITSTYLE.Knight:
                    SetActive(goNew_[(int)eCollectionTab.Near], true);
                    break;
                case eUNITSTYLE.Bow:
                    SetActive(goNew_[(int)eCollectionTab.Range], true);
                    break;
                case eUNITSTYLE.Magician:
                    SetActive(goNew_[(int)eCollectionTab.Magic], true);
                    break;
                }
            }
        }
    }

    public override void Hide()
    {
        base.Hide();
    }

    public void ButtonMenu(GameObject _go)
    {
        // Buttons are matched by object name; an unknown name changes nothing but still plays the
        // select sound.
        switch (_go.name)
        {
        case "M1":
            SetSlot(eUNITTYPE.Hero, eUNITSTYLE.Knight);
            break;
        case "M2":
            SetSlot(eUNITTYPE.Hero, eUNITSTYLE.Bow);
            break;
        case "M3":
            SetSlot(eUNITTYPE.Hero, eUNITSTYLE.Magician);
            break;
        case "M4":
            SetSlot(eUNITTYPE.Hidden);
            break;
        case "M5":
            SetSlot(eUNITTYPE.Summon);
            break;
        }

        nMonoSingleton<AudioManager>.Instance.PlaySfx("UiSelect");
    }
}
