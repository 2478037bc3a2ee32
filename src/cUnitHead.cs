/*
 * An HP bar shown over a unit. SetCharacter binds the unit, picks the bar colour from its type and
 * fills the slider. Update then follows the unit each frame, refreshes the slider when the HP
 * changes, and destroys the bar once the unit is gone.
 */
using UnityEngine;

public class cUnitHead : cBaseObject
{
	public enum eHEADSTYLE
	{
		Green = 0,
		Red,
		Yellow,
		Sky,
		MAX
	}

	[SerializeField] private UISlider 			sldier_hp_;
	[SerializeField] private UISprite 			spr_foreground_;
	[SerializeField] private UISprite 			spr_Weapon_;
	[SerializeField] private GameObject 		go_UnitType_;

	private cUnit 								picking_;
	private eHEADSTYLE							curruntType_	= eHEADSTYLE.MAX;

	private float 								fHp_;
	private float 								fMaxHp_;

	protected override void Awake()
	{
		go_ = gameObject;
		trans_ = transform;

		Local.AddChildNGUI( nMonoSingleton<GraphicSystem>.Instance.GetAccess(eAceessGroup.ObjectsPool), go_ );
	}

	public void SetUnitTypeActive( bool _isActive )
	{
		go_UnitType_.SetActive( _isActive );
	}

	public void SetCharacter( cUnit _unit )
	{
		picking_ = _unit;
		switch ( _unit.Info.unitType_ )
		{
		case eUNITTYPE.Hero :
		case eUNITTYPE.Hidden :
			// A Hero or Hidden unit with a cMoveControl gets green and no type marker. One without
			// a cMoveControl gets yellow, and its marker is left as it is.
			if ( _unit.GetComponent<cMoveControl>() )
			{
				SetGaugeStyle( eHEADSTYLE.Green );
				SetUnitTypeActive( false );
			}
			else
			{
				SetGaugeStyle( eHEADSTYLE.Yellow );
			}

			break;

		case eUNITTYPE.Enemy :
			SetGaugeStyle( eHEADSTYLE.Red );
			go_UnitType_.SetActive( false );
			break;

		case eUNITTYPE.Summon :
			SetGaugeStyle( eHEADSTYLE.Sky );
			go_UnitType_.SetActive( false );
			break;

		default :
			break;
		}

		UpdateStatus( _unit.Info );
		UnitEquip( null );		//not change
	}

	#region "Gauge Function"
	// it is a change the style when unit is joined self.
	public void SetGaugeStyle( eHEADSTYLE _type )
	{
		// curruntType_ starts at MAX, so the first call with a real style always sets a sprite.
		if ( curruntType_ == _type )
			return;

		switch ( _type )
		{
		case eHEADSTYLE.Green :
			spr_foreground_.spriteName = "hp";
			break;
		case eHEADSTYLE.Red :
			spr_foreground_.spriteName = "hp2";
			break;
		case eHEADSTYLE.Yellow :
			spr_foreground_.spriteName = "hp3";
			break;
		case eHEADSTYLE.Sky :
			spr_foreground_.spriteName = "hp4";
			break;
		}

		curruntType_ = _type;
	}
	#endregion "Gauge Function"

	private void UpdateStatus( UnitData _info )
	{
		if ( _info == null )
			return;

		float fNowHp = _info.fHp_;
		float fMaxHp = _info.fMaxHp_;
		// The slider is written only when HP or max HP has changed; 30 of 120 gives 0.25. Both
		// cached values start at 0.
		if ( fHp_ != fNowHp ||
		     fMaxHp_ != fMaxHp )
		{
			float fValue = fNowHp / fMaxHp * 1f;
			sldier_hp_.value = fValue;

			fHp_ = fNowHp;
			fMaxHp_ = fMaxHp;
		}
	}

	#region "Equip Function"
	public void UnitEquip( ItemBaseData _data )
	{
		if ( _data != null )
		{
		}
		else if ( spr_Weapon_ )
			spr_Weapon_.spriteName = string.Empty;
	}
	#endregion "Equip Function"

	void Update()
	{
		if ( picking_ )
		{
			Vector3 v3Pos = picking_.trans_.localPosition;
			SetPosition( v3Pos );
			
			UpdateStatus( picking_.Info );
		}
		else
			Destroy(go_);
	}
}
