/*
 * Plays a scripted conversation one line at a time. TalkSetting loads a talk by index and starts
 * its first line. InitTalk shows the units named for that line and starts a coroutine that types
 * the line into the box one character at a time. ButtonSkip first completes the line being typed,
 * and on the next press moves to the next line, or hides the panel after the last one. The back
 * key asks before skipping the whole talk.
 */
using UnityEngine;
using System.Collections;


public class uGameTalk : uBase
{
    private TalkData curruntTalk_    = null;
    [SerializeField]
    private cFakeUnit toUnit_        = null;
    [SerializeField]
    private cFakeUnit sendUnit_      = null;

    private UILabel lbl_Title_      = null;
    private UILabel lbl_Box_        = null;
    private UILabel lbl_Skip_       = null;
    private string originalText_    = string.Empty;
    private eTALKTYPE talkType_     = eTALKTYPE.MAX;
    [SerializeField]
    private cBounds boundsWindow_   = null;

    /// <summary>
    /// Index of the next line to show; InitTalk reads it and then advances it.
    /// </summary>
    private int iTalkIndex_         = 0;
    private int iTextIndex_         = 0;
    private bool isTalkEnd_         = false;
    private Coroutine talk_         = null;

    protected override void Awake()
    {
        base.Awake();

        UILabel[] labels = go_.GetComponentsInChildren<UILabel>(true);
        foreach (UILabel lbl in labels)
        {
            if (lbl.name == "TitleText")
            {
                lbl_Title_ = lbl;
            }
            else if (lbl.name == "BoxText")
            {
                lbl_Box_ = lbl;
            }
            else if (lbl.name == "BackBtnText")
            {
                lbl_Skip_ = lbl;
            }
        }
    }

    public override void LocalizingUI()
    {
        lbl_Skip_.text = nMonoSingleton<DataTable>.Instance.GetSystemString(169);
    }

    /// <summary>
    /// The back key opens the full-skip confirmation instead of closing, and the method returns
    /// true.
    /// </summary>
    public override bool BackEvent() { ButtonFullSkip(); return true; }

    public void SetTalkTitle(int _iName)
    {
        if (lbl_Title_)
        {
            lbl_Title_.text = nMonoSingleton<DataTable>.Instance.GetObjectString(_iName);
        }
    }

    /// <summary>
    /// A missing talk, or one with no lines, hides the panel at once instead of starting.
    /// </summary>
    public void TalkSetting(int _talkIndex, eTALKTYPE _type)
    {
        talkType_ = _type;

        TalkData data = nMonoSingleton<DataTable>.Instance.GetTalkTable(_talkIndex);
        if(data != null)
        {
            if(data.talkList_.Count <= 0)
            {
                Hide();
                return;
            }

            curruntTalk_ = data;
            iTalkIndex_ = 0;
            InitTalk();
        }
        else
        {
            Hide();
            return;
        }
    }

    private void InitTalk()
    {
        int _idx = iTalkIndex_++;
        TalkInfo _info = curruntTalk_.talkList_[_idx];
        originalText_ = string.Format(_info.talk_);

        int iTo = _info.iTo_;
        int iSand = _info.iSand_;

        // An id above zero names a hero to show on that side; zero or less hides that side.
        if(iTo > 0)
        {
            toUnit_.Show();
            toUnit_.SetInfo(nMonoSingleton<DataTable>.Instance.GetHeroTable(iTo));
            toUnit_.SetCharacterState(eCHARACTERSTATE.MAX);
        }
        else
        {
            toUnit_.Hide();
        }

        if(iSand > 0)
        {
            sendUnit_.Show();
            sendUnit_.SetInfo(nMonoSingleton<DataTable>.Instance.GetHeroTable(iSand));
            sendUnit_.SetCharacterState(eCHARACTERSTATE.MAX);
        }
        else
        {
            sendUnit_.Hide();
        }

        CommunicationStart();

        // StartBounds runs only for the second and later lines, not when the talk opens.
        if(_idx > 0)
        {
            boundsWindow_.StartBounds();
        }
    }

    private void CommunicationStart()
    {
        // Starts over with an empty box.
        lbl_Box_.text = string.Empty;
        iTextIndex_ = 0;
        isTalkEnd_ = false;
        talk_ = StartCoroutine(ProcessingTalking());
    }

    IEnumerator ProcessingTalking()
    {
        // One character every 0.07 s, so a 20-character line takes about 1.4 s. isTalkEnd_ turns
        // true with the last character, which ends the loop.
        while(!isTalkEnd_)
        {
            yield return new WaitForSeconds(0.07f);
            lbl_Box_.text += originalText_[iTextIndex_++];
            isTalkEnd_ = iTextIndex_ >= originalText_.Length;
        }
    }

    public void ButtonSkip()
    {
        if(talk_ != null)
        {
            StopCoroutine(talk_);
            talk_ = null;
        }

        if(isTalkEnd_)
        {
            if (iTalkIndex_ >= curruntTalk_.talkList_.Count)
            {
                Hide();
            }
            else
            {
                InitTalk();
                isTalkEnd_ = false;
                nMonoSingleton<AudioManager>.Instance.PlaySfx("UiSelect");
            }
        }
        else
        {
            isTalkEnd_ = true;
            lbl_Box_.text = originalText_;
        }
    }

    public void ButtonFullSkip()
    {
        string str = nMonoSingleton<DataTable>.Instance.GetSystemString(160);
        PopupYesNo inform = new PopupYesNo(str, FullSkipResult);
        nMonoSingleton<GraphicSystem>.Instance.PushMessege(new Messaging.MSG_AlertPopup(inform));
    }

    private void FullSkipResult(bool _isResult)
    {
        // Declining leaves the talk where it was. Accepting stops the typing, fills in the current
        // line and hides the panel.
        if(_isResult)
        {
            if (talk_ != null)
                StopCoroutine(talk_);

            isTalkEnd_ = true;
            lbl_Box_.text = originalText_;
            Hide();

            nMonoSingleton<AudioManager>.Instance.PlaySfx("UiSelect");
        }
    }
}
