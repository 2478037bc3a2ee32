/*
 * Map editing tool. On startup it loads the terrain base object as a cTile and creates its tiles,
 * then loads the map whose index is set in the inspector, and it offers save and load buttons.
 * Update watches iMapIndex_, copies each new nonzero value into iCurruntMap_ and loads that map
 * once. Saving writes each background tile as a binary record to
 * StreamingAssets/Terrain/<index>.map.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;
using System.Text;

public class cBaseMaptool : nMonoSingleton<cBaseMaptool>
{
    [SerializeField]
    int iMapIndex_;

    int iCurruntMap_;
    bool isLoaded_;
    cTile tileObject_;

    /// <summary>
    /// ObjectManager is initialised before LoadBaseObject is called on it. A failed cast leaves
    /// tileObject_ null, which LoadMap and ButtonLoad both check.
    /// </summary>
    void Awake()
    {
        gameObject.AddComponent<DataTable>();
        nMonoSingleton<GraphicSystem>.Instance.Init();
        nMonoSingleton<ObjectManager>.Instance.Init();

        tileObject_ = nMonoSingleton<ObjectManager>.Instance.LoadBaseObject(eOBJECT.Terrain) as cTile;
    }

    // Use this for initialization
    void Start ()
    {
        LoadMap();
    }

    // Update is called once per frame
    void Update ()
    {
        // Zero means no map is selected. isLoaded_ is cleared on each change, so ButtonLoad runs
        // exactly once per new index, even when it rejects that index.
        if (iMapIndex_ != 0)
        {
            if (iCurruntMap_ != iMapIndex_)
            {
                iCurruntMap_ = iMapIndex_;
                isLoaded_ = false;
            }
            if (!isLoaded_)
            {
                ButtonLoad();
                isLoaded_ = true;
            }
        }
    }

    void OnGUI()
    {
        // The button labels are Korean for save and load.
        if (GUI.Button(new Rect(0, 0, 50, 20), "저장"))
            ButtonSave();
        if (GUI.Button(new Rect(0, 30, 50, 20), "로드"))
            ButtonLoad();

    }

    void OnApplicationQuit()
    {
        // Tears down GameSystem and GraphicSystem when the tool quits.
        nMonoSingleton<GameSystem>.Instance.Destroy();
        nMonoSingleton<GraphicSystem>.Instance.Destroy();
    }

    void LoadMap()
    {
        if (tileObject_)
        {
            tileObject_.CreateTile();
        }
        else
        {
            Debug.LogError("TileObject Null!");
        }
    }

    public void ButtonSave()
    {
        if (iCurruntMap_ <= 0)
        {
            Debug.LogWarning("iMapIndex_ null");
            return;
        }

        string curPath = Application.dataPath + "/StreamingAssets/Terrain";

        if (!Directory.Exists(curPath))
        {
            Directory.CreateDirectory(curPath);
        }

        // FileMode.Create overwrites any existing file of the same name.
        FileStream fileStream = new FileStream(string.Format("{0}/{1}", curPath, (iMapIndex_.ToString() + ".map")), FileMode.Create);
        BinaryWriter writer = new BinaryWriter(fileStream, Encoding.UTF8);

        List<cTileObject> validList;
        tileObject_.GetBgList(out validList);
        if (validList != null)
        {
            // Each record holds a 2-byte sprite name length, the UTF-8 name bytes, a 4-byte float
            // local y and a 4-byte int terrain type. Example: the sprite name "ab" gives 2 + 2 + 4
            // + 4 = 12 bytes. BitConverter uses the machine byte order.
            for (int i = 0; i < validList.Count; ++i)
            {
                cTileObject tileObj = validList[i];

                // Sprite Name
                byte[] spriteData = System.Text.Encoding.UTF8.GetBytes(tileObj.sprTile_.spriteName);
                // The length is a short, so it takes exactly the two bytes copied below.
                short dataLen = (short)spriteData.Length;
                byte[] tileData = new byte[dataLen + 2];

                System.Array.Copy(System.BitConverter.GetBytes(dataLen), 0, tileData, 0, 2);
                if (spriteData.Length > 0)
                {
                    System.Array.Copy(spriteData, 0, tileData, 2, spriteData.Length);
                }
                writer.Write(tileData);

                // Tile posY
                writer.Write(System.BitConverter.GetBytes(tileObj.trans_.localPosition.y));

                //Terrain type (Grpa or Platform)
                writer.Write(System.BitConverter.GetBytes((int)tileObj.type_));
            }
        }
        fileStream.Close();
        writer.Close();
        Debug.LogWarning(iMapIndex_.ToString() + " Map SaveSuccess");
    }

    public void ButtonLoad()
    {
        if (iCurruntMap_ <= 0)
        {
            Debug.LogWarning("iMapIndex_ null");
            return;
        }

        if (tileObject_)
        {
            tileObject_.LoadMap(iCurruntMap_);
        }
    }
}
