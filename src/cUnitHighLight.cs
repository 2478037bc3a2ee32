/*
 * Animates a child transform named "window" as a hit marker. A Critical or OneKill highlight
 * raises it to y 60 and brings it back to 0, and then the marker returns to idle. The owner must
 * call Update each frame; while idle, Update holds the transform at y 0.
 */
using UnityEngine;

public class cUnitHighLight
{
	private eDAMAGETYPE curruntType_ = eDAMAGETYPE.MAX;

	private bool		isAniStart_;
	private float		fMax_;
	private float		fSpeed_;
	private float		iconScale_;
	private bool		isIconScaleAdd_ = true;
	private Transform	trans_;

	public cUnitHighLight(cUnit _unit)
	{
		// hit icon
		Transform[] pTransform = _unit.GetComponentsInChildren<Transform>();
		for( int i = 0; pTransform.Length > i; ++i )
		{
			if( pTransform[i].name == "window" )
			{
				trans_ = pTransform[i];
				break;
			}
		}
		
		Reset_Ani();	
	}

	public void Terminate()
	{
	}

	public void Update()
	{
		if( isAniStart_ )
		{
			switch ( curruntType_ )
			{
			case eDAMAGETYPE.Critical:
			case eDAMAGETYPE.OneKill:
				Critical_Ani();
				break;
			}
		}
		else
		{
			// The window child may be absent; in that case every animation step skips the
			// transform.
			if( !trans_ )
				return;

			if( trans_.localPosition.y != 0.0f )
			{
				Vector3 v = trans_.localPosition;
				v.y = 0.0f;
				trans_.localPosition = v;
			}

		}
	}

	public void UnitHighlight( eDAMAGETYPE _type )
	{
		// Repeating the running type only resets the transform and leaves the animation state
		// unchanged.
		if( curruntType_ == _type )
		{
			Reset_Ani();
			return;
		}

		switch( _type )
		{
		case eDAMAGETYPE.Critical:
		case eDAMAGETYPE.OneKill:
			fMax_ = 60.0f;
			// The speed is ten times the peak per second, so rising to 60 and falling back takes
			// about 0.2 seconds.
			fSpeed_ = fMax_ * 10.0f;
			isAniStart_ = true;
			break;
		case eDAMAGETYPE.MAX:
			Reset_Ani();
			isAniStart_ = false;
			break;
		}


		isIconScaleAdd_ = true;
		curruntType_ = _type;
	}
	
	private void Reset_Ani()
	{
		if( null == trans_ )
			return;
		trans_.localPosition = Vector3.zero;
		trans_.localScale = Vector3.one;
		trans_.localEulerAngles = Vector3.zero;
	}

	private void Critical_Ani()
	{
		if ( isIconScaleAdd_ )
		{
			iconScale_ += Time.deltaTime * fSpeed_;
			if( fMax_ < iconScale_ )
			{
				iconScale_ = (fMax_);
				isIconScaleAdd_ = false;
			}
		}
		else
		{
			iconScale_ -= Time.deltaTime * fSpeed_;
			// Reaching 0 resets the transform and clears the type to MAX, so the next highlight of
			// any type starts fresh.
			if( 0.0f >= iconScale_ )
			{
				Reset_Ani();
				iconScale_ = ( 0.0f );
				isAniStart_ = false;
				curruntType_ = eDAMAGETYPE.MAX;
			}
		}

		if ( trans_ )
		{	
			Vector3 v = trans_.localPosition;
			v.y = (iconScale_);
			trans_.localPosition = v;
		}
	}
}
