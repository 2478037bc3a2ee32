/*
 * Base behaviour for every battle unit. It holds the unit's stat record and drives its chain
 * mover, sprite animation, facing and fade-in, and it runs the unit's attacks and skills. Each
 * frame, Update first handles death, either relinking the mover chain or promoting the next unit
 * to leader or ending the game; it then updates depth, fade-in, highlight and movement. Attacks
 * run as a coroutine that searches for targets through FightManager and calls AttackAction, which
 * fires missiles or resolves the hit in ActionEnd. Skills go StartSkill → ClassSkillAction →
 * SkillAction → SkillEnd, and HP changes go out as tagPairHp records to
 * FightManager.UpdateHpByCritical. Start reads Info.fScale_, so SetInfo must have set Info by
 * then.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

using Messaging;

public abstract class cUnit : cBaseObject
{
    #region Property
    /// <summary>
    /// These style multipliers stay at 1.0 unless SetAbillity overrides them for Bow or Magician.
    /// fAttackAdd_ scales only the ATKBUFF part of attack, and fSpdAdd_ scales only the haste part
    /// of speed.
    /// </summary>
    private float fAttackAdd_   = 1.0f;
    private float fHpAdd_       = 1.0f;
    private float fSkillAdd_    = 1.0f;
    private float fSpdAdd_      = 1.0f;

    protected Coroutine cAttackStyle_ = null;
    /// <summary>
    /// This is the wait between attack searches in AttackProcess. It is set to null once a one-shot
    /// attack style has fired.
    /// </summary>
    protected WaitForSeconds sAttackUpdate_ = null;
	[SerializeField]
    protected UISprite sprShadow_ = null;

    protected cMover mover_                 = null;
    protected UnitData info_				= null;
    protected bool isDead_                  = false;
    protected bool isColsPossible_          = true;
    private bool isSpawn_                   = false;
    /// <summary>
    /// Holds the last depth given to the sprite, so SetSpriteDepth can skip values that have not
    /// changed.
    /// </summary>
    protected int iDepth_                   = 0;

    #endregion

    #region Interface
    protected FightManager Fight { get; set; }

    protected cUnitHighLight Focus { get; set; }
    protected cBuffControl Buff { get; set; }
    protected cDeBuffControl Debuff { get; set; }

    #endregion

    #region Basic
    protected override void OnDestroy()
    {
        sAttackUpdate_ = null;
		mover_ = null;

        if(Focus != null) Focus.Terminate();
        base.OnDestroy();
    }     

    /// <summary>
    /// Creates the highlight helper and the mover and puts the unit in Idle, not yet spawned and
    /// with no facing; Info is still unset at this point.
    /// </summary>
    protected override void Awake()
    {
        base.Awake();

		Focus					= new cUnitHighLight(this);
        
        PushFrame               = 0.0f;
        Spawn                   = false;
        State                   = eCHARACTERSTATE.Idle;
        DirSprite               = eDIRECTIONSPRITE.MAX;
        mover_                  = new cMover(this);
    }
	/// <summary>
	/// Attaches a head object if none was assigned, starts movement, and applies the table scale
	/// facing right.
	/// </summary>
	protected override void Start()
	{
        if(!Head)
        {
            Head = ObjectManager.Instance.LoadBaseObject(eOBJECT.UnitHead) as cUnitHead;
            Head.SetCharacter(this);
        }
        Mover.StartMove();
        trans_.localScale = Vector3.one * (Info.fScale_);

        UpdateSpriteDirection(eDIRECTIONSPRITE.RIGHT);
	}
    protected virtual void Update()
    {
		// Death set by UpdateHp is handled here, ahead of the pause check, so it is processed even
		// while the game is paused.
		if(IsDead)
        {
            AudioManager.Instance.PlaySfx("UnitDeath");

            MoverManager pMoverManager = MoverManager.Inst;
			// If the leader dies with no follower, the game ends. Otherwise the next mover takes
			// over as leader, and its unit fades in again because Spawn is set to false.
			if(pMoverManager.mainCharacter_ == this)
            {   
				cMover pChangerMover = mover_.m_nextMover_;
				if(pChangerMover == null)
				{
					pMoverManager.DeadUnit(this);
					GraphicSystem.Instance.PushMessege(new Msg_GameOver());
					return;
				}
				else
				{
					// The follower takes over the old leader's direction and becomes the leader;
					// the camera shakes, the emergency overlay shows, and the equipped fight items
					// are reset.
					pMoverManager.ChangeDirection(pChangerMover);
					pMoverManager.DeadUnit(this);

					pMoverManager.SetLeaderMover(pChangerMover);
					pChangerMover.m_characterInfo_.Spawn = false;
					
					GraphicSystem.Instance.PushMessege(new Msg_CameraShake(eCAMERATYPE.Objects, 0.15f, 0.15f, 0.1f));					
					GraphicSystem.Instance.PushMessege(new MSG_Emergency(eEMERGENCYTYPE.Emergency));
                    FightManager.Inst.EquipItem.ResetItem();
                }
			}
			else
			{
                // A dying follower is unlinked from the doubly linked mover chain by joining its
                // two neighbours, and the unit behind it is set to Waking.
                cMover pPrevMover = mover_.m_prevMover_;
                cMover pNextMover = mover_.m_nextMover_;

				pMoverManager.DeadUnit(this);
                if( pPrevMover != null)
                    pPrevMover.m_nextMover_ = pNextMover;
				if(pNextMover != null)
                {
                    pNextMover.m_prevMover_ = pPrevMover;
					pNextMover.m_characterInfo_.SetCharacterState(eCHARACTERSTATE.Waking);
				}

				// The camera shake and the emergency overlay fire only when the dead unit was part
				// of the connected chain.
				if(Mover.IsConnect)
				{
					GraphicSystem.Instance.PushMessege(new Msg_CameraShake(eCAMERATYPE.Objects, 0.15f, 0.15f, 0.1f));
					GraphicSystem.Instance.PushMessege(new MSG_Emergency(eEMERGENCYTYPE.Emergency));
				}
			}
        }

        if(GameSystem.isGamePause_)
            return;

        if(PushFrame > 0.0f)
			PushFrame -= Time.deltaTime;
        
		// Depth falls as y rises, so units lower on screen draw on top. For example, y = -320
		// gives depth 32 and y = 100 gives -10.
		int depth = -(int)(trans_.localPosition.y * 0.1f);
        SetSpriteDepth(depth);
        ResetColor();
        
        // This is the fade-in: alpha rises by half of deltaTime each frame until SpriteAlpha snaps
        // it to 1 at 0.8. Starting from 0, that takes about 1.6 seconds.
        if(Spawn == false && SpriteAlpha(Time.deltaTime * 0.5f))
        {
            Spawn = true;
        }

		{
			Focus.Update();
		}
        Mover.Update();
    }
#endregion

    #region Attack
    public virtual void SetBattleInit(FightManager _instance)
    {
        Fight   = _instance;        
    }

    /// <summary>
    /// Casts the unit's class skill and returns 0 when Debuff.IsImpossoble holds or there is no
    /// skill or table row. It returns 1.0 when a KILL solo skill found a target, and 0.1 in every
    /// other case.
    /// </summary>
    public float StartSkill()
    {
        if(Debuff.IsImpossoble())
            return 0.0f;

        if(Info.pSkill_ == null)    return 0.0f;

        SkillData pSkillData = DataTable.Instance.GetSkillTable(Info.pSkill_.iID_);
        if(pSkillData == null)      return 0.0f;

        eSKILLTYPE ClassSkillType = (eSKILLTYPE)pSkillData.iType_;
        if(pSkillData != null && ClassSkillType != eSKILLTYPE.MAX)
        {
            bool bFind = false;
            ClassSkillAction(pSkillData, out bFind);

			// Heroes get ResetUnit scheduled after their dwell time plus the RANKTIME upgrade
			// power, for example 5 + 2 = 7 seconds. Cancelling first restarts the timer when the
			// skill is cast again before it runs out, and a sum of 0 or less schedules nothing.
			if(info_.unitType_ == eUNITTYPE.Hero)
			{
				HeroData pHeroData			= Info as HeroData;
				if(pHeroData != null)
				{
					CancelInvoke("ResetUnit");
					float fDwellTime		= pHeroData.fDwelltime_ + gUpgrade.GetPower(eUPGRADE.RANKTIME);
					if(fDwellTime > 0.0f)
					{
						Invoke("ResetUnit", fDwellTime);
					}
				}
			}

            if(pSkillData.iType_ == (int)eSKILLTYPE.SOLO)
            {
                eSOLOSKILLTYPE pSolo = (eSOLOSKILLTYPE)pSkillData.iID_;
            	switch(pSolo)
                {
                    case eSOLOSKILLTYPE.KILL:
                        
                        if(bFind) return 1.0f;
						break;
					// CHANGE on any unit other than the leader detaches its mover from the
					// connected chain and sends it moving on its own at its table speed.
					case eSOLOSKILLTYPE.CHANGE:
						MoverManager pManager = MoverManager.Inst;
						if(pManager.mainCharacter_ != this)
						{
							pManager.RemoveConnectList(mover_);
							mover_.SetAuto(true, Info.fSpeed_);
						}
						break;
                }
            }
        }
        return 0.1f;
    }
	/// <summary>
	/// Runs from the Invoke in StartSkill. It plays a power-down effect, halts a detached unit
	/// (auto mode at speed 0), sets Waking, and reapplies the hero table row saved in DefaultKey
	/// through SetInfo, which recomputes the stats.
	/// </summary>
	private void ResetUnit()
	{
		cEffect effect		= ObjectManager.Instance.LoadEffect("Powerdown1");
		if(effect)
		{
			effect.SetInfinite(1.2f);
			effect.SetCharacter(this);
		}

		if(!mover_.IsConnect)
		{
			mover_.SetAuto(true, 0.0f);
		}
		State		   = eCHARACTERSTATE.Waking;
		SetInfo(DataTable.Instance.GetHeroTable(DefaultKey));
	}

    /// <summary>
    /// This is the attack loop coroutine. Heroes target monsterList_ and count connectList_ as
    /// friends, Enemy-tagged units swap the two lists, and Heal-style units search their own side.
    /// Each pass waits for sAttackUpdate_, stops when the game ends or the unit dies, skips while
    /// paused or stunned, and hands every target found to AttackAction.
    /// </summary>
    protected IEnumerator AttackProcess(AttackStyle _style)
    {
        MoverManager pMoverManager  = MoverManager.Inst;
        List<cMover> targetList     = pMoverManager.monsterList_;
        List<cMover> friendList     = pMoverManager.connectList_;

        if(go_.tag == "Enemy")
        {
            targetList              = pMoverManager.connectList_;
            friendList               = pMoverManager.monsterList_;
        }        

        while(IsDead == false)
        {
            yield return sAttackUpdate_;

            if(GameSystem.isGameEnd_) yield break;
            if(GameSystem.isGamePause_) continue;
            if(Debuff.IsEquals(eDEBUFFTYPE.STERN))
                continue;

            tagFightSearchTaget pSearch = new tagFightSearchTaget();
            pSearch.fRange_             = _style.fRange_;
            pSearch.iTargetCnt_         = _style.iTargetCnt_;
            pSearch.vPos_               = trans_.localPosition;
            pSearch.isShoot_            = false;

			switch(Info.unitStyle_)
			{
				case eUNITSTYLE.Heal:
					pSearch.list_		= friendList;
					break;
				default:
					pSearch.list_		= targetList;
					break;
			}

            FightManager.Inst.Find_Target(pSearch, AttackAction);
            // A style with fTime_ of 0 or less runs a single search and then ends the coroutine.
            if(_style.fTime_ <= 0.0f)
            {
                sAttackUpdate_ = null;
                yield break;
            }
        }
    }

    /// <summary>
    /// Dispatches the skill by type. GLOBAL goes to FightManager, BUFF lands on this unit's own
    /// buffs, and DEBUFF lands on the opposing side's debuffs unless that side holds IMMUNITY.
    /// Every other type picks targets by iTargetID_ and runs SkillAction on each one. bFind reports
    /// whether a target was found; Leader and Solo targets always count as found.
    /// </summary>
    protected void ClassSkillAction(SkillData _info, out bool bFind)
    {
        bFind = false;
        if(IsDead) return;

        FightManager pFightManager      = FightManager.Inst;
        MoverManager pMoverManager      = MoverManager.Inst;
        List<cMover> targetList         = pMoverManager.monsterList_;
        List<cMover> friendList          = pMoverManager.connectList_;
        // These are the opposing side's side-wide buff and debuff controls, taken from
        // FightManager and swapped for Enemy-tagged units.
        cBuffControl targetBuff         = pFightManager.EnemyBuff;
        cDeBuffControl targetDebuff     = pFightManager.EnemyDebuff;
        if(go_.tag == "Enemy")
        {
            targetList                  = pMoverManager.connectList_;
            friendList                   = pMoverManager.monsterList_;
            targetBuff                  = pFightManager.HeroBuff;
            targetDebuff                = pFightManager.HeroDebuff;
        }
        SkillInfo skill                 = Info.pSkill_;

        switch((eSKILLTYPE)_info.iType_)
        {            
            case eSKILLTYPE.GLOBAL:
                FightManager.Inst.SkillGlobal((eGLOBALSKILL)_info.iID_, this);
                break;
            case eSKILLTYPE.BUFF:
                Buff.PushBuff(_info, GetSpell(), skill.fAttribute_, this);
                break;
            case eSKILLTYPE.DEBUFF:
                if(!targetBuff.IsEquals(eBUFFTYPE.IMMUNITY))
                    targetDebuff.PushDebuff(_info, GetSpell(), skill.fAttribute_, this);
                break;
            default:
                switch((eSKILLTARGET)_info.iTargetID_)
                {
                    case eSKILLTARGET.Connect:
                        tagFightSearchTaget search  = new tagFightSearchTaget();
                        search.fRange_              = skill.fRange_;
                        search.iTargetCnt_          = skill.iTargetCnt_;
                        search.vPos_                = trans_.localPosition;
                        search.isShoot_             = true;
                        search.list_                = friendList;
                        bFind                       = FightManager.Inst.Find_Target(search, SkillAction);
                        break;
                    case eSKILLTARGET.Leader:
                        cUnit pLeader               =  pMoverManager.mainCharacter_;
                        SkillAction(pLeader);
                        bFind                       = true;
                        break;
                    case eSKILLTARGET.Enemy:
                        tagFightSearchTaget search2 = new tagFightSearchTaget();
                        search2.fRange_             = skill.fRange_;
                        search2.iTargetCnt_         = skill.iTargetCnt_;
                        search2.vPos_               = trans_.localPosition;
                        search2.isShoot_            = true;
                        search2.list_               = targetList;
                        bFind                       = FightManager.Inst.Find_Target(search2, SkillAction);
                        break;

                    case eSKILLTARGET.Solo:
                        SkillAction(null);
                        bFind                       = true;
                        break;
                }
                break;
        }
    }

    /// <summary>
    /// The attack effect plays on the attacker even when the target is gone. Bow units launch
    /// iLauncherCnt_ missiles 0.3 s apart, so 3 launchers start at 0, 0.3 and 0.6 s. Magician and
    /// Heal units resolve the hit at once through ActionEnd, and other styles do nothing more here.
    /// </summary>
    protected void AttackAction(cUnit _target)
    {
        InverseSpriteDirection(_target);
        AttackStyle pAttack = Info.pAttack_;
        cEffect pEffect = ObjectManager.Instance.LoadEffect(pAttack.actID_);
        if(pEffect)
        {
            pEffect.SetCharacter(this);
        }

        if(!_target) return;

        switch(info_.unitStyle_)
        {
            case eUNITSTYLE.Bow:
                tagPairHp pPair				= new tagPairHp(this, _target);
                for(int i = 0; i < pAttack.iLauncherCnt_; ++i)
                {
                    eMISSILETYPE missileType                = (eMISSILETYPE)pAttack.iID_;
                    cMissile pMissile           = ObjectManager.Instance.LoadBaseObject(eOBJECT.Missile) as cMissile;
                    pMissile.Initialize(missileType, pPair, pAttack, i * 0.3f);
                }
                break;

            case eUNITSTYLE.Magician:
            case eUNITSTYLE.Heal:
                ActionEnd(_target);
                break;
        }
    }
    /// <summary>
    /// Resolves a direct hit. The pair built from this unit carries minus its attack; Heal units
    /// replace that with plus their attack, so the target is healed rather than hurt.
    /// </summary>
    protected void ActionEnd(cUnit _target)
	{
	    if(!_target) return;
		
		AttackStyle pAttack			= Info.pAttack_;
		if(pAttack == null)			return;

		cEffect pEffect = ObjectManager.Instance.LoadEffect(pAttack.hitID_);
		if(pEffect)
		{
			pEffect.SetCharacter(_target);
		}

		tagPairHp pPair				= new tagPairHp(this, _target);
		switch(Info.unitStyle_)
		{
			case eUNITSTYLE.Heal:
                pPair.fAttribue_	= GetAttack();
                break;
			
			default:
                break;
        }
        FightManager.Inst.UpdateHpByCritical(pPair);
	}

    /// <summary>
    /// Runs the skill on one target found by ClassSkillAction, or on null for Solo targeting,
    /// reading the skill row from the table again.
    /// </summary>
    protected void SkillAction(cUnit _target)
	{
		SkillData skillData			= DataTable.Instance.GetSkillTable(Info.pSkill_.iID_);
		if(skillData == null)		return;

		cEffect pEffect = ObjectManager.Instance.LoadEffect(skillData.actID_);
		if(pEffect)
		{
			pEffect.SetCharacter(this);
		}

		switch((eSKILLTYPE)skillData.iType_)
        {
            case eSKILLTYPE.MAGIC:
				SkillEnd(_target);
                break;

            case eSKILLTYPE.SOLO:
				cRevolve revolve;
				float power;
                eSOLOSKILLTYPE pSolo = (eSOLOSKILLTYPE)skillData.iID_;
                switch(pSolo)
                {
					case eSOLOSKILLTYPE.GIFT:
						SkillEnd(this);

						// GIFT first hits this unit through SkillEnd. It then rewards gold equal
						// to fAttribute_ times the HIDDEN_POWER upgrade level (for example 10 × 3
						// = 30) and 3 to 5 Miracle, since the int Range excludes 6.
						power = Info.pSkill_.fAttribute_ * gUpgrade.GetLevel(eUPGRADE.HIDDEN_POWER);
						FightManager.Inst.PushRewardScore(eGetRewardScore.Gold, (int)power, this);
						FightManager.Inst.PushRewardScore(eGetRewardScore.Miracle, UnityEngine.Random.Range(3, 6), this);
						break;

                    case eSOLOSKILLTYPE.KILL:
						// KILL jumps beside the target. The int Range(-1, 1) yields -1 or 0, so x
						// ends up 80 to the target's left or equal to the target's x. The mover is
						// then reset and the unit fades in again.
						Vector3 pos									= trans_.localPosition;
						pos.x										= _target.trans_.localPosition.x + 80 * UnityEngine.Random.Range(-1, 1);
						pos.y										= _target.trans_.localPosition.y;
						trans_.localPosition						= pos;

                        SkillEnd(_target);
						mover_.IsReset								= true;
						Spawn										= false;
                        break;
                    case eSOLOSKILLTYPE.CHANGE:
                        SkillEnd(_target);
                        break;
					
					// FLASH moves this unit onto the target's current tile before the hit; a null
					// target only skips the move.
					case eSOLOSKILLTYPE.FLASH:
						if(_target != null)
						{
							Mover.InitPosition(_target.Mover.iNowTile);
						}
						SkillEnd(_target);
						break;
					
					case eSOLOSKILLTYPE.REVOLVE:
						revolve							= ObjectManager.Instance.LoadBaseObject(eOBJECT.Revolve) as cRevolve;
						revolve.Initialize(_target, skillData, Info.pSkill_.fAttribute_);
						break;
                }
                break;

            case eSKILLTYPE.MISSILE:
                if(_target)
                {
                    // The attribute is truncated to a missile count of at least 1. For example,
                    // 2.7 gives 2 missiles launched 0.3 s apart, each carrying minus the spell
                    // value.
                    int pierce          = (int)Info.pSkill_.fAttribute_;
                    if(pierce <= 0.0f)  pierce = 1;

                    tagPairHp pPair     = new tagPairHp();
                    pPair.invader_      = this;
                    pPair.target_       = _target;
                    pPair.fAttribue_    = -GetSpell();
                    pPair.iCriRate_     = GetCriticalRate();
                    pPair.resultType_   = eDAMAGETYPE.Normal;
                    for(int i = 0; i < pierce; ++i)
                    {
                        eMISSILETYPE missileType                = (eMISSILETYPE)skillData.iID_;
                        cMissile pMissile           = ObjectManager.Instance.LoadBaseObject(eOBJECT.Missile) as cMissile;
                        pMissile.Initialize(missileType, pPair, skillData, i * 0.3f);
                    }
                }
                break;

            case eSKILLTYPE.SUMMON:
                // Here iTargetCnt_ is the number of summons. Each summon is passed to SkillEnd,
                // which heals it with the spell value when the skill targets Connect or Leader.
                // The Summon mission counts once per cast, and only for Unit-tagged casters.
                int iSummonCnt = Info.pSkill_.iTargetCnt_;
                for(int i = 0; i < iSummonCnt; ++i)
                {
                    eSUMMONSKILTYPE summonType      = (eSUMMONSKILTYPE)skillData.iID_;

                    cUnit pUnit                     = FightManager.Inst.SkillSummon(summonType, this);
                    SkillEnd(pUnit);
                    if(pUnit != null)
                    {
						ObjectManager.Instance.LoadParticle(ePARTICLE.SpawnHero2, pUnit.go_);
                    }
                }
                if(go_.tag == "Unit")
                    gMission.AddMission(eQUESTTYPE.Summon, 0, 1);
                break;
        }
    }
    /// <summary>
    /// Applies the skill hit. Connect and Leader skills add the spell value to the target's HP,
    /// Enemy skills subtract it, and Solo skills change no HP here. A null target skips even the
    /// hit effect.
    /// </summary>
    protected void SkillEnd(cUnit _target)
	{
		if(!_target)	return;

		SkillData skillData             = DataTable.Instance.GetSkillTable(Info.pSkill_.iID_);
        if (skillData == null) return;

		
		cEffect pEffect = ObjectManager.Instance.LoadEffect(skillData.hitID_);
		if(pEffect)
		{
			pEffect.SetCharacter(_target);
		}

		switch((eSKILLTARGET)skillData.iTargetID_)
        {
            case eSKILLTARGET.Connect:
            case eSKILLTARGET.Leader:
                tagPairHp pairData      = new tagPairHp();
                pairData.invader_       = this;
                pairData.target_        = _target;
                pairData.fAttribue_     = GetSpell();
                pairData.iCriRate_      = GetCriticalRate();
                pairData.resultType_    = eDAMAGETYPE.Normal;
                FightManager.Inst.UpdateHpByCritical(pairData);
                break;

            case eSKILLTARGET.Enemy:
                tagPairHp data2         = new tagPairHp();
                data2.invader_          = this;
                data2.target_           = _target;
                data2.fAttribue_        = -GetSpell();
                data2.iCriRate_         = GetCriticalRate();
                data2.resultType_       = eDAMAGETYPE.Normal;
                FightManager.Inst.UpdateHpByCritical(data2);
                break;
        }
    }    
    #endregion
    
    #region Item
    /// <summary>
    /// These equipment hooks return fixed values: no weapon equipped, no equip item, and a weapon
    /// factor of 1.
    /// </summary>
    public bool EquipWeapon(ItemBaseData _equip)
    {
        return false;
    }

    public ItemBaseData GetEquip(eITEMTYPE _type)
    {
        return null;
    }

	public float GetWeaponAttribue(eUNITSTYLE _type)
	{
		return 1.0f;
	}
	#endregion

	#region Highlight
	public void UnitHighlight(eDAMAGETYPE _type)
	{
		Focus.UnitHighlight(_type);
	}
	#endregion    

    #region Utility
    public void SetParticle(GameObject _go)
    {
    }
#endregion

    #region PROPERTY

    public cMover Mover { get { return mover_; } }
    public UnitData Info { get { return info_; } }
	public virtual bool IsDead { get{return isDead_;} set{isDead_ = value;} }
	public bool IsColsPossible { get{return isColsPossible_;} set{isColsPossible_ = value;} }
    public eCHARACTERSTATE State { get; set; }
    public eDIRECTION Dir { get; set; }
    public eDIRECTIONSPRITE DirSprite { get; set; }
	public float PushFrame { get; set; }
    public cUnitHead Head { get; set; }
    /// <summary>
    /// Setting Spawn to false subtracts 1 from the sprite alpha, so Update fades the unit back in
    /// and then sets Spawn again.
    /// </summary>
    public bool Spawn { get{return isSpawn_;} set{isSpawn_ = value; if(isSpawn_ == false) SpriteAlpha(-1.0f);} }
    /// <summary>
    /// Holds the table index recorded by the first SetInfo; ResetUnit uses it to restore the hero's
    /// base row.
    /// </summary>
    protected int DefaultKey { get; set; }
	#endregion

    #region Abillity
    /// <summary>
    /// Attack is the base value plus the ATKBUFF value scaled by style. For example, a Bow unit
    /// with base 40 and a buff of 20 gets 40 + 20 × 0.5 = 50.
    /// </summary>
    public virtual float GetAttack()
	{
		float fAttribue						= Info.fAtt_;
		fAttribue							+= Buff.GetBuffAttribute(eBUFFTYPE.ATKBUFF) * fAttackAdd_;
		return fAttribue;
    }
    /// <summary>
    /// Spell adds the SKILLBUFF value without any style scaling.
    /// </summary>
    public virtual float GetSpell()
    {
        float fskill                        = Info.fSkill_;
        fskill									+= Buff.GetBuffAttribute(eBUFFTYPE.SKILLBUFF);
		return fskill;
    }
    /// <summary>
    /// Stun makes speed 0. Slow cuts speed to 40% and takes priority over haste, so a unit that is
    /// both slowed and hasted still gets × 0.4.
    /// </summary>
    public virtual float GetSpeed()
    {
        float fSpeed                 = Info.fSpeed_;
        if(Debuff.IsEquals(eDEBUFFTYPE.STERN))
            return 0.0f;

        if(Debuff.IsEquals(eDEBUFFTYPE.SLOW))
            fSpeed *= 0.4f;
        else if(Buff.IsEquals(eBUFFTYPE.HASTE))
        {
            // Only the haste part is scaled by the style; a Bow unit gets 1 + 0.25 × 0.8 = 1.2.
            fSpeed	*= 1.0f + 0.25f * fSpdAdd_;
        }

        return fSpeed;
    }

    /// <summary>
    /// A CRITICAL buff forces a rate of 100; otherwise the table rate is used. Critical power is a
    /// fixed 1.5.
    /// </summary>
    public virtual int GetCriticalRate()
    {
        if(Buff.IsEquals(eBUFFTYPE.CRITICAL))
            return 100;

        return Info.iCriticalRate_;
    }
    public virtual float GetCriticalPower()
    {
		return 1.5f;
    }
    public virtual int GetAvoide()
    {
        return info_.iAvoide_;
    }
    #endregion

    #region Method    
	/// <summary>
	/// Sets the countdown that Update lowers by deltaTime: 0.22 s normally, 0.12 s under haste, and
	/// doubled under slow (0.44 or 0.24).
	/// </summary>
	public virtual void ResetPushFrame()
	{
        PushFrame = 0.22f;
        if(Buff.IsEquals(eBUFFTYPE.HASTE))
        {
            PushFrame = 0.12f;
        }	
        if(Debuff.IsEquals(eDEBUFFTYPE.SLOW))
        {
            PushFrame *= 2.0f;
        }
	}

    /// <summary>
    /// Rebuilds attack, spell and HP from the given row. Heroes multiply the row's ratios by
    /// upgrade powers: attack by the style's upgrade, spell by SPELL, and HP by HP. Hidden units
    /// use HIDDEN_POWER for all three, while enemies and other types keep the raw values. HP is
    /// also written to max HP, so this refills HP.
    /// </summary>
    public virtual void SetAbillity(eUNITTYPE _type, UnitData _pOriginalData)
	{
        if(_pOriginalData == null) return;
		
		float attributeAtt		= _pOriginalData.fAtt_;
		float attributeSkill	= _pOriginalData.fSkill_;
		float attributeHp		= _pOriginalData.fHp_;
        
        // The style is read from Info, so Info must already hold the new row; Knight and other
        // styles keep the current multipliers.
        switch(Info.unitStyle_)
        {
			case eUNITSTYLE.Knight:
				break;
			
			case eUNITSTYLE.Bow:
				fAttackAdd_						= 0.5f;
				fHpAdd_							= 0.6f;
				fSpdAdd_						= 0.8f;
				break;
			
			case eUNITSTYLE.Magician:
				fHpAdd_							= 0.3f;
				fSpdAdd_						= 0.5f;
				break;
		}

        switch(_type)
        {
            case eUNITTYPE.Hero:
				attributeAtt					= _pOriginalData.fRatioAtt_ * gUpgrade.GetPowerByUnitStyle(Info.unitStyle_);
				attributeSkill					= _pOriginalData.fRatioSkill_ * gUpgrade.GetPower(eUPGRADE.SPELL);
				attributeHp						= _pOriginalData.fRatioHp_ * gUpgrade.GetPower(eUPGRADE.HP);
                break;

            case eUNITTYPE.Hidden:
				attributeAtt					= _pOriginalData.fRatioAtt_ * gUpgrade.GetPower(eUPGRADE.HIDDEN_POWER);
				attributeSkill					= _pOriginalData.fRatioSkill_ * gUpgrade.GetPower(eUPGRADE.HIDDEN_POWER);
				attributeHp						= _pOriginalData.fRatioHp_ * gUpgrade.GetPower(eUPGRADE.HIDDEN_POWER);
                break;
            
            case eUNITTYPE.Enemy:
            
                break;
        }

        Info.fAtt_                              = attributeAtt;
        Info.fSkill_                            = attributeSkill;
        Info.fHp_                               = attributeHp;
        Info.fMaxHp_                            = attributeHp;
	}

	/// <summary>
	/// The first call stores the row's index in DefaultKey and builds a separate per-type instance
	/// for Info; later calls pass the row to Info.Compare instead. Stats are then recomputed from
	/// the row, and the frame-1 sprite is shown, switching to the Unit atlas when the current atlas
	/// lacks it.
	/// </summary>
	public virtual void SetInfo(UnitData _data)
	{
		if(_data == null)					return;

		if(Info == null)
        {
            DefaultKey                          = _data.Iindex_;
            switch(_data.unitType_)
            {
                case eUNITTYPE.Hero:
                    info_                       = new HeroData(_data as HeroData);
                    break;
                case eUNITTYPE.Enemy:
                    info_                       = new EnemyData(_data as EnemyData);
                    break;
                default:
                    info_						= new UnitData(_data);
                    break;
            }
        }
        else
        {
            switch(_data.unitType_)
            {
                case eUNITTYPE.Hero:
                    info_.Compare(_data as HeroData);
                    break;
                case eUNITTYPE.Enemy:
                    info_.Compare(_data as EnemyData);
                    break;
                default:
                    info_.Compare(_data);
                    break;
            }
        }
        SetAbillity(_data.unitType_, _data);

        spriteName_                             = _data.sprite_;
		if(spriteObj_)
		{
			string pImgName						= string.Format("{0}_1", spriteName_);
		    if(spriteObj_.atlas != null && spriteObj_.atlas.GetSprite(pImgName) == null)
            {
                spriteObj_.atlas                = ResourcesManager.Instance.GetAtlas("Unit", pImgName);
            }
		    spriteObj_.spriteName				= pImgName;
            spriteObj_.MakePixelPerfect();
        }

        Vector3 pTemp                           = Vector3.one;
        // Keeps the current facing: a negative x scale stays negative after the new table scale is
        // applied.
        if(trans_.localScale.x < 0.0f)          pTemp.x = -1.0f;
        fFrame_                                 = 0.14f;
        trans_.localScale						= pTemp * Info.fScale_;
    }
    /// <summary>
    /// Adds to the sprite alpha and returns true once alpha reaches 0.8, snapping it to full
    /// opacity.
    /// </summary>
    public bool SpriteAlpha(float _fAlpha)
    {
        if(spriteObj_)
        {
            spriteObj_.alpha += _fAlpha;
        }

        if(spriteObj_.alpha >= 0.8f)
        {
            spriteObj_.alpha = 1.0f;
            return true;
        }
        return false;
    }

    /// <summary>
    /// Changing state restarts the animation at frame 1 and clears PushFrame. MAX stops the
    /// animation coroutine, and any other state starts it if it is not running. Setting the current
    /// state again does nothing.
    /// </summary>
    public void SetCharacterState(eCHARACTERSTATE _type)
	{
        if(State == _type)  return;
        State = _type;
        iSpriteId_  = 1;
        PushFrame   = 0.0f;
		
        if(_type == eCHARACTERSTATE.MAX)
        {
            if(cFrame_ != null)         StopCoroutine(cFrame_);
            cFrame_                     = null;
            return;
        }
        
        if(cFrame_ == null)
            cFrame_                     = StartCoroutine(UpdateSprteProgress());
    }
    public override void StopSpriteProgress()
    {
        base.StopSpriteProgress();
        State                                   = eCHARACTERSTATE.Idle;
    }

    /// <summary>
    /// The shadow is always kept one depth below the sprite.
    /// </summary>
    public override void SetSpriteDepth(int _iDepth)
    {
        if(iDepth_ == _iDepth)
            return;
		
        spriteObj_.depth						= _iDepth;
        sprShadow_.depth						= _iDepth - 1;
        iDepth_									= _iDepth;
    }
    /// <summary>
    /// Skips targets flagged as non-colliding, and skips the attack while Debuff.IsImpossoble
    /// holds; otherwise FightManager resolves the hit.
    /// </summary>
    public virtual void OnAttack(cUnit _target)
    {
        if(_target.IsColsPossible == false)     return;

        if(Debuff.IsImpossoble())
            return;
        
        FightManager.Inst.OnAttack(this, _target);
    }
    /// <summary>
    /// A SHIELD buff soaks damage and only what it cannot hold reaches HP; 0 returns MAX.
    /// </summary>
    public virtual eDAMAGEINFO UpdateHp(float _fAttribute)
	{
        if(Buff.IsEquals(eBUFFTYPE.SHIELD))
        {
            Buff.ShieldHp(ref _fAttribute);
            if(_fAttribute == 0.0f)     return eDAMAGEINFO.Shield;
        }
		
		if(_fAttribute == 0.0f)		return eDAMAGEINFO.MAX;

        // Positive values heal and negative values hurt, with a red tint on hurt. Healing is
        // capped at max HP, and HP at or below 0 marks the unit dead for Update to process.
        Info.fHp_							+= _fAttribute;

        if(_fAttribute < 0)                 SetColor(255.0f, 0.0f, 0.0f);
        if(Info.fHp_ >= Info.fMaxHp_)       Info.fHp_ = Info.fMaxHp_;
        if(Info.fHp_ <= 0.0f)               IsDead = true;

		return (_fAttribute < 0.0f) ? eDAMAGEINFO.Hurt : eDAMAGEINFO.Heal;
    }




    /// <summary>
    /// Shows the sprite name_id only when the atlas has it, then advances the id. After iSpriteMax_
    /// the id wraps: with a max of 4, frames 1 to 4 show, the id reaches 5, isFrameEnd_ is set, and
    /// it restarts at 1.
    /// </summary>
    protected override void UpdateSprte()
    {
        if(GameSystem.isGameEnd_)         return;
        if(GameSystem.isGamePause_)       return;

        string pSpriteName      = string.Format("{0}_{1}", spriteName_, (iSpriteId_++).ToString());
		if(spriteObj_.atlas != null && spriteObj_.atlas.GetSprite(pSpriteName) != null)
        {
            spriteObj_.spriteName = pSpriteName;
        }
        
        isFrameEnd_             = iSpriteId_ > iSpriteMax_;
        if(isFrameEnd_)         iSpriteId_ = 1;
    }

    /// <summary>
    /// Faces left for the mover's DOWN and LEFT directions and right for every other direction.
    /// </summary>
    public void UpdateDirection(eDIRECTION _dir)
    {
        eDIRECTIONSPRITE eDir = eDIRECTIONSPRITE.MAX;

        switch(mover_.direction_)
        {
            case eDIRECTION.DOWN:
            case eDIRECTION.LEFT:
                eDir = eDIRECTIONSPRITE.LEFT;
                break;
            default:
                eDir = eDIRECTIONSPRITE.RIGHT;
                break;
        }

        UpdateSpriteDirection(eDir);
    }
    /// <summary>
    /// Facing is the sign of the x scale, sized by fScale_ (or 1 without Info). MAX leaves the
    /// scale untouched but is still recorded in DirSprite.
    /// </summary>
    public void UpdateSpriteDirection(eDIRECTIONSPRITE _dir)
    {
        Vector3 vNewScale = trans_.localScale;
        switch(_dir)
        {
            case eDIRECTIONSPRITE.LEFT:
                vNewScale.x = Info != null ? -Info.fScale_ : -1.0f;
                break;
            case eDIRECTIONSPRITE.RIGHT:
                vNewScale.x = Info != null ? Info.fScale_ : 1.0f;
                break;
        }
        trans_.localScale = vNewScale;
        DirSprite = _dir;        
    }

    /// <summary>
    /// When both x positions are equal, the current facing is kept.
    /// </summary>
    public void InverseSpriteDirection(cUnit _target)
    {
        if(_target == null) return;
        float fMe = trans_.localPosition.x;
        float fTarget = _target.trans_.localPosition.x;

        if(fMe >  fTarget)
            UpdateSpriteDirection(eDIRECTIONSPRITE.LEFT);
        else if(fMe <  fTarget)
            UpdateSpriteDirection(eDIRECTIONSPRITE.RIGHT);
    }
    /// <summary>
    /// Tweens back to the table scale over 0.3 s, keeping the facing sign, then calls ResetScale.
    /// </summary>
    protected override void EndScalePingPong()
    {   
        Vector3 pTempScale              = Vector3.one;
        if(trans_.localScale.x < 0.0f)  pTempScale.x = -1.0f;
        float fTargetScale              = Info != null ? Info.fScale_ : 1.0f;
        fTargetScale                   *= pTempScale.x;
        float fScaleY                   = Info != null ? Info.fScale_ : 1.0f;
		iTween.ScaleTo(go_, iTween.Hash("x",fTargetScale, "y",fScaleY, "time", 0.3f,
										"oncomplete",	"ResetScale",
										"easetype",		iTween.EaseType.linear) );
    }
    #endregion
}
