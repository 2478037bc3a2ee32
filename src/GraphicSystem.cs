/*
 * Routes messages and owns the active scene. The scene is a cBaseScene component added to this
 * GameObject. Init caches five root objects by path, then a coroutine waits for DsParser.bLoaded,
 * adds UiManager and loads the LOGO scene. PushMessege handles scene moves, camera shake, alerts,
 * language and Escape itself and forwards every other message to the current scene. ChangeScene
 * loads the new UI, ends and destroys the old scene, unloads assets, then adds and initializes the
 * new scene component.
 */
using UnityEngine;

using System.Collections;
using System.Collections.Generic;
using Messaging;

public class GraphicSystem : nMonoSingleton<GraphicSystem>
{
    /// <summary>
    /// Receives every message PushMessege does not handle itself; it is null until the first
    /// ChangeScene.
    /// </summary>
    cBaseScene curScene_ = null;

    /// <summary>
    /// Indexed by the eAceessGroup value cast to int, so only groups 0–4 fit.
    /// </summary>
    GameObject[] Go_Access = new GameObject[5];

    /// <summary>
    /// prevSceneID_ is taken from the outgoing scene in ChangeScene.
    /// </summary>
    public eSCENEID prevSceneID_ = eSCENEID.MAX;
    public eSCENEID curSceneID_ = eSCENEID.MAX;

    /// <summary> 현재 활성화된 팝업들입니다 </summary>
    public static uBase.eType curruntUiType_ = uBase.eType.MAX;
    /// <summary>
    /// Read by the Escape handling; MAX means no popup is tracked.
    /// </summary>
    public static uBase.eType curruntPopupType_ = uBase.eType.MAX;
        
    /// <summary> Root </summary>
    public GameObject GetAccess(eAceessGroup _group) { return Go_Access[(int)_group]; }

    /// <summary> 시스템 초기화 </summary>
    public override bool Init()
    {
        // GameObject.Find returns only active objects, so an inactive or missing path leaves that
        // slot null.
        CreateTransform("NGUI/Objects", eAceessGroup.Objects);
        CreateTransform("NGUI/ObjectsPool", eAceessGroup.ObjectsPool);
        CreateTransform("NGUI/Effects", eAceessGroup.Effects);

        CreateTransform("NGUI/CamU/Ui", eAceessGroup.Ui);
        CreateTransform("NGUI/CamU/UiEffects", eAceessGroup.UiEffects);

        // Without Applications.Instance, no UiManager is added and no scene is ever started.
        if (Applications.Instance != null)
        {
            StartCoroutine(SceneStart());
        }

        return true;
    }

    /// <summary> 씬 시작 준비 </summary>
    IEnumerator SceneStart()
    {
        // Polls once per frame until the data parser reports it has loaded.
        while (!DsParser.bLoaded)
        {
            yield return null;
        }

        // UiManager must exist before ChangeScene, because ChangeScene calls
        // UiManager.Instance.LoadUi first.
        gameObject.AddComponent<UiManager>();
        ChangeScene(eSCENEID.LOGO);
    }    

    /// <summary> 접근할 수 있는 오브젝트 만들기 </summary>
    public void CreateTransform(string _name, eAceessGroup _id)
    {
        // A filled slot is kept, so the first object found for a group stays.
        if (Go_Access[(int)_id] == null) Go_Access[(int)_id] = GameObject.Find(_name);
    }

