/*
 * Shows the reward screen; its back button runs the base back handling and then shows the lobby
 * screen.
 */
using UnityEngine;

public class uReward : uBase
{
    public uReward()
    {

    }

    public override void Show()
    {
        base.Show();


    }

    public override void ButtonBack()
    {
        base.ButtonBack();
        UiManager.Instance.Show(eType.Lobby);
    }
}
