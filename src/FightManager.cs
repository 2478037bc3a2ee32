/*
 * Runs combat through one lazily created instance. It wires buff and debuff controls to
 * MoverManager's hero and monster lists, refills the item and artifact pools in BattleInit, and
 * each frame ticks those controls and the fever timer or gauge. An attack goes from OnAttack to
 * UpdateHpByCritical to UpdateHp, which changes HP, counts missions, plays effects and shows a
 * damage number; the main character's attack then lets EquipItem add a weapon hit. Item use goes
 * from UseItemList to ProcessingItem. The Find_ searches fill targetList_, which FlashBang reads
 * straight after its own search.
 */
using UnityEngine;
using System.Collections.Generic;

public class FightManager
{
    private static FightManager instance_ = null;

    public static FightManager Inst
    {
        get
        {
            // Built on first access; the constructor reads MoverManager.Inst, so that singleton is
            // reached at the same moment.
            if (instance_ == null) {
                instance_ = new FightManager();
            }
            return instance_;
        }
    }

    public int iGameLevel_;
    /// <summary>
    /// Holds indices into the list last searched by a Find_ method, not units; each search clears
    /// it first, so it is only valid until the next search.
    /// </summary>
    private List<int> targetList_ = new List<int>();
    private List<ItemBaseData> equipList_ = new List<ItemBaseData>();
    private List<ItemBaseData> potionList_ = new List<ItemBaseData>();
    /// <summary>
    /// Artifacts still below their maximum level as of the last BattleInit; the Artifact reward
    /// picks from here.
    /// </summary>
    private List<ArtifactData> artifactList_ = new List<ArtifactData>();

    public FightManager()
    {
        MoverMgr = MoverManager.Inst;
        EquipItem = new FightItem();
        // Hero-side controls act on connectList_ and enemy-side ones on monsterList_, both taken
        // from MoverManager at construction.
        HeroBuff = new cBuffControl(MoverMgr.connectList_);
        EnemyBuff = new cBuffControl(MoverMgr.monsterList_);

        HeroDebuff = new cDeBuffControl(MoverMgr.connectList_);
        EnemyDebuff = new cDeBuffControl(MoverMgr.monsterList_);

        Fever = new FeverHero();
    }

    public FightItem EquipItem { get; set; }
    public cBuffControl HeroBuff { get; set; }
    public cDeBuffControl HeroDebuff { get; set; }
    public cBuffControl EnemyBuff { get; set; }
    public cDeBuffControl EnemyDebuff { get; set; }
    public FeverHero Fever { get; set; }
    private MoverManager MoverMgr { get; set; }

    public void BattleInit()
    {
        // Item lists are refilled from the item table on any battle where either list is empty;
        // after that they are kept.
        if (potionList_.Count <= 0 || equipList_.Count <= 0) {
            potionList_.Clear();
            equipList_.Clear();
            foreach(var itr in nMonoSingleton<DataTable>.Instance.itemTable_.Values)
            {
                switch (itr.itemType_) {
                    case eITEMTYPE.Potion:
                        potionList_.Add(itr);
                        break;
                    case eITEMTYPE.Equip:
                        equipList_.Add(itr);
                        break;
                }
            }          
        }

        // Unlike the item pools, artifacts are rebuilt every battle, which rechecks current levels
        // against iMaximum_.
        artifactList_.Clear();
        for (int i = 0; i < nMonoSingleton<DataTable>.Instance.artifactList_.Count; i++) {
            ArtifactData pData = nMonoSingleton<DataTable>.Instance.artifactList_[i];
            int iLevel = gArtifact.GetLevel(pData.iSort_);

            if (iLevel < pData.iMaximum_) {
                artifactList_.Add(pData);
            }
        }

        // Equipment slots and their active count are cleared at each battle start.
        EquipItem.ResetItem();
    }
    
