/*
 * Drives the player-controlled unit from pointer input and checks whether the tile it is entering
 * kills it. Awake binds to the unit's cMover and creates a cChargingLeader with zero time. Each
 * Update, unless the game has ended or is paused, does the following in order: runs the tile
 * check, ticks the charging countdown, then, for the swipe control type, turns a drag into a grid
 * direction passed to Mover.UpdateDirection. The nested cChargingLeader keeps a countdown and
 * attaches particle effects to the mover's transform while charging.
 */
using UnityEngine;

/// <summary>
/// 주인공 조종 키이
/// 1. SWAFE 조종
/// 	방향제시법
/// 2. 버튼 좌우
/// </summary>
public class cMoveControl : MonoBehaviour 
{	
	/// <summary>
	/// The screen position where the current drag is anchored. KeySwafeX moves the anchor after
	/// each accepted direction, so one continuous drag can turn the unit several times.
	/// </summary>
	private Vector3 vDestPos = Vector3.zero;

	private bool isPress_ = false;
	private bool isCharing_ = false;

	private float fChargingTime_;

	public eDIRECTION direction_;

	public cChargingLeader Charging { get;set; }
	public cMover Mover { get;set; }

	/// <summary>
	/// Does nothing without a mover. Otherwise it restarts the existing charging helper with the
	/// new duration, or creates one if none exists.
	/// </summary>
	public void PushCharging(float _fTime)
	{
		if(Mover == null) return; 

		if(Charging == null )
		{
			Charging = new cChargingLeader(Mover, _fTime);
		}
		else
		{
			Charging.SetTime(_fTime);
		}

		Debug.LogWarning("PushCharging");
	}

	public void ConnectMover(cMover _mover)
	{
		Mover = _mover;
		if(Mover != null)
		{
			direction_ = Mover.direction_;
		}
	}
	void OnDestroy()
	{
		Charging.Destroy();
		Charging = null;
		Mover = null;
	}
	
	void Awake()
	{
		// Needs a cUnit component on the same GameObject. Its Mover is bound before the charging
		// helper is built, because cChargingLeader keeps that mover for attaching effects.
		ConnectMover(GetComponent<cUnit>().Mover);
		// A time of zero leaves IsCharging false, so no particles are loaded at startup.
		Charging = new cChargingLeader(Mover, 0);
	}
	
	
	void Start () 
	{
		if(Mover.m_characterInfo_)
		{
			direction_ = Mover.direction_;
		}
	}

	void Update () 
	{
		if(GameSystem.isGameEnd_ || GameSystem.isGamePause_ ) return; 

		ISGameEnd();

		Charging.Update();

		// The Button type reads no input here. For it, MoveRotation and MoverRotationInverse are
		// the public ways to turn without a drag.
		switch(SaveInfo.GetControlType())
		{
		case eCONTROLTYPE.Swife:
		{
			KeySwafeX();
		}
			break;
		case eCONTROLTYPE.Button:
			break;
		}

		// Clearing the leader link every frame makes cMover.Update work out this unit's speed and
		// next tile from its own direction, rather than following another mover.
		Mover.m_prevMover_ = null;
		// The controller's copy is synced only on arrival, so it can run ahead of the mover while
		// a turn is queued.
		if(Mover.IsArrival)
		{
			direction_ = Mover.direction_;
		}
	}

