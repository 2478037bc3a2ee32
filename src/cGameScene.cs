/*
 * Runs one dungeon play session. Awake preloads object pools, and Initialize resets the score and
 * loads the map row, returning to the lobby when the row is missing. The GameInitailize coroutine
 * waits for the terrain and the loading screen, then builds the candidate unit lists and shows the
 * start banner. A GameStart message leads to GameStartComplete, which places the starting hero and
 * launches BattleProgress: a one-second loop that counts seconds per wave, spawns enemies,
 * recruits and hidden heroes on intervals derived from the wave length, and advances waves once
 * all monsters are gone. Update turns taps into item pickups or mover steering, and incoming
 * messages drive skills, pause, game over and clear.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using AlmeDor.Messaging;
using Messaging;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// 게임 씬
/// </summary>
public class cGameScene : cBaseScene
{
    #region 변수
    /// <summary>
    /// 대지 클래스
    /// </summary>
    cTile                   tileObject_;
    /// <summary>
    /// 현재 맵 정보
    /// </summary>
	MapData                 curruntMap_;
    /// <summary>
    /// 새로 영입하는 영웅
    /// </summary>
    int                     iAttachHero_;
    /// <summary>
    /// 히든 영웅
    /// </summary>
    int                     iAttachHidden_;
    /// <summary>
    /// 영입 영웅 수
    /// </summary>
    int                     iCreatingHeroCount_;
    /// <summary>
    /// 영입 히든 영웅 수
    /// </summary>
    int                     iCreatingHiddenCount_;

    /// <summary>
    /// 경과 시간
    /// </summary>
    float                   fLevelTime_;
    /// <summary>
    /// 영웅 생성시간
    /// </summary>
    float                   fCreateHeroTime_;
    /// <summary>
    /// 몬스터 생성시간
    /// </summary>
    float                   fCreateMonsterTime_;
    /// <summary>
    /// 히든 영웅 생성시간
    /// </summary>
    float                   fCreateHiddenTime_;
    /// <summary>
    /// 전체 시간
    /// </summary>
    float                   fLevelTimeMax_;

    #region UI

    uGameProgress           mainUi_;
    uGameEmergency          emergencyUi_;
    #endregion

    #region 가디언

    FightManager            pFightMgr_;
    MoverManager            pMoverMgr_;

    #endregion

    #region 방 정보
    /// <summary>
    /// Candidate unit ids. CreateUnitData fills each list only while it is empty, so a restart
    /// within the same scene reuses the earlier candidates; spawns draw random entries from them.
    /// </summary>
    List<int>               heroList_           = new List<int>();          // 방용 일반 영웅
    List<int>               enemyList_          = new List<int>();          // 방용 일반 몬스터
    List<int>               hiddenList_         = new List<int>();          // 방용 히든 영웅
    List<int>               bossList_           = new List<int>();          // 방용 보스

    /// <summary>
    /// Current wave number. Start overwrites this initial 1 with GameSystem's start wave, and
    /// BattleProgress adds one at each wave end.
    /// </summary>
    int                     iWave_              = 1;                        // 방용 웨이브 페이지

    /// <summary>
    /// Per-wave spawn divisors: a spawn fires once its timer reaches fLevelTimeMax_ divided by the
    /// limit. With a 20 second wave that means heroes every 10, enemies every 4 and hidden heroes
    /// every 20 seconds. The hero and hidden limits also cap recruit picks per cycle, and
    /// iEnemyLimit grows by one every tenth wave.
    /// </summary>
    int                     iHeroLimit          = 2;
    int                     iEnemyLimit         = 5;
    int                     iHiddenLimit        = 1;

    eGAMEMODE               mode_;
    #endregion

    #region WaitForSeconds
    /// <summary>
    /// A single cached one-second wait is reused by every BattleProgress iteration, so each
    /// unpaused tick adds exactly one to the second counters.
    /// </summary>
    WaitForSeconds sGameUpdate;
    #endregion

    #endregion

    #region 기본 세팅
    #region Method
    public override void Initialize()
    {
        base.Initialize();

        // Read first because Start, CreateUnitData and BattleProgress all branch on the game mode.
        mode_           = GameSystem.Instance.GameMODE;

        // Manager
        this.pMoverMgr_ = MoverManager.Inst;
        this.pFightMgr_ = FightManager.Inst;
        // Resets fight state for the new session; from here on, Update and LateUpdate tick both
        // managers every frame.
        this.pFightMgr_.BattleInit();

        // 점수
        gScore.iPoint_ = 0;
        gScore.ResetNowScore();
        gScore.SetScore(eGetScroe.Dungeon, 1);

        this.fLevelTime_    = 0f;
        // Wave length in seconds, because BattleProgress adds one per one-second tick; it shrinks
        // by one per wave down to 11.
        this.fLevelTimeMax_ = 20f;

        //! 현재 맵 세팅
        int mapIndex        = GameSystem.Instance.iMapIndex_;
        this.curruntMap_    = DataTable.Instance.GetMapTable(mapIndex);
        // Without a map row there is nothing to build, so the scene returns to the lobby and the
        // initialization coroutine never starts.
        if (this.curruntMap_ == null)
        {
            GameSystem.Instance.ChangeScene(eSCENEID.LOBBY);
            return;
        }

        StartCoroutine(this.GameInitailize());
    }//func : Initialize

    public override void EndScene()
    {

    }//func : EndScene

    private void Awake()
    {
        this.sceneId_ = eSCENEID.GAME;

        //! 기본 읽기
        ObjectManager.Instance.LoadOriginal_Object();
        ObjectManager.Instance.LoadOriginal_Particle();
        // Pre-fills the named pools with 10, 20, 6 and 3 entries before play begins.
        ObjectManager.Instance.LoadObjectPool(eOBJECTPOOL.GetDamage, 10);
        ObjectManager.Instance.LoadObjectPool(eOBJECTPOOL.GetGold, 20);
        ObjectManager.Instance.LoadObjectPool(eOBJECTPOOL.GetDie, 6);
        ObjectManager.Instance.LoadObjectPool(eOBJECTPOOL.GetItem, 3);

        this.sGameUpdate    = new WaitForSeconds(1.0f);
    }//func : Start

    void Start()
    {
        CameraManager.Instance.OcamActive(true);

        //! graphic
        this.mainUi_        = UiManager.Instance.GetUI(uBase.eType.GameProgress) as uGameProgress;
        this.emergencyUi_   = UiManager.Instance.Show(uBase.eType.GameEmergency) as uGameEmergency;

        //! 게임 시작 웨이브
        this.iWave_ = GameSystem.Instance.iGamewave_;

        //! 게임 방식
        this.pFightMgr_.iGameLevel_ = this.iWave_;

        //! 맵 세팅
        this.mainUi_.SetMapData(this.curruntMap_);
        // Start reads curruntMap_, which Initialize sets.
        this.mainUi_.UpdateStage(this.iWave_);

        //! 점수
        gScore.SetScore(eGetScroe.GameWave, this.iWave_);

        switch (this.mode_)
        {
            case eGAMEMODE.StoryMode:
                // Story mode replaces the wave-based fight level with the map's own level. Rank
                // mode keeps the wave number here, and BattleProgress raises it each wave.
                this.pFightMgr_.iGameLevel_ = this.curruntMap_.iLevel_;
                break;
            case eGAMEMODE.RankMode:

                break;
        }
    }//func : Start

    /// <summary>
    /// 초기 기본 정보
    /// </summary>
    IEnumerator GameInitailize()
    {
        //! tile & coloring
        cTile pTile = ObjectManager.Instance.LoadBaseObject(eOBJECT.Terrain) as cTile;
        if (pTile != null)
        {
            pTile.SetMapData(this.curruntMap_);

            // Every later access to the terrain (the load wait below, skill dimming) reads it back
            // from MoverManager.
            this.pMoverMgr_.TileObject = pTile;
        }

        //! tile이 로딩이 끝나야 생성함
        while (this.pMoverMgr_.TileObject.Loaded == false)
        {
            yield return null;
        }

        //! 유닛 정보 
        this.CreateUnitData();

        //! 로딩이 끝나야 다음으로
        uLoading loadingUi = UiManager.Instance.GetUI(uBase.eType.CommonLoading) as uLoading;
        // Also waits for the shared loading screen to finish, so the start banner does not appear
        // behind it.
        while (loadingUi.IsDone == false)
        {
            yield return null;
        }

        //! 시작 관련 회화
        this.GameTalkCheck();
    }//func : GameInitailize
    #endregion //Method

    #endregion//기본 세팅

    #region 프로세스
    #region Update
    void Update()
    {
        // Both managers are ticked here and again in LateUpdate, so their per-frame work follows
        // this scene's lifetime.
        this.pFightMgr_.Update();
        this.pMoverMgr_.Update();

        if (Input.GetMouseButtonDown(0))
        {
            //! 아이템 관련
            if (this.PickingObject())
            {
                return;
            }

            //! 일반은 버튼으로 이동
            switch (SaveInfo.GetControlType())
            {
                case eCONTROLTYPE.Button://! 버튼은 2개만 바라보게
                    this.Control2Button();
                    break;
                case eCONTROLTYPE.ButtonFour:
                    this.Control4Button();
                    break;
                case eCONTROLTYPE.VirtualButton:
                    this.ControlVirtualButton();
                    break;
                // With the swipe control type, taps do nothing here.
                case eCONTROLTYPE.Swife:

                    break;
            }
        }
    }//func : Update

    void LateUpdate()
    {
        this.pFightMgr_.LateUpdate();
        this.pMoverMgr_.LateUpdate();
    }//func : LateUpdate

    void OnDestroy()
    {
        //! 모두 종료 시키기
        this.StopAllCoroutines();

        // Coroutines are stopped first so no BattleProgress tick runs against managers that are
        // being terminated.
        this.pMoverMgr_.Terminate();
        this.pFightMgr_.Terminate();
    }//func : OnDestroy
    #endregion//Method

    #region eventMethod
    bool PickingObject()
    {
        Camera uCam = CameraManager.Instance.oCam;
        if (uCam != null)
        {
            // A zero-direction ray of length 0.1 acts as a point probe that returns the 2D
            // collider under the tapped world position. This probe uses oCam, while the control
            // methods below use uCam.
            Vector3 v   = uCam.ScreenToWorldPoint(Input.mousePosition);
            Ray2D   ray = new Ray2D(v, Vector2.zero);
            RaycastHit2D hit = Physics2D.Raycast(ray.origin, ray.direction, .1f);

            // Only colliders tagged Item react: the object receives a PickingObject message and
            // the tap is reported as handled.
            if (hit.collider != null && hit.collider.CompareTag("Item"))
            {
                hit.collider.SendMessage("PickingObject");
                return true;
            }
        }

        return false;
    }//func : Picking

    void Control2Button()
    {
        Vector3 v   = CameraManager.Instance.uCam.ScreenToWorldPoint(Input.mousePosition);
        Ray2D   ray = new Ray2D(v, Vector2.zero); 
        RaycastHit2D hit = Physics2D.Raycast(ray.origin, ray.direction, .1f);

        //! 버튼이 안 눌렸을 때만
        if (hit.collider == null && this.pMoverMgr_.moverControll_)
        {
            if (v.x > 0.0f)
            {
                this.pMoverMgr_.moverControll_.MoveRotation();
            }
            else
            {
                this.pMoverMgr_.moverControll_.MoverRotationInverse();
            }
        }
    }//func : Control2Button
    void Control4Button()
    {
        Vector3 v   = CameraManager.Instance.uCam.ScreenToWorldPoint(Input.mousePosition);
        Ray2D   ray = new Ray2D(v, Vector2.zero);
        RaycastHit2D hit = Physics2D.Raycast(ray.origin, ray.direction, .1f);

        //! 버튼이 안 눌렸을 때만: 화면 4분면이 대각선 방향 (스와이프와 같이 위오른쪽 UP, 위왼쪽 LEFT, 아래오른쪽 RIGHT, 아래왼쪽 DOWN)
        if (hit.collider == null && this.pMoverMgr_.mainMover_ != null)
        {
            // Worked example: a tap at world (2, -1) has y at or below 0 and x above 0, so the
            // direction is RIGHT. The split is made on world zero, not on screen pixels.
            if (v.y > 0.0f)
                this.pMoverMgr_.mainMover_.UpdateDirection(v.x > 0.0f ? eDIRECTION.UP : eDIRECTION.LEFT);
            else
                this.pMoverMgr_.mainMover_.UpdateDirection(v.x > 0.0f ? eDIRECTION.RIGHT : eDIRECTION.DOWN);
        }
    }//func : Control4Button
    void ControlVirtualButton()
    {
        Vector3 v   = CameraManager.Instance.uCam.ScreenToWorldPoint(Input.mousePosition);
        Ray2D   ray = new Ray2D(v, Vector2.zero);
        RaycastHit2D hit = Physics2D.Raycast(ray.origin, ray.direction, .1f);

        if(hit.collider != null && this.pMoverMgr_.mainMover_ != null)
        {
            cMover mover = this.pMoverMgr_.mainMover_;
            // Here a hit is required: the collider's name selects the direction, and any other
            // name leaves the mover unchanged.
            switch(hit.collider.name)
            {
                case "VirtualButton1":
                    mover.UpdateDirection(eDIRECTION.LEFT);
                    break;
                case "VirtualButton2":
                    mover.UpdateDirection(eDIRECTION.UP);
                    break;
                case "VirtualButton3":
                    mover.UpdateDirection(eDIRECTION.DOWN);
                    break;
                case "VirtualButton4":
                    mover.UpdateDirection(eDIRECTION.RIGHT);
                    break;
            }
        }
    }//func : ControlVirtualButton
    #endregion //eventMethod

    #region 데이터
    void CreateUnitData()
    {
        // Each list is rebuilt only when empty, so a second call keeps the candidates from the
        // first.
        if (this.heroList_.Count <= 0)
        {
            List<HeroData> list = Local.ConvertList<int, HeroData>(DataTable.Instance.heroTable_);
            for (int i = 0; i < list.Count; ++i)
            {
                HeroData data = list[i];
                // Recruitable heroes are the owned hero rows with rank 1 or lower.
                if (SaveInfo.IsHaveHero(data.Iindex_) && data.iRank_ <= 1)
                {
                    this.heroList_.Add(data.Iindex_);
                }
            }
        }
        if (this.hiddenList_.Count <= 0)
        {
            List<UnitData> list = Local.ConvertList<int, UnitData>(DataTable.Instance.npcTable_);
            for (int i = 0; i < list.Count; ++i)
            {
                UnitData data = list[i];
                // Hidden candidates are the entries of the npc table that SaveInfo reports as
                // owned.
                if (SaveInfo.IsHaveHero(data.Iindex_))
                {
                    this.hiddenList_.Add(data.Iindex_);
                }
            }
        }

        // The boss list is filled only inside this branch, together with the enemy list.
        if(this.enemyList_.Count <= 0)
        {
            switch (this.mode_)
            {
                case eGAMEMODE.StoryMode:
                    // Story mode takes the map's enemy ids, skipping ids of 0 or below, plus at
                    // most the map's single boss id.
                    for (int i = 0; i < this.curruntMap_.iEnemy_.Length; i++)
                    {
                        int    idx = this.curruntMap_.iEnemy_[i];
                        if (idx > 0)
                        {
                            this.enemyList_.Add(idx);
                        }
                    }

                    if(this.curruntMap_.iBoss_ > 0)
                        this.bossList_.Add(this.curruntMap_.iBoss_);
                    break;
                case eGAMEMODE.RankMode:
                    List<EnemyData> list = Local.ConvertList<int, EnemyData>(DataTable.Instance.enemyTable_);
                    for (int i = 0; i < list.Count; ++i)
                    {
                        switch (list[i].enemyType_)
                        {
                            // Rank mode takes every Boss row as a boss candidate, and only
                            // non-boss rows ranked above 1 as regular enemies.
                            case eENEMYTYPE.Boss:
                                this.bossList_.Add(list[i].Iindex_);
                                break;
                            default:
                                if (list[i].iRank_ > 1)
                                {
                                    this.enemyList_.Add(list[i].Iindex_);
                                }
                                break;
                        }
                    }
                    break;
            }
        }
    }//func : CreateUnitData
    #endregion//데이터

    #region 클래스 생성 함수
    // data
    void CreateStartUnit()
    {
        // The starter id may name either a regular or a hidden hero, so the Hero request is tried
        // first and Hidden is the fallback.
        int index = GameSystem.Instance.iStarter_;

        cMover mover = this.pMoverMgr_.RequestCreatingMover(eUNITTYPE.Hero, index, 171);
        if(mover == null)
        {
            mover = this.pMoverMgr_.RequestCreatingMover(eUNITTYPE.Hidden, index, 171);
        }

        if (mover != null)
        {        
            mover.UpdateDirection(eDIRECTION.RIGHT);

            //! 캐릭터에게 컨넥트
            cUnit pCharacter = mover.m_characterInfo_;
            pCharacter.SendMessage("MainConnectSuccess");       // 이코드에 플레이어 체력 관련 설정
            pCharacter.SetCharacterState(eCHARACTERSTATE.Waking); // 시작 모션

            //! 메이져 유닛으로 설정
            this.pMoverMgr_.SetLeaderMover(mover);

            //! 파티클 생성
            GameObject particle = ObjectManager.Instance.LoadParticleObject(ePARTICLE.SpawnHero);
            Local.SetPosition(particle, mover.trans_);

        }
        else
        {
            // Without a starting unit the session cannot begin, so the scene returns to the lobby
            // before the leader and the recruit picks are set up.
            GameSystem.Instance.ChangeScene(eSCENEID.LOBBY);
            return;
        }

        //! 유닛 리더를 생성시킴
        cUnitLeader pLeader = ObjectManager.Instance.LoadBaseObject(eOBJECT.UnitLeader) as cUnitLeader;
        if(pLeader)
        {
            pLeader.SetMoverManager(this.pMoverMgr_);
        }

        //! 영입 영웅 설정
        this.AttachHero();
        this.AttachHidden();
    }//func : CreateStartUnit

    /// <summary>
    /// 영입할 영웅 설정
    /// </summary>
    void AttachHero()
    {
        //! 영입할 영웅이 있는지 체크
        if (this.heroList_.Count <= 0)
        {
            this.iAttachHero_ = 0;
            return;
        }

        //! 2명 영입 했는지 확인 -> 끝
        if(this.iCreatingHeroCount_ >= this.iHeroLimit)
        {
            // Cycle with iHeroLimit 2: the first call picks a hero (count 1); CreateHero spawns it
            // and picks a second (count 2); the next CreateHero spawns that one and this branch
            // clears both the pick and the count. Later hero timers in that wave then spawn
            // nothing until the wave end calls AttachHero again.
            this.iAttachHero_        = 0;
            this.iCreatingHeroCount_ = 0;
            return;
        }

        //! 영입할 영웅
        int iResult = this.heroList_.RandomValueList();

        // Tells the UI which hero comes next and the spawn interval in seconds, for example 20 / 2
        // = 10 in the first wave.
        this.mainUi_.SetHeroBirth(iResult, this.fLevelTimeMax_ / this.iHeroLimit);

        //! 새로 생성이 되는 맵
        this.iAttachHero_ = iResult;
        ++this.iCreatingHeroCount_;
    }//func : AttachHero

    /// <summary>
    /// 히든 영웅
    /// </summary>
    void AttachHidden()
    {
        //! 영입할 영웅이 있는지 체크
        if (this.hiddenList_.Count <= 0)
        {
            this.iAttachHidden_ = 0;
            return;
        }

        //! 1명 영입 했는지 확인 -> 끝
        if (this.iCreatingHiddenCount_ >= this.iHiddenLimit)
        {
            this.iAttachHidden_       = 0;
            this.iCreatingHiddenCount_ = 0;
            return;
        }

        //! 확률
        float fPer = gUpgrade.GetPower(eUPGRADE.HIDDEN_COME);
        // The hidden-recruit upgrade power, truncated to an int, is the chance rolled against 100.
        // A failed roll changes neither iAttachHidden_ nor the count.
        if(Local.GetProbability(100, (int)fPer))
        {
            //! 영입할 영웅
            int iResult = this.hiddenList_.RandomValueList();

            // With iHiddenLimit 1, the interval passed to the UI equals the whole wave length.
            this.mainUi_.SetHeroBirth(iResult, this.fLevelTimeMax_ / this.iHiddenLimit);

            //! 새로 생성이 되는 맵
            this.iAttachHidden_ = iResult;
            ++this.iCreatingHiddenCount_;
        }
    }//func : AttachHero

    /// <summary>
    /// 새로운 영웅 생성
    /// </summary>
    cUnit CreateHero()
    {
        //! 시간 확인
        this.fCreateHeroTime_ = 0;

        //! 영웅 생성
        if(this.iAttachHero_ > 0)
        {
            // The pending id is tried as a Hero first and as Hidden second, as in CreateStartUnit.
            // The timer was already reset above, so the interval restarts even when nothing
            // spawns.
            cMover mover = this.pMoverMgr_.RequestCreatingMover(eUNITTYPE.Hero, this.iAttachHero_);
            if (mover == null)
            {
                mover = this.pMoverMgr_.RequestCreatingMover(eUNITTYPE.Hidden, this.iAttachHero_);
            }
            if (mover != null)
            {
                ObjectManager.Instance.LoadParticle(ePARTICLE.SpawnHero, mover.go_);
            }

            // Picks the next recruit whether or not the spawn succeeded; this is also the call
            // where reaching the limit clears the cycle.
            this.AttachHero();

            return (mover != null) ? mover.m_characterInfo_ : null;
        }

        return null;
    }//func : CreateHero

    cUnit CreateHidden()
    {
        //! 시간 확인
        this.fCreateHiddenTime_ = 0;

        //! 영웅 생성
        if (this.iAttachHidden_ > 0)
        {
            cMover mover = this.pMoverMgr_.RequestCreatingMover(eUNITTYPE.Hidden, this.iAttachHidden_);
            if (mover != null)
            {
                ObjectManager.Instance.LoadParticle(ePARTICLE.SpawnHero, mover.go_);
            }

            // Right after a spawn, the count sits at its limit of 1, so this call clears the
            // pending pick: each pick yields at most one hidden hero.
            this.AttachHidden();

            return (mover != null) ? mover.m_characterInfo_ : null;
        }

        return null;
    }//func : CreateHidden

    /// <summary>
    /// 몬스터 생성
    /// </summary>
    /// <param name="_iCount">생성 몬스터 수</param>
    cUnit CreateEnemy(int _iCount = 1)
    {
        //! 시간 확인
        this.fCreateMonsterTime_ = 0;

        // The monster timer is reset before this check, so an empty enemy list still restarts the
        // interval.
        if (this.enemyList_.Count <= 0)
        {
            return null;
        }

        cMover pReturnMover = null;
        cMover pPrevMover   = null;

        if (_iCount > 4)
            _iCount = 4;
        //! 몬스터 생성
        for (int i = 0; i < _iCount; ++i)
        {
            // Each id is drawn independently by random index, so one chain may hold the same enemy
            // more than once.
            int iTemp = Local.GetRand(this.enemyList_.Count);
            iTemp = this.enemyList_[iTemp];

            cMover pMover = this.pMoverMgr_.RequestCreatingMover(eUNITTYPE.Enemy, iTemp);

            //! 연결
            if (pPrevMover != null)
            {
                // Each new mover is connected to the one created just before it, forming a chain
                // whose first mover is returned. For a count of 3: A is created, then B linked to
                // A, then C linked to B, and A's unit is returned.
                this.pMoverMgr_.ConnectMover(pMover, pPrevMover);
            }

            if (pReturnMover == null)
            {
                pReturnMover = pMover;
            }

            pPrevMover = pMover;
        }

        return (pReturnMover != null) ? pReturnMover.m_characterInfo_ : null;
    }//func : CreateEnemy

    cUnit CreateBoss()
    {
        //! 시간 확인
        this.fCreateMonsterTime_ = 0;

        if (this.bossList_.Count <= 0)
        {
            // Without boss candidates, a single regular enemy is spawned instead.
            return this.CreateEnemy();
        }

        int iTemp = Local.GetRand(this.bossList_.Count);

        if (this.bossList_.Count > iTemp)
        {
            iTemp = this.bossList_[iTemp];

            cMover pMover = this.pMoverMgr_.RequestCreatingMover(eUNITTYPE.Enemy, iTemp);
            if (pMover != null)
            {
                return pMover.m_characterInfo_;
            }

            // A failed boss request also falls back to one regular enemy.
            return this.CreateEnemy();
        }

        return null;
    }//func : CreateBoss
    #endregion//클래스 생성 함수
    #endregion

    #region 프로세스
    void SkillStart(cUnit _unit)
    {
        //! 유닛이 없을 때는 끝
        if (_unit == null)
        {
            return;
        }

        //! 이펙트
        cEffect pEffect = ObjectManager.Instance.LoadEffect("Powerup1", true, 1);
        if (pEffect)
        {
            pEffect.SetInfinite(1.2f);
            pEffect.SetCharacter(_unit);
        }

        //! 비상 -> 스킬버튼 설정
        GraphicSystem.Instance.PushMessege(new MSG_Emergency(eEMERGENCYTYPE.Point));

        // The terrain stays hidden through the one-second intro in ProcessingStart, which
        // re-enables it when the skill itself starts.
        this.pMoverMgr_.TileObject.gameObject.SetActive(false);
        this.pMoverMgr_.LookUnit = _unit;

        //! ui
        GameSystem.Instance.GamePause(true, 0.0f);
        CameraManager.Instance.OCam_HighLight(eCAMERAEFFECT.ZoomIn);

        //! 크기 키우기
        _unit.StartScalePingpong(1.2f, 1.2f);
        // The maximum sort depth keeps the casting unit drawn above everything else.
        _unit.SetSpriteDepth(int.MaxValue);

        //! 스킬 연출
        StartCoroutine(this.ProcessingStart(_unit));
    }//func : SkillStart

    /// <summary>
    /// 등장대사~ 스킬 끝날때까지
    /// </summary>
    /// <param name="_unit"></param>
    /// <returns></returns>
    IEnumerator ProcessingStart(cUnit _unit)
    {
        //! 정보
        this.mainUi_.SkillInfo(_unit);

        //! 움직임 종료
        _unit.CancelInvoke("ResetUnit");
        // ResetUnit is cancelled just before so the unit keeps its skill pose. After this
        // one-second pause the terrain returns and StartSkill runs; its return value is how many
        // seconds to wait before unpausing.
        yield return new WaitForSeconds(1.0f);

        //! 배경 시작
        this.pMoverMgr_.TileObject.gameObject.SetActive(true);
        //! 스킬 발동
        yield return new WaitForSeconds(_unit.StartSkill());

        //! ui
        GameSystem.Instance.GamePause(false, 0.0f);
        this.pMoverMgr_.LookUnit = null;
        this.mainUi_.SkillInfo(null);
    }//func : ProcessingStart

    /// <summary>
    /// 흐름
    /// </summary>
    /// <returns></returns>
    IEnumerator BattleProgress()
    {
        bool bBoss = false;

        // Runs until the game-end flag is seen. Paused ticks are skipped before any counter
        // changes, so no timer advances during a pause.
        while (true)
        {
            yield return this.sGameUpdate;

            //! 게임 끝
            if (GameSystem.isGameEnd_)
                yield break;

            //! 게임 정지일 때는 넘김
            if (GameSystem.isGamePause_)
                continue;

            //! 게임 시간 종료
            if (this.fLevelTime_ > this.fLevelTimeMax_)
            {
                //! 몬스터가 있을 때는 계속 대기
                if (this.pMoverMgr_.monsterList_.Count > 0)
                    continue;

                //! 유물 체크
                this.ArtifactCheck();

                //! 종료
                if (this.mode_ == eGAMEMODE.StoryMode && 
                    this.iWave_ >= curruntMap_.iWave)
                {
                    // Story mode clears once the map's last wave has ended with no monsters left:
                    // music stops, speed drops, and GameClearEventEnd shows the clear banner half
                    // a second later while this loop ends.
                    AudioManager.Instance.StopBgm();
                    GameSystem.Instance.SetGameSpeed(eGAMESPEED.VerySlow);

                    Invoke("GameClearEventEnd", 0.5f);
                    yield break;
                }

                //! 웨이브
                ++this.iWave_;

                this.fLevelTime_        = 0;
                this.fCreateHeroTime_   = 0;
                this.fCreateHiddenTime_ = 0;
                this.fCreateMonsterTime_= 0;

                //! 난이도 조절
                if (this.fLevelTimeMax_ >= 12.0f)
                    --this.fLevelTimeMax_;
                // The wave length drops one second per wave while it is at least 12, giving 20,
                // 19, ... down to 11. Every tenth wave adds one to iEnemyLimit, so wave 10 runs
                // with length 11 and limit 6; since 11 / 6 ≈ 1.8, the monster timer fires on every
                // second tick.
                if(this.iWave_ % 10 == 0)
                {
                    ++this.iEnemyLimit;
                }

                //! 몬스터 생성
                cUnit pMonster = this.CreateEnemy(UnityEngine.Random.Range(3, 4));
                if(pMonster != null)
                {
                    cEnemy pEnemy = pMonster as cEnemy;
                    pEnemy.SetEnemyBuildUp();
                }

                //! 보스 생성
                bBoss = false;
                switch (this.mode_)
                {
                    case eGAMEMODE.StoryMode:
                        // The boss spawns as the new wave reaches the map's wave count, so it
                        // appears in the final wave.
                        bBoss = (this.iWave_ >= curruntMap_.iWave);
                        break;
                    case eGAMEMODE.RankMode:
                        // Rank mode spawns a boss on waves 8, 16, 24 and so on, and sets the fight
                        // level to the wave number every wave.
                        if (this.iWave_ % 8 == 0)
                        {
                            bBoss = true;
                        }

                        //! 게임 레벨 세팅 -> + 5 Level
                        this.pFightMgr_.iGameLevel_ = this.iWave_;
                        break;
                }
                if(bBoss)
                {
                    cUnit pBoss = this.CreateBoss();
                    if(pBoss != null)
                    {
                        cEnemy pBossEnemy = pBoss as cEnemy;
                        pBossEnemy.SetEnemyBoss();
                        this.mainUi_.SetBossData(pBossEnemy);                       
                    }
                }        

                //! Score
                gScore.SetScore(eGetScroe.GameWave, 1);

                // At wave end, each call either picks a new recruit (replacing one still pending)
                // or, when the limit was already reached, clears the pick and the count.
                this.AttachHero();
                this.AttachHidden();
            }
            else
            {
                // Each unpaused tick adds one second to all three spawn timers before testing
                // them, and to the wave clock only after. With a 20 second wave the clock first
                // exceeds 20 after 21 ticks.
                ++this.fCreateHeroTime_;
                ++this.fCreateMonsterTime_;
                ++this.fCreateHiddenTime_;

                //! 몬스터 생성 조건
                if (this.fCreateMonsterTime_ >= this.fLevelTimeMax_/this.iEnemyLimit)
                {
                    // Integer Random.Range(1, 3) yields 1 or 2, so each timed spawn makes one or
                    // two chained enemies.
                    this.CreateEnemy(UnityEngine.Random.Range(1, 3));
                }

                //! 영웅 생성 조건
                if (this.fCreateHeroTime_ >= this.fLevelTimeMax_/this.iHeroLimit)
                {
                    this.CreateHero();
                }

                if (this.fCreateHiddenTime_ >= this.fLevelTimeMax_/this.iHiddenLimit)
                {
                    this.CreateHidden();
                }

                ++this.fLevelTime_;
            }
        }//while
    }//func : BattleProgress
    #endregion

    #region RequestMessege
    public override void RequestMessege(IMessage _msg)
    {
        switch (_msg.ID)
        {
            #region Battle

            // 비상
            case EMessageType.ET_Emergency:
                this.emergencyUi_.SetEmergencyType(((MSG_Emergency)_msg).type_);
                break;
            // 게임 정지 풀림
            case EMessageType.ET_GamePause:
                break;
            // 게임 오버
            case EMessageType.ET_GameOver:
                this.GameOver();
                break;
            // 게임 클리어
            case EMessageType.ET_GameClear:
                this.GameClear();
                break;

            // 게임 시작
            case EMessageType.ET_GameStart:
                // ET_GameStart and ET_Battle_ReStart both take this path, placing a fresh starting
                // unit and starting a new BattleProgress loop.
                this.GameStart();
                break;
            // 회화 중지
            case EMessageType.ET_GameTalkEnd:
                MSG_GameTalkEnd talk = (MSG_GameTalkEnd)_msg;
                this.TalkEnd(talk.iTalkKey_, talk.type_);
                break;

            // 아이템 리플레시
            case EMessageType.ET_InventoryRefresh:
                UiManager.Instance.Show(uBase.eType.CommonInven);
                break;
            //! 스킬 실행
            case EMessageType.ET_Battle_SkillStart:
                this.SkillStart(((MSG_BattleSkillStart)_msg).target_);
                break;
            //! 비상 -> 원하는 UI
            case EMessageType.ET_UiActive:
                MSG_UiActive uiActiveMsg = (MSG_UiActive)_msg;
                switch (uiActiveMsg.type_)
                {
                    // 상점
                    case uBase.eType.CommonShop:
                        // A shop request refreshes the inventory only while the progress UI is
                        // active.
                        if (this.mainUi_.IsActive())
                        {
                            this.mainUi_.SetInventory();
                        }
                        break;
                }
                break;

            // 게임 내의 변화
            // 버프링크
            case EMessageType.ET_Battle_LinkMax:
                this.mainUi_.HeroLinkMax();
                break;
            // 히로인 변화
            case EMessageType.ET_Battle_FeverTime:
                uGameStart ui       = UiManager.Instance.Show(uBase.eType.GameStart) as uGameStart;
                ui.GameStart(eGAMESTARTTYPE.FeverTime);
                break;
            // 히로인의 변화
            case EMessageType.ET_Battle_HeroPos:
                MSG_BattleHeroPos pos = (MSG_BattleHeroPos)_msg;
                this.mainUi_.SetHeroPos(pos.dir_, pos.target_);
                break;
            // 맵 재시작
            case EMessageType.ET_Battle_ReStart:
                this.GameStart();
                break;
            #endregion//배틀

            #region 공통
            //! back
            case EMessageType.ET_KeyEscape:
                // Escape on the progress screen, or with no tracked UI, opens the pause menu.
                // Otherwise the tracked UI handles back, and tracking resets to MAX whatever
                // BackEvent reports.
                switch (GraphicSystem.curruntUiType_)
                {
                    case uBase.eType.GameProgress:
                    case uBase.eType.MAX:
                        this.mainUi_.ButtonPause();
                        break;
                    default:
                        UiManager.Instance.BackEvent(GraphicSystem.curruntUiType_);
                        GraphicSystem.curruntUiType_    = uBase.eType.MAX;
                        break;
                }
                break;

            #endregion//공통
        }
    }//func : RequestMessege

    #region 게임 프로세스 변경
    /// <summary>
    /// 시작 회화 체크
    /// </summary>
    void GameTalkCheck()
    {
        uGameStart ui = UiManager.Instance.GetUI(uBase.eType.GameStart) as uGameStart;

        switch (this.mode_)
        {
            case eGAMEMODE.StoryMode:
                // When the map has an opening talk, the banner is shown here only when the
                // previous scene was also the game scene; otherwise TalkEnd shows it once a
                // TalkStart talk ends.
                if (this.curruntMap_.iTalkStart_ > 0)
                {
                    if (GraphicSystem.Instance.prevSceneID_ == eSCENEID.GAME)
                    {
                        ui.GameStart(eGAMESTARTTYPE.GameStart);
                    }
                }
                else
                {
                    ui.GameStart(eGAMESTARTTYPE.GameStart);
                }
                break;
            case eGAMEMODE.RankMode:
                ui.GameStart(eGAMESTARTTYPE.GameStart);
                break;
        }
    }//func : GameTalkCheck

    /// <summary>
    /// 게임 시작
    /// </summary>
    void GameStart()
    {
        // With swipe control, the selector popup is shown first and GameStartComplete runs when
        // the popup calls connectEvent_; other control types start at once.
        if(SaveInfo.GetControlType() == eCONTROLTYPE.Swife)
        {
            uGameControlSelector ui = UiManager.Instance.GetUI(uBase.eType.ControllSelector) as uGameControlSelector;
            ui.Show();

            ui.connectEvent_ = this.GameStartComplete;
        }
        else
        {
            this.GameStartComplete(true);
        }
    }//func : GameStart
    /// <summary>
    /// Each call places a new starting unit and starts another BattleProgress coroutine, which runs
    /// until the game-end flag or StopAllCoroutines.
    /// </summary>
    void GameStartComplete(bool bOk)
    {
        //! 게임 진행 UI
        this.mainUi_.Show();
        UiManager.Instance.Show(uBase.eType.GameSkill);

        //! 심장 던전에서 영입한 영웅 배치 -> 첫번째 위치 (내 위치에)
        this.CreateStartUnit();

        //! 흐름 시작
        StartCoroutine(this.BattleProgress());

        //! UI 리셋
        GraphicSystem.curruntUiType_ = uBase.eType.MAX;
    }//func : GameStartComplete
    #endregion//게임 프로세스 변경

    #region 게임 끝
    void GameOver()
    {
        //! game ui 끄기
        UiManager.Instance.Hide(uBase.eType.GameProgress);
        UiManager.Instance.Hide(uBase.eType.GameSkill);

        uGameResult ui = UiManager.Instance.GetUI(uBase.eType.GameResult) as uGameResult;
        ui.SetMapClear(false);
        // The result screen receives the map and the wave reached, marked as not cleared.
        ui.SetMapData(this.curruntMap_, this.iWave_);
        ui.ProcessStart();

        //! 쿠르틴 초기화
        this.fLevelTime_        = 0;
        // Back to the 20 second wave length Initialize starts with, for a restart.
        this.fLevelTimeMax_     = 20f;

        this.StopCoroutine(this.BattleProgress());
        // StopAllCoroutines is what ends the running BattleProgress loop and any skill sequence on
        // this scene object.
        this.StopAllCoroutines();

        AudioManager.Instance.StopBgm();
        AudioManager.Instance.PlaySfx("BattleLose");
    }//func : GameOver

    void GameClearEventEnd()
    {
        // Restores the speed lowered when the last wave ended, then shows the clear banner.
        GameSystem.Instance.SetGameSpeed(eGAMESPEED.Normal);

        uGameStart ui = UiManager.Instance.Show(uBase.eType.GameStart) as uGameStart;
        ui.GameStart(eGAMESTARTTYPE.GameClear);
    }//func : GameClearEventEnd
    void GameClear()
    {
        Debug.Log("StageClear");

        //! game ui 끄기
        UiManager.Instance.Hide(uBase.eType.GameProgress);
        UiManager.Instance.Hide(uBase.eType.GameSkill);

        uGameResult ui = UiManager.Instance.GetUI(uBase.eType.GameResult) as uGameResult;
        // Same result flow as GameOver but marked as cleared; the wave timers are not reset here.
        ui.SetMapClear(true);
        ui.SetMapData(this.curruntMap_, this.iWave_);
        ui.ProcessStart();

        //! 루틴 끝
        this.StopCoroutine(this.BattleProgress());
        this.StopAllCoroutines();
    }//func : GameClear
    #endregion//게임 끝

    #region 회화
    void TalkEnd(int _iTalkIndex, eTALKTYPE _type)
    {
        TalkData data = DataTable.Instance.GetTalkTable(_iTalkIndex);
        if(data != null)
        {
            // When the talk row exists, its type overrides the type carried by the message.
            _type = data.talkType_;
        }

        switch (_type)
        {
            // Ending an opening talk shows the start banner that GameTalkCheck held back; ending a
            // closing talk shows the new-hero screen for this map.
            case eTALKTYPE.TalkStart:
                uGameStart ui = UiManager.Instance.Show(uBase.eType.GameStart) as uGameStart;
                ui.GameStart(eGAMESTARTTYPE.GameStart);
                break;
            case eTALKTYPE.TalkEnd:
                uGameNewHero newHero = UiManager.Instance.Show(uBase.eType.GameNewHero) as uGameNewHero;
                newHero.SetNewHero(this.curruntMap_);
                break;
        }
    }//func : TalkEnd

    #endregion//회화

    #endregion //RequestMessege

    #region 유물 체크
    void ArtifactCheck()
    {
        // Rolled once at each wave end after monsters are cleared; on success, one artifact reward
        // goes to MoverManager's main character.
        if (Local.GetProbability(100, 2))
        {
            FightManager.Inst.PushRewardScore(eGetRewardScore.Artifact, 1, this.pMoverMgr_.mainCharacter_);
        }
    }
    #endregion
}//class : cGameScene