    public void Update()
    {
        HeroBuff.Update();
        HeroDebuff.Update();
        EnemyBuff.Update();
        EnemyDebuff.Update();

        if (Fever.isFever) {
            var effect = Fever.FeverEffect;
            // Unity's bool check skips a missing or destroyed effect, but the timer below still
            // runs.
            if (effect) {
                cMover pMover = MoverMgr.mainMover_;
                if (pMover != null) {
                    Local.SetPosition(effect.go_, pMover.trans_);
                }
            }
            Fever.FeverTime -= Time.deltaTime;

            // Reset ends fever and zeroes both timer and gauge, so the next fever needs a full 15
            // points from PushFever.
            if(Fever.FeverTime <= 0.0f) {
                Fever.Reset();
            }
        }
        else if(Fever.FeverCount > 0.0f) {
            // Outside fever the gauge drains 0.2 points per second, so a gauge of 10 empties in 50
            // seconds; it is clamped at zero.
            Fever.FeverCount -= Time.deltaTime * 0.2f;
            if(Fever.FeverCount <= 0.0f) {
                Fever.FeverCount = 0.0f;
            }
        }
    }

    public void LateUpdate()
    {

    }

    public void Terminate()
    {
        targetList_.Clear();
    }

    public void PushRewardScore(eGetRewardScore _type, int _iNum, cUnit _pTarget)
    {
        if (_type == eGetRewardScore.Gold) {
            int iCount = 0;
            // The full amount is scored before _iNum is divided below for the coin count.
            gScore.SetScore(eGetScroe.Gold, _iNum);
            // The coin count follows the amount's magnitude: 250 becomes 25 then 2, giving 2
            // coins; 1000 stops at 10, also 2; amounts up to 10 give none here and are raised to
            // 1; the count is capped at 8.
            while (_iNum > 10) {
                _iNum /= 10;
                iCount++;
            }

            if (iCount <= 0) {
                iCount = 1;
            }
            else if(iCount > 8) {
                iCount = 8;
            }

            for (int i = 0; i < iCount; i++) {
                cGetGold pGold = nMonoSingleton<ObjectManager>.Instance.GetObjectPool(eOBJECTPOOL.GetGold) as cGetGold;
                pGold.SetCharacter(_pTarget);
                // Each pooled coin gets a value of 1, whatever the amount.
                pGold.SetRewardScore(eGetRewardScore.Gold, 1);
            }
        }
        else if (_type == eGetRewardScore.Miracle) {
            gScore.SetScore(eGetScroe.Miracle, _iNum);

            string szText = nMonoSingleton<DataTable>.Instance.GetSystemString(104);
            nMonoSingleton<GraphicSystem>.Instance.PushMessege(new Messaging.MSG_AlertView(szText));

            // One pooled object per Miracle point; zero spawns none.
            for (int i = 0; i < _iNum; i++) {
                cGetGold pGold = nMonoSingleton<ObjectManager>.Instance.GetObjectPool(eOBJECTPOOL.GetGold) as cGetGold;
                pGold.SetCharacter(_pTarget);
                pGold.SetRewardScore(eGetRewardScore.Miracle, 1);
            }
        }
        else if (_type == eGetRewardScore.Potion) {
                // If the pick yields null, nothing drops.
                ItemBaseData pItemInfo = Local.RandomValueList(potionList_);
                if (pItemInfo == null) {
                    return;
                }

                cItemBox pItem = nMonoSingleton<ObjectManager>.Instance.LoadBaseObject(eOBJECT.ItemBox) as cItemBox;
                if (pItem == null) {
                    return;
                }
                
                cTile tileObj = MoverMgr.TileObject;
                // Without a tile object the box keeps whatever position LoadBaseObject gave it.
                if (tileObj != null) {
                    int iIndex = tileObj.GetRandomTileIndex();
                    Vector3 v = tileObj.GetTileObject(iIndex).GetPosition();
                    pItem.SetPosition(v);
                }

                pItem.SetItemInfo(pItemInfo);
        }
        else if (_type == eGetRewardScore.Equip) {
                // Same flow as the potion drop, drawing from the equipment pool.
                ItemBaseData pItemInfo = Local.RandomValueList(equipList_);
                if (pItemInfo == null) {
                    return;
                }

                cItemBox pItem = nMonoSingleton<ObjectManager>.Instance.LoadBaseObject(eOBJECT.ItemBox) as cItemBox;
                if (pItem == null) {
                    return;
                }

                cTile tileObj = MoverMgr.TileObject;
                if (tileObj != null) {
                    int iIndex = tileObj.GetRandomTileIndex();
                    Vector3 v = tileObj.GetTileObject(iIndex).GetPosition();
                    pItem.SetPosition(v);
                }

                pItem.SetItemInfo(pItemInfo);
        }
        else if (_type == eGetRewardScore.Artifact) {
            ArtifactData pItemInfo = Local.RandomValueList(artifactList_);
            if (pItemInfo != null) {
                // artifactList_ is left unchanged here; it is only rebuilt in BattleInit.
                gArtifact.AddArtifact(pItemInfo);

                GameObject pGet = nMonoSingleton<ObjectManager>.Instance.LoadParticleObject(ePARTICLE.PickItem, null);
                Local.SetLocalPosition(pGet, _pTarget.trans_.localPosition);

                string szText = nMonoSingleton<DataTable>.Instance.GetSystemString(295);
                nMonoSingleton<GraphicSystem>.Instance.PushMessege(new Messaging.MSG_AlertView(szText));
            }
        }
    }

