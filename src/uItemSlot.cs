/*
 * One slot in an inventory grid that holds a FightItem and passes clicks to its owning uInven.
 * Awake finds the icon sprite and starts the slot empty. SetParent must be called before a filled
 * slot is clicked.
 */
using UnityEngine;

public class uItemSlot : MonoBehaviour { 
	public Transform trans_;

	private UISprite spr_Icon_;
	private FightItem curruntData_;
	private uInven pUI_;

	private void Awake() {
		trans_ = transform;

		// Without the includeInactive flag, only active children are searched, so an inactive
		// ItemIcon is not found.
		UISprite[] arraySprite = gameObject.GetComponentsInChildren<UISprite>();
		for ( int i = 0; i < arraySprite.Length; i++ ) {
			if ( arraySprite[i].name == "ItemIcon" ) {
				spr_Icon_ = arraySprite[i];
			}
		}

		SetInfo(null);
	}

	public void SetParent(uInven _pUI) {
		pUI_ = _pUI;
	}

	public void SetInfo(FightItem _item) {
		curruntData_ = _item;

		// Only an empty slot clears the icon; a non-null item leaves the sprite unchanged.
		if ( _item == null ) {
			spr_Icon_.spriteName = string.Empty;
		}
	}

	public void ClickItem() {
		// Clicking an empty slot only shows a not-owned alert and plays a select sound.
		if ( curruntData_ == null ) {
			string textMag = nMonoSingleton<DataTable>.Instance.GetSystemString(STRING_UI.ITEM_INFO_NOT_HAVE);
			nMonoSingleton<GraphicSystem>.Instance.PushMessege(new Messaging.MSG_AlertView(textMag, eALERTTYPE.Normal));
			nMonoSingleton<AudioManager>.Instance.PlaySfx("UiSelect");

			return;
		}

		pUI_.UseItemList(curruntData_);
	}
}
