/*
 * Runs the lobby. Awake registers the scene id and preloads effects. Start hides the options,
 * shows the alert view and logo, then opens the lobby UI half a second later. Returning from a
 * game without a saved review schedules a review prompt after two seconds. Messages either hand a
 * chosen game mode to GameSystem and move to the next scene, or handle the back key.
 */
using Messaging;

using UnityEngine;
using UnityEngine.SceneManagement;

using AlmeDor.Messaging;

public class cLobbyScene : cBaseScene
{
    #region 기본
    public override void Initialize()
    {
        base.Initialize();
    }//func : Initialize

    private void Awake()
    {
        this.sceneId_ = eSCENEID.LOBBY;

        ObjectManager.Instance.LoadOriginal_Object(eOBJECT.Effect);
    }//func : Start

    #endregion

    #region 프로세스
    private void Start()
    {
        //! portrait 체크 -> HD, UHD
        CameraManager.Instance.OcamActive(false);

        UiManager.Instance.Hide(uBase.eType.CommonOption);
        UiManager.Instance.Show(uBase.eType.CommonAlertView);
        UiManager.Instance.Show(uBase.eType.LobbyLogo);
        //게임시작
        GraphicSystem.curruntUiType_ = uBase.eType.MAX;
        Invoke("StartLobby", 0.5f);


        if (GraphicSystem.Instance.prevSceneID_ == eSCENEID.GAME && !SaveInfo.IsReview)
        {
            Invoke("WriteReviewCheck", 2.0f);
        }
    }//func : Start

    void StartLobby()
    {
        UiManager.Instance.Show(uBase.eType.COmmonGlitter);
        UiManager.Instance.Show(uBase.eType.Lobby);

        //! sound
        AudioManager.Instance.PlayBgm(eBGMID.Heroic);

        //! 업적 체크
        int iMax = DataTable.Instance.heroTable_.Count + DataTable.Instance.npcTable_.Count;

        // The AllHero achievement fires when the owned count reaches the combined size of the hero
        // and npc tables.
        if (SaveInfo.HaveHeroCount() >= iMax)
        {
            Listener.Inst.LoadAcheive(eACHEIVEMENTTYPE.AllHero);
        }

        if (SaveInfo.NewHeroCount() > 0)
        {
            Listener.Inst.LoadAcheive(eACHEIVEMENTTYPE.FirstHero);
        }

        GraphicSystem.curruntUiType_ = uBase.eType.MAX;
    }//func : StartLobby
    
    void WriteReviewCheck()
    {
        string strMsg   = DataTable.Instance.GetSystemString(279);
        PopupYesNo pop  = new PopupYesNo(strMsg, this.GotoWriteReview);

        GraphicSystem.Instance.PushMessege(new MSG_AlertPopup(pop));
    }//func : WriteReviewCheck

    void GotoWriteReview(bool bOk)
    {
        if(bOk)
        {
            // The review is saved as done before leaving, so the prompt does not return on later
            // visits.
            SaveInfo.SaveReview();
            Listener.Inst.GotoReviewPage();
        }
    }//func : GotoWriteReview
    #endregion//프로세스

    #region RequestMessege
    public override void RequestMessege(IMessage _msg)
    {
        switch (_msg.ID)
        {
            // 게임 시작
            case EMessageType.ET_GameStart:
                // Stores the chosen mode in GameSystem before the next-scene message, then clears
                // the new-hero markers.
                Msg_GameStart start = (Msg_GameStart)_msg;
                GameSystem.Instance.DungeonGameMode(start);
                GraphicSystem.Instance.PushMessege(new Msg_NextScene());

                SaveInfo.ClearNewList();
                break;
            //! back
            case EMessageType.ET_KeyEscape:
                switch (GraphicSystem.curruntUiType_)
                {
                    case uBase.eType.Lobby:
                    case uBase.eType.MAX:
                        string msg = DataTable.Instance.GetSystemString(154);
                        PopupYesNo yes = new PopupYesNo(msg, (result) => 
                        {
                            if(result)
                            {
                                Applications.Instance.ExitGame();
                            }
                        });

                        GraphicSystem.Instance.PushMessege(new MSG_AlertPopup(yes));
                        break;
                    default:
                        // Tracking resets to MAX only when BackEvent reports that the UI handled
                        // the back key.
                        bool bResult = UiManager.Instance.BackEvent(GraphicSystem.curruntUiType_);
                        if (bResult)
                        {
                            GraphicSystem.curruntUiType_ = uBase.eType.MAX;
                        }
                        break;
                }
                break;
        }
    }//func : RequestMessege
    #endregion//RequestMessege
}//class : cLobbyScene