    /// <summary> !! 나가기 버튼 눌렀을때 </summary>
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // Escape goes through the same PushMessege path as every other message.
            nMonoSingleton<GraphicSystem>.Instance.PushMessege(new MSG_KeyEscape());
        }
    }

    //----------------------------------------------------------------------

    void RequestMessege(IMessage _msg)
    {
        // Before the first scene exists, unhandled messages are silently dropped.
        if (curScene_ != null)
        {
            curScene_.RequestMessege(_msg);
        }
    }

    public void PushMessege(IMessage _msg)
    {
        switch (_msg.ID)
        {
            case EMessageType.ET_GameLanguge:
                {
                    // Language changes reach only the UI and ObjectManager; the scene is not told.
                    UiManager.Instance.LocalizingUI();
                    nMonoSingleton<ObjectManager>.Instance.LocalizingUI();
                }
                break;
            //------------------------------------------
            case EMessageType.ET_PrevScene:
                {
                    UiManager.Instance.Show(uBase.eType.CommonLoading);
                    // Steps to the enum value just before the current one, so this depends on the
                    // declared order of eSCENEID. ChangeScene then overwrites curSceneID_ with the
                    // new scene's own ID.
                    nMonoSingleton<GameSystem>.Instance.ChangeScene(--curSceneID_);
                }
                break;

            case EMessageType.ET_NextScene:
                {
                    UiManager.Instance.Show(uBase.eType.CommonLoading);
                    // Same as the previous case, one enum value forward.
                    nMonoSingleton<GameSystem>.Instance.ChangeScene(++curSceneID_);
                }
                break;

            case EMessageType.ET_GotoScene:
                {
                    UiManager.Instance.Show(uBase.eType.CommonLoading);
                    // Stores the target ID first, then passes that same value to
                    // GameSystem.ChangeScene.
                    nMonoSingleton<GameSystem>.Instance.ChangeScene(curSceneID_ = ((MSG_GotoScene)_msg).sceneId_);
                }
                break;
            case EMessageType.ET_CamShake:
                {
                    Msg_CameraShake cs = (Msg_CameraShake)_msg;
                    // Camera types other than Ui and Objects get no shake.
                    if (cs.type_ == eCAMERATYPE.Ui)
                    {
                        iTween.ShakePosition(nMonoSingleton<CameraManager>.Instance.uCam.gameObject, iTween.Hash("x", cs.fx_, "y", cs.fy_, "time", cs.time_));
                    }
                    else if (cs.type_ == eCAMERATYPE.Objects)
                    {
                        iTween.ShakePosition(nMonoSingleton<CameraManager>.Instance.oCam.gameObject, iTween.Hash("x", cs.fx_, "y", cs.fy_, "time", cs.time_));
                    }
                }
                break;
            //------------------------------------------
            case EMessageType.ET_AlertPopup:
                {
                    MSG_AlertPopup alert = (MSG_AlertPopup)_msg;
                    // Show returns a uBase, which is cast so the popup content can be handed over.
                    uAlertPopup alertpop = UiManager.Instance.Show(uBase.eType.CommonAlertPopup) as uAlertPopup;
                    alertpop.PushMsg(alert.popup_);
                }
                break;

            case EMessageType.ET_AlertView:
                {
                    MSG_AlertView alert = (MSG_AlertView)_msg;
                    // Fetched with GetUI, not Show, so this handler itself does not activate the
                    // view before passing the text and type.
                    uAlertView alertview = UiManager.Instance.GetUI(uBase.eType.CommonAlertView) as uAlertView;
                    alertview.PushMsg(alert.text_, alert.type_);
                }
                break;

            //------------------------------------------
            case EMessageType.ET_KeyEscape:
                {
                    uBase ui = UiManager.Instance.GetUI(uBase.eType.CommonLoading);
                    // While the loading UI is active, Escape is swallowed completely.
                    if (ui.IsActive())
                    {
                        return;
                    }

                    if (GraphicSystem.curruntPopupType_ != uBase.eType.MAX)
                    {
                        ui = UiManager.Instance.GetUI(curruntPopupType_);
                        // An active tracked popup takes the key through BackEvent; otherwise the
                        // scene gets the Escape message.
                        if (ui.IsActive())
                        {
                            ui.BackEvent();
                            return;
                        }
                    }
                    RequestMessege(_msg);
                }
                break;

            default:
                RequestMessege(_msg);
                break;
        }//switch
    }

    /// <summary> 씬 바꾸기 </summary>
    public void ChangeScene(eSCENEID _id)
    {
        // The new scene's UI is loaded before the old scene ends.
        UiManager.Instance.LoadUi(_id);

        if (curScene_ != null)
        {
            curScene_.EndScene();
            // Records the outgoing ID before the component is destroyed.
            prevSceneID_ = curScene_.GetSceneID;
            // Destroyed now, so its OnDestroy (MoverManager.Terminate) runs before the new scene sets up its terrain.
            DestroyImmediate(curScene_);
        }

        // Runs after the old scene is gone, so its assets are no longer referenced and can be
        // freed.
        Resources.UnloadUnusedAssets();

        switch (_id)
        {
            case eSCENEID.LOGO:
                curScene_ = gameObject.AddComponent<cLogoScene>();
                break;
            case eSCENEID.LOBBY:
                curScene_ = gameObject.AddComponent<cLobbyScene>();
                break;
            case eSCENEID.GAME:
                curScene_ = gameObject.AddComponent<cGameScene>();
                break;
        }

        // Only LOGO, LOBBY and GAME create a scene. Any other ID leaves curScene_ pointing at the
        // scene that was just destroyed.
        curSceneID_ = curScene_.GetSceneID;
        // Initialize runs after curSceneID_ is updated, so the new scene sees its own ID there.
        curScene_.Initialize();
    }
}
