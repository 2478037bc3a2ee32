/*
 * Keeps the lobby's top bar in step with game state. Awake finds its child widgets by name. Update
 * polls gScore, gMission and gArtifact every frame, and only when a cached value differs does it
 * rewrite that label and start its bounce. The same per-frame pass turns the saved ad expiry into
 * a countdown and sets bAdsPossable_, which ButtonAds consults. A confirmed ad runs through
 * AdsMainShow, which saves a new three-hour expiry and registers AdsResultPoint to grant the
 * reward on success.
 */
using UnityEngine;

public class uGameLogo : uBase
{
    #region Value
    cBounds cScore_     = null;
    cBounds cGold_      = null;
    cBounds cMiracle_   = null;

    UILabel lbl_Score_      = null;
    UILabel lbl_Gold_       = null;
    UILabel lbl_Miracle_   = null;
    UILabel lbl_AdsTime_ = null;
    UILabel lbl_BuildInfo_  = null;
    
    UISprite sprQuestNew_       = null;
    UISprite sprArtifactNew_    = null;
    
    UITexture texGameLogo_      = null;
    UITexture texGameLogoDeco_  = null;
    UITexture texGameLogoKor_   = null;

    /// <summary>
    /// Last values written to the labels; Update compares them with the live values to decide when
    /// to refresh and bounce.
    /// </summary>
    int iCurruntScore_      = 0;
    int iCurruntGold_       = 0;
    int iCurruntMiracle_    = 0;
    /// <summary>
    /// These start at -1 so the first Update differs from any non-negative count and sets the
    /// marker visibility.
    /// </summary>
    int iNewMission_       = -1;
    int iNewArtifact_      = -1;

    /// <summary>
    /// Ad expiry as DateTime ticks, read in Awake and again in every Update.
    /// </summary>
    long lAdsTime_ = 0;
    /// <summary>
    /// True once the expiry has passed; decides whether ButtonAds offers the ad or shows the wait
    /// message.
    /// </summary>
    bool bAdsPossable_ = false;
    #endregion Value

    #region Override
    protected override void Awake()
    {
        base.Awake();
        // Lookups include inactive children and match exact object names, including "Mriacle"; an
        // unmatched name leaves its field null.
        cBounds[] bounds = go_.GetComponentsInChildren<cBounds>(true);
        foreach (cBounds bound in bounds)
        {
            if (bound.name == "Gold") cGold_ = bound;
            else if (bound.name == "Mriacle") cMiracle_ = bound;
            else if (bound.name == "Score") cScore_ = bound;
        }

        UISprite[] sprites = go_.GetComponentsInChildren<UISprite>(true);
        foreach (UISprite sprite in sprites)
        {
            if (sprite.name == "GameQuestNew") sprQuestNew_ = sprite;
            else if (sprite.name == "GameArtifactNew") sprArtifactNew_ = sprite;
        }

        UILabel[] labels = go_.GetComponentsInChildren<UILabel>(true);
        foreach (UILabel label in labels)
        {
            if (label.name == "GoldText") lbl_Gold_ = label;
            else if (label.name == "ScoreText") lbl_Score_ = label;
            else if (label.name == "MiracleText") lbl_Miracle_ = label;
            else if (label.name == "AdsTimeText") lbl_AdsTime_ = label;
            else if (label.name == "BuildText") lbl_BuildInfo_ = label;
        }

        UITexture[] textures = go_.GetComponentsInChildren<UITexture>(true);
        foreach (UITexture texture in textures)
        {
            if (texture.name == "GameLogoKor") texGameLogoKor_ = texture;
            else if (texture.name == "GameLogo") texGameLogo_ = texture;
            else if (texture.name == "GameLogoDeco") texGameLogoDeco_ = texture;
        }

        // Filling the labels here also seeds the cached values, so the first Update does not
        // bounce them.
        SetScore(eGetScroe.Score);
        SetScore(eGetScroe.Gold);
        SetScore(eGetScroe.Miracle);

        SetGameLogo(nMonoSingleton<GameSystem>.Instance.GameLANGUAGE);

        // Markers start hidden, and Update's first pass sets their real state.
        SetActive(sprQuestNew_, false);
        SetActive(sprArtifactNew_, false);

        lAdsTime_ = UnityAdsCustom.Inst.GetAdsTime(eUNITYADSID.Main);
    }