	/// <summary>
	/// 벽돌.부서진 벽돌
	/// 충돌 체크
	/// </summary>
	void ISGameEnd()
	{
		if(Mover == null) return;
		if(Mover.IsDead) return;
		if(Mover.IsAuto) return;

		// Auto and dead movers are skipped. A Brick or Break on the tile being entered kills the
		// unit. GetTileType also reports Break for a step that wraps across a row edge or leaves
		// the grid. For example, going from tile 17 to 18 gives 17 % 18 == 17 and 18 % 18 == 0, so
		// it is fatal.
		int _iNow = Mover.iNowTile;
		int _iNext = Mover.iNextTile;

		cTile tileObj = MoverManager.Inst.TileObject;

		switch(tileObj.GetTileType(_iNext, _iNow))
		{
		case eTILETYPE.Brick:
		case eTILETYPE.Break:
			Mover.IsDead = true;
			break;
		default:
			break;
		}
	}

	
	private void KeySwafeCross()
	{
		if(isPress_)
		{
			if(Input.GetMouseButtonUp(0))
			{
				isPress_ = false;
				return;
			}
			Vector3 Diff = Input.mousePosition - vDestPos;
			eDIRECTION newUnitDir = eDIRECTION.MAX;
			// A drag counts only when it moves more than 10 pixels on one axis while staying
			// inside a narrow band on the other. UP needs x within ±5; the other directions allow
			// ±10.
			float fMin = 10.0f; 
			
			if( Diff.y > fMin )
			{
				if(Diff.x < 5.0f && Diff.x > -5.0f)
				{
					newUnitDir = eDIRECTION.UP;
				}
			}
			else if( Diff.y < -fMin )
			{
				if(Diff.x < fMin && Diff.x > -fMin )
				{
					newUnitDir = eDIRECTION.DOWN;
				}
			}
			
			if( Diff.x > fMin )
			{
				if(Diff.y < fMin && Diff.y > -fMin)
				{
					newUnitDir = eDIRECTION.RIGHT;
				}
			}
			else if( Diff.x < -fMin )
			{
				if(Diff.y < fMin && Diff.y > -fMin)
				{
					newUnitDir = eDIRECTION.LEFT;
				}
			}
			
			if( newUnitDir != eDIRECTION.MAX )
			{
				direction_ = newUnitDir;
				Mover.UpdateDirection(newUnitDir);
			}
		}
		else
		{
			if(Input.GetMouseButton(0))
			{
				vDestPos = Input.mousePosition;
				isPress_ = true;
			}
		}
	}
	
	private void KeySwafeX()
	{
		if(isPress_)
		{
			if(Input.GetMouseButtonUp(0))
			{
				isPress_ = false;
				return;
			}
			Vector3 Diff = Input.mousePosition - vDestPos;
			Debug.Log(Diff.ToString());
			int imin = 5;
			eDIRECTION newUnitDir = eDIRECTION.MAX;
			
			// The screen quadrants map onto the isometric grid: up-right is UP, up-left is LEFT,
			// down-right is RIGHT and down-left is DOWN. For example, Diff (8,12) gives UP and
			// (-3,12) gives LEFT. A drag such as (3,12) matches no branch and keeps waiting.
			if( Diff.y > imin && Diff.x > imin )
			{
				Debug.Log("up right");
				newUnitDir = eDIRECTION.UP;
			}
			else if( Diff.y > imin && Diff.x < 0 )
			{
				Debug.Log("up left");
				newUnitDir = eDIRECTION.LEFT;
			}
			else if( Diff.y < 0 && Diff.x > imin )
			{
				Debug.Log("down right");
				newUnitDir = eDIRECTION.RIGHT;
			}
			else if( Diff.y < 0 && Diff.x < 0 )
			{
				Debug.Log("down left");
				newUnitDir = eDIRECTION.DOWN;
			}
			
			if( newUnitDir != eDIRECTION.MAX )
			{
				direction_ = newUnitDir;
				Mover.UpdateDirection(newUnitDir);
				vDestPos = Input.mousePosition;
			}
		}
		else
		{
			if(Input.GetMouseButton(0))
			{
				vDestPos = Input.mousePosition;
				isPress_ = true;
			}
		}
		
	}
	
	private void KeySwafeHorizontal()
	{
		if(isPress_)
		{
			if(Input.GetMouseButtonUp(0))
			{
				// Only the release is judged. x below -50 turns the unit back one step; any other
				// nonzero x, including a small leftward move like -20, turns it forward.
				Vector3 Diff = Input.mousePosition - vDestPos;
				
				if( Diff.x != 0 )
				{
					if(Diff.x < -50)
					{
						Debug.Log("Swafe Left");
						MoverRotationInverse();
					}
					
					else
					{
						Debug.Log("Swafe Right");
						MoveRotation();
					}
				}
				
				vDestPos = Vector3.zero;
				isPress_ = false;
			}
		}
		else
		{
			if(Input.GetMouseButton(0))
			{
				vDestPos = Input.mousePosition;
				isPress_ = true;
			}
		}
		
	}
	
