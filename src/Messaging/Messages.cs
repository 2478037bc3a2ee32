/*
 * Message types passed to GraphicSystem.PushMessege. Each reports a fixed EMessageType through ID,
 * the router switches on that value and casts the message back to its concrete type, so each ID
 * must stay paired with its type. Those with no case in the router are forwarded to the current
 * scene. Most are structs and are boxed when passed as IMessage; the battle messages at the end
 * are classes.
 */
using UnityEngine;


namespace Messaging
{
    /// <summary> 게임 종료 </summary>
    public struct Msg_AppQuit : IMessage { public EMessageType ID { get { return EMessageType.ET_AppQuit; } } }

    /// <summary> 게임 종료 </summary>
    public struct Msg_GameOver : IMessage { public EMessageType ID { get { return EMessageType.ET_GameOver; } } }

    /// <summary> 게임 클리어 </summary>
    public struct Msg_GameClear : IMessage { public EMessageType ID { get { return EMessageType.ET_GameClear; } } }

    /// <summary> 언어 변경 </summary>
    public struct Msg_GameLanguage : IMessage { public EMessageType ID { get { return EMessageType.ET_GameLanguge; } } }

    /// <summary> 게임 잠시 멈춤 </summary>
    public struct Msg_GamePause : IMessage
    {
        /// <summary>
        /// GameSystem sends true when pausing and false from RelaseGamePause or GamePause(false).
        /// </summary>
        public bool isPause_;
        public Msg_GamePause(bool _isPause) { isPause_ = _isPause; }
        public EMessageType ID { get { return EMessageType.ET_GamePause; } }
    }

    /// <summary> 게임 시작!! </summary>
    public struct Msg_GameStart : IMessage
    {
        /// <summary>
        /// GameSystem.DungeonGameMode copies all four fields into its own state.
        /// </summary>
        public eGAMEMODE mode_;
        public int iStarter_;
        public int iMapIndex_;
        public int iGamewave_;
        /// <summary>
        /// The _iUnit argument is stored as iStarter_; the wave defaults to 1.
        /// </summary>
        public Msg_GameStart(eGAMEMODE _mode, int _iUnit, int _iMap, int _iWave = 1)
        {
            mode_ = _mode;
            iStarter_ = _iUnit;
            iMapIndex_ = _iMap;
            iGamewave_ = _iWave;
        }
        public EMessageType ID { get { return EMessageType.ET_GameStart; } }
    }

    /// <summary> 씬 이동 </summary>
    public struct MSG_GotoScene : IMessage
    {
        /// <summary>
        /// The router writes this into curSceneID_ before asking GameSystem to change scene.
        /// </summary>
        public eSCENEID sceneId_;
        public MSG_GotoScene(eSCENEID _id) { sceneId_ = _id; }
        public EMessageType ID { get { return EMessageType.ET_GotoScene; } }
    }

    //----------------------------------------------------------------------------------------

    /// <summary> 이전 씬 호출 </summary>
    public struct Msg_PrevScene : IMessage { public EMessageType ID { get { return EMessageType.ET_PrevScene; } } }

    /// <summary> 다음 씬 호출 </summary>
    public struct Msg_NextScene : IMessage { public EMessageType ID { get { return EMessageType.ET_NextScene; } } }

    /// <summary> 카메라 하이라이트 </summary>
    public struct Msg_CameraHighLight : IMessage
    {
        /// <summary>
        /// The router has no case for this message, so it reaches the current scene unchanged.
        /// </summary>
        public eCAMERATYPE type_;
        public eCAMERAEFFECT effect_;
        public Msg_CameraHighLight(eCAMERATYPE _type, eCAMERAEFFECT _effect) { type_ = _type; effect_ = _effect; }
        public EMessageType ID { get { return EMessageType.ET_CamHighLight; } }
    }

    /// <summary> 카메라 쉐이크 </summary>
    public struct Msg_CameraShake : IMessage
    {
        /// <summary>
        /// type_ chooses the Ui or Objects camera; any other value produces no shake.
        /// </summary>
        public eCAMERATYPE type_;
        public float fx_;
        public float fy_;
        /// <summary>
        /// fx_ and fy_ become iTween's x and y shake amounts and time_ its duration.
        /// </summary>
        public float time_;
        public Msg_CameraShake(eCAMERATYPE _type, float _x, float _y, float _t) { type_ = _type; fx_ = _x; fy_ = _y; time_ = _t; }
        public EMessageType ID { get { return EMessageType.ET_CamShake; } }
    }

