using UnityEngine;


public class uEffect : cEffect
{

	/// <summary>
	/// Sets fFrame_ to 0.125 seconds per frame, which is 8 frames a second.
	/// </summary>
	protected override void Awake()
	{
        go_ = gameObject;
        trans_ = transform;
        fFrame_ = 0.125f;
	}
	
}