    void SetGameLogo(eGAMELANGUAGE _id)
    {
        // Only the main logo texture is activated; the language argument is not read.
        SetActive(texGameLogo_, true);
    }
    public override void LocalizingUI()
    {
        UILabel[] labels = go_.GetComponentsInChildren<UILabel>(true);
        foreach (UILabel label in labels)
        {
            if (label.name == "TitleText" )
            {

            }
            else if (label.name == "ActiveText")
            {
                label.text = nMonoSingleton<DataTable>.Instance.GetSystemString(2);
            }

            // Number and title labels keep their own font; every other label gets the language
            // font.
            switch (label.name)
            {
                case "TitleText":
                case "AdsTimeText":
                case "GoldText":
                case "ScoreText":
				case "ScoreTitleText":
                case "MiracleText":
                case "BuildText":
                    {
                        break;
                    }
                default:
                    {
                        label.trueTypeFont = ResourcesManager.Instance.GetLanguageFont();
                        break;
                    }
            }
        }

        SetGameLogo(nMonoSingleton<GameSystem>.Instance.GameLANGUAGE);
    }
    public override void Show()
    {
        go_.SetActive(true);
        eGAMEBUILD build = Applications.g_BuildMode_;
        switch( build) {
            // Real builds show no build tag; any other mode shows its enum name upper-cased.
            case eGAMEBUILD.Real : 
                {
					lbl_BuildInfo_.text = string.Empty;
				}
                break;
            default: 
                {
                    lbl_BuildInfo_.text = Applications.g_BuildMode_.ToString().ToUpper();
                }
                break;
        }
    }
    public void LogoFlash()
    {
        if ( texGameLogoDeco_) {
            // Resets the decoration to fully opaque; Update then lowers alpha by deltaTime, so the
            // flash fades in about one second.
            texGameLogoDeco_.alpha = 1.0f;
        }

        SetActive(texGameLogoDeco_, true);
    }
    void Update()
    {
        if (iCurruntScore_ != gScore.GetBestScore(eGetScroe.Score))
        {
            SetScore(eGetScroe.Score);
            cScore_.StartBounds();
        }
        if (iCurruntGold_ != gScore.iGold_)
        {
            SetScore(eGetScroe.Gold);
            cGold_.StartBounds();
        }
        if (iCurruntMiracle_ != gScore.iMiracle_)
        {
            SetScore(eGetScroe.Miracle);
            cMiracle_.StartBounds();
        }
        if( iNewMission_ != gMission.NewCount )
        {
            iNewMission_ = gMission.NewCount;

            SetActive(sprQuestNew_, iNewMission_ > 0);
        }
        if( iNewArtifact_ != gArtifact.NewCount())
        {
            iNewArtifact_ = gArtifact.NewCount();

            SetActive(sprArtifactNew_, iNewArtifact_ > 0);
        }

        // Read again each frame: the data reset (uGameScore) clears the saved expiry.
        lAdsTime_ = UnityAdsCustom.Inst.GetAdsTime(eUNITYADSID.Main);
        long ltTicksNow = System.DateTime.Now.Ticks;
        // DateTime ticks are 100 ns, so dividing by 10,000,000 gives whole seconds: an expiry 90 s
        // ahead gives 900,000,000 / 10,000,000 = 90. Integer division truncates, so under one
        // second left counts as 0 and the ad becomes available.
        long ltAdsCount = (lAdsTime_ - ltTicksNow) / 10000000L; // 초로 바꾸자... : 10000000

        if (ltAdsCount > 0) {
            bAdsPossable_ = false;
            lbl_AdsTime_.text = Local.GetTimeText( ltAdsCount );
        }
        else {
            bAdsPossable_ = true;
            lbl_AdsTime_.text = string.Empty;
        }

        // The decoration stays active after fading; only its alpha drops to zero or below.
        if (texGameLogoDeco_ != null && texGameLogoDeco_.alpha > 0) {
            texGameLogoDeco_.alpha -= Time.deltaTime;
        }
    }
    #endregion Override
    /// <summary>
    /// Sets the cached value and its label together, keeping the pair that Update compares in step.
    /// </summary>
    void SetScore(eGetScroe _type)
    {
        switch(_type)
        {
            case eGetScroe.Score:
                // The same stored value is compared in Update.
                iCurruntScore_ = gScore.GetBestScore(eGetScroe.Score);
                lbl_Score_.text = Local.NumberingText(iCurruntScore_, true);
                break;
            case eGetScroe.Gold:
                iCurruntGold_ = gScore.iGold_;
                // The prefix is an NGUI color tag, which gives the gold and miracle amounts their
                // own colors.
                lbl_Gold_.text = "[ffd02d]"+Local.NumberingText(iCurruntGold_, true);
                break;
            case eGetScroe.Miracle:
                iCurruntMiracle_ = gScore.iMiracle_;
                lbl_Miracle_.text = "[3ae0da]"+Local.NumberingText(iCurruntMiracle_, true);
                break;
        }
    }

