/*
 * Holds one equipped fight item: Set fills in its table data, level and power and adds one target
 * per full 50 levels, Pop clears it, and GetPower scales the power by the level.
 */
using UnityEngine;

public class FightItemData
{
    public int iLevel_;
    public int iCount_;
    public float fPower_;

    public bool bSet;
    public ItemBaseData data_ = new ItemBaseData();
	public string effectID_ = string.Empty;

	public FightItemData()
    {
        
    }
	public void Set(ItemBaseData _info, int _iLevel, float _fPower)
    {
        data_.Compare(_info);
        iLevel_ = _iLevel;
        fPower_ = _fPower;
        bSet = true;
        int level = 0;
        // For example, level 120 passes the loop twice (120 → 70 → 20), so the count is the
        // table's iTargetCnt_ plus 2.
        while(_iLevel >= 50)
        {
            _iLevel -= 50;
            level++;
        }
        iCount_ = _info.iTargetCnt_ + level;
    }
	public void Pop()
    {
        bSet = false;
        iCount_ = 0;
        iLevel_ = 0;
        fPower_ = 0;
    }
	public float GetPower()
	{
		return (fPower_ * iLevel_);
	}
}
