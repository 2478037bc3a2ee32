/*
 * Holds every data table the game reads: localized strings, units, skills, quests, maps, items,
 * upgrades, effects and achievements. Loader code fills the tables through the Add methods, and
 * the rest of the game reads them through the Get methods, which return null or a placeholder
 * string on a miss. Init sets the game language, and the string getters use that language as an
 * index into each row's per-language array. Init must therefore run before any string is read.
 * GameDataLoad separately pulls saved progress and options from PlayerPrefs.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class DataTable : nMonoSingleton<DataTable >
{
	/// <summary>
	/// Each string row is an array with one entry per language, indexed by the current
	/// eGAMELANGUAGE value cast to int.
	/// </summary>
	public Dictionary<int, string[]> systemStringTable_ = new Dictionary<int, string[]>();				// 시스템 String 테이블
	public Dictionary<int, string[]> objectStringTable_ = new Dictionary<int, string[]>();				// 오브젝트 String  테이블
	public Dictionary<int, string[]> itemStringTable_ = new Dictionary<int, string[]>();					// 아이템 String 테이블

	// 컨텐츠 String 테이블
	public Dictionary<int, TalkData> talkTable_;								// 말풍선 String 테이블
	public Dictionary<int, HeroData> heroTable_ = new Dictionary<int, HeroData>();				// 영웅  데이터 테이블
	public Dictionary<int, EnemyData> enemyTable_ = new Dictionary<int, EnemyData>();				// 적유닛  데이터 테이블
	public Dictionary<int, UnitData> npcTable_ = new Dictionary<int, UnitData>();			// 히든유닛(NPC)  데이터 테이블
	public Dictionary<int, UnitData> summonTable_ = new Dictionary<int, UnitData>();			// 소환유닛(적/아군)  데이터 테이블
	public Dictionary<int, SkillData> skillTable_ = new Dictionary<int, SkillData>();				// 스킬  데이터 테이블
	public Dictionary<int, QuestData> questTable_ = new Dictionary<int, QuestData>();				// 퀘스트 데이터 테이블
	/// <summary>
	/// Achievements are kept by position, not by key. GetAcheiveData uses the achievement enum
	/// value as the list index, so load order decides which row each enum value gets.
	/// </summary>
	public List< AcheivementData> acheiveList_ = new List<AcheivementData>();		// 업적 테이블
	public Dictionary<int, MapData> mapTable_ = new Dictionary<int, MapData>();				// 맵  데이터 테이블
	public Dictionary<int, ItemBaseData> itemTable_ = new Dictionary<int, ItemBaseData>();				// 아이템  데이터 테이블
	/// <summary>
	/// This is also a plain list, read by position rather than by a key.
	/// </summary>
	public List<ArtifactData> artifactList_ = new List<ArtifactData>();				// Artifact 데이터 테이블 Index(Level) 
	public Dictionary<int, UpgradeData> upgradeTable_ = new Dictionary<int, UpgradeData>();			// 업그레이드  데이터 테이블
	public Dictionary<string, EffectData> effectTable_ = new Dictionary<string, EffectData>();			// 이펙트  데이터 테이블

	public override bool Init()
	{
		InitializeGameLanguage();
		return true;
	}
	
	public static string pathForStreamingAssetFile( string filename ) 
	{ 
		string filepath = "";

		if (Application.platform == RuntimePlatform.IPhonePlayer)						// 로컬 경로
			filepath = "file://" + Application.dataPath + "/Raw/" + filename;
		else if (Application.platform == RuntimePlatform.Android)						// 안드로이드일때 jarpath
			filepath = "jar:file://" + Application.dataPath + "!/assets/" + filename;
		else
			filepath = "file://" + Application.dataPath + "/StreamingAssets/" + filename;
		
		return filepath;
	}

	void InitializeGameLanguage()
	{
		// PlayerPrefs returns an empty string for a key that was never saved, which selects the
		// first-run branch.
		string gameLanguage = PlayerPrefs.GetString("GameLanguage");
		if (gameLanguage == string.Empty || gameLanguage == string.Empty)
		{
			// 내가 쓰던 폰 언어에 따라서 셋팅한다 
			switch(Application.platform)
			{
			// With no saved language, Windows editor and player builds start in Korean. Other
			// platforms use Korean only when the device language is Korean, and English otherwise.
			case RuntimePlatform.WindowsEditor:
			case RuntimePlatform.WindowsPlayer:
				nMonoSingleton<GameSystem>.Instance.SetLanguage(eGAMELANGUAGE.Korea);
				break;
			default:
				switch( Application.systemLanguage )
				{
				case SystemLanguage.Korean:
					nMonoSingleton<GameSystem>.Instance.SetLanguage(eGAMELANGUAGE.Korea);
					break;
				default:
					nMonoSingleton<GameSystem>.Instance.SetLanguage(eGAMELANGUAGE.English);
					break;
				}
				break;
			}
		}
		else
		{
			// A saved value must be an eGAMELANGUAGE member name, because Enum.Parse throws for
			// any other text.
			eGAMELANGUAGE eLanguage = (eGAMELANGUAGE)Enum.Parse(typeof(eGAMELANGUAGE),gameLanguage);
			nMonoSingleton<GameSystem>.Instance.SetLanguage(eLanguage);
		}
	}
	
	public void GameDataLoad()
	{
		// Keys never saved read as 0, so a first run has the intro and review flags false and map
		// index 0.
		SaveInfo.IsIntroView = (PlayerPrefs.GetInt("IntroView") == 1 ? true : false);
		SaveInfo.NowMapIndex = PlayerPrefs.GetInt("Now_MapIndex");
		SaveInfo.IsReview = (PlayerPrefs.GetInt("WriteReview") == 1 ? true : false);
		gScore.LoadInifiniteWave();

		// Every score type below MAX is loaded, in enum order.
		for( int i = 0; i < (int)eGetScroe.MAX; ++i)
			gScore.LoadScore( (eGetScroe)i);
		
		// 16 is a loop bound that assumes the eACHEIVEMENTTYPE value count.
		// Changing that enum needs this bound changed to match.
		for( int i = 0; i < 16; ++i)
			gAchieve.LoadAchieve( (eACHEIVEMENTTYPE)i);

		// A volume key that was never saved reads as 0.
		SaveInfo.SaveBgmVolume(PlayerPrefs.GetFloat( eOptionType.Bgm.ToString()));
		SaveInfo.SaveSfxVolume(PlayerPrefs.GetFloat( eOptionType.Sfx.ToString()));

		SaveInfo.LoadControl();
	}
	
	public void DataInitEnd()
	{
	}

	public void AddUnitTable( UnitData _data)
	{
		// Units with isShow_ false are dropped before any table or the saved hero list is touched.
		// On a duplicate key, every table in this method keeps the first row.
		int keyIndex = _data.Iindex_;
		
		if( !_data.isShow_ )
			return;
		
		if ( _data.unitType_ == eUNITTYPE.Hero || _data.unitType_ == eUNITTYPE.Hidden)
		{
			// Hero and Hidden rows must be HeroData instances, otherwise the as cast gives null
			// and reading iCatch_ throws. An iCatch_ of 0 or below marks the unit as owned from
			// the start, and this applies to Hidden units too.
			HeroData hero = _data as HeroData;
			if( hero.iCatch_ <= 0)
				SaveInfo.AddHaveHero(_data.Iindex_);
					
			if (_data.unitType_ == eUNITTYPE.Hero)
			{
				if (!heroTable_.ContainsKey(keyIndex))
					heroTable_.Add(keyIndex, hero);

				// The map it is caught on rewards it (Stage.ds loads first), also when that map's card is never opened.
				MapData map = GetMapTable(hero.iCatch_);
				if (map != null)
					map.iRewardHero_ = keyIndex;
			}
			else if ( _data.unitType_ == eUNITTYPE.Hidden)
			{
				// Hidden units are stored as plain UnitData in the NPC table.
				if ( !npcTable_.ContainsKey( keyIndex))
					npcTable_[ keyIndex] = _data;
			}
		}
		else if( _data.unitType_ == eUNITTYPE.Enemy)
		{
			// Enemy rows are stored through an as cast, so a row that is not EnemyData is stored
			// as null.
			if(!enemyTable_.ContainsKey(keyIndex))
				enemyTable_.Add(keyIndex, _data as EnemyData);
		}
		else if (_data.unitType_ == eUNITTYPE.Summon)
		{
			if (!summonTable_.ContainsKey(keyIndex))
				summonTable_[keyIndex] = _data;
		}
	}
	
	public void AddSkillTable( SkillData _data)
	{
		int keyIndex = _data.Iindex_;
		
		if( !_data.isShow_ )
			return;
		
		// Hidden skills are skipped, as hidden units and quests are. Items, upgrades, maps and
		// effects are added whatever their isShow_ value.
		if(!skillTable_.ContainsKey(keyIndex))
			skillTable_[keyIndex] = _data;
	}
	
	public void AddTalkTable( TalkData _data)
	{
		int iKey = _data.Iindex_;
		// The talk table starts out null and is created by the first added talk row, which is why
		// GetTalkTable checks for null.
		if(talkTable_ == null)
			talkTable_ = new Dictionary<int, TalkData>();
		if(!talkTable_.ContainsKey(iKey))
			talkTable_[iKey] = _data;
	}
	
	public void AddItemTable( ItemBaseData _data)
	{
		int iKey = _data.Iindex_;
		if(!itemTable_.ContainsKey(iKey))
			itemTable_[iKey] = _data;
	}
	
		
	public void AddUpgradeTable( UpgradeData _data)
	{
		int iKey = _data.Iindex_;
		if(!upgradeTable_.ContainsKey(iKey))
			upgradeTable_[iKey] = _data;
	}
	
	public void AddGameTipTable( GameTipData _data)
	{
	}
	
	public void AddEffectData( EffectData _data)
	{
		// Effects are keyed by their string ID_, not by Iindex_.
		if(!effectTable_.ContainsKey(_data.ID_))
			effectTable_[_data.ID_] = _data;
	}
	
	public void AddMapData( MapData _data)
	{
		int iKey = _data.Iindex_;
		if(!mapTable_.ContainsKey(iKey))
			mapTable_[iKey] = _data;
	}
	
	public void AddQuestData( QuestData _data)
	{
		int keyIndex = _data.Iindex_;

		if (!_data.isShow_)
			return;

		if (!questTable_.ContainsKey(keyIndex))
			questTable_[keyIndex] = _data;
	}

	public void AddAcieveMentData(AcheivementData _data)
	{
		// Rows are appended without a duplicate check, so each call adds one more position.
		acheiveList_.Add(_data);
	}
	
	
	/////////////////////////////////////////// 테이블	데이터 GET ///////////////////////////////////////////////
	public string GetSystemString(int _iKey = 0)
	{
		// Returns the entry for the current game language, so every row array must be long enough
		// to hold that language's index. A missing key gives "NotSystemString".
		if(systemStringTable_.ContainsKey(_iKey))
			return systemStringTable_[_iKey][(int)nMonoSingleton<GameSystem>.Instance.GameLANGUAGE];
		
		return "NotSystemString";
	}
	
	public string GetObjectString(int _iKey = 0)
	{
		if(objectStringTable_.ContainsKey(_iKey))
			return objectStringTable_[_iKey][(int)nMonoSingleton<GameSystem>.Instance.GameLANGUAGE];
		
		return "NotObjectString";
	}

	public string GetItemString(int _iKey = 0)
	{
		// Item string misses return "NotObjectString", the same text as object string misses.
		if(itemStringTable_.ContainsKey(_iKey))
			return itemStringTable_[_iKey][(int)nMonoSingleton<GameSystem>.Instance.GameLANGUAGE];
		
		return "NotObjectString";
	}

	public TalkData GetTalkTable(int _key)
	{
		if(talkTable_ != null && talkTable_.ContainsKey(_key))
			return talkTable_[_key];
		
		return null;
	}
	
	public UnitData GetUnitTable( eUNITTYPE _type, int _iKey)
	{
		// Dispatches to the table for each unit type, and any other unit type returns null.
		switch( _type)
		{
			case eUNITTYPE.Hero: 		return GetHeroTable( _iKey);
			case eUNITTYPE.Enemy: 		return GetMonsterTable( _iKey);
			case eUNITTYPE.Hidden: 		return GetNpcTable( _iKey);
			case eUNITTYPE.Summon: 		return GetSummonTable( _iKey);
		}
		
		return null;
	}
	
	public HeroData GetHeroTable(int _iKey)
	{
		if(heroTable_.ContainsKey(_iKey))
			return heroTable_[_iKey];
		
		return null;
	}
	
	public EnemyData GetMonsterTable(int _iKey)
	{
		if(enemyTable_.ContainsKey(_iKey))
			return enemyTable_[_iKey];
		
		return null;
	}
	
	public UnitData GetNpcTable(int _iKey)
	{
		if(npcTable_.ContainsKey(_iKey))
			return npcTable_[_iKey];
		
		return null;
	}
	
	public UnitData GetSummonTable(int _iKey)
	{
		if ( summonTable_.ContainsKey( _iKey))
			return summonTable_[_iKey];
		
		return null;
	}
	
	public MapData GetMapTable(int _iKey)
	{
		if(mapTable_.ContainsKey(_iKey))
			return mapTable_[_iKey];
		
		return null;
	}
	
	
	public ItemBaseData GetItemTable(int _iKey)
	{
		if(itemTable_.ContainsKey(_iKey))
		{
			return itemTable_[_iKey];
		}
		
		return null;
	}
	
	public UpgradeData GetUpgradeTable(int _iKey)
	{
		if(upgradeTable_.ContainsKey(_iKey))
			return upgradeTable_[_iKey];
		
		return null;
	}
	
	public SkillData GetSkillTable(int _iKey)
	{
		if(skillTable_.ContainsKey(_iKey))
			return skillTable_[_iKey];
		
		return null;
	}
	
	public GameTipData GetGameTipTable(int _iID)
	{
		return null;
	}
	
	public EffectData GetEffectTable(string _iID)
	{
		if(effectTable_.ContainsKey(_iID))
			return effectTable_[_iID];
		
		return null;
	}
	
	public QuestData GetQuestData( int _iKey)
	{
		if(questTable_.ContainsKey(_iKey))
			return questTable_[_iKey];
		
		return null;
	}

	public AcheivementData GetAcheiveData( eACHEIVEMENTTYPE _id)
	{
		int iID = (int)_id;
		// The enum value is used directly as a list index, and values at or past the list's length
		// give null.
		if (acheiveList_.Count > iID)
			return acheiveList_[iID];
		
		return null;
	}
}

[Serializable]
public class ItemBaseData : BaseData
{
	public int iDesc_;
	public int iDescAbillity_;
	public eITEMTYPE itemType_;
	public int iID_;
	public string sprite_;
	public float fAttribute_;
	public int iOption_;
	public int iTargetCnt_;
	public float fLive_;
	public int iLevel_;
	public int iLevelMax_;
	public string hitID_;
	
	public ItemBaseData() {}
	public ItemBaseData(eITEMTYPE _type)
	{
		itemType_ = _type;
	}
	
	public ItemBaseData(ItemBaseData _rhs)
	{
		// Copy construction goes through Compare, which assigns rather than compares: it copies
		// every field from _rhs, including the inherited Iindex_, iName_, isShow_ and iSort_.
		Compare( _rhs);
	}
	
	public void Compare( ItemBaseData _rhs)
	{
		Iindex_ = _rhs.Iindex_;						// 인덱스 ID
		iName_ = _rhs.iName_;						// 스트링 인덱스
		isShow_ = _rhs.isShow_;					// 보여줄건지 말건지
		iSort_ = _rhs.iSort_;						// 소돍
		iDesc_ = _rhs.iDesc_;
		iDescAbillity_ = _rhs.iDescAbillity_;
		itemType_ = _rhs.itemType_;
		iID_ = _rhs.iID_;
		sprite_ = _rhs.sprite_;
		fAttribute_ = _rhs.fAttribute_;
		iOption_ = _rhs.iOption_;
		iTargetCnt_ = _rhs.iTargetCnt_;
		fLive_ = _rhs.fLive_;
		iLevel_ = _rhs.iLevel_;
		iLevelMax_ = _rhs.iLevelMax_;
		hitID_ = _rhs.hitID_;
	}
}


[Serializable]
public class UpgradeData : BaseData
{
	public int iDesc_;
	public int iType_;
	public string sprite_;
	public int iReference_;				// 맥스소지 미션필요
	public float fAttribue_;
	public float fIncrease_;
	public eSHOPBUYTYPE upgradeType_;
	public int iUpgradeNeedPoint_;
	public float fUpgradePointRatio_;
	/// <summary>
	/// Upgrades cap at level 99 unless the loaded row sets another maximum.
	/// </summary>
	public int iLevelMax_ = 99;
	
	public UpgradeData() {}
}

[Serializable]
public class GameTipData : BaseData
{
	public string icon_ = string.Empty;
	public string desc_ = string.Empty;
	
	public GameTipData(){}
}

[Serializable]
public class EffectData : BaseData
{
	public string ID_;
	public int iCount_;
	public string sfxID_ = string.Empty;
	public Vector3 vPos_ = Vector3.zero;
	public Vector3 vRot_ = Vector3.zero;
	public Vector3 vScale_ = Vector3.one;
	/// <summary>
	/// The defaults leave an effect with no offset, no rotation and unit scale.
	/// </summary>
	public float fTime_ = 0.065f;

	public EffectData() { }
}

[Serializable]
public class QuestData : BaseData
{
	public string icon_;
	public int iType_;
	public int iDesc_;
	public int iOption_;
	public int iLevel_ = 1;
	/// <summary>
	/// rewardType_ defaults to MAX and iLevel_ to 1 until a row sets them.
	/// </summary>
	public eSHOPBUYTYPE rewardType_ = eSHOPBUYTYPE.MAX;
	public int iNow_;
	public int iNeed_;
	public float fNeedUpgrade_;
	public int iReward_;
	
	public QuestData() {}
	public QuestData(int _iType)
	{
		iType_ = _iType;
	}
	
	public void Set(QuestData _info)
	{
		// Set copies the quest's content and progress fields but leaves fNeedUpgrade_ and the
		// inherited Iindex_, iName_, isShow_ and iSort_ as they were.
		icon_ = _info.icon_;
		iType_ = _info.iType_;
		iDesc_ = _info.iDesc_;
		iOption_ = _info.iOption_;
		iLevel_ = _info.iLevel_;
		iNow_ = _info.iNow_;
		iNeed_ = _info.iNeed_;
		rewardType_ = _info.rewardType_;
		iReward_ = _info.iReward_;
	}
}

[Serializable]
public class AcheivementData : BaseData
{
	public int iType_;
	public string strID_;
	public string strKor_;
	public string strEng_;
	public int iNeed_;
	public int iPoint_;
	public float fReward_;
	public string strIOS_;
	public string strANDROID_;
}

[Serializable]
public class ArtifactData : BaseData
{
	public int iDesc_;
	public int iType_;
	public string icon_;
	public int iPoint_;
	public int iLevel_;
	public int iMaximum_;
}
