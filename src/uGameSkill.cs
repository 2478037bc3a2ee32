/*
 * Shows the hero's active buffs and debuffs and the three equipped fight items as icon slots in
 * two grids. Awake finds the grids and template slots by name and builds 11 skill slots and 3
 * equip slots. In each group the template is reused as the first slot and the rest are clones.
 * Update rebuilds the skill slots only when the combined buff and debuff active count changes, but
 * refreshes the equip slots every frame. Clicking an equip slot opens an alert with its item's
 * name and description, anchored above that slot.
 */
using UnityEngine;

public class uGameSkill : uBase
{
	/// <summary>
	/// Wraps one slot; the constructor collects the Icon and Back sprites and the Count label by
	/// name among all descendants and clears the count. A null object leaves every reference null.
	/// </summary>
	class cGameAttribute
	{
		public GameObject	go_;
		public UISprite		spr_Icon_;
		public UISprite		spr_Back_;
		public UILabel		lbl_Count_;

		private	int			iKey_;
		private	int			iPower_;
		private	int			iCount_;

		public cGameAttribute()
		{}

		public	cGameAttribute(GameObject go)
		{
			go_ = go;

			if(go == null)
			{
				return;
			}

			UISprite[]	spriteList = go.GetComponentsInChildren<UISprite>(true);
			for(int i=0; i<spriteList.Length; ++i)
			{
				if(spriteList[i].name == "Icon")
				{
					spr_Icon_ = spriteList[i];
				}
				else if(spriteList[i].name == "Back")
				{
					spr_Back_ = spriteList[i];
				}
			}

			UILabel[]	labelList = go.GetComponentsInChildren<UILabel>(true);
			for(int i=0; i<labelList.Length; ++i)
			{
				if(labelList[i].name == "Count")
				{
					lbl_Count_ = labelList[i];
				}
			}

			SetLabel(lbl_Count_, string.Empty);
		}
	}

	private	UIGrid		grid_Skill_ = null;
	private	UIGrid		grid_Equip_ = null;

	private	GameObject	goSkillSlot_ = null;
	private	GameObject	goEquipSlot_ = null;

	private	cGameAttribute[]	equipInfo_;
	private	cGameAttribute[]	skillInfo_;

	private	int			iSkillActiveCount_ = 0;
	private	int			iEquipActiveCount_ = 0;

	private	int			iSkillSlotMaxCount_ = 0;
	private	int			iEquipSlotMaxCount_ = 0;

	/// <summary>
	/// Assigned from FightManager.Inst at the end of Awake; Update and both refresh methods read
	/// it.
	/// </summary>
	public	FightManager Fight { get; set; }

	protected override void Awake()
	{
		base.Awake();

		UIGrid[]	gridList = go_.GetComponentsInChildren<UIGrid>(true);
		for(int i=0; i<gridList.Length; ++i)
		{
			if(gridList[i].name == "SkillGrid")
			{
				grid_Skill_ = gridList[i];
			}
			else if(gridList[i].name == "EquipGrid")
			{
				grid_Equip_ = gridList[i];
			}
		}

		Transform[] slotList = go_.GetComponentsInChildren<Transform>(true);
		for(int i=0; i<slotList.Length; ++i)
		{
			if(slotList[i].name == "SkillSlot")
			{
				goSkillSlot_ = slotList[i].gameObject;
			}
			else if(slotList[i].name == "EquipSlot")
			{
				goEquipSlot_ = slotList[i].gameObject;
			}
		}

		InitSkill();
		InitEquip();

		Fight = FightManager.Inst;
	}

	public override void Show()
	{
		base.Show();

		RefreshSkill();
		RefreshEquip();
	}

	private void Update()
	{
		// The summed count only stands in for change detection; a swap between two types with the
		// same total does not trigger a rebuild.
		if(iSkillActiveCount_ != Fight.HeroBuff.iActiveCount + Fight.HeroDebuff.iActiveCount)
		{
			iSkillActiveCount_ = Fight.HeroBuff.iActiveCount + Fight.HeroDebuff.iActiveCount;
			RefreshSkill();
		}

		RefreshEquip();
	}

	private	void InitSkill()
	{
		iSkillSlotMaxCount_ = 11;
		skillInfo_ = new cGameAttribute[iSkillSlotMaxCount_];

		for(int i=0; i<iSkillSlotMaxCount_; ++i)
		{
			// Slot 0 is the template itself, and slots 1 to 10 are CreateClone copies of it.
			GameObject		go = (i == 0) ? goSkillSlot_ : CreateClone(goSkillSlot_);

			skillInfo_[i] = new cGameAttribute(go);
		}

		grid_Skill_.repositionNow = true;
	}

