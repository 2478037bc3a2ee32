/*
 * Lets the player pick one of four control schemes in a popup that pauses the game. Awake maps
 * named highlight sprites into an array indexed by eCONTROLTYPE and hides them all. Show pauses
 * the game and highlights the saved type, and ButtonControl moves the highlight as buttons are
 * pressed. ButtonComplete saves the choice and, unless it is None, closes the popup, resumes the
 * game and raises connectEvent_. The current choice lives in curruntControlType_, which only
 * SetSelect writes.
 */
using UnityEngine;
using System;

public class uGameControlSelector : uBase
{

    /// <summary>
    /// Called with true after a valid choice is confirmed, and only when the CommonOption window is
    /// not open.
    /// </summary>
    public ConnectEvent connectEvent_ = null;
    private eCONTROLTYPE curruntControlType_;
    /// <summary>
    /// Holds five entries indexed by the integer value of eCONTROLTYPE; an entry with no matching
    /// sprite stays null.
    /// </summary>
    private GameObject[] goButtonSelector_;

    #region Functions

    protected override void Awake()
    {
        base.Awake();

        goButtonSelector_ = new GameObject[5];

        // The true argument includes inactive children, so selectors hidden in the prefab are
        // still found.
        UISprite[] sprList = go_.GetComponentsInChildren<UISprite>(true);
        for(int i = 0; i < sprList.Length; i++)
        {
            if(sprList[i].name == "ButtonSelector")
            {
                goButtonSelector_[(int)(eCONTROLTYPE.Button)] = sprList[i].gameObject;
            }
            if(sprList[i].name == "ButtonFourSelector")
            {
                goButtonSelector_[(int)(eCONTROLTYPE.ButtonFour)] = sprList[i].gameObject;
            }
            if(sprList[i].name == "SwafeSelector")
            {
                goButtonSelector_[(int)(eCONTROLTYPE.Swife)] = sprList[i].gameObject;
            }
            if(sprList[i].name == "VBSelector")
            {
                goButtonSelector_[(int)(eCONTROLTYPE.VirtualButton)] = sprList[i].gameObject;
            }
        }

        // Starts with no highlight shown; Show later picks the one to light.
        for(int i = 0; i < goButtonSelector_.Length; i++)
        {
            SetActive(goButtonSelector_[i], false);
        }
    }

    public override void LocalizingUI()
    {
        // Each label whose name matches gets its system string, and every label, matched or not,
        // gets the language font.
        UILabel[] lblList = go_.GetComponentsInChildren<UILabel>(true);
        for (int i = 0; i < lblList.Length; i++)
        {
            if (lblList[i].name == "TitleText")
            {
                lblList[i].text = nMonoSingleton<DataTable>.Instance.GetSystemString(246);
            }
            else if (lblList[i].name == "ButtonName")
            {
                lblList[i].text = nMonoSingleton<DataTable>.Instance.GetSystemString(271);
            }
            else if (lblList[i].name == "ButtonDesc")
            {
                lblList[i].text = nMonoSingleton<DataTable>.Instance.GetSystemString(247);
            }
            else if (lblList[i].name == "ButtonFourName")
            {
                lblList[i].text = nMonoSingleton<DataTable>.Instance.GetSystemString(272);
            }
            else if (lblList[i].name == "ButtonFourDesc")
            {
                lblList[i].text = nMonoSingleton<DataTable>.Instance.GetSystemString(275);
            }
            else if (lblList[i].name == "SwafeName")
            {
                lblList[i].text = nMonoSingleton<DataTable>.Instance.GetSystemString(44);
            }
            else if (lblList[i].name == "SwafeDesc")
            {
                lblList[i].text = nMonoSingleton<DataTable>.Instance.GetSystemString(248);
            }
            else if(lblList[i].name == "VBName")
            {
                lblList[i].text = nMonoSingleton<DataTable>.Instance.GetSystemString(284);
            }
            else if (lblList[i].name == "VBDesc")
            {
                lblList[i].text = nMonoSingleton<DataTable>.Instance.GetSystemString(248);
            }
            else if (lblList[i].name == "InfoDesc")
            {
                lblList[i].text = nMonoSingleton<DataTable>.Instance.GetSystemString(250);
            }
            else if (lblList[i].name == "InfoDesc2")
            {
                lblList[i].text = nMonoSingleton<DataTable>.Instance.GetSystemString(276);
            }
            else if (lblList[i].name == "StartText")
            {
                lblList[i].text = nMonoSingleton<DataTable>.Instance.GetSystemString(249);
            }
           
            lblList[i].trueTypeFont = ResourcesManager.Instance.GetLanguageFont();
        }
    }

    public override void Show()
    {
        base.Show();

        // The game stays paused while the popup is open; ButtonComplete is what resumes it.
        GameSystem.Instance.GamePause(true, 0);
        nMonoSingleton<AudioManager>.Instance.PlaySfx("UiOpen");

        // Highlights the stored choice so the popup opens on the current setting.
        this.SetSelect(SaveInfo.GetControlType());
    }

    private void SetSelect(eCONTROLTYPE _type)
    {
        this.curruntControlType_ = _type;

        // Lights only the entry whose index equals the cast of _type and hides the rest; the bound
        // of 5 matches the array size.
        for(int i = 0; i < 5; i++)
        {
            SetActive(goButtonSelector_[i], i == (int)(_type));
        }
    }

    #endregion

    #region Delegate

    public void ButtonControl(GameObject go)
    {
        // Button object names map to control types; any other name changes nothing but still plays
        // the select sound.
        switch(go.name)
        {
            case "TwoButton":
                this.SetSelect(eCONTROLTYPE.Button);
                break;
            case "FourButton":
                this.SetSelect(eCONTROLTYPE.ButtonFour);
                break;
            case "Swafe":
                this.SetSelect(eCONTROLTYPE.Swife);
                break;
            case "VirtualButton":
                this.SetSelect(eCONTROLTYPE.VirtualButton);
                break;
        }

        nMonoSingleton<AudioManager>.Instance.PlaySfx("UiSelect");
    }

    public void ButtonComplete()
    {
        // The choice is saved before the None check, so a None choice is stored even though the
        // popup stays open.
        SaveInfo.SaveControl(this.curruntControlType_);
        nMonoSingleton<AudioManager>.Instance.PlaySfx("UiSelect");

        // With no scheme chosen, an alert is shown and the popup and the pause both stay in place.
        if(this.curruntControlType_ == eCONTROLTYPE.None)
        {
            string s_Temp = nMonoSingleton<DataTable>.Instance.GetSystemString(251);
            nMonoSingleton<GraphicSystem>.Instance.PushMessege(new Messaging.MSG_AlertView(s_Temp, eALERTTYPE.Normal));
            return;
        }

        Hide();

        // If the option window is still open, the game stays paused and connectEvent_ is not
        // raised.
        if (!UiManager.Instance.IsActive(eType.CommonOption))
        {
            GameSystem.Instance.GamePause(false, 0);

            if (this.connectEvent_ != null)
            {
                this.connectEvent_(true);
            }
        }
    }

    #endregion
}
