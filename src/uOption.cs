/*
 * Drives the options screen: Show loads the saved BGM and SFX volumes and the control type, and
 * passes each through setters that save it, apply it to the audio manager and refresh the display.
 * The arrow buttons step a cached volume by 0.1 and hand it back to SetVolumeData only when the
 * step is allowed; at a limit an alert is shown instead. A language list opens over the screen,
 * and the back event closes it first. Hiding the screen unpauses the game and resumes the BGM.
 */
using UnityEngine;
using Messaging;
using ResourceIndex;

public class uOption : uBase
{
    [SerializeField]
    UILabel[] lbl_Volume_;
    [SerializeField]
    UISprite spr_Swife_;
    [SerializeField]
    UISprite spr_Button_;
    [SerializeField]
    UISprite spr_Language_;
    [SerializeField]
    GameObject goLanguage_;
    [SerializeField]
    GameObject[] goLanguageSelect_;

    /// <summary>
    /// Working copies of the volumes that the arrow buttons change; SetVolumeData sets them and
    /// saves the value, so after Show they match the saved values.
    /// </summary>
    float fBgm_;
    float fSfx_;

    protected override void Awake()
    {
        base.Awake();

        // The language list starts closed; ButtonLanguage opens it.
        SetActive(goLanguage_, false);
    }

    protected override void Start()
    {
        base.Start();

        // The icon is set from the current language once, at Start; later changes go through
        // SetIcon in ButtonLanguageSelector.
        SetIcon(GameSystem.Instance.GameLANGUAGE);
    }

    public override void LocalizingUI()
    {
        // Labels, including inactive ones, are matched by object name; every label, matched or
        // not, gets the language font.
        UILabel[] viewObjs = go_.GetComponentsInChildren<UILabel>(true);
        foreach (var item in viewObjs)
        {
            if (item.name == "TitleText")
                item.text = DataTable.Instance.GetSystemString(38);
            else if (item.name == "LanguageTitleText")
                item.text = DataTable.Instance.GetSystemString(138);
            else if (item.name == "Language1Desc")
                item.text = DataTable.Instance.GetSystemString(281);
            else if (item.name == "Language2Desc")
                item.text = DataTable.Instance.GetSystemString(282);
            else if (item.name == "Language3Desc")
                item.text = DataTable.Instance.GetSystemString(283);
            else if (item.name == "OptionText")
                item.text = DataTable.Instance.GetSystemString(39);
            else if (item.name == "BgmText")
                item.text = DataTable.Instance.GetSystemString(40);
            else if (item.name == "SfxText")
                item.text = DataTable.Instance.GetSystemString(41);
            else if (item.name == "ControlText")
                item.text = DataTable.Instance.GetSystemString(42);
			else if (item.name == "Type1Title")
				item.text = DataTable.Instance.GetSystemString(44);
			else if (item.name == "Type2Title")
				item.text = DataTable.Instance.GetSystemString(46);
			else if (item.name == "LanguageText")
				item.text = DataTable.Instance.GetSystemString(138);
			else if (item.name == "CreatorText")
				item.text = DataTable.Instance.GetSystemString(16);
			else if (item.name == "ExitText")
			{
				// Scenes other than lobby and game keep index 0.
				int textIndex = 0;
				switch (GraphicSystem.Instance.curSceneID_)
				{
				case eSCENEID.LOBBY:
					textIndex = 53;
					break;
				case eSCENEID.GAME:
					textIndex = 43;
					break;
				}
				item.text = DataTable.Instance.GetSystemString(textIndex);
			}
			else if (item.name == "BackText")
				item.text = DataTable.Instance.GetSystemString(37);
            else if (item.name == "M1Text")
                item.text = DataTable.Instance.GetSystemString(218);
            else if (item.name == "M2Text")
                item.text = DataTable.Instance.GetSystemString(217);

            item.trueTypeFont = ResourcesManager.Instance.GetLanguageFont();
        }
    }

    // Virtual Function
    public override void Show()
    {
        base.Show();

        AudioManager.Instance.PlaySfx(SfxIndex.UiOpen);

        //// 옵션 데이터 불러오기
        float fBgmVol = SaveInfo.GetOptionVolume(eOptionType.Bgm);
        // Writing back the values that were just loaded also applies them to the audio manager
        // again.
        SetVolumeData(eOptionType.Bgm, fBgmVol);
        float fSfxVol = SaveInfo.GetOptionVolume(eOptionType.Sfx);
        SetVolumeData(eOptionType.Sfx, fSfxVol);
        SetControlData(SaveInfo.GetControlType());
    }

