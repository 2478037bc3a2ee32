/*
 * Moves a unit tile by tile over the 18-wide grid held by cTile. Each frame, Update either picks
 * the next tile index or steps the transform toward the picked tile. On arrival it commits the
 * tile indices and the queued direction. A mover with m_prevMover_ set follows that leader: it
 * takes the leader's speed, current tile and previous direction, which builds a chain. Auto movers
 * pick random non-reversing directions and turn away from Unit, Brick and Break tiles.
 * UpdateDirection queues a turn that takes effect on the next arrival.
 */
using UnityEngine;

/// <summary>
/// LEFT through DOWN are the consecutive values 1 to 4. The rotation in cMoveControl and the random
/// pick in AutoFindDirection depend on that order.
/// </summary>
public enum eDIRECTION
{
	IDLE = 0,
	LEFT,
	UP,
	RIGHT,	
	DOWN,
	MAX,	
};


public class cMover 
{
	public GameObject go_;
	public Transform trans_;
	
	public cUnit m_characterInfo_; 

	public cMover m_nextMover_;  
	public cMover m_prevMover_;
	
	public bool IsAuto {get;set;}

	public bool IsArrival {get;set;}
	public bool IsConnect {get;set;}
	public bool IsReset {get;set;}
	public bool IsMove {get;set;}
	
	public cTileObject nextTile {get;set;}
	
	public int iPrevTile = 50; 	
	public int iNowTile = 50;
	public int iNextTile = 50;

	public eDIRECTION direction_ ;
	public eDIRECTION prev_direction_;
	public eDIRECTION next_direction_; 

	public float fSpeed_ = 1f; 
	public float fAddSpeed_ = 1f;

	/// <summary>
	/// Reads as dead when no unit is attached; a write is ignored in that case.
	/// </summary>
	public bool IsDead 
	{
		get
		{
			return m_characterInfo_ ? m_characterInfo_.IsDead : true;
		}
		set
		{
			if(m_characterInfo_)
			{
				m_characterInfo_.IsDead = value;
			}
		}
	}
	
	/// <summary>
	/// Attaching a leader resets this mover to auto and snaps it onto the leader's current tile.
	/// </summary>
	public void SetPrevMover(cMover _mover)
	{
		m_prevMover_ = _mover;
					
		if(m_prevMover_ != null)
		{
			Initialize();
			InitPosition(m_prevMover_.iNowTile);			
		}
	}
	
	public cMover(cUnit pUnit)
	{
		m_characterInfo_ = pUnit;
		
		go_ = pUnit.go_;
		trans_ = pUnit.trans_;
		
		Initialize();
	}

	/// <summary>
	/// Manual movers use a multiplier of 1. Auto movers use the given speed, or 0.2 when 0 is
	/// passed.
	/// </summary>
	public void SetAuto(bool _isAuto, float _fSpeed = 0)
	{
		IsAuto = _isAuto;
		fAddSpeed_ = 1f;

		if(IsAuto)
		{
			fAddSpeed_ = _fSpeed != 0 ? _fSpeed : 0.2f;
		}
	}
	
	public void Initialize()
	{
		// Every mover starts out auto at a 0.2 multiplier until SetAuto(false) is called.
		SetAuto(true);
		
		IsReset = false;
		IsConnect = false;
		direction_ = eDIRECTION.IDLE; 
		prev_direction_ = eDIRECTION.IDLE;
		next_direction_ = eDIRECTION.IDLE;
		
		nextTile = null;
	}

