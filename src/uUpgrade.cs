/*
 * Shows upgrades in three groups through a fixed set of list rows. Awake creates the group lists,
 * finds the grid and scroll view by name, clones ten rows from the UpgradeList prefab into the
 * grid and then sorts the upgrade table into the groups. Show fills the rows from the Normal
 * group, the menu buttons switch groups, and SettingSlot hides rows past the group's size and
 * resets the layout.
 */
using UnityEngine;
using System.Collections.Generic;

public class uUpgrade : uBase
{
	UIScrollView itemScroll_;
	UIGrid itemGrid_;

	/// <summary>
	/// Filled from the upgrade table on the first call and kept; later InitializeSlot calls reuse
	/// it.
	/// </summary>
	List<UpgradeData> dataList_;
	List<uUpgradeList> itemList_ = new List<uUpgradeList>();
	/// <summary>
	/// One list per eUpgradeGroup, indexed by its value; Awake must create them before
	/// InitializeSlot adds to them.
	/// </summary>
	List<UpgradeData>[] list_ = new List<UpgradeData>[(int)eUpgradeGroup.MAX];

	public void InitializeSlot()
	{
		if (dataList_ == null)
			dataList_ = Local.ConvertList<int, UpgradeData>(DataTable.Instance.upgradeTable_);

		for (int iCounter = 0; iCounter < dataList_.Count; ++iCounter)
		{
			UpgradeData info = dataList_[iCounter];

			eUPGRADE type = (eUPGRADE)info.iType_;

			// The group comes from the eUPGRADE name: ITEM is tested first, so a name containing
			// both ITEM and HIDDEN goes to Item, and any other name goes to Normal.
			if (type.ToString().Contains("ITEM"))
				list_[(int)eUpgradeGroup.Item].Add(info);
			else if (type.ToString().Contains("HIDDEN"))
				list_[(int)eUpgradeGroup.Hidden].Add(info);
			else
				list_[(int)eUpgradeGroup.Normal].Add(info);
		}
	}

	#region 베이스 클래스
	protected override void Awake()
	{
		base.Awake();

		for (int iCounter = 0; iCounter < (int)eUpgradeGroup.MAX; ++iCounter)
			list_[iCounter] = new List<UpgradeData>();

		UIGrid[] grids = go_.GetComponentsInChildren<UIGrid>(true);
		foreach (var item in grids)
		{
			if (item.name == "ItemGrid")
				itemGrid_ = item;
		}

		UIScrollView[] scrolls = go_.GetComponentsInChildren<UIScrollView>(true);
		foreach (var item in scrolls)
		{
			if (item.name == "Items")
				itemScroll_ = item;
		}

		GameObject original = LoadCloneUi("UpgradeList");
		if (original != null)
		{
			for (int iCounter = 0; iCounter < 10; ++iCounter)
			{
				GameObject go = Instantiate(original);
				Local.AddChildNGUI(itemGrid_.gameObject, go);

				itemList_.Add(go.GetComponent<uUpgradeList>());
			}
		}
		// Sorting runs after the group lists were created at the top of Awake.
		InitializeSlot();
	}

	protected override void Start()
	{
		base.Start();
	}

	public override void Show()
	{
		base.Show();

		AudioManager.Instance.PlaySfx(SfxIndex.UiOpen);

		SettingSlot(eUpgradeGroup.Normal);
	}

	public override void Hide()
	{
		base.Hide();
	}

	public override void LocalizingUI()
	{
		UILabel[] lblArray = go_.GetComponentsInChildren<UILabel>(true);

		foreach (UILabel item in lblArray)
		{
			if (item.name == "TitleText")
				item.text = DataTable.Instance.GetSystemString(209);
			else if (item.name == "BackBtnText")
				item.text = DataTable.Instance.GetSystemString(37);
			else if (item.name == "M1Text")
				item.text = DataTable.Instance.GetSystemString(211);
			else if (item.name == "M2Text")
				item.text = DataTable.Instance.GetSystemString(212);
			else if (item.name == "M3Text")
				item.text = DataTable.Instance.GetSystemString(213);

			// The upgrade labels keep their own font; every other label gets the language font.
			switch (item.name)
			{
			case "UpgradeText":
			case "UpgradeLevelText":
				break;
			default:
				item.trueTypeFont = ResourcesManager.Instance.GetLanguageFont();
				break;
			}
		}
	}

	public override bool BackEvent()
	{
		// Back always hides this screen and returns true, without calling base.BackEvent.
		Hide();
		AudioManager.Instance.PlaySfx(SfxIndex.UiSelect);
		return true;
	}
	#endregion

	private enum eUpgradeGroup
	{
		Normal,
		Hidden,
		Item,
		MAX,
	}

	void SettingSlot(eUpgradeGroup _type)
	{
		List<UpgradeData> list = list_[(int)_type];

		for (int iCounter = 0; iCounter < list.Count; ++iCounter)
		{
			if (list.Count > iCounter)
			{
				UpgradeData info = list[iCounter];
				itemList_[iCounter].SetInfo(info);
			}
		}

		// Rows past the group size are hidden; for example, a group of 4 hides rows 4 to 9 of the
		// 10.
		for (int iCounter = list.Count; iCounter < itemList_.Count; ++iCounter)
			itemList_[iCounter].gameObject.SetActive(false);

		// After each group change the grid repositions and the scroll view returns to its start.
		if (itemGrid_)
			itemGrid_.repositionNow = true;

		if (itemScroll_)
			itemScroll_.ResetPosition();
	}

	#region 버튼 이벤트
	public void ButtonMenu(GameObject _go)
	{
		AudioManager.Instance.PlaySfx(SfxIndex.UiSelect);

		switch (_go.name)
		{
			case "M1": SettingSlot(eUpgradeGroup.Normal); break;
			case "M2": SettingSlot(eUpgradeGroup.Hidden); break;
			case "M3": SettingSlot(eUpgradeGroup.Item); break;
		}
	}
	#endregion
}