    /// <summary>
    /// Order: dodge check, then roll damage between 80% and 100%, then roll critical. A dodge ends
    /// the hit with no HP change. The pair is a copy, so the result type is handed back.
    /// </summary>
    public eDAMAGETYPE UpdateHpByCritical(tagPairHp _pair)
    {
        cUnit pTarget = _pair.target_;
        // GetAvoide is used as a percent chance through IsRating, so 20 dodges on 20 of 100 rolls;
        // a null target skips the dodge check.
        if (pTarget != null && IsRating(pTarget.GetAvoide())) {
            _pair.resultType_ = eDAMAGETYPE.Avoide;
            cDamageView pDamage = nMonoSingleton<ObjectManager>.Instance.GetObjectPool(eOBJECTPOOL.GetDamage) as cDamageView;
            pDamage.SetPosition(pTarget.trans_.localPosition);
            pDamage.SetData(0, eDAMAGETYPE.Avoide, eDAMAGEINFO.MAX);
            return _pair.resultType_;
        }

        // A base of 100 rolls somewhere from 80 to 100.
        _pair.fAttribue_ = Random.Range(_pair.fAttribue_ * 0.8f, _pair.fAttribue_);
        bool isCritical = IsRating(_pair.iCriRate_);
        if (isCritical) {
            // The multiplier comes from the attacker, or is 1.5 when there is none; a roll of 90
            // with 1.5 gives 135.
            _pair.fAttribue_ *= (_pair.invader_ != null) ? _pair.invader_.GetCriticalPower() : 1.5f;
            _pair.resultType_ = eDAMAGETYPE.Critical;
        }
        else {
            _pair.resultType_ = eDAMAGETYPE.Normal;
        }

        UpdateHp(_pair);
        return _pair.resultType_;
    }

