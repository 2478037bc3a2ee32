/*
 * Holds popup request structs and the modal popup that displays them. Each struct implements
 * PopupInform and reports a fixed Type, and PushMsg switches on that Type to set the title, turn
 * the normal, icon and button groups on or off, and fill them in. YesNo and Icon requests hand
 * over a callback. ButtonOk calls it with true. ButtonClose, the back key and Hide call it with
 * false. Every path clears the callback right after calling it, so one stored callback fires only
 * once.
 */
using UnityEngine;

public struct PopupText : PopupInform
{
    /// <summary>
    /// The title starts empty so that PushMsg falls back to the default title string.
    /// </summary>
    public PopupText(string _text)
    {
        title_ = string.Empty;
        text_ = _text;
        connectEvent_ = null;
    }

    /// <summary>
    /// Runs the one-argument constructor first and then replaces the empty title.
    /// </summary>
    public PopupText(string _text, string _title)
        : this(_text)
    {
        title_ = _title;
    }

    /// <summary>
    /// PushMsg switches on this constant and casts the request back to PopupText, PopupYesNo or
    /// PopupIcon.
    /// </summary>
    public ePOPUPSTYLE Type
    {
        get { return ePOPUPSTYLE.Normal; }
    }

    public string title_
    {
        get;
        set;
    }

    public string text_
    {
        get;
        set;
    }

    public ConnectEvent connectEvent_
    {
        get;
        set;
    }
}

public struct PopupYesNo : PopupInform
{
    /// <summary>
    /// The callback receives true when OK is pressed and false when the popup is closed any other
    /// way.
    /// </summary>
    public PopupYesNo(string _text, ConnectEvent _event)
    {
        title_ = string.Empty;
        text_ = _text;
        connectEvent_ = _event;
    }

    public ePOPUPSTYLE Type
    {
        get { return ePOPUPSTYLE.YesNo; }
    }

    public string title_
    {
        get;
        set;
    }

    public string text_
    {
        get;
        set;
    }

    public ConnectEvent connectEvent_
    {
        get;
        set;
    }


}

public struct PopupIcon : PopupInform
{
    /// <summary>
    /// When sprite_ is set, PushMsg copies the icon from it and ignores atlas_ and iconName_.
    /// </summary>
    public UISprite sprite_;
    public string atlas_;
    public string iconName_;
    /// <summary>
    /// Chains with an empty atlas name and icon name, then sets the sprite, so PushMsg takes the
    /// sprite path.
    /// </summary>
    public PopupIcon(string _text, UISprite _sprite) : this(_text, string.Empty, string.Empty)
    {
        sprite_ = _sprite;
    }

    public PopupIcon(string _text, string _atltas, string _name)
    {
        title_ = string.Empty;
        text_ = _text;
        connectEvent_ = null;
        sprite_ = null;
        atlas_ = _atltas;
        iconName_ = _name;
    }

    public ePOPUPSTYLE Type
    {
        get { return ePOPUPSTYLE.Icon; }
    }

    public string title_
    {
        get;
        set;
    }

    public string text_
    {
        get;
        set;
    }

    public ConnectEvent connectEvent_
    {
        get;
        set;
    }
}

public class uAlertPopup : uBase
{
    [SerializeField]
    private GameObject goNormal_;
    [SerializeField]
    private GameObject goIcon_;
    [SerializeField]
    private GameObject goButton_;

    /// <summary>
    /// Found in Awake by the name TitleText. PushMsg writes to it with no null check, so the prefab
    /// must contain that label.
    /// </summary>
    private UILabel lbl_Title_;

    /// <summary>
    /// The callback still waiting for an answer. It is set to null right after it is called.
    /// </summary>
    private ConnectEvent connectEvent_;

    protected override void Awake()
    {
        base.Awake();

        UILabel[] lbl = go_.GetComponentsInChildren<UILabel>(true);

        foreach (UILabel _l in lbl)
        {
            if (_l.name == "TitleText")
                lbl_Title_ = _l;

            // Sets the language font on every label, including inactive ones.
            _l.trueTypeFont = ResourcesManager.Instance.GetLanguageFont();
        }

    }

    void Init()
    {
        goButton_.SetActive(false);
        goNormal_.SetActive(false);
        goIcon_.SetActive(false);
    }

    public override void Show()
    {
        base.Show();
        // Plays the bounds animation only when bounds_ is set.
        if (bounds_)
        {
            bounds_.StartBounds();
        }

        nMonoSingleton<AudioManager>.Instance.PlaySfx("UiOpen");
    }

