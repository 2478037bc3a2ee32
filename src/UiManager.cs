/*
 * Keeps one UI panel per type for the scene, reached through a static instance that is set in
 * Awake and cleared in OnDestroy. Common panels load in Start, and LoadUi swaps in a scene's
 * panels after ClearUi destroys those marked RELEASE. LoadUI creates each panel from a prefab
 * under Resources, registers it by type and leaves it inactive. The rest of the class looks panels
 * up by type to show, hide, localize, route back events or report activity.
 */
using UnityEngine;
using System.Collections.Generic;


public class UiManager : MonoBehaviour
{
	private static UiManager instance_ = null;
	/// <summary>
	/// Holds one panel per type; the key is the panel's type, so a second load of the same type
	/// returns the first instance.
	/// </summary>
	private Dictionary<uBase.eType, uBase> uiContainers = new Dictionary<uBase.eType, uBase>(); 
	/// <summary>
	/// Scratch list used only inside ClearUi, and it is emptied at the end of every call.
	/// </summary>
	private List<uBase.eType> destroyList_ = new List<uBase.eType>();
	//
	//Property
	//
	public static UiManager Instance { get { return instance_; } }
	//
	//Function
	//
	void Awake()
	{
		instance_ = this;

		this.gameObject.AddComponent<ResourcesManager>();
	}

	void Start()
	{
		// 범용 UI 로드
		InitCommonUi();
	}

	void OnDestroy()
	{
		instance_ = null;
	}

	/// <summary>
	/// 비우기
	/// </summary>
	public void ClearUi()
	{
		// Keys are gathered first and removed after the loop, because removing entries from a
		// Dictionary while enumerating its Values throws.
		foreach (uBase ui in uiContainers.Values)
		{
			if (null != ui && ui.life_ == uBase.eLIFE.RELEASE) {
				destroyList_.Add(ui.type_);
				NGUITools.DestroyImmediate(ui.gameObject);
			}
		}
		
		for (int i = 0; i < destroyList_.Count; ++i) {
			uiContainers.Remove(destroyList_[i]);
		}
		destroyList_.Clear();
	}

	/// <summary>
	/// 로드 UI
	/// </summary>
	public void LoadUi(eSCENEID _id)
	{
		// Clearing comes first so that a scene's panels of life RELEASE are destroyed before the
		// new set loads; panels with any other life stay registered across scenes.
		ClearUi();

		// Any scene ID other than these three loads nothing new, so only the panels kept by
		// ClearUi remain.
		switch (_id)
		{
		case eSCENEID.LOGO:	InitLogoUI();	break;
		case eSCENEID.LOBBY:	InitLobbyUI();	break;
		case eSCENEID.GAME:	InitGameUI();	break;
		}
	}

	/// <summary>
	/// 모든 UI 보여주기
	/// </summary>
	public void AllShow()
	{
		foreach (uBase ui in uiContainers.Values)
		{
			ui.Show();
		}
	}

	/// <summary>
	/// 모든 UI 숨기기
	/// </summary>
	public void AllHide()
	{
		foreach (uBase ui in uiContainers.Values)
		{
			ui.Hide();
		}
	}

	/// <summary>
	/// Localization UI
	/// </summary>
	public void LocalizingUI()
	{
		foreach (uBase ui in uiContainers.Values)
		{
			ui.LocalizingUI();
		}
	}

	//
	//Load Ui
	//

	/// <summary>
	/// 공용 Ui
	/// </summary>
	void InitCommonUi()
	{
		// 로딩화면
		LoadUI<uLoading>(uBase.eType.CommonLoading, "Common/Loading");
		
		// 얼럿창
		LoadUI<uAlertPopup>(uBase.eType.CommonAlertPopup,	"Common/AlertPopup");
		LoadUI<uAlertView>(uBase.eType.CommonAlertView, "Common/AlertView");
		LoadUI<uAlertHide>(uBase.eType.CommonAlertHide,		"Common/AlertHide");

		// 상점 & 인벤토리
		LoadUI<uGameShop>(uBase.eType.CommonShop,			"Common/ItemShop");
		LoadUI<uInven>(uBase.eType.CommonInven,			"Common/Inven");

		// 옵션
		LoadUI<uOption>(uBase.eType.CommonOption,			"Common/Option");

		// 반짝일
		LoadUI<uGlitter>(uBase.eType.COmmonGlitter,			"Common/Glitter");

		// 컨트롤 셀렉터
		LoadUI<uGameControlSelector>(uBase.eType.ControllSelector, "Common/ControlSelector");
	}
	
	/// <summary>
	/// 로고
	/// </summary>
	void InitLogoUI()
	{
		// 시작
		LoadUI<uSplash>(uBase.eType.LogoSplash, "Logo/Splash");
	}
	
