/*
 * Shows a short alert that is attached to a target object, pushed off to one side of it, and then
 * fades away by itself. Awake finds the child background and labels by name and records the
 * background size. SetAlert calls Show, which sets the panel to full alpha and restarts a
 * one-second delay, and then fills in the labels. Update counts down that delay and then lowers
 * the panel alpha. When the alpha reaches zero, Hide moves the object back under the UI access
 * group.
 */
using UnityEngine;

public class uAlertHide : uBase
{
    private UISprite sprBackground_;
    private UISprite sprIcon_;

    private UILabel lblTitle_;
    private UILabel lblDesc_;

    private UIPanel uiPanel_;

    private float fSizeX_;
    private float fSizeY_;
    /// <summary>
    /// Seconds left before the fade starts. Show sets it back to 1 so that every alert gets the
    /// full hold time.
    /// </summary>
    private float fDelay_ = 1.0f;

    protected override void Awake()
    {
        base.Awake();

        uiPanel_ = GetComponent<UIPanel>();

        // Passing true also searches inactive children, so the background is found even while the
        // alert is hidden.
        UISprite[] _sprite = go_.GetComponentsInChildren<UISprite>(true);

        for (int i = 0; i < _sprite.Length; i++)
        {
            if (_sprite[i].name == "Background")
                sprBackground_ = _sprite[i];
        }

        UILabel[] _lables = go_.GetComponentsInChildren<UILabel>(true);

        for (int i = 0; i < _lables.Length; i++)
        {
            if (_lables[i].name == "Title")
            {
                lblTitle_ = _lables[i];
            }
            else if (_lables[i].name == "Desc")
            {
                lblDesc_ = _lables[i];
            }
        }

        // The size is read only once. If no child is named Background, both sizes stay 0 and
        // SetDirection moves the alert by iGap alone.
        if (sprBackground_ != null)
        {
            fSizeX_ = sprBackground_.localSize.x;
            fSizeY_ = sprBackground_.localSize.y;
        }
    }

    public override void Show()
    {
        base.Show();

        if (uiPanel_ != null)
        {
            uiPanel_.alpha = 1f;
        }

        fDelay_ = 1.0f;
    }

    public override void Hide()
    {
        base.Hide();

        // Re-parents the alert under the UI group so it no longer follows the object it was
        // focused on.
        this.ReturnParent();
    }
    //Private 함수 ==================
    void Update()
    {
        // The alert holds for the delay and then fades at 0.5 alpha per second, so going from 1 to
        // 0 takes about 2 seconds (about 3 seconds visible in all). With no UIPanel the alert
        // never fades and never hides itself.
        if (fDelay_ > 0)
        {
            fDelay_ -= Time.deltaTime;
        }
        else
        {
            if (uiPanel_ != null)
            {
                uiPanel_.alpha -= Time.deltaTime * 0.5f;

                if (uiPanel_.alpha <= 0)
                    this.Hide();
            }
        }
    }

    public void SetAlert(string text, string title)
    {
        this.Show();
        SetLabel(lblTitle_, title);
        SetLabel(lblDesc_, text);
    }

    public void ReturnParent()
    {
        Local.AddChildNGUI(GraphicSystem.Instance.GetAccess(eAceessGroup.Ui), this.go_);
    }

    /// <summary>
    /// 해당 객체의 UP/DOWN/LEFT/RIGHT 지정에 location+-fSize 만큼 이동 시킨다.
    /// </summary>
    /// <param name="dir"></param>
    /// <param name="iGap"></param>
    public void SetDirection(eDIRECTION dir, int iGap)
    {
        Vector3 vec = this.trans_.localPosition;

        // Moves the alert half the background size plus the gap in the given direction. For
        // example, fSizeY_ 40 and iGap 10 with UP adds 30 to y. IDLE or any other value matches no
        // case and leaves the position unchanged.
        switch (dir)
        {
            case eDIRECTION.UP:
                vec.y += fSizeY_ / 2 + iGap;
                break;
            case eDIRECTION.DOWN:
                vec.y -= fSizeY_ / 2 + iGap;
                break;
            case eDIRECTION.LEFT:
                vec.x -= fSizeX_ / 2 + iGap;
                break;
            case eDIRECTION.RIGHT:
                vec.x += fSizeX_ / 2 + iGap;
                break;
        }
        this.trans_.localPosition = vec;
    }

    public void SetFocus(GameObject go, eDIRECTION dir = eDIRECTION.IDLE, int iGap = 0)
    {
        if (go != null)
        {
            // Re-parenting comes first, so the offset is added to the local position the alert has
            // under its new parent. A null target does nothing.
            Local.AddChildNGUI(go, this.go_);
            SetDirection(dir, iGap);
        }
    }
}
