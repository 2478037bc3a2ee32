/*
 * Pause panel that resumes the game on Hide. Its exit button closes the panel and queues a return
 * to the previous scene.
 */
using UnityEngine;

public class uGamePause : uBase
{

    #region Functions

    public override void Show()
    {
        base.Show();
    }

    public override void Hide()
    {
        base.Hide();

        if(GameSystem.isGamePause_)
        {
            nMonoSingleton<GameSystem>.Instance.GamePause(false, 0);
        }
    }

    #endregion

    #region Command

    public void ButtonExit()
    {
        Hide();
        // Set after Hide, so the game is flagged paused again while the scene change is queued.
        GameSystem.isGamePause_ = true;
        nMonoSingleton<GraphicSystem>.Instance.PushMessege(new Messaging.Msg_PrevScene());
        nMonoSingleton<AudioManager>.Instance.PlaySfx("UiSelect");
    }

    #endregion
}
