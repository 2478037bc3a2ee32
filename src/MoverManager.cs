/*
 * Keeps the battle's movers in three lists and moves the camera toward a watched unit. The lists
 * are free heroes, monsters and the linked chain led by the player's main unit. Creation requests
 * load a unit, place it on a tile and file its mover as a monster or a hero. LinkHero either moves
 * a touched hero to the tail of the chain or consumes it to evolve a matching chain member or fire
 * that member's skill. connectList_ is kept leader first, so its last entry is the tail that new
 * links attach to. SetLeaderMover and LeaderMoverChange set and rotate the head, and the destroy
 * methods empty the lists at the end.
 */
using UnityEngine;
using System.Collections.Generic;
using Messaging;

public class MoverManager  {

    #region	### Access-Iterators ###
    /// <summary>
    /// The unit the camera follows; LateUpdate falls back to the main character when it is null,
    /// and LeaderMoverChange clears it so the camera moves to the new leader.
    /// </summary>
    public cUnit LookUnit
    {
        get;
        set;
    }

    private static MoverManager instance_ = null;
    /// <summary>
    /// Created lazily as a plain object rather than a component, so Unity does not call its Update
    /// or LateUpdate on its own.
    /// </summary>
    public static MoverManager Inst
    {
        get
        {
            if (instance_ == null)
            {
                instance_ = new MoverManager();
            }
            return instance_;
        }
    }
    #endregion

    #region ### Variables ###
    private cTile tileObject_;
    /// <summary>
    /// Head of the chain; mainCharacter_ is its unit and moverControll_ is the control component on
    /// its GameObject.
    /// </summary>
    public cMover mainMover_;
    public cUnit mainCharacter_;
    public cMoveControl moverControll_;

    public List<cMover> heroList_ = new List<cMover>();
    public List<cMover> monsterList_ = new List<cMover>();
    /// <summary>
    /// Chain members in link order; a mover leaves heroList_ when it joins here.
    /// </summary>
    public List<cMover> connectList_ = new List<cMover>();
    #endregion

    #region ### GamLoop-Functions ###
    public MoverManager():base()
    {
    }

    public cTile TileObject
    {
        get { return tileObject_; }
        set { tileObject_ = value; }
    }

    public void Update()
    {
    }

    /// <summary>
    /// Eases the camera toward the watched unit, offset 100 units down. At 60 fps the factor is
    /// about 0.083, so each frame closes roughly 8% of the remaining gap.
    /// </summary>
    public void LateUpdate()
    {
        if( mainCharacter_ == null )
            return;

        if (LookUnit == null)
            LookUnit = mainCharacter_;

        if (LookUnit != null)
        {
            Camera cam = CameraManager.Instance.oCam;

            Vector3 oldPos = cam.transform.localPosition;
            Vector3 newPos = LookUnit.trans_.localPosition;
            newPos.y -= 100.0f;
            cam.transform.localPosition = Vector3.Lerp(oldPos, newPos, Time.deltaTime * 5.0f);
        }
    }

    public void Terminate()
    {
        DestroyMover();
    }
    #endregion

    /// <summary>
    /// Turns off automatic movement, flags the mover as connected, appends it once and drops it
    /// from the hero list. Callers set the prev/next links before this.
    /// </summary>
    private void AddConnectList(cMover _mover)
    {
        if( _mover == null )
            return;

        _mover.SetAuto(false);
        _mover.IsConnect = true;

        if (connectList_.Contains(_mover) == false)
            connectList_.Add(_mover);

        if (heroList_.Contains(_mover))
            heroList_.Remove(_mover);
    }

    /// <summary>
    /// Linear search by Iindex_; returns the first chain mover that matches, or null.
    /// </summary>
    public cMover FindConnectMover( int _iIndex )
    {
        for( int i = 0; i < connectList_.Count; i++ )
        {
            cUnit c = connectList_[i].m_characterInfo_;
            if( _iIndex == c.Info.Iindex_)
                return connectList_[i];
        }

        return null;
    }