    public void UpdateHp(tagPairHp _pair)
    {
        cUnit pInvader = _pair.invader_;
        cUnit pTarget = _pair.target_;

        // Uses Unity's bool operator, so a destroyed target counts as missing as well as null; a
        // dead target takes no more hits.
        if (!pTarget || pTarget.IsDead) {
            return;
        }

        // A change of zero does nothing at all, not even a damage number.
        if (_pair.fAttribue_ != 0.0f) {
            // HP is read before the change so OneKill can tell the target was full: a 100/100
            // target that dies from this one hit counts as OneKill.
            int iPrevHp = (int)pTarget.Info.fHp_;
            int iMaxHp = (int)pTarget.Info.fMaxHp_;
            eDAMAGEINFO eInfo = pTarget.UpdateHp(_pair.fAttribue_);
            eDAMAGETYPE eType = _pair.resultType_;

            switch (eInfo) {
                case eDAMAGEINFO.Hurt:
                    if (iPrevHp >= iMaxHp && pTarget.IsDead) {
                        eType = eDAMAGETYPE.OneKill;
                    }
                    break;
                case eDAMAGEINFO.Heal:
                    break;
                case eDAMAGEINFO.MAX:
                    break;
            }

            if (pInvader != null) {
                if (pTarget.IsDead) {
                    // The hit that leaves the target dead counts as a kill for the attacker's
                    // unit style.
                    gMission.AddMission(eQUESTTYPE.KillEnd, (int)pInvader.Info.unitStyle_, 1);
                }

                // Crit and OneKill results count toward missions for any attacker whose mover is
                // connected; camera shake and the emergency alert happen only for the main
                // character.
                if (pInvader.Mover.IsConnect) {
                    switch (eType) {
                        case eDAMAGETYPE.Critical:
                        case eDAMAGETYPE.OneKill:
                            if (pInvader == MoverMgr.mainCharacter_) {
                                nMonoSingleton<GraphicSystem>.Instance.PushMessege(new Messaging.Msg_CameraShake(eCAMERATYPE.Objects, 0.08f, 0.08f, 0.1f));
                                nMonoSingleton<GraphicSystem>.Instance.PushMessege(new Messaging.MSG_Emergency(eEMERGENCYTYPE.Critical));
                            }
                            gMission.AddMission(eQUESTTYPE.KillType, (int)eType, 1);
                            break;
                    }
                }

                // The hit sound plays for every hit that has an attacker, connected or not.
                nMonoSingleton<AudioManager>.Instance.PlayHitSfx(pInvader.Info, eType);
            }

            cDamageView pDamage = nMonoSingleton<ObjectManager>.Instance.GetObjectPool(eOBJECTPOOL.GetDamage) as cDamageView;
            pDamage.SetPosition(pTarget.trans_.localPosition);
            // The number shown is the change cast to int, which drops the fraction, so 12.9 shows
            // as 12.
            pDamage.SetData((int)_pair.fAttribue_, eType, eInfo);
        }
    }

    public void WeaponDotDamage(ItemBaseData _item, tagPairHp _pair, eUNITSTYLE _type)
    {
       
    }

    public void OnAttack(cUnit _invader, cUnit _target)
    {
        // PushFrame works as a cooldown: an attack happens only at zero or below, and
        // ResetPushFrame restarts it.
        if (_invader.PushFrame <= 0.0f) {
            // An immune target ends the attack before the cooldown resets, so the attacker can try
            // again on its next call.
            if (_target.Info.immunityAttack_ == _invader.Info.unitStyle_) {
                cDamageView pDamage = nMonoSingleton<ObjectManager>.Instance.GetObjectPool(eOBJECTPOOL.GetDamage) as cDamageView;
                pDamage.SetPosition(_target.trans_.localPosition);
                pDamage.SetData(0, eDAMAGETYPE.Immunity, eDAMAGEINFO.MAX);
                return;
            }

            bool bMain = (_invader == MoverMgr.mainCharacter_);
            _invader.ResetPushFrame();

            tagPairHp pair = new tagPairHp(_invader, _target);

            // A charging main character hits with 1.5 times the damage, double the crit rate and
            // 1.5 times the crit power.
            if (bMain && MoverMgr.moverControll_.Charging.IsCharging) {
                pair.fAttribue_ *= 1.5f;
                pair.iCriRate_ *= 2;
                pair.fCriPower_ *= 1.5f;
            }

            // Non-hero attackers deal a tenth, so a base of 40 becomes 4.
            if (_invader.Info.unitStyle_ != eUNITSTYLE.HERO) {
                pair.fAttribue_ *= 0.1f;
            }

            pair.resultType_ = UpdateHpByCritical(pair);
            _invader.UnitHighlight(pair.resultType_);

            if (bMain) {
                // The weapon's extra hit comes after the main hit and reuses this pair's attacker
                // and target.
                EquipItem.ProcessingEquip(pair);
            }
        }
    }

