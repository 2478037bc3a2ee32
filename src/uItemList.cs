/*
 * List entry for one shop item: SetInfo stores the item and shows its sprite and localized name,
 * and GetItemType reads the type back. The private helpers give purchase feedback: a warning
 * alert, a small UI camera shake and a blocked sound on failure, or a normal alert for a cash
 * purchase.
 */
using UnityEngine;

public class uItemList : MonoBehaviour {
	[SerializeField]
	private UISprite spr_ItemBg_;
	[SerializeField]
	private UISprite spr_Item_;
	[SerializeField]
	private UILabel lbl_Name_;
	[SerializeField]
	private UILabel lbl_Desc_;
	[SerializeField]
	private UISprite spr_Type_;
	[SerializeField]
	private UILabel lbl_Price_;
	

	private ItemBaseData curruntData_;

	/// <summary>
	/// Needs SetInfo to have been called first, because curruntData_ starts as null.
	/// </summary>
	public eITEMTYPE GetItemType() {
		return curruntData_.itemType_;
	}

	private void SetPrice(int _iPrice) {
	}

	public void SetInfo(ItemBaseData _data) {
		curruntData_ = _data;
		spr_Item_.spriteName = _data.sprite_;
		// Names are looked up only for positive IDs; zero or less leaves the name blank.
		if ( _data.iName_ > 0 ) {
			lbl_Name_.text = nMonoSingleton<DataTable>.Instance.GetItemString(_data.iName_);
		} else {
			lbl_Name_.text = string.Empty;
		}
	}

	public void PurchaseItem() {
	}

	private void PurchaseBroken(string _textMag) {
		nMonoSingleton<GraphicSystem>.Instance.PushMessege(new Messaging.MSG_AlertView(_textMag, eALERTTYPE.Warning));
		nMonoSingleton<GraphicSystem>.Instance.PushMessege(new Messaging.Msg_CameraShake(eCAMERATYPE.Ui, 0.01f, 0.01f, 0.1f));
		nMonoSingleton<AudioManager>.Instance.PlaySfx("UiBlockSelect");
	}

	private void PurchaseByCash(ItemBaseData _data) {
		string textMsg = nMonoSingleton<DataTable>.Instance.GetSystemString(STRING_UI.LIST_BUY);

		nMonoSingleton<GraphicSystem>.Instance.PushMessege(new Messaging.MSG_AlertView(textMsg, eALERTTYPE.Normal));
	}

	public void ItemInfo() {
	}
}