    #region ### Liked To Hero-Methods ###
    public void AddMonsterList( cMover _mover )
    {
        if( monsterList_.Contains(_mover) == false )
            monsterList_.Add(_mover);
    }

    public void AddHeroList( cMover _mover )
    {
        if (heroList_.Contains(_mover) == false)
            heroList_.Add(_mover);
    }

    /// <summary>
    /// Only sets the child's previous mover and the parent's next mover. Any old next of the parent
    /// is not unlinked, so the parent passed is the chain tail.
    /// </summary>
    public void ConnectMover(cMover _mover, cMover _parentMover)
    {
        _mover.SetAuto(false);
        _mover.SetPrevMover(_parentMover);
        _parentMover.m_nextMover_ = _mover;
    }

    /// <summary>
    /// Summons, unspawned units and null movers are ignored.
    /// </summary>
    public void LinkHero( cMover _mover )
    {
        if( _mover == null )
            return;

        cUnit c = _mover.m_characterInfo_;
		if (c.Info.unitType_ == eUNITTYPE.Summon)
			return;

        if( !c.Spawn )
            return;

        // A mover already in the chain is never linked twice. Outside fever, one sitting on the
        // leader's next tile is marked dead.
        if (connectList_.Contains(_mover))
        {
            if( FightManager.Inst.Fever.isFever == true )
            {
            }
            else if( mainCharacter_.Mover.iNextTile == _mover.iNowTile )
            {
                _mover.IsDead = true;   // 이미 연결 되었던 타일은 진행 방향에 있으면 사라짐.
            }
            
            return;
        }

        // 타일 연결 제한.
        int iMaxCount = (int)gUpgrade.GetPower(eUPGRADE.LINKCOUNT);
        // Checked before this hero is added. With a limit of 4 and 4 linked, a new hero is
        // refused.
        bool isFull = connectList_.Count >= iMaxCount;

        if (heroList_.Contains(_mover))
        {
            
            // 1. 히든영웅일 경우 히든 영웅 진화
            if (c.Info.unitType_ == eUNITTYPE.Hidden)
            {
                // Same hidden hero already linked: the touched copy is consumed and the linked
                // copy fires its skill.
                cUnit eqlUnit = GetEqulsIndex(c);
                if( eqlUnit != null )
                {// 중복없이 한개 일 경우.
                    c.IsDead = true;
                    GraphicSystem.Instance.PushMessege(new MSG_BattleSkillStart(eqlUnit));
                }
                else
                {
                    if (isFull == true)
                    {
                        _mover.IsDead = true;
                        GraphicSystem.Instance.PushMessege(new MSG_HeroLinkMax());
                        return;
                    }
                    c.SendMessage("MainConnectSuccess");
                    // 효과 연출.
                    GraphicSystem.Instance.PushMessege(new MSG_BattleSkillStart(c));
                    gScore.SetScore(eGetScroe.ConnectHero, 1);
                }
                
            }
            else
            {
                // 2. 동일 클래스 영웅 진화
                cUnit eqlClass = GetEqulsClass(c);
                // A hero of the same class in the chain is evolved, or fires its skill, and this
                // one is consumed.
                if( eqlClass != null )
                {
                    CreateEvolutionHero(eqlClass);
                    c.IsDead = true;
                }
                else
                {
                    if (isFull == true)
                    {
                        c.IsDead = true;
                        GraphicSystem.Instance.PushMessege(new MSG_HeroLinkMax());
                        return;
                    }
                    c.SendMessage("MainConnectSuccess");
                    gScore.SetScore(eGetScroe.ConnectHero, 1);
                }
            }

            // Uses the count before this hero joins, so linking to a chain of 3 adds 30.
            gScore.SetScore(eGetScroe.Score, 10 * connectList_.Count);

            string heroName = DataTable.Instance.GetObjectString(c.Info.iName_);
            string desc = string.Format(DataTable.Instance.GetSystemString(63), heroName);
            GraphicSystem.Instance.PushMessege(new MSG_AlertView(desc, eALERTTYPE.Normal));// 연결 영웅 팝업.
            gMission.AddMission(eQUESTTYPE.Link, (int)c.Info.unitClass_, 1);
            heroList_.Remove(_mover);
        }
        // Runs even for a hero outside heroList_, but not for one just marked dead as used up.
        // It assumes connectList_ is not empty, meaning a leader has been set.
        if (c.IsDead == false)
        {
            // The previous tail becomes this mover's parent, and AddConnectList then appends it so
            // it becomes the new tail.
            ConnectMover(_mover, connectList_[connectList_.Count - 1]);
            AddConnectList(_mover);
        }
        AudioManager.Instance.PlaySfx("HeroConnect");
    }

