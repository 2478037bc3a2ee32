/*
 * Registers itself as the logo scene, shows the splash UI on Initialize, and ignores every
 * message.
 */
using AlmeDor.Messaging;
using Messaging;
using UnityEngine.SceneManagement;

public class cLogoScene : cBaseScene
{
    private void Awake()
    {
        this.sceneId_ = eSCENEID.LOGO;
    }

    public override void Initialize()
    {
        UiManager.Instance.Show(uBase.eType.LogoSplash);
    }//func : Initialize

    public override void RequestMessege(IMessage _msg)
    {

    }//func : RequestMessege
}
