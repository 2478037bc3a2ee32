/*
 * Loads prefabs from Resources under "Prefab/", caches each by path and instantiates copies. Every
 * copy that has a cBaseObject is recorded in a clone list so DestroyObject can remove them
 * together. Effects and particles go through the same path; particles are also parented under NGUI
 * and play their sound. Separately it keeps one list of pooled display objects per eOBJECTPOOL
 * value. LoadObjectPool fills a list once and GetObjectPool hands its entries out round-robin.
 * Awake creates those per-type lists, so it runs before any pool call.
 */
using UnityEngine;
using System.Collections.Generic;

public class ObjectManager : nMonoSingleton<ObjectManager>
{
    /// <summary>
    /// Number of pool slots; an eOBJECTPOOL cast to int must be below this or indexing throws.
    /// </summary>
    const int ENUM_MAX = 6;

    FightManager FightManager_;
    MoverManager MoverManager_;

    // Origin Objects.
    Dictionary<string, GameObject> originalObject_ = new Dictionary<string, GameObject>();
    List<cBaseObject> cloneList_ = new List<cBaseObject>();

    // Pool Object.
    int[] poolID_ = new int[ENUM_MAX];
    List<List<cBasePools>> objectPool_ = new List<List<cBasePools>>();

	void Awake()
	{
		for( int i = 0; i < ENUM_MAX; i++ )
		{
			objectPool_.Add( new List<cBasePools>() );
		}
	}

    #region ### Load-Methods ###
    /// <summary>
    /// Preloads the prefabs for eOBJECT values 0 to 9; particles below cover ePARTICLE values 0 to
    /// 19.
    /// </summary>
    public void LoadOriginal_Object()
    {
        for (int iIndex = 0; iIndex < 10; iIndex++)
            LoadOriginal_Object( (eOBJECT) iIndex );
    }

    public void LoadOriginal_Object(eOBJECT _id)
    {
        string fileName = string.Format("Object/{0}", _id);

        GetOriginalObject(fileName);
    }

    public void LoadOriginal_Particle()
    {
        for (int iIndex = 0; iIndex < 20; iIndex++)
        {
            string particleName = ((ePARTICLE)iIndex).ToString();
            GetOriginalObject("Particle/" + particleName);
        }
    }

    public GameObject GetOriginalObject(string _name)
    {
        GameObject gameObject = null;
        if (originalObject_.ContainsKey(_name))
            gameObject = originalObject_[_name];
        else
        {
            gameObject = Resources.Load<GameObject>("Prefab/" + _name);
            if (gameObject)
                originalObject_[_name] = gameObject;
        }

        return gameObject;
    }

    /// <summary>
    /// Null, empty or "MAX" returns null without loading anything. Otherwise the cycle is set and
    /// the effect initialised with the id; its sound plays only when asked.
    /// </summary>
    public cEffect LoadEffect(string _id = "", bool _isAudioPlay = false, int _iCycle = 1)
    {
        if (_id == null || _id == string.Empty)
            return null;

        if ( _id == string.Empty || _id == "MAX" )
            return null;

        cEffect effect = LoadBaseObject(eOBJECT.Effect) as cEffect;
        if (effect)
        {
            effect.SetCycle(_iCycle);
            effect.Initialize(_id);
            if (_isAudioPlay)
                AudioManager.Instance.PlayEffectSfx(effect.EffectInfo);
        }
        return effect;
    }

    public cParticle LoadParticle(ePARTICLE _ID, GameObject _pParent = null)
    {
        GameObject gameObject = LoadParticleObject(_ID, _pParent);
        if (gameObject != null)
            return gameObject.GetComponent<cParticle>();

        return null;
    }

    /// <summary>
    /// Parents under the given object, or under the Objects group when none is given. The particle
    /// sound plays on every load.
    /// </summary>
    public GameObject LoadParticleObject(ePARTICLE _ID, GameObject _pParent = null)
    {
        GameObject gameObject = LoadObject("Particle/" + _ID.ToString());
        if (gameObject == null)
            return null;
        
        if (_pParent)
            Local.AddChildNGUI(_pParent.gameObject, gameObject);
        else
            Local.AddChildNGUI(GraphicSystem.Instance.GetAccess(eAceessGroup.Objects), gameObject);

        AudioManager.Instance.PlayParticleSfx(_ID);
        return gameObject;
    }

    public GameObject LoadGameObject(eOBJECT _ID)
    {
        return LoadObject("Object/" + _ID.ToString());
    }