    public override void Hide()
    {
        base.Hide();

        // The game pause is lifted only when the flag is set, but the BGM is unpaused on every
        // Hide.
        if (GameSystem.isGamePause_)
            GameSystem.Instance.GamePause(false);

        AudioManager.Instance.PauseBgm(false);
    }

    public override bool BackEvent()
    {
        // While the language list is open, back closes only that list and returns false;
        // base.BackEvent runs only when the list is closed.
        if(goLanguage_.activeSelf == true)
        {
            SetActive(goLanguage_, false);
            AudioManager.Instance.PlaySfx(SfxIndex.UiSelect);
            return false;
        }

        return base.BackEvent();
    }

    /// <summary>
    /// For the given channel this sets the cached value, saves it and applies it to the audio
    /// manager, then refreshes that channel's label.
    /// </summary>
    void SetVolumeData(eOptionType _type, float _fVolume)
    {
        switch (_type)
        {
            case eOptionType.Bgm:
                fBgm_ = _fVolume;

                SaveInfo.SaveBgmVolume(_fVolume);
                AudioManager.Instance.SetBgmVolume(_fVolume);
                break;
            case eOptionType.Sfx:
                fSfx_ = _fVolume;

                SaveInfo.SaveSfxVolume(_fVolume);
                AudioManager.Instance.SetSfxVolume(_fVolume);
                break;
        }

        // Display is volume times ten rounded, so float drift such as 0.69999 still shows 7.
        int iVolume = Mathf.RoundToInt(_fVolume * 10);
        // The label array is indexed by the enum value, so its order must follow eOptionType.
        lbl_Volume_[(int)_type].text = iVolume.ToString();
    }

    void SetControlData(eCONTROLTYPE _type)
    {
        // The chosen control type shows its normal sprite and the other type its dimmed _Dis
        // sprite; the choice is saved on every call, including the load in Show.
        spr_Button_.spriteName = _type == eCONTROLTYPE.Button ? "Gesture_GePress_Hold" : "Gesture_GePress_Hold_Dis";
        spr_Swife_.spriteName = _type == eCONTROLTYPE.Swife ? "Gesture_Swipe_Left" : "Gesture_Swipe_Left_Dis";

        SaveInfo.SaveControl(_type);
    }

    public void ButtonLobbyOut()
    {
		string strInform = string.Empty;

		// In the lobby the player is asked before the application quits; in a game, before
		// returning to the previous scene; other scenes show no popup.
		switch (GraphicSystem.Instance.curSceneID_)
		{
		case eSCENEID.LOBBY:
			strInform = DataTable.Instance.GetSystemString(154);
			PopupYesNo pl = new PopupYesNo(strInform, (_isResult) =>
				{
					if (_isResult)
						Applications.Instance.ExitGame();
				});
			GraphicSystem.Instance.PushMessege(new MSG_AlertPopup(pl));
			break;
		case eSCENEID.GAME:
			strInform = DataTable.Instance.GetSystemString(170);
			// In game the music stops only once the player agrees to leave.
			PopupYesNo pg = new PopupYesNo(strInform, LobbyOutOk);
			GraphicSystem.Instance.PushMessege(new MSG_AlertPopup(pg));
			break;
		}
    }

    void LobbyOutOk(bool _isResult)
    {
        if (_isResult)
        {
            // If the player declines the popup, neither the music nor the scene changes.
            AudioManager.Instance.StopBgm();
            GraphicSystem.Instance.PushMessege(new Msg_PrevScene());
        }
    }

    public void ButtonExit()
    {
        // Application.Quit ends the player at once, without the confirmation that ButtonLobbyOut
        // shows; it does nothing in the editor.
        Application.Quit();
    }

    public void ButtonGameCenter()
    {

    }

    public void ButtonControllSelector()
    {
        UiManager.Instance.Show(eType.ControllSelector);
    }

