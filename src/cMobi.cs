/*
 * Sets up a non-looping animation with a 0.05 frame value and 13 sprites before base Awake runs.
 * It then starts the sprite coroutine, fades alpha by 0.5 per second once isFrameEnd_ is set, and
 * destroys the object 3 seconds after Start.
 */
using UnityEngine;

public class cMobi : cBaseObject
{
	protected override void Awake()
	{
		// 기본값
		isInfinited_ = false;
		fFrame_ = 0.05f;
		iSpriteMax_ = 13;

		base.Awake();
	}

	protected override void Start()
	{
		StartCoroutine ( UpdateSprteProgress() );
		Destroy(gameObject, 3.0f);
	}
	
	// Update is called once per frame
	void Update () 
	{
		if( isFrameEnd_ )
			spriteObj_.alpha -= Time.deltaTime * 0.5f;
	}
}