    public void SkillGlobal(eGLOBALSKILL _ID, cUnit _pOwner)
    {
        if (_pOwner == null) {
            return;
        }

        SkillInfo pskill = _pOwner.Info.pSkill_;

        cParticle pParticle = null;
        switch (_ID) {
            case eGLOBALSKILL.DEBUFFCLEAR:
                pParticle = nMonoSingleton<ObjectManager>.Instance.LoadParticle(ePARTICLE.SkillDebuffClear, null);
                HeroDebuff.TerminateAll();
                // The immunity buff takes the skill's fAttribute_ as its third argument.
                HeroBuff.PushBuff(eBUFFTYPE.IMMUNITY, 0.0f, pskill.fAttribute_);
                break;
            case eGLOBALSKILL.HOLLY:
                break;
            case eGLOBALSKILL.LEGENDHEAL:
                for (int i = 0; i < MoverMgr.connectList_.Count; i++) {
                    cUnit pUnit = MoverMgr.connectList_[i].m_characterInfo_;
                    // With no invader, UpdateHp skips kill missions, the hit sound and camera
                    // effects, and leaves only the HP change and its number.
                    tagPairHp pair = new tagPairHp();
                    pair.invader_ = null;
                    pair.target_ = pUnit;
                    // A positive full max HP is passed, the opposite sign to the weapon hit in
                    // FightItem.
                    pair.fAttribue_ = pUnit.Info.fMaxHp_;
                    pair.iCriRate_ = 0;
                    pair.resultType_ = eDAMAGETYPE.Normal;
                    UpdateHp(pair);
                }

                pParticle = nMonoSingleton<ObjectManager>.Instance.LoadParticle(ePARTICLE.SkillHeal, null);
                break;
        }

        if (pParticle != null) {
            pParticle.SetTransformOwner(_pOwner.trans_);
        }
    }

    public bool Find_Target(tagFightSearchTaget _info, CallbackUnit _cb = null)
    {
        // A range of zero or less picks at random across the whole list; a positive range picks by
        // distance.
        if (_info.fRange_ <= 0.0f) {
            return Find_RandomTarget(_info, _cb);
        }
        else {
            return Find_RangeTarget(_info, _cb);
        }
    }

    public bool Find_RangeTarget(tagFightSearchTaget _info, CallbackUnit _cb = null)
    {
        targetList_.Clear();

        bool bFind = false;
        if (_info.list_ == null || _info.list_.Count <= 0) {
            return bFind;
        }

        Vector3 vInvader = _info.vPos_;
        Vector3 vTarget = Vector3.zero;
        int iTargetCount = 0;
        // Units are walked in list order, so the first iTargetCnt_ units within range are chosen,
        // not the nearest.
        float fMax = _info.fRange_;

        for (int i = 0; i < _info.list_.Count; i++) {
            if (iTargetCount >= _info.iTargetCnt_) {
                break;
            }

            cUnit pTarget = _info.list_[i].m_characterInfo_;
            if (pTarget == null) {
                continue;
            }

            // Distance is measured from vPos_ to the unit's local position.
            vTarget = pTarget.trans_.localPosition;

            float fRange = Vector3.Distance(vInvader, vTarget);
            if (fRange <= fMax) {
                if (_cb != null) {
                    _cb(pTarget);
                }

                _info.isShoot_ = true;
                iTargetCount++;
                bFind = true;
                // Each index is visited once, so each unit's callback runs at most once per
                // search.
                if (!targetList_.Contains(i)) {
                    targetList_.Add(i);
                }
            }
        }

        return bFind;
    }

    public bool Find_IndexingTarget(tagFightSearchTaget _info, CallbackUnit _cb = null)
    {
        targetList_.Clear();
        bool bFind = false;
        if (_info.list_ == null || _info.list_.Count <= 0) {
            return bFind;
        }

        // Takes the first iTargetCnt_ entries regardless of position; a count of 3 over 2 units
        // yields indices 0 and 1.
        for (int i = 0, iMax = _info.iTargetCnt_; i < iMax; i++) {
            if (i >= _info.list_.Count) {
                break;
            }

            cUnit pTarget = _info.list_[i].m_characterInfo_;
            if (_cb != null) {
                _cb(pTarget);
            }
            _info.isShoot_ = true;
            bFind = true;
            if (!targetList_.Contains(i)) {
                targetList_.Add(i);
            }
        }

        return bFind;
    }

