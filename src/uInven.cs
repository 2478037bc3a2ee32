/*
 * Item inventory panel. On Awake it links each child uItemSlot to itself and files the slots named
 * ItemSlot1 to ItemSlot5 into slots_ at indexes 0 to 4. A FightManager can be attached through
 * SetFightManager, and UseItemList only plays the select sound.
 */
using UnityEngine;


public class uInven : uBase
{

	
    [SerializeField]
    private UIGrid invenGrid_;
    private uItemSlot[] slots_ = new uItemSlot[5];

    #region Hide Member Functions

    private FightManager Fight
    {
        get;
        set;
    }

    protected override void Awake()
    {
        base.Awake();

        uItemSlot[] itemSlots = go_.GetComponentsInChildren<uItemSlot>(true);
        for(int i = 0; i < itemSlots.Length; i++)
        {
            // Every slot found is parented, including any whose name matches none of the five.
            itemSlots[i].SetParent(this);

            if (itemSlots[i].name == "ItemSlot1")
            {
                slots_[0] = itemSlots[i];
                continue;
            }

            if (itemSlots[i].name == "ItemSlot2")
            {
                slots_[1] = itemSlots[i];
                continue;
            }

            if (itemSlots[i].name == "ItemSlot3")
            {
                slots_[2] = itemSlots[i];
                continue;
            }

            if (itemSlots[i].name == "ItemSlot4")
            {
                slots_[3] = itemSlots[i];
                continue;
            }

            if (itemSlots[i].name == "ItemSlot5")
            {
                slots_[4] = itemSlots[i];
                continue;
            }
        }

        // Asks the grid to lay its children out again.
        this.invenGrid_.repositionNow = true;

        Fight = null;

    }
    #endregion


    #region Interface

    public void SetFightManager(FightManager _pMgr)
    {
        Fight = _pMgr;
    }

    public void UseItemList(FightItem _pItem)
    {
        nMonoSingleton<AudioManager>.Instance.PlaySfx("UiSelect");
    }

    public override void Show()
    {
        // Activates the object directly rather than through base.Show.
        this.go_.SetActive(true);
        if(Fight == null)
        {
            return;
        }
    }

    #endregion


}
