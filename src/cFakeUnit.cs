/*
 * Lightweight display unit built on cUnit for lobby and collection screens, showing name, style,
 * rank stars and a new-hero marker. It turns off the base Start and Update so it does no per-frame
 * game logic. SetInfo fills every label from a UnitData and SetScale scales only the sprite.
 * ShowPopup builds a colour-tagged description popup from the current Info.
 */
using UnityEngine;

public class cFakeUnit : cUnit {
	private UILabel lbl_Name_;
	private UILabel lbl_Style_;

	[SerializeField]
	private GameObject goNew_;
	[SerializeField]
	private UISprite spr_Rank_;

	protected override void Awake() {
		go_ = gameObject;
		trans_ = transform;

		UILabel[] arrayUILabel = go_.GetComponentsInChildren<UILabel>(true);
		foreach( UILabel eachLabel in arrayUILabel ) {
			if ( eachLabel.name == "NameText" ) {
				lbl_Name_ = eachLabel;
			} else if ( eachLabel.name == "StyleText" ) {
				lbl_Style_ = eachLabel;
			}
		}

		// Falls back to a UISprite on this object when no sprite was assigned.
		if ( !spriteObj_ ) {
			spriteObj_ = GetComponent<UISprite>();
		}

		// The wait object is built once here and can be reused for each frame step of the sprite.
		sUpdate_ = new WaitForSeconds(fFrame_);
	}

	/// <summary>
	/// Empty overrides keep the base unit's start-up and per-frame behaviour from running on this
	/// display copy.
	/// </summary>
	protected override void Start() {}
	protected override void Update() {}

	public void ButtonClick() {   
		ShowPopup();
	}
		
	public void Show() {
		go_.SetActive(true);
	}

	public void Hide() {
		StopSpriteProgress();
		go_.SetActive(false);
	}
		
	/// <summary>
	/// The root stays at unit scale and only the sprite transform gets the requested scale, so
	/// child labels and icons keep their size.
	/// </summary>
	public override void SetScale( Vector3 _vScale ) {
		base.SetScale(Vector3.one);
		spriteObj_.transform.localScale = _vScale;
	}

	public override void SetInfo( UnitData _info ) {
		// Null input leaves the previous display in place.
		if ( _info == null ) { return; }
		base.SetInfo(_info);

		DefaultKey = _info.Iindex_;

		Info.Iindex_ = _info.Iindex_;
		Info.iName_ = _info.iName_;

		Info.Compare(_info);

		if ( lbl_Name_ ) {
			lbl_Name_.text = nMonoSingleton<DataTable>.Instance.GetObjectString(Info.iName_);
		}

		if ( lbl_Style_ ) {
			lbl_Style_.text = DataDescription.GetUnitStyle(Info.unitStyle_);
		}

		if ( spr_Rank_ ) {
			// Hidden units always show the three-star icon; others use their rank, so rank 2 picks
			// "Icon_Star2_2".
			switch ( _info.unitType_ ) {
				case eUNITTYPE.Hidden: {
					spr_Rank_.spriteName = string.Format("Icon_Star2_{0}", 3);
					spr_Rank_.MakePixelPerfect();
				} break;
				default: {
					spr_Rank_.spriteName = string.Format("Icon_Star2_{0}", Info.iRank_);
					spr_Rank_.MakePixelPerfect();
				} break;
			}
		}

		SetNewHero(SaveInfo.IsNewHeroList(Info.Iindex_));
	}
		
	private void SetNewHero( bool _isShow ) {
		if ( goNew_ ) {
			goNew_.SetActive(_isShow);
		}
	}

	public void SetSpriteColor(Color _color) {
		spriteObj_.color = _color;
	}

	public void ShowPopup() {
		// The bracketed hex tags are colour codes inside the label text: the name is green, then
		// the style and skill description are white.
		string strText = "[2ff23c]" + nMonoSingleton<DataTable>.Instance.GetObjectString(Info.iName_);

		strText += "[FFFFFF]" + " (" + DataDescription.GetUnitStyle(Info.unitStyle_) + ")\n\n";
		strText += DataDescription.GetSkillTitleAndDesc(info_.pSkill_);

		PopupIcon pInform = new PopupIcon(strText, spriteObj_);

		nMonoSingleton<GraphicSystem>.Instance.PushMessege(new Messaging.MSG_AlertPopup(pInform));
	}
}
