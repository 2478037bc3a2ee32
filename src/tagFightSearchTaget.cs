using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Target search request for FightManager.Find_*Target. A class, not a struct: the search sets
/// isShoot_ on the caller's object when it finds a target.
/// </summary>
public class tagFightSearchTaget
{
    public List<cMover> list_       = null;     // 찾을 대상
    public int          iTargetCnt_ = 0;        // 최대 대상 수
    public bool         isShoot_    = false;    // 대상을 찾았나
    public float        fRange_     = 0.0f;     // 0 이하면 랜덤
    public Vector3      vPos_       = Vector3.zero;
}