	public void StartMove()
	{
		if(IsAuto)
		{
			UpdateDirection(AutoFindDirection());
		}
	}

	
	public void Update () 
	{
		if(GameSystem.isGameEnd_ || GameSystem.isGamePause_ ) return; 

		// A reset snaps the mover onto its current tile and drops any move in progress, taking up
		// the whole frame.
		if(IsReset)
		{
			cTile tileObj = MoverManager.Inst.TileObject;			
			trans_.localPosition	= tileObj.GetTileObject(iNowTile).GetPosition();
			nextTile = null;
			IsReset = false;
			return;
		}
		
		
		// Followers copy the leader's final speed, so the chain moves at one pace.
		fSpeed_ = m_prevMover_ != null ? m_prevMover_.fSpeed_ : (m_characterInfo_.GetSpeed() * fAddSpeed_);
		
		if(fSpeed_ <= 0) 
		{
			// With zero or negative speed the unit stays put and its Frame is set to 3.
			m_characterInfo_.Frame = 3f; // 반삭 하는 문제.
			return;
		}
		
		float fwalk = fSpeed_;

		if(m_characterInfo_.PushFrame > 0.0f)
		{
			fwalk = fwalk * (0.5f + m_characterInfo_.PushFrame);
		}

		if(nextTile == null)
		{
			// Frame shrinks as speed rises: a walk of 1 gives 0.05 * 2 = 0.1. At 3 or faster the
			// result is at or below zero, so 0.14 is used instead.
			float fFrame = 0.05f * (3f - fwalk);
			if(fFrame <= 0)
				fFrame = 0.14f;
			m_characterInfo_.Frame = fFrame;
			
			cTile tileObj = MoverManager.Inst.TileObject;
						
			if(m_prevMover_ != null)	
			{
				// A follower heads for the tile its leader stands on, in the direction the leader
				// took to get there.
				iNextTile = m_prevMover_.iNowTile;
				
				direction_ = m_prevMover_.prev_direction_;
				next_direction_ = direction_;
			}
			else
			{				
				// A step is ±1 horizontally and ±18 vertically. For example, UP from tile 40
				// targets tile 22.
				switch(direction_)
				{
				case eDIRECTION.RIGHT: 
					iNextTile = iNowTile + 1;
					break;
					
				case eDIRECTION.LEFT:
					iNextTile = iNowTile -1;
					break;
					
				case eDIRECTION.UP:
					iNextTile = iNowTile - 18;
					break;
					
				case eDIRECTION.DOWN:
					iNextTile = iNowTile + 18;
					break;
					
				default: //IDLE
					return;
				}
				
				if(IsAuto)
				{
					// Auto movers facing a blocked tile pick a new direction and return with
					// nextTile still null, so the next frame tries again.
					switch(tileObj.GetTileType(iNextTile, iNowTile))
					{
					case eTILETYPE.Unit:	
					case eTILETYPE.Brick:	
					case eTILETYPE.Break:	
						direction_ = AutoFindDirection();	
						return;
						
					}
				}
			}

			m_characterInfo_.UpdateDirection(direction_); 
			
			nextTile = tileObj.GetTileObject(iNextTile);
		}
		else
		{
			// The step is fwalk * 6 per frame, not scaled by deltaTime. A follower more than 80
			// units behind its leader steps 1.5 times as far to catch up.
			float fDirMagnitude = 6; 

			if(m_prevMover_ != null)
			{
				float fDistDiff = Vector3.Distance(m_prevMover_.trans_.localPosition, trans_.localPosition);
				
				if(fDistDiff > 80f)
				{
					fDirMagnitude *= 1.5f;
				}
			}
						
			trans_.localPosition = Vector3.MoveTowards(trans_.localPosition,nextTile.GetPosition(),fwalk * fDirMagnitude);
			
			float fLength = Vector3.Distance(nextTile.GetPosition(), trans_.localPosition);
			// Arrival is accepted within 10 units, so the next leg starts from wherever the mover
			// stopped.
			IsArrival = fLength <= 10f;
			
			if(IsArrival == true)
			{
				// Followers read prev_direction_ to know which way to move.
				prev_direction_ = direction_;

				if(IsAuto == true)
				{
					next_direction_ = AutoFindDirection();
				}
			
				direction_ = next_direction_;
			
				iPrevTile = iNowTile;
				iNowTile = iNextTile; 
			
				nextTile = null;
			}
		}
	}
	
	//tile위치로 hero재귀 세팅 
	public void InitPosition(int _start)
	{
		iPrevTile = _start;
		iNowTile = _start;
		iNextTile = _start;
		
		cTile tileObj = MoverManager.Inst.TileObject;		
		trans_.localPosition	= tileObj.GetTileObject(iNowTile).GetPosition();
			
		nextTile = null;
	}
	
	//뒤에서 따라오는 주인공 위치 고정기능.. stun. 상태..    
	public void ResetPosition()
	{
		InitPosition(iNowTile);
		
		nextTile = null; 
	}
	
	public void UpdateDirection(eDIRECTION _dir)
	{
		// direction_ is written directly only from IDLE. Otherwise the change waits in
		// next_direction_ until the next arrival.
		if(direction_ == eDIRECTION.IDLE)
		{
			direction_ = _dir;
		}
		
		if(prev_direction_ == eDIRECTION.IDLE)
		{
			prev_direction_ = _dir;
		}
		
		next_direction_ = _dir;
		
		m_characterInfo_.SetCharacterState(eCHARACTERSTATE.Waking);
	}
	
	eDIRECTION AutoFindDirection() 
	{
		// Unity's integer Random.Range excludes its maximum, so the pick is one of LEFT to DOWN. A
		// pick that reverses the current direction is rejected, and the current direction is kept.
		eDIRECTION nextDirection = (eDIRECTION)Random.Range((int)eDIRECTION.LEFT, (int)eDIRECTION.MAX);
		
		if(CheckDirection(nextDirection) == true)
		{	
			return nextDirection;
		}
		return direction_;
	}
	
	bool CheckDirection(eDIRECTION  _newdir)
	{
		switch(direction_)
		{
		case eDIRECTION.RIGHT: //right < left
			if( _newdir == eDIRECTION.LEFT)
				return false;
			break;
		case eDIRECTION.LEFT:
			if( _newdir == eDIRECTION.RIGHT)
				return false;
			break;
		case eDIRECTION.DOWN:
			if( _newdir == eDIRECTION.UP)
				return false;
			break;
		case eDIRECTION.UP:
			if( _newdir == eDIRECTION.DOWN)
				return false;
			break;
		default:
			break;
		}
		return true;
	}

}