	/// <summary>
	/// 로비
	/// </summary>
	void InitLobbyUI()
	{
		// 로비
		LoadUI<uGameLogo>(uBase.eType.LobbyLogo,	"Lobby/GameLogo");
		LoadUI<uGameLobby>(uBase.eType.Lobby,	"Lobby/GameLobby");

		// 영웅 제작
		LoadUI<uCreator>(uBase.eType.LobbyCreator, "Lobby/Creator");

		// 영웅 리스트
		LoadUI<uCollection>(uBase.eType.LobbyCollection, "Lobby/CollectionHero");

		// 퀘스트 리스트
		LoadUI<uCollectionQuest>(uBase.eType.LobbyCollectionQuest, "Lobby/CollectionQuest");

		// 스토리 모드
		LoadUI<uStoryMode>(uBase.eType.LobbyStoryMode, "Lobby/StoryMode");

		// 랭킹 모드
		LoadUI<uRankMode>(uBase.eType.LobbyRankMode, "Lobby/RankMode");

		// 보상
		LoadUI<uReward>(uBase.eType.LobbyReward, "Lobby/Reward");

		// 점수
		LoadUI<uGameScore>(uBase.eType.LobbyScore, "Lobby/GameScore");

		// 조작법 알려주기
		LoadUI<uIntro>(uBase.eType.LobbyIntro, "Lobby/Intro");
		
		// 업그레이드
		LoadUI<uUpgrade>(uBase.eType.LobbyUpgrade, "Lobby/Upgrade");
		
		// 아티팩트
		LoadUI<uGameArtifact>(uBase.eType.LobbyArtifact, "Lobby/GameArtifact");
	}

	/// <summary>
	/// 게임
	/// </summary>
	void InitGameUI()
	{
		// 시작
		LoadUI<uGameStart>(uBase.eType.GameStart, "Game/GameStart");	
		
		// 진행
		LoadUI<uGameProgress>(uBase.eType.GameProgress, "Game/GameProgress");

		// 스킬
		LoadUI<uGameSkill>(uBase.eType.GameSkill, "Game/GameSkill");

		// 결과
		LoadUI<uGameResult>(uBase.eType.GameResult, "Game/GameResult");

		// 영웅 받기
		LoadUI<uGameNewHero>(uBase.eType.GameNewHero, "Game/GameNewHero");

		// 모드 중지
		LoadUI<uGameEmergency>(uBase.eType.GameEmergency, "Game/GameEmergency");

		// 영웅 리스트
		LoadUI<uGameHeroList>(uBase.eType.GameHeroList, "Game/GameHeroList");
	}

	//
	//Ui Container
	//

	/// <summary>
	/// Add
	/// </summary>
	public uBase AddUI(uBase ui)
	{
		// Returns the passed panel when its type was free, or null if that type is already
		// registered, leaving the existing entry in place.
		if (!uiContainers.ContainsKey(ui.type_))
		{
			uiContainers.Add(ui.type_, ui);
			return ui;
		}

		return null;
	}
	
	/// <summary>
	/// Load Ui
	/// </summary>
	public uBase LoadUI<T>(uBase.eType type, string prefabName, GameObject parent = null) where T : uBase
	{
		uBase oUi = null;

		// If the type is already registered, the existing panel is returned as is and parent is
		// ignored.
		if (!uiContainers.TryGetValue(type, out oUi))
		{
			// For example, "Common/Loading" loads "Prefab/Ui/Common/Loading" from a Resources
			// folder.
			string path = "Prefab/Ui/" + prefabName;
			GameObject prefab = Resources.Load(path, typeof(GameObject)) as GameObject;
			// A missing prefab returns null and registers nothing, so callers must check the
			// result.
			if (null == prefab) return null;
			
			GameObject obj = Instantiate(prefab);
			T ui = obj.GetComponent<T>();
			oUi = ui;
			
			oUi.type_ = type;
			// Instantiate names the copy with a "(Clone)" suffix; this restores the prefab's name.
			oUi.name = prefab.name;
		
			uiContainers.Add(type, ui);
			
			if (null != parent)	Local.AddChildNGUI(parent, obj);
			
			// New panels start inactive and appear only once shown.
			obj.SetActive(false);
		}
		
		return oUi;
	}
	
	/// <summary>
	/// Get UI
	/// </summary>
	public uBase GetUI(uBase.eType type)
	{
		if (!uiContainers.ContainsKey(type))
			return null;
		
		return uiContainers[type];
	}
	
	/// <summary>
	/// Show Ui
	/// </summary>
	public uBase Show(uBase.eType type)
	{
		uBase ui = GetUI(type);
		if (null != ui)
		{
			ui.Show();
		}
		
		return ui;
	}
	
	/// <summary>
	/// Hide Ui
	/// </summary>
	public uBase Hide(uBase.eType type)
	{
		uBase ui = GetUI(type);
		if (null != ui)
		{
			ui.Hide();
		}
		
		return ui;
	}
	
	/// <summary>
	/// OnBackEvent
	/// </summary>
	public bool BackEvent(uBase.eType type)
	{
		uBase ui = GetUI(type);
		if (null != ui)
			return ui.BackEvent();
		
		// With no panel of this type, the result is true, the same as the value a panel's
		// BackEvent can return.
		return true;
	}
	
	/// <summary>
	/// Is Active
	/// </summary>
	public bool IsActive(uBase.eType type)
	{
		uBase ui = GetUI(type);
		// An unregistered type counts as inactive.
		return ui != null ? ui.IsActive() : false;
	}

}