    public cBaseObject LoadBaseObject( eOBJECT _ID)
    {
        GameObject gameObject = LoadGameObject(_ID);
        if (gameObject != null)
        {
            return gameObject.GetComponent<cBaseObject>();
        }

        return null;
    }

    public GameObject LoadObject(string _name)
    {
        GameObject original = GetOriginalObject(_name); // Load 대신 가지고 오는 형태로 수정.
        if (original)
        {
            GameObject newObject = Object.Instantiate(original);
            // Instantiate appends "(Clone)" to the name; this restores the prefab name.
            newObject.name = original.name;

            cBaseObject baseObject = newObject.GetComponent<cBaseObject>();
            if (baseObject != null)
                AddCloneObject(baseObject);

            return newObject;
        }
        return null;
    }
    #endregion

    /// <summary>
    /// Does nothing once the type's list is filled, so a later call with another count has no
    /// effect. The post-increment gives pool orders 1 to iCount. Each prefab needs a cBasePools
    /// component, and each copy also lands in cloneList_ through LoadObject.
    /// </summary>
    public void LoadObjectPool(eOBJECTPOOL _type, int iCount = 5)
    {
        List<cBasePools> poolList = objectPool_[(int)_type];
        if (poolList.Count > 0)
            return;

        int iIndex = 0;
        while (iIndex++ < iCount)
        {
            string poolName = "Object/Pools/" + _type.ToString();
            
            GameObject poolDummy = LoadObject(poolName);

            cBasePools poolObject = poolDummy.GetComponent<cBasePools>();
            poolObject.InitailizePoolOrder(iIndex);

            poolList.Add(poolObject);
        }
    }

    public int GetObjectPool_Index( eOBJECTPOOL _type )
    {
        return poolID_[(int)_type];
    }

    /// <summary>
    /// Advances and wraps before returning. LoadObjectPool must have filled the type first; on an
    /// empty list the index wraps to 0 and the access throws.
    /// </summary>
    public cBasePools GetObjectPool(eOBJECTPOOL _type)
    {
        List<cBasePools> poolList = objectPool_[(int)_type];
        int iIndex = poolID_[(int)_type];

        iIndex++;
        if (iIndex >= poolList.Count)
        {
            iIndex = 0;
        }

        poolID_[(int)_type] = iIndex;
        return poolList[iIndex];
    }

    public void AddCloneObject(cBaseObject _obj)
    {
        if (cloneList_.Contains(_obj) == false)
            cloneList_.Add(_obj);
    }

    /// <summary>
    /// Null or destroyed objects are skipped; otherwise the object leaves the clone list and its
    /// GameObject is destroyed.
    /// </summary>
    public void RemoveCloneObject(cBaseObject _obj)
    {
        if (_obj)
        {
            if (cloneList_.Contains(_obj))
                cloneList_.Remove(_obj);

            Destroy(_obj.go_);
        }
    }

    /// <summary>
    /// Skips entries already destroyed, which Unity's null check catches, destroys the rest and
    /// clears the list.
    /// </summary>
    void DestoryList(List<GameObject> _list)
    {
        if (_list == null)
            return;

        foreach (GameObject c in _list)
            if (c)
                GameObject.Destroy(c.gameObject);
        _list.Clear();
    }
    void DestoryList(List<cBaseObject> _list)
    {
        if (_list == null)
            return;

        foreach (cBaseObject c in _list)
            if (c)
                GameObject.Destroy(c.gameObject);
        _list.Clear();
    }
    void DestoryListByPool(List<cBasePools> _list)
    {
        if (_list == null)
            return;

        foreach (cBasePools c in _list)
            if (c)
                GameObject.Destroy(c.gameObject);
        _list.Clear();
    }

    /// <summary>
    /// Drops the prefab cache first so UnloadUnusedAssets can release assets no longer referenced.
    /// </summary>
    public void DestroyObject()
    {
        originalObject_.Clear();
        DestoryList(cloneList_);

        for (int i = 0; i < objectPool_.Count; i++)
        {
            DestoryListByPool(objectPool_[i]);
        }
        Resources.UnloadUnusedAssets();
    }

    #region ### Locakize-Methods ###
    /// <summary>
    /// Reapplies the current language font across every pooled object of every type.
    /// </summary>
    public void LocalizingUI()
    {
        for (int i = 0; i < objectPool_.Count; i++)
        {
            List<cBasePools> poolList = objectPool_[i];

            for (int k = 0; k < poolList.Count; k++)
                poolList[k].LocalizingUI();
        }
    }
    #endregion
}