    /// <summary>
    /// i++ in the condition with i-1 as the index visits 0 to Count-1. With 2 members it checks
    /// indices 0 and 1 and stops at i == 2. Returns the first unit whose Iindex_ matches, or null.
    /// </summary>
    public cUnit GetEqulsIndex(cUnit _currunt)
    {
        int i = 0;
        while( i++ < connectList_.Count)
        {
            cUnit ConnectUnit = connectList_[i-1].m_characterInfo_;
            if( _currunt.Info.Iindex_ == ConnectUnit.Info.Iindex_ )
            {
                return ConnectUnit;
            }
        }

        return null;
    }

    /// <summary>
    /// Same walk as GetEqulsIndex, matching on unitClass_ instead.
    /// </summary>
    public cUnit GetEqulsClass(cUnit _currunt)
    {
        int i = 0;
        while (i++ < connectList_.Count)
        {
            cUnit ConnectUnit = connectList_[i - 1].m_characterInfo_;
            if (_currunt.Info.unitClass_ == ConnectUnit.Info.unitClass_)
            {
                return ConnectUnit;
            }
        }

        return null;
    }

    /// <summary>
    /// Non-HeroData units are ignored. Rank 2 and above only fires the skill. An evolution ID of 0
    /// or below, or a missing table row, changes nothing. Otherwise the unit's data is swapped for
    /// the evolved hero's.
    /// </summary>
    public void CreateEvolutionHero(cUnit _unit)
    {
        HeroData hero = _unit.Info as HeroData;
        if (hero == null)
            return;

        if (hero.iRank_ >= 2)
        {
            GraphicSystem.Instance.PushMessege(new MSG_BattleSkillStart(_unit));
            return;// 전설급의 영웅은 진화없음.
        }

        if (hero.iEvolutionID_ <= 0)
            return;

        HeroData evHero = DataTable.Instance.GetHeroTable(hero.iEvolutionID_);
        if (evHero != null)
        {
            _unit.SetInfo(evHero);
            _unit.SendMessage("MainConnectSuccess");
            GraphicSystem.Instance.PushMessege(new MSG_BattleSkillStart(_unit));
        }
    }
    #endregion

    #region ### Edit-Methods ###

    /// <summary>
    /// Copies the three direction fields from the current leader so the new leader keeps the same
    /// heading.
    /// </summary>
    public void ChangeDirection( cMover _nextMover )
    {// 나가는 타일의 정보를 다음 타일에 넘김.
        if( _nextMover != null )
        {
            _nextMover.direction_ = mainMover_.direction_;
            _nextMover.next_direction_ = mainMover_.next_direction_;
            _nextMover.prev_direction_ = mainMover_.prev_direction_;
        }
    }

