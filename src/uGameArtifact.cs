/*
 * Shows the artifact list screen. Awake turns the ArtifactList template into one row per artifact
 * in the data table and wraps each row in an ItemArtifact that holds its widgets. Show refreshes
 * every row from the artifact data and from gArtifact's levels and new flags. Leaving through the
 * back button calls gArtifact.NewClear.
 */
using UnityEngine;


public class uGameArtifact : uBase
{
    class ItemArtifact
    {
        public UISprite spr_Icon_ = null;
        public UISprite spr_Block_ = null;
        public UISprite spr_New_ = null;
        public UILabel lbl_Name_ = null;
        public UILabel lbl_Desc_ = null;
        public UILabel lbl_Level_ = null;
        public bool bArtifactNew_ = false;

        /// <summary>
        /// Looks up the row's widgets by child name, inactive ones included; a null row leaves
        /// every reference null.
        /// </summary>
        public ItemArtifact(GameObject go)
        {
            if (go == null) return;

            UISprite[] sprites = go.GetComponentsInChildren<UISprite>(true);
            for(int i = 0; i < sprites.Length; ++i)
            {
                if(sprites[i].name == "Icon")
                {
                    spr_Icon_ = sprites[i];
                }
                else if(sprites[i].name == "BlockIcon")
                {
                    spr_Block_ = sprites[i];
                }
                else if(sprites[i].name == "ArtifactNew")
                {
                    spr_New_ = sprites[i];
                }
            }

            UILabel[] labels = go.GetComponentsInChildren<UILabel>(true);
            for(int i = 0; i < labels.Length; ++i)
            {
                if(labels[i].name == "ArtifactName")
                {
                    lbl_Name_ = labels[i];
                }
                else if (labels[i].name == "ArtifactDesc")
                {
                    lbl_Desc_ = labels[i];
                }
                else if (labels[i].name == "ArtifactLevel")
                {
                    lbl_Level_ = labels[i];
                }
            }
        }

        /// <summary>
        /// Fills the row from one artifact; a null entry only sets the name to None. Otherwise the
        /// level comes from gArtifact by iSort_, and the description's {0} receives the level times
        /// iPoint_, so level 3 with iPoint_ 5 shows 15. The level label reads MAX once the level
        /// reaches iMaximum_, else for example 3/10.
        /// </summary>
        public void SetArtifact(ArtifactData _info)
        {
            if(_info == null)
            {
                lbl_Name_.text = "None";
            }
            else
            {
                int iLevel = gArtifact.GetLevel(_info.iSort_);

                spr_Icon_.spriteName = DataDescription.GetArtifactIcon(_info);
                // The [fffd3c] prefix is an NGUI color tag that tints the name.
                lbl_Name_.text = "[fffd3c]" + nMonoSingleton<DataTable>.Instance.GetItemString(_info.iName_);
                lbl_Desc_.text = string.Format(nMonoSingleton<DataTable>.Instance.GetItemString(_info.iDesc_), iLevel * _info.iPoint_);

                if (iLevel >= _info.iMaximum_)
                {
                    lbl_Level_.text = "MAX";
                }
                else
                {
                    lbl_Level_.text = string.Format("{0}/{1}", iLevel, _info.iMaximum_);
                }

                // The new flag is looked up by Iindex_, not by iSort_ as the level is.
                bArtifactNew_ = gArtifact.ContainsNew(_info.Iindex_);
                SetActive(spr_New_, bArtifactNew_);
            }
        }
    }


	private UIGrid itemGrid_ = null;
    private ItemArtifact[] itemList_ = null;

	protected override void Awake()
	{
		base.Awake();

        GameObject _goSlot = null;

        UIGrid[] grids = go_.GetComponentsInChildren<UIGrid>(true);
        for(int i = 0; i < grids.Length; ++i)
        {
            if(grids[i].name == "ItemGrid")
            {
                itemGrid_ = grids[i];
            }
        }

        UISprite[] sprites = go_.GetComponentsInChildren<UISprite>(true);
        for(int i = 0; i < sprites.Length; ++i)
        {
            if(sprites[i].name == "ArtifactList")
            {
                _goSlot = sprites[i].gameObject;
            }
        }

        // The row count is fixed here from the table size; Show indexes itemList_ by the same
        // table, one row per entry.
        int iMax = nMonoSingleton<DataTable>.Instance.artifactList_.Count;
        itemList_ = new ItemArtifact[iMax];
        for (int i = 0; i < iMax; ++i )
        {
            // Row 0 reuses the template object itself, and every later row is a clone of it.
            GameObject _go = (i == 0 ? _goSlot : CreateClone(_goSlot));
            itemList_[i] = new ItemArtifact(_go);
        }

        itemGrid_.repositionNow = true;
	}

	public override void Show()
	{
		base.Show();
        nMonoSingleton<AudioManager>.Instance.PlaySfx("UiOpen");

        for (int i = 0; i < nMonoSingleton<DataTable>.Instance.artifactList_.Count; ++i )
        {
            ArtifactData _info = nMonoSingleton<DataTable>.Instance.artifactList_[i];
            itemList_[i].SetArtifact(_info);
        }
	}

	public override void Hide()
	{
		base.Hide();
	}

	public override void LocalizingUI()
	{
		UILabel[] labels = go_.GetComponentsInChildren<UILabel>(true);
		foreach (UILabel lbl in labels)
		{
			if (lbl.name == "TitleText")
			{
				lbl.text = nMonoSingleton<DataTable>.Instance.GetSystemString(287);
			}
			else if (lbl.name == "BackBtnText")
			{
				lbl.text = nMonoSingleton<DataTable>.Instance.GetSystemString(37);
			}
            else if(lbl.name == "DescText")
            {
                lbl.text = nMonoSingleton<DataTable>.Instance.GetSystemString(294);
            }

			switch(lbl.name)
			{
			// Level labels keep their own font; all others get the language font.
			case "ArtifactLevel":
				break;
			default:
				lbl.trueTypeFont = ResourcesManager.Instance.GetLanguageFont();
				break;
			}
		}
	}

    public override void ButtonBack()
    {
        base.ButtonBack();
        // New flags are cleared here, after the base back handling, when leaving through the back
        // button.
        gArtifact.NewClear();
    }
}