    public void ButtonVolume(GameObject _go)
    {
        AudioManager.Instance.PlaySfx(SfxIndex.UiSelect);

        // The object name picks both the channel and the direction; a name that matches no case
        // changes nothing, though the select sound still plays.
        if (_go.name.Contains("Bgm"))
        {
            bool bSetVol = false;

            switch (_go.name)
            {
                case "Bgm_Left": bSetVol = SetLeftVolum(eOptionType.Bgm); break;
                case "Bgm_Right": bSetVol = SetRightVolum(eOptionType.Bgm); break;
            }

            // The new value is applied and saved only when the step was allowed.
            if (bSetVol == true)
                SetVolumeData(eOptionType.Bgm, fBgm_);
        }
        else if (_go.name.Contains("Sfx"))
        {
            bool bSetVol = false;

            switch (_go.name)
            {
                case "Sfx_Left": bSetVol = SetLeftVolum(eOptionType.Sfx); break;
                case "Sfx_Right": bSetVol = SetRightVolum(eOptionType.Sfx); break;
            }

            if (bSetVol == true)
                SetVolumeData(eOptionType.Sfx, fSfx_);
        }
    }

    bool SetLeftVolum(eOptionType _type)
    {
        float fVol = 0f;

        switch (_type)
        {
            case eOptionType.Bgm: fVol = fBgm_; break;
            case eOptionType.Sfx: fVol = fSfx_; break;
        }

        // Volumes of 0.1 or below are not lowered; the alert is shown instead, and returning false
        // keeps ButtonVolume from saving.
        if (fVol > 0.1f)
        {
            fVol = fVol - 0.1f;

            switch (_type)
            {
                case eOptionType.Bgm: fBgm_ = fVol; break;
                case eOptionType.Sfx: fSfx_ = fVol; break;
            }
        }
        else
        {
            string strInform = DataTable.Instance.GetSystemString(128);
            GraphicSystem.Instance.PushMessege(new MSG_AlertView(strInform, eALERTTYPE.Normal));

            return false;
        }

        return true;
    }

    bool SetRightVolum(eOptionType _type)
    {
        float fVol = 0f;

        switch (_type)
        {
            case eOptionType.Bgm: fVol = fBgm_; break;
            case eOptionType.Sfx: fVol = fSfx_; break;
        }

        // Raising is allowed while the shown level is below 10, so steps stop at 1 and then the
        // alert appears.
        if (Mathf.RoundToInt(fVol * 10) < 10)
        {
            fVol = fVol + 0.1f;

            switch (_type)
            {
                case eOptionType.Bgm: fBgm_ = fVol; break;
                case eOptionType.Sfx: fSfx_ = fVol; break;
            }
        }
        else
        {
            string strInform = DataTable.Instance.GetSystemString(129);
            GraphicSystem.Instance.PushMessege(new MSG_AlertView(strInform, eALERTTYPE.Normal));

            return false;
        }

        return true;
    }

    public void ButtonLanguage()
    {
        AudioManager.Instance.PlaySfx(SfxIndex.UiOpen);

        // Opening the list turns on only the selector mark of the current language.
        SetActive(goLanguage_, true);
        // Assumes one entry in goLanguageSelect_ per eGAMELANGUAGE value, indexed by that value.
        for (int iCounter = 0; iCounter < (int)eGAMELANGUAGE.MAX; ++iCounter)
            SetActive(goLanguageSelect_[iCounter], iCounter == (int)GameSystem.Instance.GameLANGUAGE);
    }

    public void ButtonLanguageSelector(GameObject _go)
    {
        if (_go.name == "LanguageListKor")
        {
            // The game language changes first, then the icon is updated from the same value and
            // the list is closed.
            GameSystem.Instance.SetLanguage(eGAMELANGUAGE.Korea);
            SetIcon(eGAMELANGUAGE.Korea);

            SetActive(goLanguage_, false);
        }
        else if (_go.name == "LanguageListJpn")
        {
            SetActive(goLanguage_, false);
        }
        else if (_go.name == "LanguageListEng")
        {
            GameSystem.Instance.SetLanguage(eGAMELANGUAGE.English);
            SetIcon(eGAMELANGUAGE.English);

            SetActive(goLanguage_, false);
        }

        AudioManager.Instance.PlaySfx(SfxIndex.UiSelect);
    }

    #region Bottom about Trigger Event
    public void ButtonMoreGames()
    {
        Debug.Log("ButtonMoreGames");
    }

    public void ButtonReview()
    {
        Debug.Log("ButtonReview");

    }

    public void ButtonCreator()
    {
        Debug.Log("ButtonCreator");
        UiManager.Instance.Show(eType.LobbyCreator);
    }
    #endregion

    void SetIcon(eGAMELANGUAGE language)
    {
		// The sprite name comes from the enum name; for example, English gives
		// Icon_LanguageEnglish.
		spr_Language_.spriteName = string.Format("Icon_Language{0}", language.ToString());
    }
}
