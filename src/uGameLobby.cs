/*
 * Drives the lobby's map selector. Awake builds the tile strip and finds the "new" markers. Show
 * and the arrow buttons both go through UpdateLobby, which wraps the requested index, picks the
 * map, refreshes tiles, name, lock state and markers, saves the index and flashes the logo. pMap_
 * and iMapIdx_ hold the current selection that the label refreshes and the Adventure button read.
 * Arrow presses are gated by the glitter effect and applied after a half-second wait, and most
 * other buttons open panels through UiManager.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class uGameLobby : uBase {

    #region GameObject
    /// <summary>
    /// Index of the map currently shown; -1 means none yet, so the first UpdateLobby call with a
    /// valid index is never skipped by its equality check.
    /// </summary>
    int iMapIdx_ = -1;

    [SerializeField] GameObject goTiles_ = null;

    GameObject goNew_Stage_ = null;
    GameObject goNew_Hero_ = null;
    GameObject goNew_Infinited_ = null;

    [SerializeField] GameObject goInfiniteMode_ = null;

    [SerializeField] GameObject goBlock_ = null;

    [SerializeField] UILabel lbl_StageName_ = null;
    [SerializeField] UILabel lbl_GamePlay_ = null;
    #endregion GameObject

    #region Value
    uLobbyTile lobbyTile_ = null;
    MapData pMap_ = null;

    /// <summary>
    /// True while the current map is not owned; set only by UpdateGamePlay, together with goBlock_.
    /// </summary>
    bool bBlock_ = false;

    /// <summary>
    /// Created once in Awake and reused by every E_UpdateLobby call as its half-second delay.
    /// </summary>
    WaitForSeconds sUpdate;
    #endregion Value
    #region Override
    protected override void Awake()
    {
        base.Awake();

        // The tile prefab is cloned under goTiles_; if loading yields null, lobbyTile_ stays null,
        // and of its users only RefreshLobby checks for that.
        GameObject oLobbyTile = LoadCloneUi("LobbyTile");
        if (oLobbyTile != null)
        {
            GameObject goUi = GameObject.Instantiate(oLobbyTile);
            Local.AddChildNGUI(goTiles_, goUi);
            lobbyTile_ = goUi.GetComponent<uLobbyTile>();
        }

        // Includes inactive sprites so the "new" markers are found even while hidden; if two
        // sprites share a name, the last one found wins.
        UISprite[] sprites = go_.GetComponentsInChildren<UISprite>(true);
        for( int i = 0; i < sprites.Length; i++ )
        {
            if (sprites[i].name == "AdventureNew")
                goNew_Stage_ = sprites[i].gameObject;
            else if (sprites[i].name == "HeroCollectionNew")
                goNew_Hero_ = sprites[i].gameObject;
        }

        sUpdate = new WaitForSeconds(0.5f);
    }
    protected override void Start()
    {
        base.Start();
    }
    protected override void OnDestroy()
    {

    }
    public override void LocalizingUI()
    {
        // Stage name and play label are rebuilt here because their text also comes from the
        // language tables.
        UpdateStageName(); 
        if (pMap_ != null)
        {
            UpdateGamePlay( pMap_.Iindex_ );
        }

        // Without includeInactive, labels under inactive objects are skipped and keep their old
        // text and font.
        UILabel[] labels = go_.GetComponentsInChildren<UILabel>();
        foreach (UILabel label in labels)
        {
            if (label.name == "AdventureText")
            {

            }
            else if (label.name == "RankText")
            {
                label.text = nMonoSingleton<DataTable>.Instance.GetSystemString(4);
            }
            else if (label.name == "HeroCollectionText")
            {
                label.text = nMonoSingleton<DataTable>.Instance.GetSystemString(5);
            }
            else if (label.name == "ShopText")
            {
                label.text = nMonoSingleton<DataTable>.Instance.GetSystemString(6);
            }
            else if (label.name == "LagacyText")
            {
                label.text = nMonoSingleton<DataTable>.Instance.GetSystemString(209);
            }
            else if (label.name == "AdventureDesc")
            {
                label.text = nMonoSingleton<DataTable>.Instance.GetSystemString(7);
            }
            else if (label.name == "RankDesc")
            {
                label.text = nMonoSingleton<DataTable>.Instance.GetSystemString(8);
            }
            else if (label.name == "HeroCollectionDesc")
            {
                label.text = nMonoSingleton<DataTable>.Instance.GetSystemString(9);
            }
            else if (label.name == "ShopDesc")
            {
                label.text = nMonoSingleton<DataTable>.Instance.GetSystemString(10);
            }
            else if (label.name == "LagacyDesc")
            {
                label.text = nMonoSingleton<DataTable>.Instance.GetSystemString(10);
            }
            else if (label.name == "InfinitedModeText")
            {
                label.text = nMonoSingleton<DataTable>.Instance.GetSystemString(242);
            }

            // Every visited label gets the language font, including ones whose text is not set
            // above.
            label.trueTypeFont = ResourcesManager.Instance.GetLanguageFont();
        }
    }

    void Update()
    {
        
    }
    public override void Show()
    {
        go_ .SetActive(true);

        // Goes through UpdateLobby, so reopening the lobby on the same saved index rebuilds
        // nothing.
        UpdateLobby(SaveInfo.NowMapIndex);
        
        goNew_Hero_ .SetActive(SaveInfo.NewHeroCount() > 0);
        goInfiniteMode_ .SetActive(SaveInfo.InfinitedMap);
    }
    public override void Hide() { base.Hide(); }
    #endregion Override

    #region Custom
    public void RefreshLobby(int _iID)
    {
        // tile 갱신
        if( lobbyTile_ )
        {
            lobbyTile_.UpdateLobby(_iID);
        }
    }
    void UpdateLobby(int _iStageIdx)
    {
        // The check runs before wrapping, so a request one past either end still proceeds and is
        // wrapped below.
        if (iMapIdx_ == _iStageIdx) return;

        // Out-of-range indices wrap around: with 5 maps, 5 becomes 0 and -1 becomes 4, which lets
        // the arrow buttons cycle endlessly.
        if (_iStageIdx >= nMonoSingleton<DataTable>.Instance.mapTable_.Count) _iStageIdx = 0;
        if (_iStageIdx < 0)
        {
            _iStageIdx = nMonoSingleton<DataTable>.Instance.mapTable_.Count - 1;
        }

        // The map is picked by its position in the list built from mapTable_, not by its Iindex_.
        List<MapData> maps = Local.ConvertList<int, MapData>(nMonoSingleton<DataTable>.Instance.mapTable_);
        pMap_ = maps[_iStageIdx];

        lobbyTile_.UpdateTiles( _iStageIdx );

        // Stored before saving, so SaveNowMapIndex records the wrapped value rather than the
        // requested one.
        iMapIdx_ = _iStageIdx;

        UpdateStageName();
        UpdateGamePlay(pMap_.Iindex_);

        goNew_Stage_ .SetActive( SaveInfo.IsNewMapList( pMap_.Iindex_ ) );

        SaveInfo.SaveNowMapIndex( iMapIdx_ );

        // logo flash
        uGameLogo logo = UiManager.Instance.GetUI(eType.LobbyLogo) as uGameLogo;
        // logo is used without a null check, so the LobbyLogo UI must resolve to a uGameLogo.
        logo.LogoFlash();
    }
    void UpdateStageName()
    {
        if (pMap_ != null)
        {
            string sName = nMonoSingleton<DataTable>.Instance.GetObjectString(pMap_.iName_);
            // iSort_ is zero-based and shown one-based: iSort_ 2 formats as 3 into system string
            // 240, followed by " : " and the map's name.
            lbl_StageName_.text = string.Format(nMonoSingleton<DataTable>.Instance.GetSystemString(240), pMap_.iSort_+1) + " : " + sName;
        }
    }
    void UpdateGamePlay(int _iMapIdx)
    {
        // Ownership is read from pMap_, so pMap_ must be set before this runs; the _iMapIdx
        // argument is not read.
        bool bHave = SaveInfo.IsHaveMap(pMap_.Iindex_);

        bBlock_ = !bHave;
        goBlock_ .SetActive(bBlock_);
        // Locked maps show the block overlay and an empty play label.
        lbl_GamePlay_.text = bHave ? nMonoSingleton<DataTable>.Instance.GetSystemString(3) : string.Empty;
    }
    #endregion Custom

    #region Button
     // 모험 시작
    public void ButtonAdventure()
    {
        uStoryMode stMode = UiManager.Instance.GetUI(eType.LobbyStoryMode) as uStoryMode;
        stMode.Show();
        stMode.SetMapData(pMap_);
    }
    // 순위표
    public void ButtonInfinitedMode()
    {
        uRankMode rMode = UiManager.Instance.GetUI(eType.LobbyRankMode) as uRankMode;
        rMode.Show();
    }
    // 영웅 콜렉션
    public void ButtonHeroCollection()
    {
        UiManager.Instance.Show(eType.LobbyCollection);
    }
    // 상점
    public void ButtonItemShop()
    {
        UiManager.Instance.Show(eType.CommonShop);
    }
    // 마법 상전
    public void ButtonMiracleShop()
    {
        UiManager.Instance.Show(eType.CommonShop);
    }
    // GameInfo
    public void ButtonGameInfo()
    {
        UiManager.Instance.Show(eType.LobbyScore);
    }
    // 옵션
    public void ButtonOption()
    {
        UiManager.Instance.Show(eType.CommonOption);
    }
    // 인게임 정보
    public void ButtonScoreInfo()
    {
        UiManager.Instance.Show(eType.LobbyScore);
    }
    // 업적
    public void ButtonReward() { UiManager.Instance.Show(eType.LobbyReward); }
    // 가방
    public void ButtonInventory() { }
    // 레거시
    public void ButtonItemLagacy()
    {
        UiManager.Instance.Show(eType.LobbyUpgrade);
    }
    // 나누기
    public void ButtonShare() { }
    // 리뷰
    public void ButtonReview()
    {
        Listener.Inst.GotoReviewPage();
    }
    // 다른 게임
    public void ButtonMoreGames() { }
     // 이전 맵
    public void ButtonArrowLeft()
    {
        uGlitter glitter = UiManager.Instance.GetUI(eType.COmmonGlitter) as uGlitter;

        // A press is ignored while the previous glitter transition is still running, so rapid
        // presses cannot queue several map changes.
        if (!glitter.IsEnd) return;

        glitter.Show();
        glitter.SetSpeed(2.0f);

        nMonoSingleton<AudioManager>.Instance.PlaySfx("UiSelect");

        // The new index may be -1; after the half-second delay UpdateLobby wraps it to the last
        // map.
        StartCoroutine(E_UpdateLobby(iMapIdx_ - 1));
    }
    // 다음 맵
    public void ButtonArrowRight() 
    {
        uGlitter glitter = UiManager.Instance.GetUI(eType.COmmonGlitter) as uGlitter;

        if (!glitter.IsEnd) return;

        glitter.Show();
        glitter.SetSpeed(2.0f);


        nMonoSingleton<AudioManager>.Instance.PlaySfx("UiSelect");

        // Past the last map this becomes the table count, which UpdateLobby wraps to 0.
        StartCoroutine(E_UpdateLobby(iMapIdx_ + 1));
    }
    IEnumerator E_UpdateLobby(int _iIdx) {
        yield return sUpdate;
        UpdateLobby(_iIdx);
    }
    public void ButtonListener( GameObject _go ) {
        // Dispatches on the pressed object's name; "GameCenter" or any unmatched name does
        // nothing.
        switch( _go .name )
        {
            case "Achievements" :
                Listener.Inst.ShowGPGSAchievements();
                break;
            case "Leaderboard" :
                Listener.Inst.ShowGPGSLeaderBoard();
                break;
            case "GameCenter" :
                break;
        }
    }
    #endregion Button
}
