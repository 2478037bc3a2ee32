/*
 * Shows pooled floating text over a unit for 1.2 seconds, drifting its background upward while
 * following the target.
 */
using UnityEngine;

public class cActionView : cBasePools
{
    [SerializeField]
    UISprite spr_Back_;
    [SerializeField]
    UILabel lbl_Desc_;

    Vector3 vDefaultPos_ = Vector3.zero;

    /////------------------------------------------- Loop
    protected override void Awake()
    {
        base.Awake();

        // The start offset that each SetAction resets the drifting background to.
        vDefaultPos_ = spr_Back_.transform.localPosition;
    }

    /// <summary>
    /// Replaces the base Update, so a missing target does not hide it; only ActionEnd does.
    /// </summary>
    protected override void Update()
    {
        if (target_)
        {
            trans_.localPosition = target_.trans_.localPosition;
        }

        Vector3 vPos = spr_Back_.transform.localPosition;
        // Drifts 2 units per second, about 2.4 units over the 1.2 s shown.
        vPos.y += (Time.deltaTime * 2.0f);
        spr_Back_.transform.localPosition = vPos;
    }

    public void SetAction(string _text)
    {
        go_.SetActive(true);
        if (lbl_Desc_)
            lbl_Desc_.text = _text;

        spr_Back_.transform.localPosition = vDefaultPos_;
        // Cancelling first means a repeated call gets the full 1.2 s instead of being hidden by
        // the earlier timer.
        CancelInvoke("ActionEnd");
        Invoke("ActionEnd", 1.2f);
    }

    public void SetSpriteDepth(int _iDepth)
    {
    }

    void ActionEnd()
    {
        go_.SetActive(false);
    }
}
