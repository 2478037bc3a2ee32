/*
 * Shows the lifetime totals panel. Awake clones one row per ScoreTotalView entry into the grid,
 * LocalizingUI titles the rows, and Show fills in each positive total from gScore. Row index,
 * ScoreTotalView value and ConverType's eGetScroe mapping line up, so the enum order is the row
 * order. The data reset path wipes saved prefs and in-memory state, re-seeds starting heroes,
 * maps, missions and artifacts, resets ads and returns to the lobby.
 */
using UnityEngine;


public class uGameScore : uBase
{
    /// <summary>
    /// MAX is the row count and array length; a new entry needs a matching case in ConverType and
    /// must come before MAX.
    /// </summary>
    enum ScoreTotalView
    {
        Score,
        Gold,
        Miracle,
        Dungeon,
        ConnectHero,
        KillMonster,
        KillBoss,
        QuestClear,
        GameWave,
        FeverCount,
        Advertise,
        MAX,
    }
    [SerializeField] UIGrid grid_ = null;
    [SerializeField] GameObject goOriginal_ = null;

    /// <summary>
    /// Indexed by ScoreTotalView; Awake fills in one title and one score label per row.
    /// </summary>
    UILabel[] lbl_Title_ = new UILabel[(int)ScoreTotalView.MAX];
    UILabel[] lbl_Score_ = new UILabel[(int)ScoreTotalView.MAX];

    #region Override
    protected override void Awake()
    {
        base.Awake();

        UIEventTrigger[] triggers = go_.GetComponentsInChildren<UIEventTrigger>(true);
        for (int ix = 0; ix < triggers.Length; ix++)
        {
            // Every UIEventTrigger under the panel is active only when running in the editor.
            triggers[ix].gameObject.SetActive(Application.isEditor);
        }

        for (int ix = 0; ix < (int)ScoreTotalView.MAX; ++ix)
        {
            // The template must still be active here: clones of an inactive object are inactive,
            // and the label search below (without includeInactive) would find nothing and leave
            // the array entries null.
            GameObject goUi = GameObject.Instantiate(goOriginal_);
            Local.AddChildNGUI(grid_.gameObject, goUi);

            UILabel[] labels = goUi.GetComponentsInChildren<UILabel>();
            foreach (UILabel label in labels)
            {
                if (label.name == "TitleText")
                {
                    lbl_Title_[ix] = label;
                }
                else if (label.name == "ScoreText")
                {
                    label.text = "0";
                    lbl_Score_[ix] = label;
                }
            }
        }

        // Asks the NGUI grid to lay out the new rows again.
        grid_.repositionNow = true;
        // Hidden after cloning so the template itself does not appear as an extra row.
        goOriginal_.SetActive(false);
    }

