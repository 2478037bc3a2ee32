/*
 * Holds global game state: static start, end and pause flags, the chosen mode, language and start
 * parameters, plus the playback speed through Time.timeScale. Pause and language changes are sent
 * to GraphicSystem as messages rather than handled here. A scene change clears ObjectManager's
 * objects, has GraphicSystem swap the scene component, then forces a garbage collection.
 */
using UnityEngine;

using System;
using Messaging;

public class GameSystem : nMonoSingleton<GameSystem>
{
    /// <summary>
    /// Static, so any code can read these flags without going through the singleton.
    /// </summary>
    public static bool isGameEnd_ = false;

    public static bool isGameStart_ = false;
    public static bool isGamePause_ = false;
    public static bool isTuroPause_ = false;

    /// <summary>
    /// MAX means "not set yet"; SetLanguage relies on this to tell the first assignment from a real
    /// change.
    /// </summary>
    eGAMEMODE gameMode_ = eGAMEMODE.MAX;
    eGAMELANGUAGE language_ = eGAMELANGUAGE.MAX;

    public int iStarter_ = 0;
    public int iMapIndex_ = 0;
    public int iGamewave_ = 0;

    /// <summary> 게임 모드 </summary>
	public eGAMEMODE GameMODE { get { return gameMode_; } }

    /// <summary> 게임 언어 </summary>
    public eGAMELANGUAGE GameLANGUAGE { get { return language_; } }    

    public override bool Init()
    {        
        // Init starts at timeScale 1.
        SetGameSpeed(eGAMESPEED.Normal);
        return true;
    }

    /// <summary> 게임 스피드 </summary>
    public void SetGameSpeed(float _ftime)
    {
        // No range check; 0 stops scaled time, which also stops Invoke timers such as the one in
        // GamePause.
        Time.timeScale = _ftime;        
    }

    /// <summary> 게임 스피드 </summary>
    public void SetGameSpeed(eGAMESPEED _type)
    {
        // Values with no case, including MAX, leave the current timeScale as it is.
        switch (_type)
        {
            case eGAMESPEED.Normal: Time.timeScale = 1.0F; break;
            case eGAMESPEED.Slow: Time.timeScale = 0.75F; break;
            case eGAMESPEED.VerySlow: Time.timeScale = 0.4F; break;
            case eGAMESPEED.Fast: Time.timeScale = 1.2F; break;
            default: break;
        }
    }

    /// <summary> 던전 게임 모드 설정 </summary>
    public void DungeonGameMode(Msg_GameStart _msg)
    {
        // Copies the start message as is; nothing is validated.
        gameMode_ = _msg.mode_;
        iStarter_ = _msg.iStarter_;
        iMapIndex_ = _msg.iMapIndex_;
        iGamewave_ = _msg.iGamewave_;
    }

    /// <summary> 언어 설정 </summary>
    public void SetLanguage(eGAMELANGUAGE _type)
    {
        if (language_ == _type) return;

        // 언어 없을때 -_-;
        if (language_ == eGAMELANGUAGE.MAX) {
            // The first assignment from MAX only stores the value: nothing goes to PlayerPrefs and
            // no relocalize message is sent.
            language_ = _type;
            return;
        }

        language_ = _type;
        // A real change saves the enum name under "GameLanguage", then pushes Msg_GameLanguage so
        // GraphicSystem relocalizes UiManager and ObjectManager.
        PlayerPrefs.SetString("GameLanguage", _type.ToString());

        nMonoSingleton<GraphicSystem>.Instance.PushMessege(new Msg_GameLanguage());
    }
    
    /// <summary> 게임 일시 정지 </summary>
    public void GamePause(bool _isPause, float _fTime = 0.0f)
    {
        // 팝업, 일반
        isGamePause_ = _isPause;
        // The pause message goes out for both true and false before any timer is set.
        nMonoSingleton<GraphicSystem>.Instance.PushMessege(new Msg_GamePause(_isPause));

        // _fTime 초 후에 원래대로 복귀
        if (_isPause)
        {
            if (_fTime > 0.0f)
            {
                // Invoke finds the method by its name string, so renaming RelaseGamePause breaks
                // this without a compile error. The delay is in scaled time.
                Invoke("RelaseGamePause", _fTime);
            }
        }
    }

    // GamePause와 세트
    public void RelaseGamePause()
    {
        // Clears the flag and sends an unpause message, the same way GamePause(false) does.
        isGamePause_ = false;
        nMonoSingleton<GraphicSystem>.Instance.PushMessege(new Msg_GamePause(isGamePause_));
    }

    /// <summary> 씬 바꾸기 </summary>
    public void ChangeScene(eSCENEID _id)
    {
        // Objects are destroyed before the scene swap so none survive into the new scene's
        // Initialize.
        nMonoSingleton<ObjectManager>.Instance.DestroyObject();
        nMonoSingleton<GraphicSystem>.Instance.ChangeScene(_id);

        //메모리 GC 수동으로 정리
        GC.Collect();
    }
}
