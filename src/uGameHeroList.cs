/*
 * Hero list panel that plays the open sound when shown and resumes the paused game when hidden.
 */
using UnityEngine;

public class uGameHeroList : uBase
{

    #region Functions

    public override void Show()
    {
        base.Show();

        nMonoSingleton<AudioManager>.Instance.PlaySfx("UiOpen");
    }

    public override void Hide()
    {
        base.Hide();

        GameSystem.Instance.GamePause(false, 0);
    }

    #endregion

}