	private	void InitEquip()
	{
		iEquipSlotMaxCount_ = 3;
		equipInfo_ = new cGameAttribute[iEquipSlotMaxCount_];

		for(int i=0; i<iEquipSlotMaxCount_; ++i)
		{
			GameObject		go = (i == 0) ? goEquipSlot_ : CreateClone(goEquipSlot_);
			// Naming the slots EquipSlot1 to EquipSlot3 lets ButtonEquip map a clicked slot back
			// to its item index.
			go.name = "EquipSlot" + (i + 1);

			equipInfo_[i] = new cGameAttribute(go);
		}

		grid_Equip_.repositionNow = true;
	}

	/// <summary>
	/// Packs active types into consecutive slots, buffs in eBUFFTYPE order and then debuffs. For
	/// example, 2 buffs and 1 debuff fill slots 0 to 2 and hide slots 3 to 10. The combined active
	/// types must not exceed 11, the slot count.
	/// </summary>
	public void RefreshSkill()
	{
		int		iCount = 0;

		cBuffControl	buff = Fight.HeroBuff;

		for(int i=0; i<(int)eBUFFTYPE.MAX; ++i)
		{
			eBUFFTYPE	buffType = (eBUFFTYPE)i;
			if(buff.IsEquals(buffType) == false)
			{
				continue;
			}

			SetActive(skillInfo_[iCount].go_, true);
			SetActive(skillInfo_[iCount].spr_Icon_, true);
			SetSprite(skillInfo_[iCount].spr_Icon_, buff.GetBuffIcon(buffType));

			++iCount;
		}

		cDeBuffControl	deBuff = Fight.HeroDebuff;

		for(int i=0; i<(int)eDEBUFFTYPE.MAX; ++i)
		{
			eDEBUFFTYPE	deBuffType = (eDEBUFFTYPE)i;
			if(deBuff.IsEquals(deBuffType) == false)
			{
				continue;
			}

			SetActive(skillInfo_[iCount].go_, true);
			SetActive(skillInfo_[iCount].spr_Icon_, true);
			SetSprite(skillInfo_[iCount].spr_Icon_, deBuff.GetDeBuffIcon(deBuffType));

			++iCount;
		}
		
		for(int i=iCount; i<iSkillSlotMaxCount_; ++i)
		{
			SetActive(skillInfo_[i].go_, false);
		}

		grid_Skill_.repositionNow = true;
	}

	public void RefreshEquip()
	{
		int		iCount = 0;

		FightItem	listItem = Fight.EquipItem;

		// Slot i always shows item i, so an empty middle item hides that slot rather than shifting
		// the later ones.
		for(int i=0; i<3; ++i)
		{
			FightItemData data = listItem.data_[i];

			if(data.bSet == true)
			{
				SetActive(equipInfo_[i].go_, true);
				SetSprite(equipInfo_[i].spr_Icon_, data.data_.sprite_);
				SetLabel(equipInfo_[i].lbl_Count_, data.iCount_.ToString());

				++iCount;
			}
			else
			{
				SetActive(equipInfo_[i].go_, false);
			}
		}

		grid_Equip_.repositionNow = true;
	}

	/// <summary>
	/// Any object name other than the three slot names maps to index 0. The alert appears only when
	/// the item is set and the alert UI exists, focused 40 units upward from the slot.
	/// </summary>
	public void ButtonEquip(GameObject go)
	{
		FightItem		listItem = Fight.EquipItem;
		FightItemData	clickItem = null;
		int				iIndex = 0;

		switch(go.name)
		{
		case "EquipSlot1":
			iIndex = 0;
			break;
		case "EquipSlot2":
			iIndex = 1;
			break;
		case "EquipSlot3":
			iIndex = 2;
			break;
		}
		
		clickItem = listItem.data_[iIndex];
		
		if(clickItem.bSet == true)
		{
			string	strName  = DataTable.Instance.GetItemString(clickItem.data_.iName_);
			string	strContents = DataTable.Instance.GetItemString(clickItem.data_.iDesc_);
			strContents += string.Format("\n{0}", DataDescription.GetItemDescAbillity(clickItem.data_));
						
			uAlertHide 		alert = UiManager.Instance.GetUI(eType.CommonAlertHide) as uAlertHide;
			if(alert != null)
			{
				alert.SetFocus(equipInfo_[iIndex].go_, eDIRECTION.UP, 40);
				alert.SetAlert(strContents, strName);
			}
		}
	}

	public void ButtonSkill(GameObject go)
	{

	}
}
