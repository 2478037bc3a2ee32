/*
 * Pooled level-up or rank-up icon shown over a unit. Each show resets it to its starting offset
 * and starts a bounce, and it rises 35 units per second. After one second it fades out over about
 * a second and then hides. LevelView also plays a "Blast1" effect on the target.
 */
using UnityEngine;

public class cLevelView : cBasePools
{
    [SerializeField] private UISprite spr_Icon_ = null;     // 메인 스프라이트;

    Vector3 vDefaultPos_ = Vector3.zero;
    cBounds bounds_;
    bool isActivity_;

    protected override void Awake()
    {
        base.Awake();

        bounds_ = GetComponent<cBounds>();

        // Starting offset of the window; it is restored on each show so that a reused view does
        // not begin where the last one drifted to.
        vDefaultPos_ = window_.transform.localPosition;
    }

    protected override void Update()
    {
        base.Update();

        Vector3 _vPosition = window_.transform.localPosition;
        _vPosition.y += Time.deltaTime * 35.0f;

        window_.transform.localPosition = _vPosition;

        if (isActivity_)
        {
            spr_Icon_.alpha -= Time.deltaTime;

            if(spr_Icon_.alpha <= 0.0f)
            {
                Hide();
            }
        }
    }

    public void LevelView()
    {
        Show();

        // Clearing the flag stops a fade left running by an earlier show.
        isActivity_ = false;
        window_.transform.localPosition = vDefaultPos_;

        if (spr_Icon_)
        {
            spr_Icon_.spriteName = "Icon_LevelUp";
            spr_Icon_.MakePixelPerfect();
            spr_Icon_.alpha = 1.0f;
        }

        bounds_.StartBounds();

        Invoke("Activity", 1.0f);

        cEffect _effect = ObjectManager.Instance.LoadEffect("Blast1", true, 1);
        _effect.SetCharacter(target_);
    }

    public void RankView()
    {
        Show();

        isActivity_ = false;
        window_.transform.localPosition = vDefaultPos_;

        if (spr_Icon_)
        {
            spr_Icon_.spriteName = "Icon_RankUp";
            spr_Icon_.MakePixelPerfect(); 
            spr_Icon_.alpha = 1.0f;
        }

        bounds_.StartBounds();

        Invoke("Activity", 1.0f);
    }

    void Activity()
    {
        isActivity_ = true;
    }
}