    public void SetLeaderMover( cMover _pNewMover )
    {
        if( _pNewMover == null )
            return;

        // mainCharacter_ is still the old leader here (a destroyed one from an earlier battle
        // reads as null), so its cMoveControl is the one removed; at once, or its Update in this
        // frame would unlink the old leader from the chain it now follows (LeaderMoverChange).
        if( mainCharacter_ != null )
            Object.DestroyImmediate(mainCharacter_.GetComponent<cMoveControl>());

        mainMover_ = _pNewMover;
        mainCharacter_ = _pNewMover.m_characterInfo_;

        // The head has no predecessor; a missing cMoveControl is added below.
        _pNewMover.m_prevMover_ = null;
        moverControll_ = _pNewMover.go_.GetComponent<cMoveControl>();
        
        if (!moverControll_)
            moverControll_ = _pNewMover.go_.AddComponent<cMoveControl>();

        mainCharacter_.SetCharacterState(eCHARACTERSTATE.Waking);

        AddConnectList(mainMover_);
    }

    /// <summary>
    /// Refused while paused, while the leader attacks (warning), or when it has no next mover
    /// (error). Otherwise the chain A-B-C becomes B-C-A.
    /// </summary>
    public void LeaderMoverChange()
    {
        if (mainMover_ == null)
            return;

        if (GameSystem.isGamePause_ == true)
            return;

        cUnit mainUnit = mainMover_.m_characterInfo_;
        if (mainUnit.State == eCHARACTERSTATE.Attack)
        {
            string desc = DataTable.Instance.GetSystemString(107);
            GraphicSystem.Instance.PushMessege(new MSG_AlertView(desc, eALERTTYPE.Warning));
            //손가락 다운 사운드. 정지한 오브젝트 터치 사운드.
            AudioManager.Instance.PlaySfx("UiBlockSelect");
        }
        else if( mainMover_.m_nextMover_ == null )
        {
            string desc = DataTable.Instance.GetSystemString(59);
            GraphicSystem.Instance.PushMessege(new MSG_AlertView(desc, eALERTTYPE.Error));
            AudioManager.Instance.PlaySfx("UiBlockSelect");
        }
        else
        {
            cMover oldMover = mainMover_;
            cMover newMover = mainMover_.m_nextMover_;

            // Must run before SetLeaderMover, because it reads mainMover_ while it is still the
            // old leader.
            ChangeDirection(newMover);

            // Splices A out so B has no predecessor. Removing A first also makes the list's last
            // entry C rather than A, and lets AddConnectList append A again.
            RemoveConnectList(oldMover);

            SetLeaderMover(newMover);

            ConnectMover(oldMover, connectList_[connectList_.Count - 1]);
            AddConnectList(oldMover);
            //손가락 다운 사운드. 이동 제한 및 성공 사운드.
            AudioManager.Instance.PlaySfx("HeroConnect");
        }

        LookUnit = null;
    }

    /// <summary>
    /// Returns null when the loaded object has no cUnit; otherwise the unit is initialised for
    /// battle and placed on the given tile.
    /// </summary>
    public cMover LoadMover(eOBJECT _ID, int _start)
    {
        cBaseObject obj = ObjectManager.Instance.LoadBaseObject(_ID);
        cUnit unit = obj as cUnit;

        if (unit != null)
        {
            unit.SetBattleInit(FightManager.Inst);
            unit.Mover.InitPosition(_start);
            return unit.Mover;
        }

        return null;
    }

    /// <summary>
    /// The death effect and the next GetDie pool object read the unit first. The mover then leaves
    /// every list, and the unit's GameObject is destroyed.
    /// </summary>
    public void DeadUnit(cUnit _pUnit)
    {
        cEffect effect = ObjectManager.Instance.LoadEffect(_pUnit.Info.die_, true, 1);
        if (effect)
            effect.SetCharacter(_pUnit);

        cBasePools GetDie = ObjectManager.Instance.GetObjectPool(eOBJECTPOOL.GetDie);
        GetDie.SetCharacter(_pUnit);

        DestroyMover(_pUnit.Mover);
        ObjectManager.Instance.RemoveCloneObject(_pUnit);
    }

