/*
 * Shows one alert line whose background sprite depends on the alert type, then fades it out and
 * hides it. SetText resets the panel to full alpha and schedules AlphaStart after 1.5 seconds.
 * From then on FixedUpdate lowers alpha each step until it reaches 0.3, and Hide then disables the
 * object and stops the fade.
 */
using UnityEngine;

public class uAlertText : MonoBehaviour {
	[SerializeField]
	private UISprite spr_Background_;

	[SerializeField]
	private UILabel lbl_text_;

	private UIPanel panel_;
	private bool isAlphaStart_;
	private eALERTTYPE curruntType_ = eALERTTYPE.MAX;

	private void Awake() {
		panel_ = GetComponent<UIPanel>();
	}

	private void FixedUpdate() {
		if ( isAlphaStart_ && panel_ ) {
			// Starting from 1, alpha reaches 0.3 after about 0.7 seconds, so the alert disappears
			// roughly 2.2 seconds after SetText.
			panel_.alpha -= Time.deltaTime;

			if ( panel_.alpha <= 0.3f ) {
				Hide();
			}
		}
	}

	public void SetType( eALERTTYPE _type ) {
		// Repeating the current type is skipped. The starting value MAX makes sure the first real
		// type is always applied.
		if ( curruntType_ == _type ) { return; }
		
		switch ( _type ) {
			case eALERTTYPE.Impact: {
				spr_Background_.spriteName = "list_bg";
			} break;
			case eALERTTYPE.Normal: {
				spr_Background_.spriteName = "list_bg";
			} break;
			case eALERTTYPE.Warning: {
				spr_Background_.spriteName = "list_bg3";
			} break;
			case eALERTTYPE.Error: {
				spr_Background_.spriteName = "list_bg2";
			} break;
		}

		curruntType_ = _type;
	}

	public void SetText(string _text) {
		lbl_text_.text = _text;

		if ( panel_ ) {
			panel_.alpha = 1f;
		}

		Invoke("AlphaStart", 1.5f);
	}

	public void Show() {
		gameObject.SetActive(true);
	}

	public void Hide() {
		gameObject.SetActive(false);
		isAlphaStart_ = false;
	}

	private void AlphaStart() {
		isAlphaStart_ = true;
	}
}
