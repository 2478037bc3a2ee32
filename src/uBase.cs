using UnityEngine;
using System;

/// <summary>
/// Base of every screen. UiManager loads each screen once (type_ is set right after the prefab is
/// instantiated, so it is not valid in Awake) and shows or hides it. Show records the screen for
/// the back key (GraphicSystem.curruntUiType_ or curruntPopupType_), Hide clears that record.
/// </summary>
public abstract class uBase : MonoBehaviour
{
    /// <summary> 화면 종류 (UiManager의 키) </summary>
    public enum eType
    {
        CommonInven,
        CommonLoading,
        CommonAlertPopup,
        CommonAlertView,
        CommonAlertHide,
        CommonShop,
        CommonOption,
        COmmonGlitter,
        ControllSelector,

        LogoSplash,

        LobbyLogo,
        Lobby,
        LobbyCreator,
        LobbyCollection,
        LobbyCollectionQuest,
        LobbyStoryMode,
        LobbyRankMode,
        LobbyReward,
        LobbyScore,
        LobbyIntro,
        LobbyUpgrade,
        LobbyArtifact,

        GameStart,
        GameProgress,
        GameSkill,
        GameResult,
        GameNewHero,
        GameEmergency,
        GameEvolution,
        GameHeroList,

        MAX,        // 없음
    }

    /// <summary> 씬이 바뀔 때: KEEP은 남고, RELEASE는 지운다 (UiManager.ClearUi) </summary>
    public enum eLIFE
    {
        KEEP = 0,
        RELEASE,
    }

    /// <summary>
    /// 다른 화면 위에 뜨는 팝업: 뒤로가기를 씬보다 먼저 받는다 (GraphicSystem).
    /// 옵션은 화면으로 기록한다: 언어 목록이 열려 있으면 BackEvent가 false로 남기고 (cLobbyScene),
    /// 그 위의 팝업(종료 확인, 제작자)이 닫힌 뒤에도 뒤로가기로 닫힌다
    /// </summary>
    static readonly eType[] popupTypes_ = { eType.CommonAlertPopup, eType.CommonShop,
        eType.LobbyCreator, eType.LobbyIntro, eType.GameNewHero, eType.GameHeroList };

    /// <summary>
    /// 늘 떠 있는 표시창과, 끝까지 골라야 하는 조작 선택창: 뒤로가기 대상으로 기록하지 않는다.
    /// 옵션 없이 뜬 선택창(전투 시작 전)은 팝업으로 기록해 뒤로가기를 삼킨다 (BackEvent): 씬이 그 위에 일시정지를 열지 않게
    /// </summary>
    static readonly eType[] untrackedTypes_ = { eType.CommonInven, eType.CommonLoading, eType.CommonAlertView,
        eType.CommonAlertHide, eType.COmmonGlitter, eType.ControllSelector, eType.LogoSplash, eType.LobbyLogo,
        eType.GameSkill, eType.GameEmergency, eType.MAX };

    public eType type_ = eType.MAX;
    public eLIFE life_ = eLIFE.KEEP;

    protected GameObject go_;
    protected Transform trans_;
    protected cBounds bounds_;

    #region MonoBehaviour
    protected virtual void Awake()
    {
        go_ = gameObject;
        trans_ = transform;
        bounds_ = go_.GetComponentInChildren<cBounds>();

        // UiManager.LoadUI는 부모를 넘기지 않는다: 최상위로 생긴 화면은 UI 루트 밑으로
        if (trans_.parent == null && UiManager.Instance != null)
        {
            Local.AddChildNGUI(nMonoSingleton<GraphicSystem>.Instance.GetAccess(eAceessGroup.Ui), go_);
        }
    }

    /// <summary>
    /// 처음 보여질 때 현지화 (테이블은 씬 시작 전에 읽혀 있다)
    /// </summary>
    protected virtual void Start()
    {
        LocalizingUI();
    }

    protected virtual void OnDestroy()
    {
        ClearRecord();
    }
    #endregion

    #region Virtual
    public virtual void Show()
    {
        go_.SetActive(true);

        if (Array.IndexOf(popupTypes_, type_) >= 0
            || (type_ == eType.ControllSelector && !UiManager.Instance.IsActive(eType.CommonOption)))
            GraphicSystem.curruntPopupType_ = type_;
        else if (Array.IndexOf(untrackedTypes_, type_) < 0)
            GraphicSystem.curruntUiType_ = type_;
    }

    public virtual void Hide()
    {
        go_.SetActive(false);

        ClearRecord();
    }

    public virtual void LocalizingUI()
    {
    }

    /// <summary>
    /// 뒤로가기: 뒤로 버튼과 같이 닫고, 처리했다고 알린다
    /// </summary>
    public virtual bool BackEvent()
    {
        if (type_ != eType.ControllSelector)
            ButtonBack();
        return true;
    }

    public virtual void ButtonBack()
    {
        Hide();
        nMonoSingleton<AudioManager>.Instance.PlaySfx(SfxIndex.UiSelect);
    }
    #endregion

    #region Method
    public bool IsActive()
    {
        return go_.activeSelf;
    }

    public void SetLocalPosition(Vector3 _vPos)
    {
        trans_.localPosition = _vPos;
    }

    void ClearRecord()
    {
        if (GraphicSystem.curruntPopupType_ == type_) GraphicSystem.curruntPopupType_ = eType.MAX;
        if (GraphicSystem.curruntUiType_ == type_) GraphicSystem.curruntUiType_ = eType.MAX;
    }

    /// <summary>
    /// UI 복제용 원본 (Resources/Prefab/Ui/Clone/), 부른 쪽에서 Instantiate 한다
    /// </summary>
    protected GameObject LoadCloneUi(string _name)
    {
        return Resources.Load<GameObject>("Prefab/Ui/Clone/" + _name);
    }

    /// <summary>
    /// 원본과 같은 부모 밑에 복제 (원본의 local 위치/크기 유지)
    /// </summary>
    protected GameObject CreateClone(GameObject _original)
    {
        GameObject go = Instantiate(_original);
        Transform tr = go.transform;
        Transform org = _original.transform;

        tr.parent = org.parent;
        tr.localPosition = org.localPosition;
        tr.localRotation = org.localRotation;
        tr.localScale = org.localScale;
        go.layer = _original.layer;

        return go;
    }
    #endregion

    #region Static
    public static void SetActive(GameObject _go, bool _isActive)
    {
        if (_go != null) _go.SetActive(_isActive);
    }

    public static void SetActive(Component _comp, bool _isActive)
    {
        if (_comp != null) _comp.gameObject.SetActive(_isActive);
    }

    public static void SetSprite(UISprite _sprite, string _name)
    {
        if (_sprite != null) _sprite.spriteName = _name;
    }

    public static void SetLabel(UILabel _label, string _text)
    {
        if (_label != null) _label.text = _text;
    }
    #endregion
}
