/*
 * Fills a loading popup with a random tip about a hero or NPC, an item or an artifact, and reports
 * through IsDone whether the popup is still showing. Awake caches four labels by name and sets
 * IsDone true. Show clears IsDone, picks a random category, fills the icon, title and description
 * in SetInfo, and schedules Hide after 1.5 seconds, which sets IsDone back to true. Hero and item
 * keys are gathered from the data tables on first use and kept for later shows.
 */
using System.Collections.Generic;
using UnityEngine;

public class uLoading : uBase
{

    [SerializeField]
    private UISprite spr_Icon_;

    private UILabel lbl_Title_;
    private UILabel lbl_Desc_;
    private UILabel lbl_Loading_;
    private UILabel lbl_DescData_;
	
    private List<int> heroKeyList_ = new List<int>();
    private List<int> itemKeyList_ = new List<int>();
	
    /// <summary>
    /// Gets or sets a value indicating whether this instance is done.
    /// </summary>
    /// <value><c>true</c> if this instance is done; otherwise, <c>false</c>.</value>
    public bool IsDone
    {
        // False from Show until Hide runs, and true at Awake and after Hide.
        get;
        set;
    }

    #region Functions

    protected override void Awake()
    {
        base.Awake();

        // Every label gets the language font, and the four named ones are also cached for SetInfo
        // and LocalizingUI.
        UILabel[] labels = go_.GetComponentsInChildren<UILabel>(true);

        for(int i = 0; i < labels.Length; i++)
        {
            UILabel temp = labels[i];
            if (temp.name == "TitleText")
            {
                lbl_Title_ = temp;
            }
            else if (temp.name == "DescText")
            {
                lbl_Desc_ = temp;
            }
            else if (temp.name == "LoadingText")
            {
                lbl_Loading_ = temp;
            }
            else if (temp.name == "LoadingDesc")
            { 
                lbl_DescData_ = temp;
            }

            temp.trueTypeFont = ResourcesManager.Instance.GetLanguageFont();
        }

        // Stays true until the first Show, so a caller polling IsDone sees nothing pending.
        IsDone = true;
    }

    public override void LocalizingUI()
    {
        UILabel[] labels = go_.GetComponentsInChildren<UILabel>(true);
        for(int i = 0; i < labels.Length; i++)
        {
            labels[i].trueTypeFont = ResourcesManager.Instance.GetLanguageFont();
        }
        // Either cached label is null when no child has that name, so each one is checked before
        // use.
        if (lbl_Loading_)
        {
            lbl_Loading_.text = nMonoSingleton<DataTable>.Instance.GetSystemString(127);
        }
        if (lbl_DescData_)
        {
            lbl_DescData_.text = nMonoSingleton<DataTable>.Instance.GetSystemString(143);
        }
    }

    public override void Show()
    {
        base.Show();

        IsDone = false;

        // The integer Random.Range excludes its upper bound, so iType is 0, 1 or 2; a value that
        // matches no case in SetInfo leaves the labels as they were.
        int iType = Random.Range(0, 3);
        SetInfo((eLoadingType)iType);

        // Hide runs 1.5 seconds later and sets IsDone; an earlier call to Hide does not cancel
        // this scheduled one.
        Invoke("Hide", 1.5f);
    }

    public override void Hide()
    {
        base.Hide();

        IsDone = true;
    }

