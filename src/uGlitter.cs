/*
 * Plays a flash on the background sprite. Show turns the object on and sets alpha to 0. Update
 * raises alpha by fSpeed_ per second up to 1 and plays a sound there, then lowers it back to 0. At
 * 0 it sets IsEnd and hides. At speed 1 each half takes about a second.
 */
using UnityEngine;

public class uGlitter : uBase
{
    UISprite spr_Back_;
    bool isAlpha = false;
    float fSpeed_ = 1.0f;

    public bool IsEnd { get; set; }

    protected override void Awake()
    {
        base.Awake();

        UISprite[] _spr = go_.GetComponentsInChildren<UISprite>(true);

        for (int i = 0; i < _spr.Length; i++)
        {
            if (_spr[i].name == "Background")
            {
                spr_Back_ = _spr[i];
            }
        }

        IsEnd = false;
    }

    public override void Show()
    {
        go_.SetActive(true);
        spr_Back_.alpha = 0f;

        fSpeed_ = 1.0f;
        isAlpha = true;
        IsEnd = false;
    }

    /// <summary>
    /// Show resets the speed to 1, so this must be called after Show for the new speed to take
    /// effect.
    /// </summary>
    public void SetSpeed(float _fSpd)
    {
        fSpeed_ = _fSpd;
    }
    // Update is called once per frame
    void Update()
    {
        if (isAlpha)
        {
            spr_Back_.alpha += Time.deltaTime * fSpeed_;
            if (spr_Back_.alpha >= 1)
            {
                // Plays once, at the peak of the flash, just before the fade-out begins.
                nMonoSingleton<AudioManager>.Instance.PlaySfx("UiChange");
                isAlpha = false;
            }
        }
        else
        {
            // This branch also runs before the first Show; Show clears IsEnd again.
            spr_Back_.alpha -= Time.deltaTime * fSpeed_;
            if (spr_Back_.alpha <= 0)
            {
                // Callers can poll IsEnd to learn when the flash has finished.
                IsEnd = true;

                Hide();
            }
        }
    }
}
