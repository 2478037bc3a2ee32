/*
 * Collection-screen detail view for one unit. It shows derived attack, skill and HP values,
 * critical rate, speed stars, skill info, a rank label, and a lock overlay when the hero is not
 * owned. SetInfo does the drawing and passes the unit to the embedded cFakeUnit, whose Info the
 * button handlers read back. iDefaultKey_ keeps the last rank-1 unit shown, so rank-2 views can
 * point back to their base hero. ButtonRankInfo moves between a hero and its evolution by calling
 * SetInfo again.
 */
using UnityEngine;

public class uCollectionUnit : MonoBehaviour {
	[SerializeField]
	private GameObject goLock_;

	[SerializeField]
	private UISprite spr_AttackIcon_;
	[SerializeField]
	private UISprite spr_SkillIcon_;
	[SerializeField]
	private UISprite spr_Speed_;

	private UILabel lbl_Rank_;
	[SerializeField]
	private UILabel lbl_title_;
	[SerializeField]
	private UILabel lbl_name_;

	private UILabel lbl_Style_;
	private UILabel lbl_SkillDesc_;

	private UILabel lbl_AttData_;
	private UILabel lbl_SkillData_;
	private UILabel lbl_HpData_;
	private UILabel lbl_SpdData_;
	private UILabel lbl_CriData_;

	[SerializeField]
	private cFakeUnit unitObject_;

	private bool isHave_;
	private int iDefaultKey_;

	private void Awake() {
		// Labels are found by child name, including inactive ones. Any that are missing stay null,
		// and SetInfo writes to most of them without a check.
		UILabel[] arrayUILabel = gameObject.GetComponentsInChildren<UILabel>(true);
		foreach( UILabel eachLabel in arrayUILabel ) {
			if ( eachLabel.name == "AttDataText" ) {					lbl_AttData_ = eachLabel;
			} else if ( eachLabel.name == "SkillDataText" ) {		lbl_SkillData_ = eachLabel;
			} else if ( eachLabel.name == "HpDataText" ) {			lbl_HpData_ = eachLabel;
			} else if ( eachLabel.name == "CriticalDataText" ) {		lbl_CriData_ = eachLabel;
			} else if ( eachLabel.name == "ClassText" ) {			lbl_Style_ = eachLabel;
			} else if ( eachLabel.name == "SkillDescText" ) {		lbl_SkillDesc_ = eachLabel;
			} else if ( eachLabel.name == "RankText" ) {				lbl_Rank_ = eachLabel;
			}
		}
	}

	public void LocalizingUI() {
		UILabel[] arrayUILabel = gameObject.GetComponentsInChildren<UILabel>(true);
		foreach( UILabel eachLabel in arrayUILabel ) {
			// RankText gets a placeholder here, but the SetInfo call below replaces it with the
			// rank label whenever the unit has Info.
			if ( eachLabel.name == "InfoText" ) {						eachLabel.text = nMonoSingleton<DataTable>.Instance.GetSystemString(STRING_UI.COLLECTION_SLOT);
			} else if ( eachLabel.name == "RankText" ) {				eachLabel.text = nMonoSingleton<DataTable>.Instance.GetSystemString(STRING_UI.SKILL_COLL4);
			} else if ( eachLabel.name == "AttText" ) {				eachLabel.text = nMonoSingleton<DataTable>.Instance.GetSystemString(STRING_UI.LABEL_ATK);
			} else if ( eachLabel.name == "SkillText" ) {			eachLabel.text = nMonoSingleton<DataTable>.Instance.GetSystemString(STRING_UI.LABEL_SKILL);
			} else if ( eachLabel.name == "HpText" ) {				eachLabel.text = nMonoSingleton<DataTable>.Instance.GetSystemString(STRING_UI.LABEL_HP);
			} else if ( eachLabel.name == "SpeedText" ) {			eachLabel.text = nMonoSingleton<DataTable>.Instance.GetSystemString(STRING_UI.LABEL_SPEED);
			} else if ( eachLabel.name == "CriticalText" ) {			eachLabel.text = nMonoSingleton<DataTable>.Instance.GetSystemString(STRING_UI.LABEL_CRT);
			}
		}

		// Redraws the current unit so the values are relocalized. This does nothing when
		// unitObject_ has no Info yet.
		SetInfo(unitObject_.Info);
	}
		
	public void SetTileLabel(string _text) {
		if ( lbl_title_ ) {
			lbl_title_.text = _text;
		}
	}

