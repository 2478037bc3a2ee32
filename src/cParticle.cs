/*
 * An effect that copies an owner transform's local position every frame once SetTransformOwner is
 * called, and destroys itself fDestroyTime seconds after Start when that time is positive.
 */
using UnityEngine;

public class cParticle : MonoBehaviour
{
	[HideInInspector] public GameObject go_		= null;
	[HideInInspector] public Transform trans_	= null;
	
	[SerializeField] private float fDestroyTime	= 0f;
	
	private Transform pTransOwner_;

	private void Awake()
	{
		go_		= gameObject;
		trans_	= transform;
	}

	private void Start()
	{
		if ( fDestroyTime > 0f )
			Invoke( "Terminate", fDestroyTime );
	}

	private void Update()
	{
		if ( pTransOwner_ != null )
			trans_.localPosition = pTransOwner_.localPosition;
	}

	public void Terminate()
	{
		Destroy( gameObject, 0.1f );
	}

	public void SetTransformOwner( Transform pTrans )
	{
		pTransOwner_ = pTrans;
	}
	/// <summary>
	/// Read only in Start, so it must be set before then.
	/// </summary>
	public void SetDestroyTime ( float _fTime ) 	{		fDestroyTime = _fTime;	}
}
