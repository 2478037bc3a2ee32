/*
 * Presents the hero reward of a map in a popup. Awake caches the title label. SetNewHero writes
 * the map name into that label, registers the reward hero as owned and new if it was not owned
 * yet, and adds a filled collection slot under the grid. The slots are kept in slotList_ so that
 * LocalizingUI can relocalize them along with the popup's own labels.
 */
using UnityEngine;
using System.Collections.Generic;

public class uGameNewHero : uBase
{
    
    private UILabel lbl_Title_;

    [SerializeField]
    private UIGrid grid_unit_;

    /// <summary>
    /// Only added to here; each SetNewHero call with a known reward hero adds one more slot.
    /// </summary>
    List<uCollectionUnit> slotList_ = new List<uCollectionUnit>();
    #region Functions

    protected override void Awake()
    {
        base.Awake();

        UILabel[] lblList = go_.GetComponentsInChildren<UILabel>(true);
        foreach(UILabel lbl in lblList)
        {
            if(lbl.name == "TitleText")
            {
                lbl_Title_ = lbl;
                continue;
            }
        }

    }

    public override void LocalizingUI()
    {
        UILabel[] lblList = go_.GetComponentsInChildren<UILabel>(true);
        foreach(UILabel lbl in lblList)
        {
            if(lbl.name == "SubText")
            {
                lbl.text = nMonoSingleton<DataTable>.Instance.GetSystemString(130);
            }
            else if(lbl.name == "BackBtnText")
            {
                lbl.text = nMonoSingleton<DataTable>.Instance.GetSystemString(43);
            }

            // Data-value and sub-title labels keep their own font; every other label takes the
            // language font.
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

        for(int i = 0; i < slotList_.Count; i++)
        {
            slotList_[i].LocalizingUI();
        }
    }

    public override void Show()
    {
        base.Show();

        nMonoSingleton<AudioManager>.Instance.PlaySfx("UiOpen");
    }

    public void SetNewHero(MapData _data)
    {

        if (lbl_Title_)
        {
            lbl_Title_.text = nMonoSingleton<DataTable>.Instance.GetObjectString(_data.iName_);                                      
        }

        // The template is loaded even when no reward hero is set; it is only cloned once a hero
        // entry is found.
        GameObject go = LoadCloneUi("CollectionUnit");
        
        // A key of zero or less means the map grants no hero.
        if(_data.iRewardHero_ > 0)
        {
            int heroKey = _data.iRewardHero_;

            if (!SaveInfo.IsHaveHero(heroKey))
            {
                // 새로운 유닛 !
                SaveInfo.AddNewHeroList(heroKey);
                SaveInfo.AddHaveHero(heroKey);
            }

            UnitData heroInfo = nMonoSingleton<DataTable>.Instance.GetHeroTable(heroKey);
            if (heroInfo != null)
            {
                GameObject newHero = Instantiate(go);
                Local.AddChildNGUI(grid_unit_.gameObject, newHero);

                uCollectionUnit slot = newHero.GetComponent<uCollectionUnit>();
                slot.SetInfo(heroInfo);
                // The tile reads 1 / 1 for the single hero granted.
                slot.SetTileLabel(string.Format("{0} / {1}", 1, 1));

                // The alert is pushed whether or not the hero was already owned.
                string s_Temp = nMonoSingleton<DataTable>.Instance.GetSystemString(196);
                nMonoSingleton<GraphicSystem>.Instance.PushMessege(new Messaging.MSG_AlertView(s_Temp, eALERTTYPE.Normal));

                slotList_.Add(slot);
            }
        }
    }

    #endregion

  
}
