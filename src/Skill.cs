/*
 * cSkill stores an index, a skill type and a buff number given at construction; cSkillControl
 * keeps only the unit passed in.
 */
using UnityEngine;

public class cSkill
{
	public int iTranserIdx_;
	public eSKILLTYPE type_;
	public int iBuff_;

	public cSkill( int _iId, eSKILLTYPE _type, int _iBuff )
	{
		iTranserIdx_= _iId;
		type_		= _type;
		iBuff_		= _iBuff;
	}
}

public class cSkillControl
{
	public cUnit unit_;

	public cSkillControl()
	{

	}

	public cSkillControl( cUnit _unit )
	{
		unit_		= _unit;
	}
}