	public void SetInfo( UnitData _data ) {
		if ( _data == null ) {
			return;
		}

		if ( lbl_name_ ) {
			lbl_name_.text = nMonoSingleton<DataTable>.Instance.GetObjectString(_data.Iindex_);
		}

		if ( lbl_Style_ ) {
			lbl_Style_.text = DataDescription.GetUnitStyle(_data.unitStyle_);
		}

		// Unit types other than Hero and Hidden keep all three values at 0.
		float fAtk = 0f, fSkill = 0f, fHp = 0f;
		int iCri = _data.iCriticalRate_;

		switch ( _data.unitType_ ) {
			case eUNITTYPE.Hero: {
				// Heroes scale each ratio by its own upgrade power: attack by style, skill by
				// spell, HP by the HP upgrade. Hidden units use the hidden-power upgrade for all
				// three.
				fAtk = _data.fRatioAtt_ * gUpgrade.GetPowerByUnitStyle(_data.unitStyle_);
				fSkill = _data.fRatioSkill_ * gUpgrade.GetPower(eUPGRADE.SPELL);
				fHp = _data.fRatioHp_ * gUpgrade.GetPower(eUPGRADE.HP);
			} break;
			case eUNITTYPE.Hidden: {
				fAtk = _data.fRatioAtt_ * gUpgrade.GetPower(eUPGRADE.HIDDEN_POWER);
				fSkill = _data.fRatioSkill_ * gUpgrade.GetPower(eUPGRADE.HIDDEN_POWER);
				fHp = _data.fRatioHp_ * gUpgrade.GetPower(eUPGRADE.HIDDEN_POWER);
			} break;
		}

		isHave_ = SaveInfo.IsHaveHero(_data.Iindex_);
		// Units the player does not own get the lock overlay and a black silhouette.
		if ( isHave_ == false ) {
			goLock_.SetActive(true);
			unitObject_.SetSpriteColor(Color.black);
		} else {
			goLock_.SetActive(false);
			unitObject_.SetSpriteColor(Color.white);
		}

		// The casts cut off the fraction, so 18.6 is shown as 18.
		int iAtk = (int) fAtk, iSkill = (int) fSkill, iHp = (int) fHp;
		lbl_AttData_.text = Local.NumberingText(iAtk, true);
		lbl_SkillData_.text = Local.NumberingText(iSkill, true);
		lbl_HpData_.text = Local.NumberingText(iHp, true);
		lbl_CriData_.text = string.Format("{0}%", iCri.ToString());

		SetSpeed(_data.fSpeed_);

		spr_AttackIcon_.spriteName = DataDescription.GetUnitAttackStyleSprite(_data.unitStyle_);
		spr_SkillIcon_.spriteName = DataDescription.GetSkillIcon(_data.pSkill_);

		lbl_SkillDesc_.text = DataDescription.GetSkillTitleAndDesc(_data.pSkill_);

		unitObject_.SetInfo(_data);
		unitObject_.SetScale(Vector3.one * _data.fScale_);

		// Only rank-1 units update iDefaultKey_. Viewing a rank-2 evolution keeps the base hero's
		// key for ButtonTakeInfo and ButtonRankInfo.
		if ( _data.iRank_ == 1 ) {
			iDefaultKey_ = _data.Iindex_;
			lbl_Rank_.text = nMonoSingleton<DataTable>.Instance.GetSystemString(STRING_UI.COLLECTION_1);
		} else {
			lbl_Rank_.text = nMonoSingleton<DataTable>.Instance.GetSystemString(STRING_UI.COLLECTION_2);
		}
	}

	/// <summary>
	/// Maps speed to one to three stars: below 1 gives 1 (0.8 gives 1), exactly 1 gives 2, above 1
	/// gives 3 (1.2 gives 3).
	/// </summary>
	private void SetSpeed( float _fSpeed ) {
		int iCount = 1;
		if ( _fSpeed == 1f ) {
			iCount = 2;
		} else if ( _fSpeed >= 1f ) {
			iCount = 3;
		}

		if ( spr_Speed_ ) {
			spr_Speed_.spriteName = string.Format("Icon_Star2_{0}", iCount);
			spr_Speed_.MakePixelPerfect();
		}
	}
		
	public void ButtonBack() {
		UiManager.Instance.Hide(uBase.eType.LobbyCollection);

		UiManager.Instance.BackEvent(uBase.eType.GameNewHero);

		nMonoSingleton<AudioManager>.Instance.PlaySfx("UiSelect");
	}

	public void ButtonSkillInfo() {
		if ( unitObject_.Info == null ) {
			return;
		}

		unitObject_.ShowPopup();
	}

