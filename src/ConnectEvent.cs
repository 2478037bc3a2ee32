/// <summary>
/// 결과 콜백: 확인이면 true, 닫기/취소면 false
/// </summary>
public delegate void ConnectEvent(bool _isOk);