    public override void Hide()
    {
        base.Hide();
        // If a callback is still pending when the popup is hidden, it receives false, so closing
        // by any path other than OK counts as No.
        if (connectEvent_ != null)
        {
            connectEvent_(false);
            connectEvent_ = null;
        }
    }

    public override bool BackEvent()
    {
        // Sends the back key through ButtonClose, so a pending callback receives false.
        ButtonClose();
        return true;
    }

    public override void LocalizingUI()
    {
        UILabel[] lbl = go_.GetComponentsInChildren<UILabel>(true);

        foreach (UILabel _l in lbl)
        {
            if(_l.name == "TitleText"){
                // Puts back the default title, which replaces any custom title that was showing.
                _l.text = nMonoSingleton<DataTable>.Instance.GetSystemString(28);
            }

            _l.trueTypeFont = ResourcesManager.Instance.GetLanguageFont();
        }

    }

    public void PushMsg(PopupInform _popup)
    {
        // A null or empty title falls back to system string 28.
        if (_popup.title_ != null && _popup.title_ != string.Empty)
        {
            lbl_Title_.text = _popup.title_;
        }
        else
        {
            lbl_Title_.text = nMonoSingleton<DataTable>.Instance.GetSystemString(28);
        }

        switch (_popup.Type)
        {
            case ePOPUPSTYLE.Normal:
                {
                    goIcon_.SetActive(false);
                    goNormal_.SetActive(true);
                    goButton_.SetActive(false);

                    //tool에서 사용되는 텍스트
                    UILabel lblText = goNormal_.GetComponentInChildren<UILabel>();
                    lblText.text = _popup.text_;
                }
                break;
            case ePOPUPSTYLE.YesNo:
                {
                    // The cast relies on Type matching the struct; among these structs, YesNo
                    // comes only from PopupYesNo.
                    PopupYesNo _temp = (PopupYesNo)_popup;

                    connectEvent_ = _temp.connectEvent_;

                    goIcon_.SetActive(false);
                    goNormal_.SetActive(true);
                    goButton_.SetActive(true);

                    //tool에서 사용되는 텍스트
                    UILabel lblText = goNormal_.GetComponentInChildren<UILabel>();
                    lblText.text = _popup.text_;
                }
                break;
            case ePOPUPSTYLE.Icon:
                {
                    PopupIcon _temp = (PopupIcon)_popup;

                    // The PopupIcon constructors set the callback to null, so an icon popup
                    // normally has no callback.
                    connectEvent_ = _temp.connectEvent_;

                    goIcon_.SetActive(true);
                    goNormal_.SetActive(false);
                    goButton_.SetActive(false);

                    UILabel lblText = goIcon_.GetComponentInChildren<UILabel>();
                    lblText.text = _popup.text_;

                    UISprite sptBox = null;

                    // Takes the first child sprite named Icon, searching inactive children too.
                    UISprite[] ssArr = goIcon_.GetComponentsInChildren<UISprite>(true);
                    for (int i = 0; i < ssArr.Length; i++)
                    {
                        if (ssArr[i].name == "Icon")
                        {
                            sptBox = ssArr[i];
                            break;
                        }
                    }
                    if (sptBox)
                    {
                        // Copies the atlas, sprite name, color and alpha from the given sprite.
                        // uUpgradeList, for example, passes its own icon this way.
                        if (_temp.sprite_)
                        {
                            //atlas 
                            sptBox.atlas = _temp.sprite_.atlas;
                            //sprite
                            sptBox.spriteName = _temp.sprite_.spriteName;
                            sptBox.color = _temp.sprite_.color;
                            sptBox.alpha = _temp.sprite_.alpha;
                        }
                        else
                        {
                            // Without a sprite, the atlas is looked up by name and the icon is
                            // drawn in white at full opacity.
                            sptBox.atlas = ResourcesManager.Instance.GetAtlas(_temp.atlas_, _temp.iconName_);
                            //sprite
                            sptBox.spriteName = _temp.iconName_;
                            sptBox.color = Color.white;
                            sptBox.alpha = 1f;
                        }
                    }
                }
                break;
            case ePOPUPSTYLE.IconYesNo:
                break;
        }
    }

    public void ButtonClose()
    {
        if (connectEvent_ != null)
        {
            connectEvent_(false);
            connectEvent_ = null;
        }
        Hide();
        nMonoSingleton<AudioManager>.Instance.PlaySfx("UiSelect");
    }

    public void ButtonOk()
    {
        // The callback is cleared before Hide runs, so Hide does not send a second answer of
        // false.
        if (connectEvent_ != null)
        {
            connectEvent_(true);
            connectEvent_ = null;
        }
        Hide();
        nMonoSingleton<AudioManager>.Instance.PlaySfx("UiSelect");
    }
}