    void SetAdsTime()
    {

    }

    void AdsMainShow( bool _bYes )
    {
        if( _bYes)
        {
            UnityAdsInfo info = UnityAdsCustom.Inst.GetInfo(eUNITYADSID.Main);

            System.DateTime dtNow = System.DateTime.Now;
            // The next ad becomes available three hours after this one starts, because the expiry
            // is saved before any result arrives.
            System.DateTime dtFuture = dtNow.AddHours(3);

            lAdsTime_ = dtFuture.Ticks;

            // The callback is set before the ad starts so the result reaches AdsResultPoint.
            UnityAdsCustom.Inst.cbResult_ = AdsResultPoint;
            UnityAdsCustom.Inst.ShowUnityAds(info);
            UnityAdsCustom.Inst.SaveAdsTime(eUNITYADSID.Main, lAdsTime_);
        }
    }

    // 광고 Show
    public void ButtonAds()
    {
        string strContent = string.Empty;

        // While the countdown runs, only an alert is shown and no ad starts.
        if( !bAdsPossable_ )
        {
            strContent = nMonoSingleton<DataTable>.Instance.GetSystemString(286);
            nMonoSingleton<GraphicSystem>.Instance.PushMessege(new Messaging.MSG_AlertPopup(strContent));
        }
        else
        {
            strContent = nMonoSingleton<DataTable>.Instance.GetSystemString(236);
            // AdsMainShow receives the player's answer; only yes starts the ad.
            PopupYesNo popup = new PopupYesNo(strContent, AdsMainShow);
            nMonoSingleton<GraphicSystem>.Instance.PushMessege(new Messaging.MSG_AlertPopup(popup));
        }
    }
    public void AdsResultPoint( UnityAdsInfo _info, bool _bSuccess )
    {
        // A failed result grants nothing and shows no popup.
        if (!_bSuccess) return;

        string strContent = nMonoSingleton<DataTable>.Instance.GetSystemString(109) + "\n\n";

        // Fixed reward of 500 gold and 10 miracle; each is passed to gScore.SetScore and listed as
        // its own line in the popup.
        int nGold = 500;
        int nMiracle  = 10;

        // 적당한 보상...
        if (nGold > 0)
        {
            strContent += nMonoSingleton<DataTable>.Instance.GetSystemString(110) + "[ffd02d]" + string.Format(" +{0}", nGold.ToString());
            gScore.SetScore(eGetScroe.Gold, nGold);
        }

        if (nMiracle > 0)
        {
            // Starts a new line with its own color tag so the second entry does not carry over the
            // gold color.
            strContent += "\n[FFFFFF]";
            strContent += nMonoSingleton<DataTable>.Instance.GetSystemString(111) + "[3ae0da]" + string.Format(" +{0}", nMiracle.ToString());
            gScore.SetScore(eGetScroe.Miracle, nMiracle);
        }

        nMonoSingleton<GraphicSystem>.Instance.PushMessege(new Messaging.MSG_AlertPopup(strContent));
    }

    #region Button
    // 랭킹 정보
    public void ButtonScoreInfomation()
    {
        UiManager.Instance.Show(eType.LobbyScore);
    }
    public void ButtonGold()
    {
        string strContent = nMonoSingleton<DataTable>.Instance.GetSystemString(110);
        // Shows the current gold amount, formatted by Local.IntToNumber, in an alert.
        strContent += " : [ffd02d]" + Local.IntToNumber(gScore.iGold_);
        nMonoSingleton<GraphicSystem>.Instance.PushMessege(new Messaging.MSG_AlertView(strContent,eALERTTYPE.Normal));

        nMonoSingleton<AudioManager>.Instance.PlaySfx("UiSelect");
    }
    public void ButtonMiracle()
    {
        string strContent = nMonoSingleton<DataTable>.Instance.GetSystemString(111);
        strContent += " : [3ae0da]" + Local.IntToNumber(gScore.iMiracle_);
        nMonoSingleton<GraphicSystem>.Instance.PushMessege(new Messaging.MSG_AlertView(strContent, eALERTTYPE.Normal));

        nMonoSingleton<AudioManager>.Instance.PlaySfx("UiSelect");
    }

    // 아이템 성능 상승
    public void ButtonItemLagacy()
    {
        UiManager.Instance.Show(eType.LobbyUpgrade);
    }
    // 미션 수령
    public void ButtonQuestList()
    {
        UiManager.Instance.Show(eType.LobbyCollectionQuest);
    }
    public void ButtonArtifact()
    {
        UiManager.Instance.Show(eType.LobbyArtifact);
    }
    #endregion Button
}
