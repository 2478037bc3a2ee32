/*
 * Shows a quest screen with two tabs, missions and achievements, which share one pool of quest
 * slots under ItemGrid. CreateSlot only grows the pool, up to the largest count requested so far.
 * Each tab fills slots from index 0 and hides the leftovers. Show opens on the mission tab.
 */
using UnityEngine;
using System.Collections.Generic;

public class uCollectionQuest : uBase
{
    private UIGrid itemGrid_ = null;
    private List<uQuestSlot> pSlots_ = new List<uQuestSlot>();
    /// <summary>
    /// Number of slots created so far; it stays equal to pSlots_.Count because CreateSlot adds
    /// exactly the difference.
    /// </summary>
    private int iSlotCount_ = 0;

    protected override void Awake()
    {
        base.Awake();

        UIGrid[] grids = go_.GetComponentsInChildren<UIGrid>(true);
        foreach (UIGrid grid in grids)
        {
            if (grid.name == "ItemGrid")
            {
                itemGrid_ = grid;
            }
        }
    }

    public override void Show()
    {
        base.Show();
        nMonoSingleton<AudioManager>.Instance.PlaySfx("UiOpen");
        SetMission();
    }

    public override void Hide()
    {
        base.Hide();
    }

    public override void LocalizingUI()
    {
        UILabel[] labels = go_.GetComponentsInChildren<UILabel>(true);
        foreach (UILabel _uLbl in labels)
        {
            if (_uLbl.name == "TitleText")
            {
                _uLbl.text = nMonoSingleton<DataTable>.Instance.GetSystemString(201);
            }
            else if (_uLbl.name == "BackBtnText")
            {
                _uLbl.text = nMonoSingleton<DataTable>.Instance.GetSystemString(37);
            }
            else if (_uLbl.name == "M1Text")
            {
                _uLbl.text = nMonoSingleton<DataTable>.Instance.GetSystemString(231);
            }
            else if (_uLbl.name == "M2Text")
            {
                _uLbl.text = nMonoSingleton<DataTable>.Instance.GetSystemString(232);
            }

            switch (_uLbl.name)
            {
            case "RewardText":
                break;
            default:
                _uLbl.trueTypeFont = ResourcesManager.Instance.GetLanguageFont();
                break;
            }
        }


        // Refreshes every quest slot, active or not, so hidden slots also pick up the new
        // language.
        uQuestSlot[] _slots = go_.GetComponentsInChildren<uQuestSlot>(true);
        for (int i = 0; i < _slots.Length; ++i)
        {
            _slots[i].InfoRefresh();
        }
    }

    private void SetMission()
    {
        // The pool grows to the quest count before filling, so pSlots_[i] exists for every quest.
        CreateSlot(nMonoSingleton<DataTable>.Instance.questTable_.Count);

        List<QuestData> questList = Local.ConvertList<int, QuestData>(nMonoSingleton<DataTable>.Instance.questTable_);

        for (int i = 0; i < questList.Count; ++i)
        {
            pSlots_[i].SetInfo(questList[i]);
        }

        // Hides slots left over from a longer list, such as the one the achievement tab created.
        for (int i = nMonoSingleton<DataTable>.Instance.questTable_.Count; i < pSlots_.Count; ++i)
        {
            pSlots_[i].SetActive(false);
        }
    }

    private void SetAchieve()
    {
        // The pool is sized by the whole achievement list as an upper bound, because only entries
        // of type Achiement take a slot.
        CreateSlot(nMonoSingleton<DataTable>.Instance.acheiveList_.Count);

        int index = 0;
        // index counts filled slots. With 6 entries of which 4 are Achiement, slots 0 to 3 are
        // filled in list order and slots 4 and up are hidden.
        for (int i = 0; i < nMonoSingleton<DataTable>.Instance.acheiveList_.Count; ++i)
        {
            AcheivementData _uAcheiveData = nMonoSingleton<DataTable>.Instance.acheiveList_[i];

            switch ((eACHIEVEMENT)_uAcheiveData.iType_)
            {
                case eACHIEVEMENT.Achiement:
                    pSlots_[index].SetInfo(_uAcheiveData);
                    ++index;
                    break;
                default:
                    break;
            }
        }

        for (int i = index; i < pSlots_.Count; ++i)
        {
            pSlots_[i].SetActive(false);
        }
    }
	
	public void ButtonMenu(GameObject _go)
    {
        switch (_go.name)
        {
        case "M1":
            SetMission();
            break;
        case "M2":
            SetAchieve();
            break;
        }

        nMonoSingleton<AudioManager>.Instance.PlaySfx("UiSelect");
    }

    public void CreateSlot(int iCount)
    {
        // Grows only. With 5 slots and a request for 8, i runs from 5 to 7 and clones 3 more; a
        // request for 3 does nothing, and the caller hides the extras.
        if (iSlotCount_ < iCount)
        {
            GameObject _goOrigin = LoadCloneUi("QuestSlot");
            for (int i = iSlotCount_; i < iCount; ++i)
            {
                var obj = Instantiate(_goOrigin);
                Local.AddChildNGUI(itemGrid_.gameObject, obj);
                pSlots_.Add(obj.GetComponent<uQuestSlot>());
            }
            iSlotCount_ = iCount;
            // Lays out the grid at once, new clones included.
            itemGrid_.Reposition();
        }
    }
}
