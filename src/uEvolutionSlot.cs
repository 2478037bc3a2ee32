/*
 * Icon slot for one hero key. It shows a normal or "_Dis" sprite depending on ownership, and its
 * click handler picks between a locked alert, an info popup and a type-specific action.
 * SetEvolution must run before ButtonSlot so the stored key is set.
 */
using UnityEngine;

public class uEvolutionSlot : MonoBehaviour {
	[SerializeField]
	private UISprite sprIcon_;
	private int iCurruntKey_;

	private uBase.eType type_ = uBase.eType.MAX;

	public void SetType( uBase.eType _type ) {
		type_ = _type;
	}

	/// <summary>
	/// The slot hides itself when the key is not in the hero table, but the key is still stored
	/// either way.
	/// </summary>
	public void SetEvolution( int _iHeroKey ) {
		HeroData pData = nMonoSingleton<DataTable>.Instance.GetHeroTable(_iHeroKey);

		if ( pData != null ) {
			gameObject.SetActive(true);

			if ( SaveInfo.IsHaveHero(_iHeroKey) ) {
				sprIcon_.spriteName = string.Format("{0}", pData.sprite_);
			} else {
				sprIcon_.spriteName = string.Format("{0}_Dis", pData.sprite_);
			}
		} else {
			gameObject.SetActive(false);
		}

		iCurruntKey_ = _iHeroKey;
	}

	/// <summary>
	/// Until SetType is called, type_ is MAX, so owned heroes fall into the default branch and show
	/// the info popup.
	/// </summary>
	public void ButtonSlot() {
		if ( SaveInfo.IsHaveHero(iCurruntKey_) == false ) {
			EvolutionNeedInfo();

		} else {
			switch ( type_ ) {
				case uBase.eType.GameProgress:
				case uBase.eType.GameEvolution: {
					Evolutioning();
				} break;
				default: {
					EvolutionInfomation();
				} break;
			}
		}
	}

	private void EvolutionInfomation() {
		Debug.Log("EvolutionInfomation");

		HeroData pData = nMonoSingleton<DataTable>.Instance.GetHeroTable(iCurruntKey_);
		if ( pData != null ) {
			string strTextMsg = string.Format("{0}{1}\n\n", "[2ff23c]", pData.iName_);
			System.Text.StringBuilder strBuilder = new System.Text.StringBuilder(strTextMsg);

			PopupIcon pInform = new PopupIcon(strBuilder.ToString(), "Icon", pData.sprite_);
			nMonoSingleton<GraphicSystem>.Instance.PushMessege(new Messaging.MSG_AlertPopup(pInform));
		}
	}

	private void EvolutionNeedInfo() {
		string textMsg = "잠긴 영웅입니다";

		nMonoSingleton<GraphicSystem>.Instance.PushMessege(new Messaging.MSG_AlertView(textMsg, eALERTTYPE.Normal));
	}

	private void Evolutioning() {
		Debug.Log("ProcessingLeaderRankUp");
	}
}