	public void MoverRotationInverse()
	{
		if(Mover == null)
		{
			return;
		}

		if(GameSystem.isGamePause_) return; 

		// Turns only from IDLE, or once the mover has taken on the previous turn, so repeated
		// calls cannot skip ahead of it.
		if( direction_ == eDIRECTION.IDLE || Mover.direction_ == direction_)
		{
			// The decrement changes direction_ itself. From LEFT (1) it reaches IDLE (0), which is
			// replaced by UP.
			eDIRECTION newUnitDir = --direction_;
			
			if((int)newUnitDir <= (int)eDIRECTION.IDLE )
				direction_ = eDIRECTION.UP;
			
			if(Mover != null)
			{
				Mover.UpdateDirection(direction_);
			}
		}
	}
	
	public void MoveRotation()
	{
		if(Mover == null)
		{
			return;
		}
		if(GameSystem.isGamePause_) return; 

		if( direction_ == eDIRECTION.IDLE || Mover.direction_ == direction_)
		{
			// From DOWN (4) the increment reaches MAX (5), which is replaced by RIGHT.
			eDIRECTION newUnitDir = ++direction_;
			
			if((int)newUnitDir >= (int)eDIRECTION.MAX )
				direction_ = eDIRECTION.RIGHT;
			
			if(Mover != null)
			{
				Mover.UpdateDirection(direction_);
			}
		}
	}
	
	
	/// <summary>
	/// Sends LinkHero to colliders tagged Unit and PushItemEvent to those tagged ItemBox. Any other
	/// tag is ignored.
	/// </summary>
	void OnTriggerEnter2D(Collider2D _col)
	{			
		if( _col == null )
			return;
		
		if( _col.gameObject.CompareTag("Unit") )
        {
			_col.SendMessage("LinkHero");
		}
		else if( _col.gameObject.CompareTag("ItemBox") )
        {
			_col.SendMessage("PushItemEvent");
        }

	}	

	public class cChargingLeader
	{
		public bool IsCharging {get;set;}
		
		float fChargingTime_ = 0;
		cMover pMover_;
		
		cParticle pEffect_;
		
		public cChargingLeader(cMover _pLeader, float _fTime)
		{
			pMover_ = _pLeader;
			
			SetTime(_fTime);
		}
		
		public void SetTime(float _fTime)
		{
			fChargingTime_ = _fTime;
			
			// A positive time switches charging on. Zero or a negative time leaves IsCharging as
			// it was, so once on, it stays on until Destroy.
			if(_fTime > 0.0f) IsCharging = true;
			
			if(IsCharging)
			{
				// The aura is loaded once and reused across SetTime calls. A new Enchance particle
				// is spawned on every call made while charging.
				if(pEffect_ == null)
				{
					pEffect_ = nMonoSingleton<ObjectManager>.Instance.LoadParticle(ePARTICLE.Aura02, null);
					pEffect_.SetDestroyTime(0.0f);
				}
				
				cParticle pEff = nMonoSingleton<ObjectManager>.Instance.LoadParticle(ePARTICLE.Enchance, null);
				
				if(pEff != null)
				{
					pEff.SetTransformOwner(pMover_.trans_);
				}
				
				if(pEffect_ != null)
				{
					pEffect_.SetTransformOwner(pMover_.trans_);
				}
			}
		}
		
		public void Destroy()
		{
			IsCharging = false;
			if(pEffect_ != null) pEffect_.Terminate();
		}
		
		public void Update()
		{
			if(IsCharging == false) return;
			
			// Ends charging once the remaining time is zero or below. The time is counted down
			// with Time.deltaTime, so it is in seconds.
			if(fChargingTime_ <= 0f)
			{
				Destroy();
			}
			
			fChargingTime_ -= Time.deltaTime;
		}
	}
}