    private void SetInfo(eLoadingType _type)
    {
        switch(_type)
        {
            case eLoadingType.Hero:
                // The list is built only while empty; if no table entry qualifies, the scan is
                // repeated on the next show.
                if (heroKeyList_.Count <= 0)
                {
                    List<HeroData> tableList = Local.ConvertList<int, HeroData>(nMonoSingleton<DataTable>.Instance.heroTable_);

                    for (int i = 0; i < tableList.Count; i++)
                    {
                        // Only heroes of rank 2 or higher are added, while NPCs are added without
                        // a rank filter.
                        if (tableList[i].iRank_ >= 2)
                        {
                            heroKeyList_.Add(tableList[i].Iindex_);
                        }
                    }

                    List<UnitData> tableList1 = Local.ConvertList<int, UnitData>(nMonoSingleton<DataTable>.Instance.npcTable_);
                    for(int i = 0; i < tableList1.Count; i++)
                    {
                        heroKeyList_.Add(tableList1[i].Iindex_);
                    }
                }   
                
                if (heroKeyList_.Count > 0)
                {
                    int iVal = Local.RandomValueList<int>(heroKeyList_);
                    // Keys from both tables share one list, so a key not found among heroes is
                    // looked up among NPCs; a key present in both resolves to the hero.
                    UnitData nowInfo = nMonoSingleton<DataTable>.Instance.GetHeroTable(iVal);
                    if(nowInfo == null)
                    {
                        nowInfo = nMonoSingleton<DataTable>.Instance.GetNpcTable(iVal);
                    }
                    if (nowInfo != null)
                    {
                        lbl_Title_.text = nMonoSingleton<DataTable>.Instance.GetObjectString(nowInfo.iName_);

                        // Unit icons use the sprite name plus _1, so a sprite_ of knight loads
                        // knight_1 from the Unit atlas.
                        string s_Name = string.Format("{0}_1", nowInfo.sprite_);
                        spr_Icon_.atlas = ResourcesManager.Instance.GetAtlas("Unit", s_Name);
                        spr_Icon_.spriteName = s_Name;
                        // MakePixelPerfect sets the native size first, then fScale_ multiplies it;
                        // with a scale of 1.5 the icon shows at one and a half times native size.
                        spr_Icon_.MakePixelPerfect();
                        spr_Icon_.transform.localScale = Vector3.one * nowInfo.fScale_;

                        // The description is the unit style, a blank line, then the skill title
                        // and description.
                        lbl_Desc_.text = string.Format("{0}\n\n", DataDescription.GetUnitStyle(nowInfo.unitStyle_));
                        lbl_Desc_.text += DataDescription.GetSkillTitleAndDesc(nowInfo.pSkill_);
                    }
                }
                break;
                
            case eLoadingType.Item:

                if (itemKeyList_.Count <= 0)
                {
                    List<ItemBaseData> tableList = Local.ConvertList<int, ItemBaseData>(nMonoSingleton<DataTable>.Instance.itemTable_);

                    for(int i = 0; i < tableList.Count; i++)
                    {
                        eITEMTYPE type = tableList[i].itemType_;

                        // Only potions and equipment qualify, so other item types never appear in
                        // the tip.
                        switch (type)
                        {
                            case eITEMTYPE.Potion:
                            case eITEMTYPE.Equip:
                                itemKeyList_.Add(tableList[i].Iindex_);
                                break;
                        }
                    }
                }
                

                if(itemKeyList_.Count > 0)
                {
                    int iVal = Local.RandomValueList<int>(itemKeyList_);
                    ItemBaseData nowInfo = nMonoSingleton<DataTable>.Instance.GetItemTable(iVal);
                    if (nowInfo != null)
                    {
                        eITEMTYPE type = nowInfo.itemType_;

                        lbl_Title_.text = nMonoSingleton<DataTable>.Instance.GetItemString(nowInfo.iName_);
                        spr_Icon_.atlas = ResourcesManager.Instance.GetAtlas("Item", nowInfo.sprite_);
                        spr_Icon_.spriteName = nowInfo.sprite_;
                        spr_Icon_.MakePixelPerfect();
                        spr_Icon_.transform.localScale = Vector3.one * 2;

                        lbl_Desc_.text = nMonoSingleton<DataTable>.Instance.GetItemString(nowInfo.iDesc_);
                        // The item entry is fetched again by the same key to build the ability
                        // lines under the description.
                        lbl_Desc_.text += "\n" + DataDescription.GetItemDescAbillity(nMonoSingleton<DataTable>.Instance.GetItemTable(iVal));
                    }
                    
                }
                break;

            case eLoadingType.Artifact:

                // Artifacts are not cached: an entry is drawn from artifactList_ on every show,
                // and nothing changes when none comes back.
                ArtifactData artiData = Local.RandomValueList<ArtifactData>(nMonoSingleton<DataTable>.Instance.artifactList_);
                if(artiData != null)
                {
                    int iLv = gArtifact.GetLevel(artiData.iSort_);
                    float fPower = gArtifact.GetPower(artiData.iSort_);

                    lbl_Title_.text = nMonoSingleton<DataTable>.Instance.GetItemString(artiData.iName_);

                    string s_Temp = DataDescription.GetArtifactIcon(artiData);
                    spr_Icon_.atlas = ResourcesManager.Instance.GetAtlas("Artifact", s_Temp);
                    spr_Icon_.spriteName = s_Temp;
                    spr_Icon_.MakePixelPerfect();
                    spr_Icon_.transform.localScale = Vector3.one * 2;

                    // The description string is a format pattern, and its {0} is replaced by the
                    // artifact's current power from gArtifact.
                    lbl_Desc_.text = string.Format(nMonoSingleton<DataTable>.Instance.GetItemString(artiData.iDesc_), fPower);
                }

                break;
        }
    }

    #endregion

}
