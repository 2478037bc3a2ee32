/// <summary>
/// 얼럿 팝업 내용 (PopupText, PopupYesNo, PopupIcon). uAlertPopup.PushMsg reads it.
/// </summary>
public interface PopupInform
{
    ePOPUPSTYLE Type { get; }
    string title_ { get; set; }
    string text_ { get; set; }
    ConnectEvent connectEvent_ { get; set; }
}

/// <summary> 팝업 스타일 </summary>
public enum ePOPUPSTYLE
{
    Normal = 0,
    YesNo,
    Icon,
    IconYesNo,
}