	/// <summary>
	/// Explains how to obtain the shown unit. Hidden units get one fixed text, rank-2 heroes name
	/// their base hero, heroes with a catch map name that stage, and others get a general text.
	/// </summary>
	public void ButtonTakeInfo() {
		PopupText pInform = new PopupText(
			nMonoSingleton<DataTable>.Instance.GetSystemString(STRING_UI.COLLECTION_SLOT),
			string.Empty
		);

		if ( unitObject_.Info.unitType_ == eUNITTYPE.Hidden ) {
			pInform.text_ = nMonoSingleton<DataTable>.Instance.GetSystemString(STRING_UI.COLLECTION_INFO4);

			nMonoSingleton<GraphicSystem>.Instance.PushMessege(new Messaging.MSG_AlertPopup(pInform));
			return;
		}

		HeroData pData = ( unitObject_.Info as HeroData );
		if ( pData == null ) {
			return;
		}

		if ( pData.iRank_ == 2 ) {
			HeroData pMain = nMonoSingleton<DataTable>.Instance.GetHeroTable(iDefaultKey_);

			if ( pMain != null ) {
				string strUnitName = nMonoSingleton<DataTable>.Instance.GetObjectString(pMain.iName_);

				pInform.text_ = string.Format(nMonoSingleton<DataTable>.Instance.GetSystemString(STRING_UI.COLLECTION_3), strUnitName);

				nMonoSingleton<GraphicSystem>.Instance.PushMessege(new Messaging.MSG_AlertPopup(pInform));
			}

		} else {
			// If the catch map is not found, no popup is shown.
			if ( pData.iCatch_ > 0 ) {
				MapData pMap = nMonoSingleton<DataTable>.Instance.GetMapTable(pData.iCatch_);
				
				if ( pMap != null ) {
					string strStageName = nMonoSingleton<DataTable>.Instance.GetObjectString(pMap.iName_);
					pInform.text_ = string.Format(nMonoSingleton<DataTable>.Instance.GetSystemString(STRING_UI.COLLECTION_CATCH), strStageName);

					nMonoSingleton<GraphicSystem>.Instance.PushMessege(new Messaging.MSG_AlertPopup(pInform));
				}
				
			} else {
				pInform.text_ = nMonoSingleton<DataTable>.Instance.GetSystemString(STRING_UI.COLLECTION_INFO3);
				nMonoSingleton<GraphicSystem>.Instance.PushMessege(new Messaging.MSG_AlertPopup(pInform));
			}
		}
	}
		
	/// <summary>
	/// From rank 2 this goes back to the base hero with a power-down effect. Hidden units get an
	/// info alert instead. Unowned heroes get an alert and stay as they are. Owned heroes switch to
	/// their evolution with a power-up effect.
	/// </summary>
	public void ButtonRankInfo() {
		cEffect pEffect = null;

		if ( unitObject_.Info.iRank_ == 2 ) {
			pEffect = nMonoSingleton<ObjectManager>.Instance.LoadEffect("Powerdown1", true, 1);
			if ( pEffect ) {
				pEffect.SetTransformParent(nMonoSingleton<GraphicSystem>.Instance.GetAccess(eAceessGroup.UiEffects).transform);
				pEffect.SetPosition(new Vector3(-150f, -90f, 0f));
			}

			// iDefaultKey_ is the last rank-1 unit SetInfo showed, that is, the hero this
			// evolution came from.
			HeroData pMain = nMonoSingleton<DataTable>.Instance.GetHeroTable(iDefaultKey_);

			SetInfo(pMain);
			return;
		}

		if ( unitObject_.Info.unitType_ == eUNITTYPE.Hidden ) {
			string textMsg = nMonoSingleton<DataTable>.Instance.GetSystemString(STRING_UI.COLLECTION_INFO2);

			nMonoSingleton<GraphicSystem>.Instance.PushMessege(new Messaging.MSG_AlertPopup(textMsg));
			return;
		}

		HeroData pData = ( unitObject_.Info as HeroData );
		HeroData pEvolution = nMonoSingleton<DataTable>.Instance.GetHeroTable(pData.iEvolutionID_);

		if ( isHave_ == false ) {
			string textMsg = nMonoSingleton<DataTable>.Instance.GetSystemString(STRING_UI.COLLECTION_INFO1);

			nMonoSingleton<GraphicSystem>.Instance.PushMessege(new Messaging.MSG_AlertPopup(textMsg));
			return;
		}

		SetInfo(pEvolution);

		pEffect = nMonoSingleton<ObjectManager>.Instance.LoadEffect("Powerup1", true, 1);
		if ( pEffect ) {
			pEffect.SetTransformParent(nMonoSingleton<GraphicSystem>.Instance.GetAccess(eAceessGroup.UiEffects).transform);
			pEffect.SetPosition(new Vector3(-150f, -90f, 0f));
		}
	}
}