    //----------------------------------------------------------------------------------------

    /// <summary> 뒤로가기 버튼 </summary>
    public struct MSG_KeyEscape : IMessage { public EMessageType ID { get { return EMessageType.ET_KeyEscape; } } }

    //----------------------------------------------------------------------------------------

    /// <summary> 게임 말풍선 대사 끝남 </summary>
    public struct MSG_GameTalkEnd : IMessage
    {
        /// <summary>
        /// Not handled by the router; it is forwarded to the current scene.
        /// </summary>
        public int iTalkKey_;
        public eTALKTYPE type_;
        public MSG_GameTalkEnd(int _iTalkKey, eTALKTYPE _type) { iTalkKey_ = _iTalkKey; type_ = _type; }
        public EMessageType ID { get { return EMessageType.ET_GameTalkEnd; } }
    }

    //----------------------------------------------------------------------------------------

    /// <summary> 얼럿 팝업 </summary>
    public struct MSG_AlertPopup : IMessage
    {
        public PopupInform popup_;
        /// <summary>
        /// The string overload wraps the text in a PopupText, so the router always gets a
        /// PopupInform to pass to the popup.
        /// </summary>
        public MSG_AlertPopup(string _text) { popup_ = new PopupText(_text); }
        public MSG_AlertPopup(PopupInform _popup) { popup_ = _popup; }
        public EMessageType ID { get { return EMessageType.ET_AlertPopup; } }
    }

    public struct MSG_AlertView : IMessage
    {
        public string text_;
        public eALERTTYPE type_;
        /// <summary>
        /// The alert type defaults to Normal.
        /// </summary>
        public MSG_AlertView(string _text, eALERTTYPE _type = eALERTTYPE.Normal) { text_ = _text; type_ = _type; }
        public EMessageType ID { get { return EMessageType.ET_AlertView; } }
    }

    //----------------------------------------------------------------------------------------

    /// <summary> UI 활성화 </summary>
    public struct MSG_UiActive : IMessage
    {
        public uBase.eType type_;
        public bool isActive_;
        /// <summary>
        /// No router case; it reaches the current scene as is.
        /// </summary>
        public MSG_UiActive(uBase.eType _type, bool _isActive) { type_ = _type; isActive_ = _isActive; }
        public EMessageType ID { get { return EMessageType.ET_UiActive; } }
    }

    //----------------------------------------------------------------------------------------   

    /// <summary> 긴급 메시지</summary>
    public struct MSG_Emergency : IMessage
    {
        public eEMERGENCYTYPE type_;
        /// <summary>
        /// Forwarded to the current scene like other unhandled messages.
        /// </summary>
        public MSG_Emergency(eEMERGENCYTYPE _type) { type_ = _type; }        
        public EMessageType ID { get { return EMessageType.ET_Emergency; } }
    }

    /// <summary>
    /// As a class, each new instance is a separate heap allocation rather than a boxed value.
    /// </summary>
    public class MSG_HeroLinkMax : IMessage
    {
        public EMessageType ID { get { return EMessageType.ET_Battle_LinkMax; } }
    }


    public class MSG_FeverTime : IMessage
    {
        public EMessageType ID { get { return EMessageType.ET_Battle_FeverTime; } }
    }

    /// <summary> 게임 다시하기 </summary>
    public class MSG_BattleReStart : IMessage
    {
        public EMessageType ID { get { return EMessageType.ET_Battle_ReStart; } }
    }

    public class MSG_BattleHeroPos : IMessage
    {
        public eDIRECTION dir_;
        /// <summary>
        /// Holds a reference to the unit, so the unit stays reachable as long as the message is
        /// kept.
        /// </summary>
        public cUnit target_;
        public MSG_BattleHeroPos(eDIRECTION _dir, cUnit _target)
        {
            dir_ = _dir;
            target_ = _target;
        }
        public EMessageType ID { get { return EMessageType.ET_Battle_HeroPos; } }
    }

    public class MSG_BattleSkillStart : IMessage
    {
        /// <summary>
        /// The target unit is passed by reference, as in MSG_BattleHeroPos.
        /// </summary>
        public cUnit target_;
        public MSG_BattleSkillStart(cUnit _target)
        {
            target_ = _target;
        }
        public EMessageType ID { get { return EMessageType.ET_Battle_SkillStart; } }
    }
}
