using UnityEngine;


public class uEffect : cEffect
{

	/// <summary>
	/// Sets Frame to 0.125 seconds per frame, which is 8 frames a second.
	/// </summary>
	protected override void Awake()
	{
        go_ = gameObject;
        trans_ = transform;
        Frame = 0.125f;
	}
	
}
