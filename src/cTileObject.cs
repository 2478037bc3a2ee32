/*
 * Wraps a tile GameObject. The constructor names it, sets its sprite depth from iNum and stores
 * the sprite size. GetPosition returns the local position raised by half the tile height, so a
 * 64-high tile is raised by 32.
 */
using UnityEngine;

public class cTileObject
{

	public GameObject 		go_;
	public Transform 		trans_;
	public UISprite			sprTile_;
	public eTILETYPE		type_;

	Vector2 vTileSize	= Vector2.zero;

	public cTileObject( GameObject go, int iNum = 0 )
	{
		go_					= go;
		if ( go != null )
		{
			trans_				= go.transform;
			go.name				= iNum.ToString();

			sprTile_			= go.GetComponent<UISprite>();
			sprTile_.depth		= iNum;

			vTileSize			= sprTile_.localSize;
		}
	}

	public void SetPosition( Vector3 vPos )
	{
		trans_.localPosition = vPos;
	}

	public Vector3 GetPosition()
	{
		Vector3 v3Pos = trans_.localPosition;
		v3Pos.y += vTileSize.y * 0.5f;
		return v3Pos;
	}

	public void SetActive( bool bActive )
	{
		go_.SetActive( bActive );
	}
}
