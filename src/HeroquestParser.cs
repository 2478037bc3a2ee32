/*
 * Decodes binary DS data files into game tables. Each CB_ method receives a DSFile, skips its
 * length-prefixed binary header, reads a record count and then reads every field in a fixed order,
 * so that read sequence is the file format and must match the writer field for field. Parsed
 * records go into the DataTable singleton, and some also feed SaveInfo, PlayerPrefs-based
 * ownership and the gArtifact, gUpgrade and gMission initialisers. Several loaders collect records
 * in a local list and sort it with SortIndex before registering them, so table insertion follows
 * iSort_. CB_BossDS and CB_AttackStyleDS look up units the table already holds, so they must run
 * after the unit loaders.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class HeroquestParser
{
    /// <summary>
    /// Comparison for List.Sort that orders by iSort_ ascending and breaks ties by Iindex_. For
    /// example, records (iSort_ 2, index 7), (1, 9) and (2, 3) sort as (1, 9), (2, 3), (2, 7).
    /// Distinct indices never compare equal, which gives a repeatable order even though List.Sort
    /// is unstable.
    /// </summary>
    int SortIndex(BaseData lhs, BaseData rhs)
    {
        int comp = lhs.iSort_.CompareTo(rhs.iSort_);

        if (comp == 0)
        {
            comp = lhs.Iindex_.CompareTo(rhs.Iindex_);
        }

        return comp;
    }

    /// <summary>
    /// Fills one of three string tables, chosen by the DS file name, mapping a number to an array
    /// of {kor, eng, jap}.
    /// </summary>
    public void CB_SystemString(DSFile ds)
    {
        int length = 0;
        byte[] binaryData = null;
        int recordCount = 0;

        // Reads the header length and consumes that many bytes, so the next read lands on the
        // record count; every loader below starts the same way.
        ds.ReadNumber(out length);
        ds.ReadBinary(out binaryData, length);

        ds.ReadNumber(out recordCount);

        int number = 0;
        string kor = string.Empty;
        string eng = string.Empty;
        string jap = string.Empty;
        Dictionary<int, string[]> pTable = null;

        // Every record is read in full even when no table matches, which keeps the stream aligned
        // for the next record.
        for (int i = 0; i < recordCount; ++i)
        {
            ds.ReadNumber(out number);
            ds.ReadString(out kor);
            ds.ReadString(out eng);
            ds.ReadString(out jap);

            // The table choice depends only on dsName, so any other file name leaves pTable null
            // and its records are dropped.
            if (ds.dsName == "Locale.ds")
            {
                pTable = DataTable.Instance.systemStringTable_;
            }
            else if (ds.dsName == "ObjectLocale.ds")
            {
                pTable = DataTable.Instance.objectStringTable_;
            }
            else if (ds.dsName == "ItemLocale.ds")
            {
                pTable = DataTable.Instance.itemStringTable_;
            }

            if (pTable != null)
            {
                // Indexer assignment, so a repeated number replaces the earlier strings instead of
                // throwing. Index 0 holds kor, 1 holds eng and 2 holds jap.
                pTable[number] = new string[3] { kor, eng, jap };
            }
        }
    }

    /// <summary>
    /// Reads hero records, marks owned heroes from PlayerPrefs, then registers the heroes in
    /// SortIndex order.
    /// </summary>
    public  void CB_HeroDS(DSFile ds)
    {
        int length = 0;
        byte[] binaryData = null;
        int recordCount = 0;

        ds.ReadNumber(out length);
        ds.ReadBinary(out binaryData, length);

        ds.ReadNumber(out recordCount);

        string str = string.Empty;
        List<HeroData> pTable = new List<HeroData>();

        for (int i = 0; i < recordCount; ++i)
        {
            HeroData pData = new HeroData();
            // The record is added before its fields are filled; the list holds the reference, so
            // the reads below still reach the stored object.
            pTable.Add(pData);

            ds.ReadNumber(out pData.Iindex_);
            ds.ReadNumber(out pData.iName_);
            ds.ReadString(out pData.sprite_);
            ds.ReadString(out str);
            // Enum.Parse is case-sensitive and throws on a name the enum lacks, which aborts the
            // whole load, so the text must match a member name exactly.
            pData.unitType_ = (eUNITTYPE)Enum.Parse(typeof(eUNITTYPE), str);
            ds.ReadString(out str);
            pData.unitClass_ = (eUNITCLASS)Enum.Parse(typeof(eUNITCLASS), str);
            ds.ReadString(out str);
            pData.unitStyle_ = (eUNITSTYLE)Enum.Parse(typeof(eUNITSTYLE), str);
            ds.ReadString(out str);
            pData.immunityAttack_ = (eUNITSTYLE)Enum.Parse(typeof(eUNITSTYLE), str);
            ds.ReadNumber(out pData.iCatch_);
            ds.ReadNumber(out pData.iRank_);
            ds.ReadNumber(out pData.iEvolutionID_);
            ds.ReadBool(out pData.isShow_);
            ds.ReadNumber(out pData.iSort_);

            ds.ReadFloat(out pData.fDwelltime_);
            ds.ReadFloat(out pData.fAtt_);
            ds.ReadFloat(out pData.fSkill_);
            ds.ReadFloat(out pData.fHp_);
            // Current and maximum HP start equal to the file value.
            pData.fMaxHp_ = pData.fHp_;
            ds.ReadFloat(out pData.fSpeed_);
            ds.ReadNumber(out pData.iCriticalRate_);
            ds.ReadNumber(out pData.iAvoide_);
            ds.ReadFloat(out pData.fScale_);
            ds.ReadString(out pData.hit_);
            ds.ReadString(out pData.die_);

            ds.ReadFloat(out pData.fRatioAtt_);
            ds.ReadFloat(out pData.fRatioSkill_);
            ds.ReadFloat(out pData.fRatioHp_);

            int pID = 0;
            float value = 0.0f;
            float prob = 0.0f;
            int life = 0;

            // The four-field skill block (id, value, probability, life) is always present. An id
            // of 0 or less means no skill and leaves pSkill_ unset.
            ds.ReadNumber(out pID);
            ds.ReadFloat(out value);
            ds.ReadFloat(out prob);
            ds.ReadNumber(out life);

            if (pID > 0)
            {
                pData.pSkill_ = new SkillInfo(pID, value, prob, life);
            }

            // PlayerPrefs.GetInt returns 0 for a missing key, so a hero with no saved "Hero_"
            // entry, or a saved value of 0 or less, counts as not owned.
            int val = PlayerPrefs.GetInt("Hero_" + pData.Iindex_);

            if (val > 0)
            {
                SaveInfo.AddHaveHero(pData.Iindex_);
            }
        }

        // Sorting before AddUnitTable makes registration order follow iSort_, then Iindex_.
        pTable.Sort(SortIndex);

        for (int i = 0; i < pTable.Count; ++i)
        {
            DataTable.Instance.AddUnitTable(pTable[i]);
        }

        pTable.Clear();
    }

    /// <summary>
    /// Enemy records have no class, catch, evolution, dwell time or hit field, and add an enemy
    /// type and rewards. They are registered in file order, unsorted, with no ownership check.
    /// </summary>
    public  void CB_EnemyDS(DSFile ds)
    {
        int length = 0;
        byte[] binaryData = null;
        int recordCount = 0;

        ds.ReadNumber(out length);
        ds.ReadBinary(out binaryData, length);

        ds.ReadNumber(out recordCount);

        string str = string.Empty;

        for (int i = 0; i < recordCount; ++i)
        {
            EnemyData pData = new EnemyData();

            ds.ReadNumber(out pData.Iindex_);
            ds.ReadNumber(out pData.iName_);
            ds.ReadString(out pData.sprite_);
            ds.ReadString(out str);
            pData.unitType_ = (eUNITTYPE)Enum.Parse(typeof(eUNITTYPE), str);
            ds.ReadString(out str);
            pData.unitStyle_ = (eUNITSTYLE)Enum.Parse(typeof(eUNITSTYLE), str);
            ds.ReadString(out str);
            pData.immunityAttack_ = (eUNITSTYLE)Enum.Parse(typeof(eUNITSTYLE), str);
            ds.ReadNumber(out pData.iRank_);
            ds.ReadBool(out pData.isShow_);
            ds.ReadNumber(out pData.iSort_);

            ds.ReadString(out str);
            pData.enemyType_ = (eENEMYTYPE)Enum.Parse(typeof(eENEMYTYPE), str);
            ds.ReadFloat(out pData.fRewardGold_);
            ds.ReadFloat(out pData.fRewardScroe_);

            ds.ReadFloat(out pData.fAtt_);
            ds.ReadFloat(out pData.fSkill_);
            ds.ReadFloat(out pData.fHp_);
            pData.fMaxHp_ = pData.fHp_;
            ds.ReadFloat(out pData.fSpeed_);
            ds.ReadNumber(out pData.iCriticalRate_);
            ds.ReadNumber(out pData.iAvoide_);
            ds.ReadFloat(out pData.fScale_);
            ds.ReadString(out pData.die_);

            ds.ReadFloat(out pData.fRatioAtt_);
            ds.ReadFloat(out pData.fRatioSkill_);
            ds.ReadFloat(out pData.fRatioHp_);

            int pID = 0;
            float value = 0.0f;
            float prob = 0.0f;
            int life = 0;

            ds.ReadNumber(out pID);
            ds.ReadFloat(out value);
            ds.ReadFloat(out prob);
            ds.ReadNumber(out life);

            if (pID > 0)
            {
                pData.pSkill_ = new SkillInfo(pID, value, prob, life);
            }

            DataTable.Instance.AddUnitTable(pData);
        }
    }

    /// <summary>
    /// Summon records have no immunity, rank, catch or skill block, so reading stops after the
    /// three ratio floats. Each record is registered at once as a plain UnitData.
    /// </summary>
    public  void CB_SummonDS(DSFile ds)
    {
        int length = 0;
        byte[] binaryData = null;
        int recordCount = 0;

        ds.ReadNumber(out length);
        ds.ReadBinary(out binaryData, length);

        ds.ReadNumber(out recordCount);

        string str = string.Empty;

        for (int i = 0; i < recordCount; ++i)
        {
            UnitData pData = new UnitData();

            ds.ReadNumber(out pData.Iindex_);
            ds.ReadNumber(out pData.iName_);
            ds.ReadString(out pData.sprite_);
            ds.ReadString(out str);
            pData.unitType_ = (eUNITTYPE)Enum.Parse(typeof(eUNITTYPE), str);
            ds.ReadString(out str);
            pData.unitClass_ = (eUNITCLASS)Enum.Parse(typeof(eUNITCLASS), str);
            ds.ReadString(out str);
            pData.unitStyle_ = (eUNITSTYLE)Enum.Parse(typeof(eUNITSTYLE), str);
            ds.ReadBool(out pData.isShow_);
            ds.ReadNumber(out pData.iSort_);

            ds.ReadFloat(out pData.fDwelltime_);
            ds.ReadFloat(out pData.fAtt_);
            ds.ReadFloat(out pData.fSkill_);
            ds.ReadFloat(out pData.fHp_);
            pData.fMaxHp_ = pData.fHp_;
            ds.ReadFloat(out pData.fSpeed_);
            ds.ReadNumber(out pData.iCriticalRate_);
            ds.ReadNumber(out pData.iAvoide_);
            ds.ReadFloat(out pData.fScale_);
            ds.ReadString(out pData.hit_);
            ds.ReadString(out pData.die_);

            ds.ReadFloat(out pData.fRatioAtt_);
            ds.ReadFloat(out pData.fRatioSkill_);
            ds.ReadFloat(out pData.fRatioHp_);

            DataTable.Instance.AddUnitTable(pData);
        }
    }

    /// <summary>
    /// Attaches up to three extra skills to enemies the table already holds, looked up by the
    /// record's index.
    /// </summary>
    public  void CB_BossDS(DSFile ds)
    {
        int length = 0;
        byte[] binaryData = null;
        int recordCount = 0;

        ds.ReadNumber(out length);
        ds.ReadBinary(out binaryData, length);

        ds.ReadNumber(out recordCount);

        string str = string.Empty;
        int siID = 0;
        float val = 0;
        float prob = 0;
        int life = 0;

        for (int i = 0; i < recordCount; ++i)
        {
            int index = 0;
            ds.ReadNumber(out index);

            EnemyData pData = DataTable.Instance.GetMonsterTable(index);

            // All three slots are read even when the enemy is missing or a slot id is 0 or less,
            // because skipping reads would shift every following record.
            for (int k = 0; k < 3; ++k)
            {
                ds.ReadNumber(out siID);
                ds.ReadFloat(out val);
                ds.ReadFloat(out prob);
                ds.ReadNumber(out life);

                if (pData != null)
                {
                    if (siID > 0)
                    {
                        SkillInfo pInfo = new SkillInfo(siID, val, prob, life);

                        // The list is created lazily, so enemies without extra skills keep
                        // pSkillAddList_ null. Loading the file again appends the same skills a
                        // second time.
                        if (pData.pSkillAddList_ == null)
                        {
                            pData.pSkillAddList_ = new List<SkillInfo>();
                        }
                    
                        pData.pSkillAddList_.Add(pInfo);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Reads stage records, each with eight enemy ids, a boss id and brick settings, applies save
    /// data per stage, then registers stages in SortIndex order.
    /// </summary>
    public  void CB_StageDS(DSFile ds)
    {
        int length = 0;
        byte[] binaryData = null;
        int recordCount = 0;

        ds.ReadNumber(out length);
        ds.ReadBinary(out binaryData, length);

        ds.ReadNumber(out recordCount);

        string str = string.Empty;
        List<MapData> pTable = new List<MapData>();

        for (int i = 0; i < recordCount; ++i)
        {
            MapData pData = new MapData();

            ds.ReadNumber(out pData.Iindex_);
            ds.ReadNumber(out pData.iName_);
            ds.ReadBool(out pData.isShow_);
            ds.ReadNumber(out pData.iSort_);
            ds.ReadString(out str);
            pData.type_ = (eSTAGETYPE)Enum.Parse(typeof(eSTAGETYPE), str);
            ds.ReadNumber(out pData.iRewardStage_);
            ds.ReadNumber(out pData.iWave);
            ds.ReadNumber(out pData.iLevel_);

            ds.ReadNumber(out pData.iStartUnit_);

            // Exactly eight enemy slots are read per stage, so iEnemy_ must already be an array
            // with at least eight entries.
            for (int k = 0; k < 8; ++k)
            {
				ds.ReadNumber(out pData.iEnemy_[k]);
            }

            ds.ReadNumber(out pData.iBoss_);
            ds.ReadString(out str);
            pData.brickType_ = (eBRICKTYPE)Enum.Parse(typeof(eBRICKTYPE), str);
            ds.ReadNumber(out pData.iBrickCount_);

            pTable.Add(pData);

            // Only NORMAL stages go to AddHaveMap, while every stage of any type then goes through
            // LoadHaveMap.
            if (pData.type_ == eSTAGETYPE.NORMAL)
                SaveInfo.AddHaveMap(pData.Iindex_);

            SaveInfo.LoadHaveMap(pData);
        }

        pTable.Sort(SortIndex);

        for (int i = 0; i < pTable.Count; ++i)
        {
            DataTable.Instance.AddMapData(pTable[i]);
        }

        pTable.Clear();
    }

    /// <summary>
    /// Reads item records, keeps only shown ones, and registers them in SortIndex order.
    /// </summary>
    public  void CB_ItemDS(DSFile ds)
    {
        int length = 0;
        byte[] binaryData = null;
        int recordCount = 0;

        ds.ReadNumber(out length);
        ds.ReadBinary(out binaryData, length);

        ds.ReadNumber(out recordCount);

        string str = string.Empty;
        List<ItemBaseData> pTable = new List<ItemBaseData>();

        for (int i = 0; i < recordCount; ++i)
        {
            ItemBaseData pData = new ItemBaseData();

            ds.ReadNumber(out pData.Iindex_);
            ds.ReadNumber(out pData.iName_);
            ds.ReadNumber(out pData.iDesc_);
            ds.ReadNumber(out pData.iDescAbillity_);
            ds.ReadBool(out pData.isShow_);
            ds.ReadNumber(out pData.iSort_);
            ds.ReadString(out str);
            pData.itemType_ = (eITEMTYPE)Enum.Parse(typeof(eITEMTYPE), str);
            ds.ReadString(out str);

            // The second string names a member of a type-specific enum: eEQUIPTYPE for Equip and
            // ePOTIONTYPE for Potion. Any other item type ignores the string and stores 0.
            switch (pData.itemType_)
            {
                case eITEMTYPE.Equip:
                    pData.iID_ = (int)Enum.Parse(typeof(eEQUIPTYPE), str);
                    break;
                case eITEMTYPE.Potion:
                    pData.iID_ = (int)Enum.Parse(typeof(ePOTIONTYPE), str);
                    break;
                default:
                    pData.iID_ = 0;
                    break;
            }

            ds.ReadString(out pData.sprite_);
            // The sprite name gets the lowercased item type as a prefix, so type Potion with
            // sprite "red" becomes "potion_red".
            pData.sprite_ = string.Format("{0}_{1}", pData.itemType_.ToString().ToLower(), pData.sprite_);
            ds.ReadFloat(out pData.fAttribute_);
            ds.ReadNumber(out pData.iOption_);
            ds.ReadNumber(out pData.iTargetCnt_);
            ds.ReadFloat(out pData.fLive_);
            ds.ReadNumber(out pData.iLevel_);
            ds.ReadString(out pData.hitID_);

            // Hidden items are dropped only after all their fields are read, which keeps the
            // stream aligned.
            if (pData.isShow_)
            {
                pTable.Add(pData);
            }
        }

        pTable.Sort(SortIndex);

        for (int i = 0; i < pTable.Count; ++i)
        {
            DataTable.Instance.AddItemTable(pTable[i]);
        }

        pTable.Clear();
    }

    /// <summary>
    /// Artifact records append straight onto DataTable.Instance.artifactList_ in file order.
    /// gArtifact.InitArtifact then receives the whole list, including any entries it already held.
    /// </summary>
    public  void CB_ArtifactDS(DSFile ds)
    {
        int length = 0;
        byte[] binaryData = null;
        int recordCount = 0;

        ds.ReadNumber(out length);
        ds.ReadBinary(out binaryData, length);

        ds.ReadNumber(out recordCount);

        string str = string.Empty;

        for (int i = 0; i < recordCount; ++i)
        {
            ArtifactData pData = new ArtifactData();

            ds.ReadNumber(out pData.Iindex_);
            ds.ReadNumber(out pData.iName_);
            ds.ReadNumber(out pData.iDesc_);
            ds.ReadBool(out pData.isShow_);
            ds.ReadNumber(out pData.iSort_);

            ds.ReadString(out str);
            // The eARTIFACT member name is stored as its integer value.
            pData.iType_ = (int)Enum.Parse(typeof(eARTIFACT), str);
            ds.ReadString(out pData.icon_);
            ds.ReadNumber(out pData.iPoint_);
            ds.ReadNumber(out pData.iLevel_);
            ds.ReadNumber(out pData.iMaximum_);

            DataTable.Instance.artifactList_.Add(pData);
        }

        gArtifact.InitArtifact(DataTable.Instance.artifactList_);
    }

    /// <summary>
    /// Skill records are registered one by one in file order, with their enum names converted to
    /// integers.
    /// </summary>
    public  void CB_SkillDS(DSFile ds)
    {
        int length = 0;
        byte[] binaryData = null;
        int recordCount = 0;

        ds.ReadNumber(out length);
        ds.ReadBinary(out binaryData, length);

        ds.ReadNumber(out recordCount);

        string str = string.Empty;

        for (int i = 0; i < recordCount; ++i)
        {
            SkillData pData = new SkillData();

            ds.ReadNumber(out pData.Iindex_);
            ds.ReadNumber(out pData.iName_);
            ds.ReadNumber(out pData.iDesc_);
            ds.ReadBool(out pData.isShow_);
            ds.ReadString(out str);
            pData.iType_ = (int)Enum.Parse(typeof(eSKILLTYPE), str);
            ds.ReadString(out str);

            // The second string is parsed against the enum that matches the skill type. For any
            // type outside the seven listed, the string is read but iID_ is 0.
            switch ((eSKILLTYPE)pData.iType_)
            {
                case eSKILLTYPE.GLOBAL:
                    pData.iID_ = (int)Enum.Parse(typeof(eGLOBALSKILL), str);
                    break;
                case eSKILLTYPE.MAGIC:
                    pData.iID_ = (int)Enum.Parse(typeof(eMAGICTYPE), str);
                    break;
                case eSKILLTYPE.MISSILE:
                    pData.iID_ = (int)Enum.Parse(typeof(eMISSILETYPE), str);
                    break;
                case eSKILLTYPE.BUFF:
                    pData.iID_ = (int)Enum.Parse(typeof(eBUFFTYPE), str);
                    break;
                case eSKILLTYPE.DEBUFF:
                    pData.iID_ = (int)Enum.Parse(typeof(eDEBUFFTYPE), str);
                    break;
                case eSKILLTYPE.SOLO:
                    pData.iID_ = (int)Enum.Parse(typeof(eSOLOSKILLTYPE), str);
                    break;
                case eSKILLTYPE.SUMMON:
                    pData.iID_ = (int)Enum.Parse(typeof(eSUMMONSKILTYPE), str);
                    break;
                default:
                    pData.iID_ = 0;
                    break;
            }

            ds.ReadString(out pData.icon_);
            ds.ReadString(out pData.sprite_);
            ds.ReadString(out str);
            // The target name is stored as its eSKILLTARGET integer value.
            pData.iTargetID_ = (int)Enum.Parse(typeof(eSKILLTARGET), str);
            ds.ReadString(out pData.actID_);
            ds.ReadString(out pData.hitID_);

            DataTable.Instance.AddSkillTable(pData);
        }
    }

    /// <summary>
    /// Attack styles are keyed by the index of the unit they belong to, and the unit type names
    /// which table to search.
    /// </summary>
    public  void CB_AttackStyleDS(DSFile ds)
    {
        int length = 0;
        byte[] binaryData = null;
        int recordCount = 0;

        ds.ReadNumber(out length);
        ds.ReadBinary(out binaryData, length);

        ds.ReadNumber(out recordCount);

        string str = string.Empty;

        for (int i = 0; i < recordCount; ++i)
        {
            AttackStyle pData = new AttackStyle();

            ds.ReadNumber(out pData.Iindex_);
            ds.ReadString(out str);
            pData.iUnitType_ = (int)Enum.Parse(typeof(eUNITTYPE), str);
            ds.ReadString(out str);
            pData.iID_ = (int)Enum.Parse(typeof(eMISSILETYPE), str);
            ds.ReadString(out pData.sprite_);
            ds.ReadFloat(out pData.fTime_);
            ds.ReadFloat(out pData.fRange_);
            ds.ReadNumber(out pData.iTargetCnt_);
            ds.ReadNumber(out pData.iLauncherCnt_);
            ds.ReadFloat(out pData.fScale_);
            ds.ReadFloat(out pData.fLauncherSpeed_);
            ds.ReadString(out pData.actID_);
            ds.ReadString(out pData.hitID_);

            UnitData pUnitData = null;

            // Hidden units are looked up in the NPC table. Any other unit type, or an index
            // missing from the chosen table, leaves pUnitData null and the style is discarded.
            switch ((eUNITTYPE)pData.iUnitType_)
            {
                case eUNITTYPE.Hero:
                    pUnitData = DataTable.Instance.GetHeroTable(pData.Iindex_);
                    break;
                case eUNITTYPE.Enemy:
                    pUnitData = DataTable.Instance.GetMonsterTable(pData.Iindex_);
                    break;
                case eUNITTYPE.Hidden:
                    pUnitData = DataTable.Instance.GetNpcTable(pData.Iindex_);
                    break;
                case eUNITTYPE.Summon:
                    pUnitData = DataTable.Instance.GetSummonTable(pData.Iindex_);
                    break;
            }
            if (pUnitData != null)
            {
                // The style is assigned, not appended, so a second style for the same unit
                // replaces the first.
                pUnitData.pAttack_ = pData;
            }
        }
    }

    /// <summary>
    /// Upgrade records are sorted by SortIndex, and each is registered and passed to
    /// gUpgrade.InitLagacy in that same order.
    /// </summary>
    public   void CB_Upgrade(DSFile ds)
    {
        int length = 0;
        byte[] binaryData = null;
        int recordCount = 0;

        ds.ReadNumber(out length);
        ds.ReadBinary(out binaryData, length);

        ds.ReadNumber(out recordCount);

        string str = string.Empty;
        List<UpgradeData> pTable = new List<UpgradeData>();

        for (int i = 0; i < recordCount; ++i)
        {
            UpgradeData pData = new UpgradeData();

            ds.ReadNumber(out pData.Iindex_);
            ds.ReadNumber(out pData.iName_);
            ds.ReadNumber(out pData.iDesc_);
            ds.ReadBool(out pData.isShow_);
            ds.ReadNumber(out pData.iSort_);

            ds.ReadString(out str);
            pData.iType_ = (int)Enum.Parse(typeof(eUPGRADE), str);
            ds.ReadString(out pData.sprite_);
            ds.ReadNumber(out pData.iReference_);
            ds.ReadFloat(out pData.fAttribue_);
            ds.ReadFloat(out pData.fIncrease_);
            ds.ReadNumber(out pData.iLevelMax_);
            ds.ReadString(out str);
            pData.upgradeType_ = (eSHOPBUYTYPE)Enum.Parse(typeof(eSHOPBUYTYPE), str);
            ds.ReadNumber(out pData.iUpgradeNeedPoint_);

            ds.ReadFloat(out pData.fUpgradePointRatio_);

			pTable.Add(pData);
        }

        pTable.Sort (SortIndex);

        for (int i = 0; i < pTable.Count; ++i) {
			DataTable.Instance.AddUpgradeTable(pTable[i]);
			gUpgrade.InitLagacy(pTable[i]);
        }
		pTable.Clear();
    }

	/// <summary>
	/// Registers quest records in file order, then sets up missions from the full quest table.
	/// </summary>
	public  void CB_QuestDS(DSFile ds)
    {
        int length = 0;
        byte[] binaryData = null;
        int recordCount = 0;

        ds.ReadNumber(out length);
        ds.ReadBinary(out binaryData, length);

        ds.ReadNumber(out recordCount);

        string str = string.Empty;

        for (int i = 0; i < recordCount; ++i)
        {
            QuestData pData = new QuestData();

            ds.ReadNumber(out pData.Iindex_);
            ds.ReadNumber(out pData.iName_);
            ds.ReadNumber(out pData.iDesc_);
            ds.ReadBool(out pData.isShow_);
            ds.ReadString(out str);
            pData.iType_ = (int)Enum.Parse(typeof(eQUESTTYPE), str);
            ds.ReadNumber(out pData.iOption_);
            ds.ReadString(out pData.icon_);
            ds.ReadNumber(out pData.iLevel_);
            ds.ReadNumber(out pData.iNeed_);
            ds.ReadFloat(out pData.fNeedUpgrade_);
            ds.ReadString(out str);
            pData.rewardType_ = (eSHOPBUYTYPE)Enum.Parse(typeof(eSHOPBUYTYPE), str);
            ds.ReadNumber(out pData.iReward_);
            ds.ReadNumber(out pData.iSort_);

			DataTable.Instance.AddQuestData(pData);
        }

        // The count is that of the whole questTable_, so it includes quests added by any earlier
        // load. This call runs before the per-quest calls.
        gMission.InitMission(DataTable.Instance.questTable_.Count);

        // Quests are visited in the table's enumeration order, not in file order or by iSort_.
        foreach (QuestData elem in DataTable.Instance.questTable_.Values)
        {
            gMission.InitMission(elem);
        }
    }

	/// <summary>
	/// Achievement records are registered as soon as each is read, in file order, with the type
	/// name converted to its eACHIEVEMENT integer.
	/// </summary>
	public  void CB_AchievementDS(DSFile ds)
    {
        int length = 0;
        byte[] binaryData = null;
        int recordCount = 0;

        ds.ReadNumber(out length);
        ds.ReadBinary(out binaryData, length);

        ds.ReadNumber(out recordCount);

        string str = string.Empty;

        for (int i = 0; i < recordCount; ++i)
        {
            AcheivementData pData = new AcheivementData();

            ds.ReadNumber(out pData.Iindex_);
            ds.ReadString(out str);
            pData.iType_ = (int)Enum.Parse(typeof(eACHIEVEMENT), str);
            ds.ReadString(out pData.strID_);
            ds.ReadString(out pData.strKor_);
            ds.ReadString(out pData.strEng_);
            ds.ReadNumber(out pData.iNeed_);
            ds.ReadNumber(out pData.iPoint_);
            ds.ReadString(out pData.strIOS_);
            ds.ReadString(out pData.strANDROID_);
            ds.ReadFloat(out pData.fReward_);

			DataTable.Instance.AddAcieveMentData(pData);
        }
    }
}
