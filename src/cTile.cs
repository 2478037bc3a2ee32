/*
 * Builds an 18x18 isometric grid of tile objects, then fills in each tile's sprite, height and
 * type from a per-index map file loaded asynchronously. Loaded turns true only after a map has
 * been applied. Indices of Normal tiles are kept for random placement. GetTileType answers
 * movement checks for cMover and cMoveControl.
 */
using UnityEngine;
using System.Collections;

using System.Collections.Generic;

public class cTile : cBaseObject
{
	public bool Loaded {get;set;}
	public GameObject go_Tiles_;
	public GameObject go_TileOriginal_;
	public GameObject go_Bricks_;

	List<int>			m_NormalIndexList_ = new List<int>();
	List<cTileObject>	m_BgList = new List<cTileObject>();
	List<int>			brickIndexList_ = null;

	public int TileCount()
	{
		return m_BgList.Count;
	}

	protected override void Awake()
	{
		base.Awake();
		Loaded = false;
	}

	
	public void SetTileOption()
	{

	}

	public void SetMapData(MapData _data)
	{
		Loaded = false;
		// The grid must exist before the map arrives, because TileSetting reads one record per
		// tile already in m_BgList.
		CreateTile();
		LoadMap(_data.Iindex_);
		BrickSetting(_data);
	}
	
	public void LoadMap(int _iIndex)
	{
		StartCoroutine(LoadMap_ByWWW("Terrain/"+_iIndex +".map"));
	}
	
	IEnumerator LoadMap_ByWWW(string _path)
	{
		string path = DataTable.pathForStreamingAssetFile(_path);
		WWW www = new WWW(path);
		
		yield return www;
		
		if(www.isDone && www.error == null && www.bytes.Length > 0)
		{
			DSFile ds = new DSFile(www.bytes);
			ds.dsName = _path;
			
			www.Dispose();
			
			TileSetting(ds);
			Loaded = true;
		}
		else
		{
			www.Dispose();
		}
		
	}
	
	
	public void CreateTile()
	{
		int iIndex = 0;
		
		for(int i = 0; i<18; i++)
		{
			for(int j =0;j<18;j++)
			{
				
				cTileObject tile = null;
				// Tiles are reused on later calls, so the list stays at 324 entries.
				if(iIndex < m_BgList.Count)
				{
					tile = m_BgList[iIndex];
				}
				else
				{
					tile = new cTileObject(Object.Instantiate(go_TileOriginal_ ), iIndex);
					Local.AddChildNGUI(go_Tiles_, tile.go_);
				}
				
				tile.SetActive(true);
				
				Vector3 pos = Vector3.zero;
				// Index = i * 18 + j. For example, i=0, j=1 is placed at (69,-34) and i=1, j=0 at
				// (-69,-34).
				pos.x += 69 * (j-i);
				pos.y -= 34 * (j+i);
				
				tile.SetPosition(pos);
				
				if(m_BgList.Contains(tile) == false)
				{
					m_BgList.Add(tile);
				}
				iIndex ++;
			}
		}
		
		go_TileOriginal_.SetActive(false);
	}
	
	public int GetRandomTileIndex()
	{
		// Needs a loaded map with at least one Normal tile, or there is no index to return.
		int _iRand = Random.Range(0, m_NormalIndexList_.Count);
		return m_NormalIndexList_[_iRand];
	}
	
	public void GetBgList(out List<cTileObject> list)
	{
		list = m_BgList;
	}
	
	//타일 노멀/벽돌/브레이크 분류
	private void TileSetting(DSFile _ds)
	{
		string strTile = string.Empty;
		float pos = 0;
		int _type = 0;
		
		// The map holds one record per tile in index order: sprite name, y position, then type.
		for(int i = 0; i < m_BgList.Count; i++)
		{
			cTileObject	 tile = m_BgList[i];
			
			_ds.ReadString(out strTile);
			_ds.ReadFloat(out pos);
			_ds.ReadNumber(out _type);
			
			tile.sprTile_.spriteName = strTile;
			Vector3 pos1 = tile.trans_.localPosition;
			
			pos1.y = pos;
			tile.trans_.localPosition = pos1;
			
			
			tile.type_ = (eTILETYPE)_type;
			
			if( tile.type_ == eTILETYPE.Normal)
			{
				// Guards against duplicates when the same map is applied again; a tile that stopped
				// being Normal is taken out below.
				if(m_NormalIndexList_.Contains(i) == false)
				{
					m_NormalIndexList_.Add(i);
				}
			}
			else
			{
				m_NormalIndexList_.Remove(i);
			}
		}
	}
	
	void BrickSetting(MapData _data)
	{
		if(brickIndexList_ == null)
			brickIndexList_ = new List<int>();
	}

	public cTileObject GetTileObject(int iIndex)
	{
		if(iIndex < 0) return null;
		
		if( m_BgList.Count > iIndex)
		{
			return m_BgList[iIndex];
		}
		
		return null;
	}
	
	public bool GetEqualsBrickIndex(int _id)
	{
		return false;
	}

	public eTILETYPE GetTileType(int _iNext, int _iNow)
	{
		// A step from column 0 to column 17, or from 17 to 0, wraps across a row edge and is
		// reported as Break.
		if(_iNow % 18 == 0 && _iNext % 18 == 17)
		{
			return eTILETYPE.Break;
		}
		if(_iNow % 18 == 17 && _iNext % 18 == 0)
		{
			return eTILETYPE.Break;
		}
		
		cTileObject tile = GetTileObject(_iNext);
		
		// An index outside the grid is also reported as Break.
		return tile != null ? tile.type_ : eTILETYPE.Break;
	}
}
