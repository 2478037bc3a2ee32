/*
 * Enumerates message kinds; values count up implicitly from ET_AppQuit = 0, so each entry's value
 * is its position in the list.
 */
namespace Messaging
{
    /// <summary> 메시지 종류 </summary>
    public enum EMessageType
    {
        ET_AppQuit = 0,
        ET_GameOver,
        ET_GameClear,
        ET_GameLanguge,
        ET_GamePause,
        ET_GameStart,
        ET_PrevScene,
        ET_NextScene,
        ET_GotoScene,
        ET_CamHighLight,
        ET_CamShake,
        ET_KeyEscape,
        ET_GameTalkEnd,
        ET_AlertPopup,
        ET_AlertView,
        ET_UiActive,
        ET_Emergency,
        ET_InventoryRefresh,

        // 배틀
        ET_Battle_LinkMax,
        /// <summary>
        /// The count runs on past the battle heading, so ET_Battle_LinkMax is 18 and this entry 19;
        /// inserting any entry above shifts every later value.
        /// </summary>
        ET_Battle_FeverTime,
        ET_Battle_ReStart,
        ET_Battle_HeroPos,
        ET_Battle_SkillStart,
    }
}
