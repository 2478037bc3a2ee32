/*
 * Loads the game's binary data files from the streaming-assets folder and hands each one to the
 * parser callback registered for it. Awake maps file names to callbacks, and Start launches a
 * coroutine that fetches them one at a time. Each fetched file is wrapped in a DSFile and passed
 * to its callback. Once the loop has gone through every registered file, the static bLoaded flag
 * is set. A second route registers cTBL_Base tables, loads their files, caches the DSFile and
 * calls the table's LoadSync.
 */
using UnityEngine;
using System.Collections;

using System.Collections.Generic;

using System.Xml.Serialization;

public class DsParser : MonoBehaviour
{
	/// <summary>
	/// Static, so it is shared by all instances. Awake clears it, and LoadDs_ByWWW sets it only
	/// after it has gone through every entry, even when some fetches failed.
	/// </summary>
	static public bool bLoaded {get;set;}
	
	public delegate void callback(DSFile ds);
	
	void Awake()
	{
		bLoaded = false;
		HeroquestParser parser = new HeroquestParser();
		LoadDS("Stage.ds", parser.CB_StageDS);
		LoadDS("Hero.ds", parser.CB_HeroDS);
		LoadDS("Enemy.ds", parser.CB_EnemyDS);
		LoadDS("Summon.ds", parser.CB_SummonDS);
		LoadDS("Boss.ds", parser.CB_BossDS);
		LoadDS("Item.ds", parser.CB_ItemDS);
		LoadDS("Artifact.ds", parser.CB_ArtifactDS);
		LoadDS("Skill.ds", parser.CB_SkillDS);
		LoadDS("AttStyle.ds", parser.CB_AttackStyleDS);
		LoadDS("Upgrade.ds", parser.CB_Upgrade);
		// The three locale files share one callback. Each file name is its own key, so all three
		// get registered and each is passed to CB_SystemString in turn.
		LoadDS("Locale.ds", parser.CB_SystemString);
		LoadDS("ObjectLocale.ds", parser.CB_SystemString);			
		LoadDS("ItemLocale.ds", parser.CB_SystemString);			
		LoadDS("Quest.ds", parser.CB_QuestDS);			
		LoadDS("Achievement.ds", parser.CB_AchievementDS);			
	}

	void Start ()
	{
		// Start runs after Awake, so dsDic_ is already filled when the coroutine enumerates it.
		StartCoroutine(LoadDs_ByWWW());
	}

	Dictionary<string, cTBL_Base> tblDic_;
	Dictionary<string, callback> dsDic_;
	
	Dictionary<string, DSFile> dsFileDic_ = new Dictionary<string, DSFile>();
		
	static public string pathForStreamingAssetFile(string filename)
	{
		if(Application.platform == RuntimePlatform.IPhonePlayer)
		{
			return "file://" + Application.dataPath+"/Raw/"+filename;
		}
		else if(Application.platform == RuntimePlatform.Android)
		{
			return "jar:file://" + Application.dataPath+"!/assets/"+filename;  
		}
		
		return "file://" + Application.dataPath+"/StreamingAssets/"+filename;
	}
	
	public void AddDSFile(string key, DSFile ds)
	{
		// The first file stored under a key wins; a later call with the same key is ignored.
		if( dsFileDic_.ContainsKey(key) == false)
		{
			dsFileDic_[key] = ds;
		}
	} 
	
	public DSFile GetDSFile(string key)
	{
		if(dsFileDic_.ContainsKey(key) == true)
		{
			return dsFileDic_[key];
		}
		
		return null;
	} 
	
	public void LoadDS(cTBL_Base _tbl)
	{
		if(tblDic_ == null) tblDic_ = new Dictionary<string, cTBL_Base>();
		
		if(tblDic_.ContainsKey(_tbl.strKey) == false)
		{
			tblDic_[_tbl.strKey] = _tbl;		
		}
	}
	
	/// <summary>
	/// The dictionary is created on first use. A duplicate file name keeps its first callback.
	/// </summary>
	public void LoadDS(string _key, callback _cb)
	{
		if(dsDic_ == null) dsDic_ = new Dictionary<string, callback>();
		
		if(dsDic_.ContainsKey(_key) == false)
		{
			dsDic_[_key] = _cb;		
		} 
	}
	
	// TBL
	IEnumerator LoadTable_ByWWW()
	{
		foreach(cTBL_Base tbl in tblDic_.Values)
		{
			string path = pathForStreamingAssetFile(tbl.DSName);
			
			WWW www = new WWW(path);
			
			// Waits for this download to finish before starting the next, so files load one after
			// another.
			yield return www;
			
			
			// On an error or an empty body, the file is dropped: nothing is cached and LoadSync is
			// not called.
			if(www.isDone && www.error == null && www.bytes.Length > 0)
			{
				DSFile ds = new DSFile(www.bytes);
				ds.dsName = tbl.DSName; 
				
				AddDSFile(tbl.DSName, ds);
				tbl.LoadSync(ds);
				
				www.Dispose();
				
			}
			else
				www.Dispose();
		}
	}
	
	// DS
	IEnumerator LoadDs_ByWWW()
	{
		foreach(KeyValuePair<string, callback> tbl in dsDic_)
		{
			string path = pathForStreamingAssetFile(tbl.Key);
			WWW www = new WWW(path);
			
			yield return www;
			
			if(www.isDone && www.error == null && www.bytes.Length > 0)
			{
				DSFile ds = new DSFile(www.bytes);
				ds.dsName = tbl.Key;
				
				www.Dispose();
				
				// With a null callback, the file is still downloaded and parsed into a DSFile,
				// then thrown away.
				if(tbl.Value != null) tbl.Value(ds);
			}
			else
				www.Dispose();
		}
		bLoaded = true;
	}

}
