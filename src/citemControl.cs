/*
 * Keeps the owning unit and the Weapon and Armour slots. EquipItem plays the equip sound and
 * returns true without storing the item; GetWeaponAttribute gives 0 and GetEquip gives null for
 * every type.
 */
using UnityEngine;

//Appendix.
public class citemControl
{
	public cUnit unit_;

	public citemControl( cUnit _unit )
	{
		unit_		= _unit;
	}

	public ItemBaseData Weapon { get; set; }
	public ItemBaseData Armour { get; set; }

	public void Update()
	{
	}

	public void Terminate()
	{
	}

	public bool EquipItem( ItemBaseData _item )
	{
		nMonoSingleton<AudioManager>.Instance.PlaySfx("Item_equip");
		return true;
	}

	public void UpdateHp( ref float _fAttribue )
	{
		if ( Armour == null )
			return;
	}

	public float GetWeaponAttribute( eITEMTYPE _type )
	{
		return 0f;
	}
	#region "get type"
	public ItemBaseData GetEquip( eITEMTYPE _type )
	{
		return null;
	}
	#endregion "get type"
}