    /// <summary>
    /// Enemies go to monsterList_, summons to no list, and every other type to heroList_. Data is
    /// applied only when a mover was created.
    /// </summary>
    public cMover RequestCreatingMover( eUNITTYPE _type, UnitData _data, int _iStartIndex = 0 )
    {
        cMover mover = null;
        switch (_type)
        {
            case eUNITTYPE.Enemy:
                mover = CreateIndexingMover(eOBJECT.Enemy, _iStartIndex);
                monsterList_.Add(mover);
                break;

            case eUNITTYPE.Summon:
                mover = CreateIndexingMover(eOBJECT.Summon, _iStartIndex);
                break;

            default:
                mover = CreateIndexingMover(eOBJECT.Hero, _iStartIndex);
                heroList_.Add(mover);
                break;
        }

        if (mover != null)
            mover.m_characterInfo_.SetInfo(_data);

        return mover;
    }

    /// <summary>
    /// Returns null when the table has no row for this type and ID.
    /// </summary>
    public cMover RequestCreatingMover(eUNITTYPE _type, int _iID, int _iStartIndex = 0)
    {
        UnitData data = DataTable.Instance.GetUnitTable(_type, _iID);
        if (data == null)
            return null;

        return RequestCreatingMover(_type, data, _iStartIndex);
    }

    /// <summary>
    /// A start index of 0 or less picks a random tile, so 0 gives a random tile and 7 gives tile 7.
    /// TileObject must be set.
    /// </summary>
    private cMover CreateIndexingMover(eOBJECT _ID, int _iStartIndex = 0)
    {
        int iStartIndex = 0;

        // 타일 시작 위치 결정.
        if (_iStartIndex <= 0)
            iStartIndex = TileObject.GetRandomTileIndex();
        else
            iStartIndex = _iStartIndex;

        return LoadMover(_ID, iStartIndex);
    }

    /// <summary>
    /// Only removes the mover from the lists; its GameObject is left alone.
    /// </summary>
    public void DestroyMover(cMover _mover)
    {
        if (_mover == null)
            return;

        if (heroList_.Contains(_mover))
        {
            heroList_.Remove(_mover);
        }

        if (connectList_.Contains(_mover))
            connectList_.Remove(_mover);

        if (monsterList_.Contains(_mover))
            monsterList_.Remove(_mover);

        _mover = null;
    }

    /// <summary>
    /// Destroys each mover's GameObject, then empties the list.
    /// </summary>
    private void DestroyMoverList(ref List<cMover> _list)
    {
        foreach (cMover mover in _list)
        {
            if (mover != null)
                GameObject.Destroy(mover.go_);
        }
        _list.Clear();
    }

    /// <summary>
    /// Tears down every mover GameObject and the tile object.
    /// </summary>
    public void DestroyMover()
    {
        DestroyMoverList(ref heroList_);
        DestroyMoverList(ref connectList_);
        DestroyMoverList(ref monsterList_);

        if (tileObject_)
            GameObject.Destroy(tileObject_.gameObject);
    }

    /// <summary>
    /// Joins the neighbours so that A-B-C minus B becomes A-C, then clears B's links and flag. Does
    /// nothing if the mover is not linked.
    /// </summary>
    public void RemoveConnectList(cMover _mover)
    {
        if (connectList_.Contains(_mover))
        {
            cMover prevMover = _mover.m_prevMover_;
            cMover nextMover = _mover.m_nextMover_;

            if (prevMover != null)
                prevMover.m_nextMover_ = nextMover;

            if (nextMover != null)
                nextMover.m_prevMover_ = prevMover;

            connectList_.Remove(_mover);

            _mover.IsConnect = false;

            _mover.m_prevMover_ = null;
            _mover.m_nextMover_ = null;
        }
    }

    #endregion
}
