/// <summary>
/// 유닛 콜백 (스킬 대상 등). null이 올 수 있다.
/// </summary>
public delegate void CallbackUnit(cUnit _unit);