    public override void LocalizingUI()
    {
        UILabel[] labels = go_.GetComponentsInChildren<UILabel>(true);
        foreach (UILabel label in labels)
        {
            // Row title labels are also named TitleText and receive this string too; the loop
            // after this one overwrites them with their row titles, so the order matters.
            if (label.name == "TitleText")
            {
                label.text = nMonoSingleton<DataTable>.Instance.GetSystemString(156);
            }
            else if (label.name == "ResetText")
            {
                label.text = nMonoSingleton<DataTable>.Instance.GetSystemString(15);
            }
            else if ( label.name == "CheatGoldText" )
            {
                label.text = "CheatGold";
            }
            else if( label.name  == "CheatText")
            {
                label.text = "Cheat";
            }
            else if( label.name  == "descText")
            {
                label.text = nMonoSingleton<DataTable>.Instance.GetSystemString( 270 );
            }

            switch (label.name)
            {
                // Score labels keep their own font; all others get the language font.
                case "ScoreText":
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

        for (int ix = 0; ix < lbl_Title_.Length; ++ix)
        {
            lbl_Title_[ix].text = DataDescription.GetAccumulatedScoreTitle(ConverType((ScoreTotalView)ix));
        }
    }
    public override void Show()
    {
        base.Show();

        nMonoSingleton<AudioManager>.Instance.PlaySfx("UiOpen");
        for( int ix = 0; ix < lbl_Score_ .Length; ++ix)
        {
            eGetScroe get = ConverType((ScoreTotalView)ix);
            int iScore = gScore.GetTotalScore(get);

            // Zero or negative totals leave the label as it was, which is "0" from Awake or a
            // reset.
            if ( iScore > 0) {
                lbl_Score_[ix].text = Local.NumberingText(iScore, true);
            }
        }
    }
    #endregion Override
    #region Button
    public void ButtonDataReset() {
        string content = nMonoSingleton<DataTable>.Instance.GetSystemString( 142 );
        PopupYesNo popupYesNo = new PopupYesNo(content, DataResetResult);
        nMonoSingleton<GraphicSystem>.Instance.PushMessege(new Messaging.MSG_AlertPopup(popupYesNo));
    }
    eGetScroe ConverType(ScoreTotalView _id)
    {
        switch (_id)
        {
            case ScoreTotalView.Score:
                {
                    return eGetScroe.Score;
                }
            case ScoreTotalView.Gold:
                {
                    return eGetScroe.Gold;
                }
            case ScoreTotalView.Miracle:
                {
                    return eGetScroe.Miracle;
                }
 
            case ScoreTotalView.Dungeon:
                {
                    return eGetScroe.Dungeon;
                }
            case ScoreTotalView.ConnectHero:
                {
                    return eGetScroe.ConnectHero;
                }
            case ScoreTotalView.KillMonster:
                {
                    return eGetScroe.KillMonster;
                }
            case ScoreTotalView.KillBoss:
                {
                    return eGetScroe.KillBoss;
                }        
            case ScoreTotalView.QuestClear:
                {
                    return eGetScroe.QuestClear;
                }
            case ScoreTotalView.GameWave:
                {
                    return eGetScroe.GameWave;
                }
            case ScoreTotalView.FeverCount:
                {
                    return eGetScroe.FeverCount;
                }
            case ScoreTotalView.Advertise:
                {
                    return eGetScroe.Advertise;
                }
        }

        // Reached only for values without a case, such as MAX.
        return eGetScroe.MAX;
    }

    void DataResetResult(bool _isResult) {
        if (_isResult) {
            // Clears every PlayerPrefs key; the static fields below are zeroed and reset
            // separately, since deleting prefs does not touch them.
            PlayerPrefs.DeleteAll();

            gScore.iPoint_      = 0;
            gScore.iGold_       = 0;
            gScore.iMiracle_    = 0;

            gScore.ResetAll();
            gUpgrade.Reset();
            SaveInfo.ResetAll();

            // Heroes and maps owned from the start are only seeded while the tables load, so seed
            // them again.
            foreach (HeroData hero in nMonoSingleton<DataTable>.Instance.heroTable_.Values) {
                // Heroes with iCatch_ of zero or less are the ones owned from the start.
                if (hero.iCatch_ <= 0) SaveInfo.AddHaveHero(hero.Iindex_);
            }
            foreach (UnitData npc in nMonoSingleton<DataTable>.Instance.npcTable_.Values) {
                // Each npc is cast to HeroData to read its iCatch_.
                if (((HeroData)npc).iCatch_ <= 0) SaveInfo.AddHaveHero(npc.Iindex_);
            }
            foreach (MapData map in nMonoSingleton<DataTable>.Instance.mapTable_.Values) {
                // Only NORMAL maps are owned again after the reset.
                if (map.type_ == eSTAGETYPE.NORMAL) SaveInfo.AddHaveMap(map.Iindex_);
            }
            // Missions, artifacts, achievements and the control scheme read the emptied saves as at load.
            gMission.InitMission(nMonoSingleton<DataTable>.Instance.questTable_.Count);
            foreach (QuestData quest in nMonoSingleton<DataTable>.Instance.questTable_.Values) {
                gMission.InitMission(quest);
            }
            gArtifact.InitArtifact(nMonoSingleton<DataTable>.Instance.artifactList_);
            gArtifact.NewClear();
            nMonoSingleton<DataTable>.Instance.GameDataLoad();

            UnityAdsCustom.Inst.ResetAds();

            for(int ix = 0; ix < lbl_Score_ .Length; ++ix)
            {
                // Show skips zero totals, so the labels are set to "0" here to clear the old
                // figures.
                lbl_Score_[ix] .text ="0";
            }

            // 로비로 이동...
            UiManager.Instance.Show(eType.Lobby);

            // Achievements are also reset through Game Center; the callback ignores the result.
            UnityEngine.SocialPlatforms.GameCenter.GameCenterPlatform.ResetAllAchievements(
                (bool success) => {
                    return;
                });
        }
    }
    public void ButtonCreator() {
        UiManager.Instance.Show(eType.LobbyCreator);
    }
    public void ButtonIntro()
    {
        string content = nMonoSingleton<DataTable>.Instance.GetSystemString( 141 );
        PopupYesNo popupYesNo = new PopupYesNo(content, IntroResult);
        nMonoSingleton<GraphicSystem>.Instance.PushMessege(new Messaging.MSG_AlertPopup(popupYesNo));
    }
    void IntroResult(bool _isResult) {
        if (_isResult) {
            UiManager.Instance.Show(eType.LobbyIntro);
        }
    }
    public void ButtonHelp() {
        string content = nMonoSingleton<DataTable>.Instance.GetSystemString( 144 );
        nMonoSingleton<GraphicSystem>.Instance.PushMessege(new Messaging.MSG_AlertPopup(content));
    }
    public void ButtonCheat_Gold() {
        // Passes fixed amounts of 1000 gold and 500 miracle to gScore.SetScore.
        gScore.SetScore(eGetScroe.Gold, 1000);
        gScore.SetScore(eGetScroe.Miracle, 500);
    }
    public void ButtonSuperMan()
    {
        // Marks every hero, npc and map as owned and unlocks infinite mode, then shows the lobby
        // again.
        foreach (UnitData hero in nMonoSingleton<DataTable>.Instance.heroTable_.Values) {
            SaveInfo.AddHaveHero(hero.Iindex_);
        }

        foreach (UnitData npc in nMonoSingleton<DataTable>.Instance.npcTable_.Values)
        {
            SaveInfo.AddHaveHero(npc.Iindex_);
        }

        foreach (MapData map in nMonoSingleton<DataTable>.Instance.mapTable_.Values) {
            SaveInfo.AddHaveMap(map.Iindex_);
        }
        SaveInfo.InfinitedMap = true;
        UiManager.Instance.Show(eType.Lobby);
    }
    #endregion Button
}