    public bool Find_RandomTarget(tagFightSearchTaget _info, CallbackUnit _cb = null)
    {
        targetList_.Clear();
        bool bFind = false;
        if (_info.list_ == null || _info.list_.Count <= 0) {
            return bFind;
        }

        for (int i = 0, iMax = _info.iTargetCnt_; i < iMax; i++) {
            if (i > _info.list_.Count) {
                break;
            }

            // A draw may repeat an earlier index, and repeats are skipped without a redraw, so
            // fewer targets than iTargetCnt_ can be chosen: 3 draws over 5 units that land on 2,
            // 4, 2 give two targets.
            int iRand = UnityEngine.Random.Range(0, _info.list_.Count);
            if(!targetList_.Contains(iRand)) {
                targetList_.Add(iRand);
                cUnit pTarget = _info.list_[iRand].m_characterInfo_;
                if (_cb != null) {
                    _cb(pTarget);
                }
                _info.isShoot_ = true;
                bFind = true;
            }
        }

        return bFind;
    }

    bool IsRating(int _iRate)
    {
        // A percent roll: Range(0, 100) on ints gives 0 to 99, so a rate of 15 passes on 15 of 100
        // values, 100 or more always passes and 0 or less never does.
        int iRand = Random.Range(0, 100);
        return iRand < _iRate;
    }

    public void UseItemList(ItemBaseData _info)
    {
        if (_info == null) {
            return;
        }

        // A failed use plays a block sound and counts no mission.
        if (!ProcessingItem(_info)) {
            nMonoSingleton<AudioManager>.Instance.PlaySfx("UiBlockSelect");
            return;
        }

        gMission.AddMission(eQUESTTYPE.ItemUse, 1, 1);
    }

    public cUnit SkillSummon(eSUMMONSKILTYPE _id, cUnit _pOwner)
    {
        // BASIC summons by the skill's fAttribute_ truncated to an index; CLONE reuses the owner's
        // own unit index and type.
        int _index = (_id == eSUMMONSKILTYPE.BASIC) ? (int)_pOwner.Info.pSkill_.fAttribute_ : _pOwner.Info.Iindex_;
        switch (_id) {
            case eSUMMONSKILTYPE.BASIC: {
                UnitData pUnitData = nMonoSingleton<DataTable>.Instance.GetSummonTable(_index);
                
                if (pUnitData != null) {
                    cMover pReal = MoverMgr.RequestCreatingMover(eUNITTYPE.Summon, pUnitData);

                    if (pReal != null) {
                        cSummon pSummon = pReal.m_characterInfo_ as cSummon;
                        pSummon.SetOwner(_pOwner);
                        return pSummon;
                    }
                }
                break;
            }
            case eSUMMONSKILTYPE.CLONE: {
                UnitData pUnitData = nMonoSingleton<DataTable>.Instance.GetUnitTable(_pOwner.Info.unitType_, _index);
                if (pUnitData != null) {
                    cMover pReal = MoverMgr.RequestCreatingMover(_pOwner.Info.unitType_, pUnitData);
                    return (pReal != null) ? pReal.m_characterInfo_ : null;
                }
                break;
            }
        }

        return null;
    }

