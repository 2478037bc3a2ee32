/*
 * A rotating effect around a unit. Three child sprites are spread around the centre at Awake, and
 * the effect follows its target while spinning. It damages overlapping units of the opposing tag
 * through the target's OnAttack, and it is removed after a clamped lifetime or once the target is
 * gone.
 */
using UnityEngine;

public class cRevolve : cBaseObject
{
	private const short sPosition_ = 100;

	[SerializeField] 	private Transform	 	pMoveTrans_;
	private UISprite[] 	pSprites_ 				= null;
	private cUnit 		pTarget_;
	private float		fPosy					= 0f;

	protected override void Awake()
	{
		base.Awake();
		
		pSprites_	= go_.GetComponentsInChildren<UISprite>(true);
		for ( int i=0; i<pSprites_.Length; ++i )
		{
			// List1 sits 100 above the centre; List2 and List3 sit 100 below it and 100 to either
			// side.
			if ( pSprites_[i].name == "List1" )
				pSprites_[i].transform.localPosition = new Vector3(0f, sPosition_, 0f);
			else if ( pSprites_[i].name == "List2" )
				pSprites_[i].transform.localPosition = new Vector3(sPosition_, -sPosition_, 0f);
			else if ( pSprites_[i].name == "List3" )
				pSprites_[i].transform.localPosition = new Vector3(-sPosition_, -sPosition_, 0f);
		}
	}

	public override void SetPositionY (float fy)
	{
		base.SetPositionY(fy);
		fPosy = fy;
	}

	public void Initialize( cUnit _target, SkillData _skillInfo, float _fEndTime = 0f )
	{
		pTarget_ = _target;
		if ( pSprites_ != null )
		{
			for ( int i=0; i<pSprites_.Length; ++i )
			{
				pSprites_[i].spriteName = _skillInfo.sprite_;
			}
		}

		// The lifetime is capped at 6 seconds and non-positive values fall back to 3, so 10
		// becomes 6 and 0 becomes 3.
		if ( _fEndTime > 6f )
			_fEndTime = 6f;
		if ( _fEndTime <= 0f )
			_fEndTime = 3f;
		
		Invoke( "DestroyEffect", _fEndTime );
	}

	private void DestroyEffect()
	{
		nMonoSingleton<ObjectManager>.Instance.RemoveCloneObject(this);
	}

	// Update is called once per frame
	void Update ()
	{
		if ( pTarget_ != null )
			trans_.localPosition = pTarget_.trans_.localPosition;
		else
			DestroyEffect();

		// The container turns 4 degrees per frame and each sprite 6 degrees per frame.
		if ( pMoveTrans_ != null )
		{
			Vector3 euler = pMoveTrans_.localEulerAngles;
			euler.z += 4f;
			pMoveTrans_.localEulerAngles = euler;
		}

		if ( pSprites_ != null )
		{
			for ( int i=0; i<pSprites_.Length; ++i )
			{
				Vector3 v3The = pSprites_[i].transform.localEulerAngles;
				v3The.z += 6f;
				pSprites_[i].transform.localEulerAngles = v3The;
			}
		}
	}

	private void CollisionComplete( cUnit _target )
	{
		if ( pTarget_ == null || _target == null )
			return;

		pTarget_.OnAttack( _target );
	}
	#region "OnTrigger Event Function"
	void OnTriggerStay2D(Collider2D _col)
	{
		if ( _col == null )
			return;

		// Overlaps are ignored while the target's PushFrame is above zero. Otherwise every physics
		// step of the overlap tries a hit.
		if ( pTarget_ == null || pTarget_.PushFrame > 0f )
			return;

		string strTag = pTarget_ != null ? pTarget_.tag : string.Empty;
		if ( strTag.CompareTo("Unit") == 0 &&
		    _col.CompareTag("Enemy") )
			CollisionComplete( _col.GetComponent<cUnit>() );
		else if ( strTag.CompareTo("Enemy") == 0 &&
		         _col.CompareTag("Unit") )
			CollisionComplete( _col.GetComponent<cUnit>() );
	}
	#endregion "OnTrigger Event Function"
}
