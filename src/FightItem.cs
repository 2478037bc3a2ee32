/*
 * Keeps one equipment slot per equip index for a battle and counts how many slots are filled.
 * Using an item puts it into the slot its type name selects and replaces any item already there.
 * Each weapon hit, or each GetAttribute read of a slot, spends one of that slot's charges and
 * frees the slot when they run out. FightManager resets the slots at battle start and calls
 * ProcessingEquip after the main character's attacks.
 */
using UnityEngine;

public class FightItem
{
    public int iActiveCount_;
    /// <summary>
    /// Indexed by eEQUIPINDEX; every slot object exists from construction and is afterwards only
    /// filled or emptied.
    /// </summary>
    public FightItemData[] data_ = new FightItemData[(int)eEQUIPINDEX.MAX];

    public FightItem()
    {
        for (int i = 0; i < (int)eEQUIPINDEX.MAX; i++) {
            data_[i] = new FightItemData();
        }
        iActiveCount_ = 0;
    }

    public void PushItem(ItemBaseData _info, int _iLevel, float _fPower)
    {
        eEQUIPTYPE eType = (eEQUIPTYPE)_info.iID_;
        eEQUIPINDEX eIndex = eEQUIPINDEX.MAX;
        string eTypeStr = eType.ToString();
        
        // The slot comes from the enum name, checked in this order, so a name containing both
        // Blade and Ring lands in Weapon.
        if (eTypeStr.Contains("Blade")) {
            eIndex = eEQUIPINDEX.Weapon;
        }
        else if (eTypeStr.Contains("Amulet")) {
            eIndex = eEQUIPINDEX.Amulet;
        }
        else if (eTypeStr.Contains("Ring")) {
            eIndex = eEQUIPINDEX.Ring;
        }

        if (eIndex == eEQUIPINDEX.MAX) {
            Debug.LogWarning("EquipItem Error");
            return;
        }

        int iIndex = (int)eIndex;

        // Replacing a filled slot decrements the count before the increment below, so the count
        // stays the same.
        if (data_[iIndex].bSet) {
            data_[iIndex].Pop();
            ReleaseItem();
        }
        
        data_[iIndex].Set(_info, _iLevel, _fPower);
        iActiveCount_++;
    }

    public void ResetItem()
    {
        for (int i = 0; i < data_.Length; i++) {
            data_[i].Pop();
        }
        iActiveCount_ = 0;
    }

    public void ReleaseItem()
    {
        iActiveCount_--;
    }

    public bool IsEqual(int _iID)
    {
        return data_[_iID].bSet;
    }

    /// <summary>
    /// Only the Weapon slot gives the extra hit. Each call uses up one charge, and the call that
    /// brings the count to zero pops the item without hitting.
    /// </summary>
    public void ProcessingEquip(tagPairHp _pair)
    {
        FightItemData fightData = data_[(int)eEQUIPINDEX.Weapon];
        if (fightData.bSet) {
            fightData.iCount_--;
            // A slot starting with 3 charges gives hits on the first two calls and is popped on
            // the third.
            if (fightData.iCount_ <= 0) {
                fightData.Pop();
                ReleaseItem();
                return;
            }

            tagPairHp pair = _pair;
            pair.fAttribue_ = -gUpgrade.GetPower(eUPGRADE.Blade_Up + fightData.data_.iSort_);
            // Through IsRating, a rate of 15 crits on 15 of 100 rolls.
            pair.iCriRate_ = 15;
            pair.fCriPower_ = 1.5f;
            FightManager.Inst.UpdateHpByCritical(pair);

            cEffect pEffect = nMonoSingleton<ObjectManager>.Instance.LoadEffect(fightData.data_.hitID_, false);
            if(pEffect != null) {
                pEffect.SetCharacter(_pair.target_);
            }
        }
    }

    public float GetAttribute(eEQUIPINDEX _id)
    {
        FightItemData fightData = data_[(int)_id];
        if (fightData.bSet) {
            fightData.iCount_--;
            if (fightData.iCount_ <= 0) {
                fightData.Pop();
                ReleaseItem();
                return 0.0f;
            }
            return gUpgrade.GetPower(eUPGRADE.Blade_Up + fightData.data_.iSort_);
        }
        return 0.0f;
    }
}