    bool ProcessingItem(ItemBaseData _item)
    {
        // Level and power come from the upgrade entry offset from Blade_Up by the item's sort, for
        // potions as well as equipment.
        int iLevel = gUpgrade.GetLevel(eUPGRADE.Blade_Up + _item.iSort_);
        float fPower = gUpgrade.GetPower(eUPGRADE.Blade_Up + _item.iSort_);

        switch (_item.itemType_) {
            case eITEMTYPE.Equip:
                EquipItem.PushItem(_item, iLevel, fPower);
                return true;
            case eITEMTYPE.Potion:
                ePOTIONTYPE ePotion = (ePOTIONTYPE)_item.iID_;

                if (ePotion == ePOTIONTYPE.Charging) {
                    cEffect pEffect = nMonoSingleton<ObjectManager>.Instance.LoadEffect(_item.hitID_);
                    if (pEffect) {
                        pEffect.SetCharacter(MoverManager.Inst.mainCharacter_);
                    }

                    cMoveControl pControl = MoverManager.Inst.moverControll_;
                    if (pControl != null) {
                        pControl.PushCharging(fPower);
                    }
                    return true;
                }
                else if (ePotion == ePOTIONTYPE.FeverPoint) {
                    cEffect pEffect = nMonoSingleton<ObjectManager>.Instance.LoadEffect(_item.hitID_);
                    if (pEffect) {
                        pEffect.SetCharacter(MoverManager.Inst.mainCharacter_);
                    }

                    // Gauge points are attribute plus power, truncated, so 3 plus 1.5 gives 4.
                    int iCount = (int)(_item.fAttribute_ + fPower);
                    PushFever(iCount);
                    return true;
                }

                else if (ePotion == ePOTIONTYPE.FlashBang) {
                    // FlashBang picks random units from connectList_ and deals each one a rolled
                    // hit; when no unit is picked it returns false, so the item counts as not
                    // used.
                    List<cMover> list = MoverMgr.connectList_;
                    tagFightSearchTaget info = new tagFightSearchTaget();
                    info.list_ = list;
                    info.iTargetCnt_ = _item.iTargetCnt_;
                    Find_RandomTarget(info);
                   
                    // targetList_ was just filled by Find_RandomTarget and holds indices into
                    // list.
                    if (targetList_.Count > 0) {
                        for (int i = 0; i < targetList_.Count; i++) {
                            cUnit pTarget = list[targetList_[i]].m_characterInfo_;

                            cEffect pEffect = nMonoSingleton<ObjectManager>.Instance.LoadEffect(_item.hitID_);
                            if (pEffect) {
                                pEffect.SetCharacter(pTarget);
                            }
                            tagPairHp pair = new tagPairHp(pTarget, _item.fAttribute_ + fPower, 1.5f, 20);
                            UpdateHpByCritical(pair);
                        }
                        return true;
                    }
                }
                return false;
        }
        return false;
    }

    public void PushFever(int _iAdd = 1)
    {
        // Points are ignored while fever runs; starting fever does not clear the gauge, which is
        // only cleared by Fever.Reset when the fever ends.
        if (Fever.isFever) {
            return;
        }

        Fever.FeverCount += _iAdd;
        // The threshold is 15, so a gauge at 13 plus 4 reaches 17 and starts fever.
        if (Fever.FeverCount >= 15.0f) {
            cMover pMover = MoverMgr.mainMover_;
            // Without a main mover nothing starts, but the gauge keeps its points, so the next
            // push tries again.
            if (pMover == null) {
                return;
            }

            Fever.FeverStart();
            MoverMgr.CreateEvolutionHero(pMover.m_characterInfo_);
            gScore.SetScore(eGetScroe.FeverCount, 1);
            gMission.AddMission(eQUESTTYPE.Etc, 0, 1);

            cParticle pEffect = nMonoSingleton<ObjectManager>.Instance.LoadParticle(ePARTICLE.Aura01);
            if (pEffect != null) {
                pEffect.SetTransformOwner(pMover.trans_);
                pEffect.SetDestroyTime(0.0f);
                // Stored so that Update can keep it on the main mover and Fever.Reset can
                // terminate it.
                Fever.FeverEffect = pEffect;
            }

            GameObject particle = nMonoSingleton<ObjectManager>.Instance.LoadParticleObject(ePARTICLE.Charge01);
            Local.SetLocalPosition(particle, pMover.trans_.localPosition);
            nMonoSingleton<GraphicSystem>.Instance.PushMessege(new Messaging.MSG_FeverTime());
            Listener.Inst.LoadAcheive(eACHEIVEMENTTYPE.FirstFever);
        }
    }
}
