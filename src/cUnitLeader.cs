/*
 * A star marker that follows the main character of the MoverManager given to SetMoverManager;
 * nothing runs until that call. The marker's look is rebuilt only when the leader's index changes.
 */
using UnityEngine;

public class cUnitLeader : cBaseObject
{
	private int 			iLeaderIndex_	= 0;
	private MoverManager 	moverMgr_;

	[SerializeField] private UISprite 		spr_Charging_;

	protected override void Awake()
	{
		go_ = gameObject;
		trans_ = transform;

		Local.AddChildNGUI( nMonoSingleton<GraphicSystem>.Instance.GetAccess(eAceessGroup.ObjectsPool), go_ );
	}
	
	// Update is called once per frame
	void Update ()
	{
		if ( moverMgr_ != null )
		{
			cUnit pick = moverMgr_.mainCharacter_;

			UpdateLeader( pick );
			UpdatePosition( pick );
		}
	}

	public void SetMoverManager( MoverManager _mgr )
	{
		moverMgr_ = _mgr;
	}

	#region "Functioning"
	public void UpdateLeader( cUnit _pUnit )
	{
		if ( !_pUnit )
			return;

		//머리위에 떠있는 스타표식 관련
		if ( iLeaderIndex_ != _pUnit.Info.Iindex_ )
		{
			iLeaderIndex_ = _pUnit.Info.Iindex_;
			if ( spriteObj_ )
			{
				switch ( _pUnit.Info.unitType_ )
				{
				case eUNITTYPE.Hero :
					spriteObj_.spriteName = string.Format("Icon_Star2_{0}", _pUnit.Info.iRank_);
					break;
				case eUNITTYPE.Hidden :
					spriteObj_.spriteName = string.Format("Icon_Star2_{0}", 3);
					break;
				default :
					break;
				}

				spriteObj_.MakePixelPerfect();
				spriteObj_.transform.localScale = Vector3.one * 0.8f;

				switch ( _pUnit.Info.unitStyle_ )
				{
				case eUNITSTYLE.RANGED :	//ranged.
					uBase.SetActive( spr_Charging_, true );
					break;

				default :					//normal unit.
					uBase.SetActive( spr_Charging_, false );
					break;
				}
			}
		}
	}

	private void UpdatePosition( cUnit _pUnit )
	{
		if ( !_pUnit )
			return;

		//주인공을 따라 다닌다.
		Vector3 v3Pos = _pUnit.trans_.localPosition;
		trans_.localPosition = v3Pos;
	}

	public void ButtonEvent()
	{
	}
	#endregion "Functioning"
}
