/*
 * Runs the end-of-game result screen. ProcessStart snapshots the current and best values of eight
 * score categories from gScore, fills one cloned row per category and records any new bests. A
 * half-second coroutine then adds each category's value into a running bonus. After the last
 * category, ProcessResult folds that bonus into the total, posts bests and leaderboards, and calls
 * MoveEnd. MoveEnd applies stage-clear rewards for the game mode and reveals the buttons.
 * Meanwhile Update mirrors gScore's point, gold and miracle totals into the header labels, and the
 * two ad buttons route through AdsResultPoint to double the gold or miracle earned.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class uGameResult : uBase
{
	/// <summary>
	/// One row of the category list: the cloned object, its title and value labels, its "new"
	/// marker, and whether this game's value became a new best (isNew_, set in InitData and read by
	/// ProcessResult for the Wave row).
	/// </summary>
	private class ResultScore
	{
		public GameObject	go_ = null;
		public UILabel		lbl_Title_ = null;
		public UILabel		lbl_Score_ = null;
		public GameObject	goNew_ = null;
		public bool			isNew_ = false;
	}

	/// <summary>
	/// Row order of the result list; each value is also the index into scoreList_, iCurScore_ and
	/// iMaxScore_, and MAX (8) sizes those arrays and every per-category loop.
	/// </summary>
	private enum eGAMERESULTSCORE
	{
		GetScore = 0,
		GetGold = 1,
		GetMiracle = 2,
		Link = 3,
		KillMonster = 4,
		KillBoss = 5,
		Wave = 6,
		FeverTime = 7,
		MAX = 8,
	}

	private	cBounds		cBoundsScore_ = null;
	private	cBounds		cBoundsGold_ = null;
	private	cBounds		cBoundsMiracle_ = null;
	private	UILabel		lbl_Gold_ = null;
	private	UILabel		lbl_Score_ = null;
	private	UILabel		lbl_Miracle_ = null;
	private	UILabel		lbl_StartText_ = null;

	[SerializeField]	private	UILabel		lbl_Name_ = null;
	[SerializeField]	private	UILabel		lbl_Title_ = null;
	[SerializeField]	private	UILabel		lbl_ResultScore_ = null;
	[SerializeField]	private	UILabel		lbl_ResultScoreAdd_ = null;

	[SerializeField]	private GameObject	goScore_ = null;
	[SerializeField]	private GameObject	goButton_ = null;
	[SerializeField]	private GameObject	goResultNew_ = null;
	[SerializeField]	private UIGrid		grid_ = null;

	private	List<ResultScore>			scoreList_ = new List<ResultScore>();

	/// <summary>
	/// iResultScore_ holds the point total captured in Show, iResultScoreAdd_ the bonus the
	/// coroutine accumulates, and iProcessIndex_ the next category it will add.
	/// </summary>
	private	int			iProcessIndex_ = 0;
	private	int			iResultScore_ = 0;
	private	int			iResultScoreAdd_ = 0;
	private	int			iResultWave_ = 0;

	/// <summary>
	/// iGold_ and iMiracle_ normally mirror gScore for change detection in Update; AdsResultPoint
	/// overwrites them with doubled amounts, and any mismatch with gScore makes the next Update
	/// re-read the label from gScore.
	/// </summary>
	private	int			iGold_ = 0;
	private	int			iResultGold_ = 0;
	private	int			iMiracle_ = 0;
	private	int			iResultMiracle_ = 0;

	private	long		iScore_ = 0;

	private bool		bClear_ = false;

	private	bool		bAdsGoldShow_ = false;
	private	bool		bAdsMiracleShow_ = false;
	
	/// <summary>
	/// Per-category snapshot taken in Show: this game's value and the stored best before InitData
	/// updates it.
	/// </summary>
	private	int[]		iCurScore_ = new int[(int)eGAMERESULTSCORE.MAX];
	private	int[]		iMaxScore_ = new int[(int)eGAMERESULTSCORE.MAX];

	/// <summary>
	/// One cached half-second wait, reused by every step of ProcessingScore.
	/// </summary>
	private	WaitForSeconds	sUpdate_ = null;

	private	MapData		mapInfo_ = null;

	protected override void Awake()
	{
		base.Awake();

		// The bounce components and header labels are matched by exact GameObject name, including
		// inactive children; a name with no match leaves its field null, and Update needs all
		// three bounce fields set.
		cBounds[]	boundsList = go_.GetComponentsInChildren<cBounds>(true);
		for(int i=0; i<boundsList.Length; ++i)
		{
			if(boundsList[i].name == "Gold")
			{
				cBoundsGold_ = boundsList[i];
			}
			else if(boundsList[i].name == "Score")
			{
				cBoundsScore_ = boundsList[i];
			}
			else if(boundsList[i].name == "Mriacle")
			{
				cBoundsMiracle_ = boundsList[i];
			}
		}

		UILabel[]	labelList = go_.GetComponentsInChildren<UILabel>(true);
		for(int i=0; i<labelList.Length; ++i)
		{
			if(labelList[i].name == "GoldText")
			{
				lbl_Gold_ = labelList[i];
			}
			else if(labelList[i].name == "ScoreText")
			{
				lbl_Score_ = labelList[i];
			}
			else if(labelList[i].name == "MiracleText")
			{
				lbl_Miracle_ = labelList[i];
			}
			else if(labelList[i].name == "StartText")
			{
				lbl_StartText_ = labelList[i];
			}
		}

		// Builds one row per category by cloning the goScore_ template under grid_; only direct
		// children of each clone are searched for the title, value and "new" parts.
		for(int i=0; i<(int)eGAMERESULTSCORE.MAX; ++i)
		{
			GameObject	clone = GameObject.Instantiate(goScore_);
			Local.AddChildNGUI(grid_.gameObject, clone);

			ResultScore		resultScore = new ResultScore();
			resultScore.go_ = clone;

			for(int j=0; j<clone.transform.childCount; ++j)
			{
				Transform	child = clone.transform.GetChild(j);

				switch(child.name)
				{
				case "ScoreListTitle":
					resultScore.lbl_Title_ = child.GetComponent<UILabel>();
					break;
				case "ScoreListText":
					resultScore.lbl_Score_ = child.GetComponent<UILabel>();
					break;
				case "ScoreListNew":
					resultScore.goNew_ = child.gameObject;
					resultScore.goNew_.SetActive(false);
					break;
				}
			}

			scoreList_.Add(resultScore);
		}

		// Only the clones should appear in the grid, so the template itself is hidden once all
		// eight are built.
		goScore_.SetActive(false);

		sUpdate_ = new WaitForSeconds(0.5f);
	}

	protected override void Start()
	{
		base.Start();

		// Fills the header once so it shows gScore's values before the first Update comparison.
		SetScore();
		SetGold();
		SetMiracle();
	}

	/// <summary>
	/// Sets localized texts by label name, then gives every label the language font except the
	/// names in the switch below, which carry numbers or the fixed " x2" ad multiplier.
	/// </summary>
	public override void LocalizingUI()
	{
		UILabel[]	labelList = go_.GetComponentsInChildren<UILabel>(true);
		for(int i=0; i<labelList.Length; ++i)
		{
			if(labelList[i].name == "ActionTitle")
			{
				labelList[i].text = DataTable.Instance.GetSystemString(53);
			}
			else if(labelList[i].name == "ResultScoreText")
			{
				labelList[i].text = DataTable.Instance.GetSystemString(52);
			}
			else if(labelList[i].name == "StartText")
			{
				labelList[i].text = DataTable.Instance.GetSystemString(13);
			}
			else if(labelList[i].name == "BackBtnText")
			{
				labelList[i].text = DataTable.Instance.GetSystemString(37);
			}
			else if(labelList[i].name == "FacebookText")
			{
				labelList[i].text = DataTable.Instance.GetSystemString(58);
			}
			else if(labelList[i].name == "UnityAdsText")
			{
				labelList[i].text = string.Format(" x{0}", 2);
			}
			else if(labelList[i].name == "UnityAds2Text")
			{
				labelList[i].text = string.Format(" x{0}", 2);
			}
			else if(labelList[i].name == "ShopText")
			{
				labelList[i].text = DataTable.Instance.GetSystemString(57);
			}

			switch(labelList[i].name)
			{
			case "GoldText":
			case "MiracleText":
			case "ScoreTitleText":
			case "ScoreText":
			case "ScoreResultText":
			case "ScoreAddText":
			case "UnityAdsText":
			case "UnityAds2Text":
			case "ScoreListText":
				continue;
			}

			labelList[i].trueTypeFont = ResourcesManager.Instance.GetLanguageFont();
		}
	}

	/// <summary>
	/// Reads every category's now and best value before gScore.ResetNowScore runs, so the snapshot
	/// holds this game's values; gold and miracle earned are also kept for the ad doubling. Buttons
	/// stay hidden until MoveEnd reveals them.
	/// </summary>
	public override void Show()
	{
		base.Show();

		GameSystem.isGameEnd_ = true;

		for(int i=0; i<(int)eGAMERESULTSCORE.MAX; ++i)
		{
			eGAMERESULTSCORE	result = (eGAMERESULTSCORE)i;
			
			iCurScore_[i] = gScore.GetNowScore(ConvertScoreType(result));
			iMaxScore_[i] = gScore.GetBestScore(ConvertScoreType(result));
		}
		
		iResultScore_		= gScore.iPoint_;
		iResultScoreAdd_	= 0;
		iProcessIndex_		= 0;

		iResultGold_ 		= gScore.GetNowScore(eGetScroe.Gold);
		iResultMiracle_		= gScore.GetNowScore(eGetScroe.Miracle);

		gScore.ResetNowScore();
		goButton_.SetActive(false);

		bAdsGoldShow_		= false;
		bAdsMiracleShow_	= false;
	}

	public override void Hide()
	{
		base.Hide();
	}

	public override bool BackEvent()
	{
		ButtonExit();
		return true;
	}

	/// <summary>
	/// Polls gScore each frame; a changed total rewrites its label through the Set method and
	/// starts that label's bounce.
	/// </summary>
	private void Update()
	{
		if(iScore_ != gScore.iPoint_)
		{
			SetScore();
			cBoundsScore_.StartBounds();
		}

		if(iGold_ != gScore.iGold_)
		{
			SetGold();
			cBoundsGold_.StartBounds();
		}

		if(iMiracle_ != gScore.iMiracle_)
		{
			SetMiracle();
			cBoundsMiracle_.StartBounds();
		}
	}

	private void SetScore()
	{
		iScore_ = gScore.iPoint_;
		lbl_Score_.text = Local.NumberingText(iScore_);
	}

	private void SetGold()
	{
		iGold_ = gScore.iGold_;
		lbl_Gold_.text = Local.NumberingText(iGold_);
	}

	private void SetMiracle()
	{
		iMiracle_ = gScore.iMiracle_;
		lbl_Miracle_.text = Local.NumberingText(iMiracle_);
	}

	/// <summary>
	/// Entry point for the result sequence: Show takes the snapshot, InitData fills rows and writes
	/// bests, then the coroutine starts adding bonuses.
	/// </summary>
	public void ProcessStart()
	{
		goResultNew_.SetActive(false);
		Show();

		for(int i=0; i<(int)eGAMERESULTSCORE.MAX; ++i)
		{
			InitData((eGAMERESULTSCORE)i);
		}

		lbl_ResultScore_.text		= string.Format("{0}", iResultScore_);

		StartCoroutine(ProcessingScore());
	}

	/// <summary>
	/// Gold and miracle rows show only this game's amount; other rows show "previous best  /  now".
	/// For example, best 120 and now 150 give "120  /  150", and SetBestScore's return decides
	/// isNew_.
	/// </summary>
	private	void InitData(eGAMERESULTSCORE _type)
	{
		eGetScroe		getScore = ConvertScoreType(_type);
		ResultScore		result = scoreList_[(int)_type];

		int		iMaxScore = iMaxScore_[(int)_type];
		int		iNowScore = iCurScore_[(int)_type];

		result.lbl_Title_.text = DataDescription.GetScoreTitle(getScore);

		switch(_type)
		{
		case eGAMERESULTSCORE.GetGold:
			result.lbl_Score_.text = "[ffd02d]" + iNowScore.ToString();
			break;
		case eGAMERESULTSCORE.GetMiracle:
			result.lbl_Score_.text = "[3ae0da]" + iNowScore.ToString();
			break;
		default:
			result.lbl_Score_.text = string.Format("{0}  /  {1}{2}", Local.NumberingText(iMaxScore), "[2ff23c]", Local.NumberingText(iNowScore));
			break;
		}

		if(gScore.SetBestScore(getScore, iNowScore))
		{
			result.isNew_ = true;
		}
		else
		{
			result.isNew_ = false;
		}
	}
	
	/// <summary>
	/// Maps a row category to the score key gScore uses; any value outside the eight cases falls
	/// back to eGetScroe.MAX.
	/// </summary>
	private eGetScroe ConvertScoreType(eGAMERESULTSCORE _type)
	{
		switch(_type)
		{
		case eGAMERESULTSCORE.GetScore:
			return eGetScroe.Score;

		case eGAMERESULTSCORE.GetGold:
			return eGetScroe.Gold;

		case eGAMERESULTSCORE.GetMiracle:
			return eGetScroe.Miracle;

		case eGAMERESULTSCORE.Link:
			return eGetScroe.ConnectHero;

		case eGAMERESULTSCORE.KillMonster:
			return eGetScroe.KillMonster;

		case eGAMERESULTSCORE.KillBoss:
			return eGetScroe.KillBoss;

		case eGAMERESULTSCORE.Wave:
			return eGetScroe.GameWave;

		case eGAMERESULTSCORE.FeverTime:
			return eGetScroe.FeverCount;
		}

		return eGetScroe.MAX;
	}

	/// <summary>
	/// Each tick adds one category's current value to the bonus. For example, values 100, 20 and 3
	/// show "+100", "+120" and "+123" on successive ticks. The ninth tick finds the index at MAX
	/// and finishes. The total label keeps iResultScore_ unchanged until ProcessResult adds the
	/// bonus.
	/// </summary>
	private IEnumerator ProcessingScore()
	{
		while(true)
		{
			yield return sUpdate_;

			// Checked before indexing, so iCurScore_ is never read at index 8.
			if((int)eGAMERESULTSCORE.MAX == iProcessIndex_)
			{
				ProcessResult();
				yield break;
			}

			// The sound plays only for categories that scored something.
			if(iCurScore_[iProcessIndex_] > 0)
			{
				AudioManager.Instance.PlaySfx("Get_Score");
			}

			iResultScoreAdd_ += iCurScore_[iProcessIndex_];
			++iProcessIndex_;

			lbl_ResultScore_.text		= Local.NumberingText(iResultScore_);
			lbl_ResultScoreAdd_.text	= "[fffd3c]" + string.Format("+{0}", Local.NumberingText(iResultScoreAdd_));
		}
	}

	/// <summary>
	/// Read by MoveEnd to decide whether story-mode clear rewards apply.
	/// </summary>
	public	void SetMapClear(bool _bClear)
	{
		bClear_ = _bClear;
	}
	
	/// <summary>
	/// The name label changes only when data is non-null and the mode is story or rank mode.
	/// </summary>
	public	void SetMapData(MapData _data, int _iWave)
	{
		mapInfo_ = _data;
		iResultWave_ = _iWave;

		if(_data != null)
		{
			switch(GameSystem.Instance.GameMODE)
			{
			case eGAMEMODE.StoryMode:
				lbl_Name_.text = DataTable.Instance.GetObjectString(_data.iName_);
				break;
			case eGAMEMODE.RankMode:
				lbl_Name_.text = DataTable.Instance.GetSystemString(256);
				break;
			}
		}
	}

	/// <summary>
	/// Runs once after the last category. A new best wave is stored, announced and posted first.
	/// Then the bonus is added to the total, and the total is compared with the best score.
	/// </summary>
	private	void ProcessResult()
	{
		if(scoreList_[(int)eGAMERESULTSCORE.Wave].isNew_ == true)
		{
			gScore.SetScore(eGetScroe.GameWave, iResultWave_);
			UpdateBestWave(iResultWave_);

			Listener.Inst.LoadLearboard(eACHEIVEMENTTYPE.LeaderBoardWave, iResultWave_);
		}

		// For example, a base of 500 and a bonus of 123 give 623, the value passed to SetBestScore
		// below.
		iResultScore_ += iResultScoreAdd_;

		if(gScore.SetBestScore(eGetScroe.Score, iResultScore_) == true)
		{
			gScore.SetScore(eGetScroe.Score, iResultScoreAdd_);
			RewardScore(iResultScore_);

			Listener.Inst.LoadLearboard(eACHEIVEMENTTYPE.LeaderBoardSocre, iResultScore_);

			goResultNew_.SetActive(true);
			AudioManager.Instance.PlaySfx("UiNew");

			// Invoke looks the method up by name string, so renaming MoveEnd requires changing
			// this; the 2 second delay leaves the "new" marker and alert visible first.
			Invoke("MoveEnd", 2.0f);
		}
		else
		{
			// Assigning iPoint_ here lets Update refresh and bounce the header score on the next
			// frame.
			gScore.iPoint_ = iResultScore_;
			MoveEnd();
		}

	}

	/// <summary>
	/// Pushes a fixed system-string alert; the wave passed in is not part of the text.
	/// </summary>
	private	void UpdateBestWave(int _iWave)
	{
		string 		alert = DataTable.Instance.GetSystemString(253);
		GraphicSystem.Instance.PushMessege(new Messaging.MSG_AlertView(alert, eALERTTYPE.Normal));
	}

	private	void RewardScore(int _iScore)
	{
		string		alert = DataTable.Instance.GetSystemString(254);
		GraphicSystem.Instance.PushMessege(new Messaging.MSG_AlertView(alert, eALERTTYPE.Normal));
	}

	/// <summary>
	/// Story mode needs mapInfo_ set when bClear_ is true. A clear unlocks the achievement for
	/// iSort_ 0 to 8 (other values unlock none) and the reward map if one exists, and may open the
	/// new-hero window. Rank mode raises the stored infinite wave only when this run went further.
	/// Any other mode leaves the buttons hidden.
	/// </summary>
	private	void MoveEnd()
	{
		switch(GameSystem.Instance.GameMODE)
		{
		case eGAMEMODE.StoryMode:
			if(bClear_ == true)
			{
				switch(mapInfo_.iSort_)
				{
				case 0 :
					Listener.Inst.LoadAcheive(eACHEIVEMENTTYPE.ClearStage1);
					break;
				case 1 :
					Listener.Inst.LoadAcheive(eACHEIVEMENTTYPE.ClearStage2);
					break;
				case 2 :
					Listener.Inst.LoadAcheive(eACHEIVEMENTTYPE.ClearStage3);
					break;
				case 3 :
					Listener.Inst.LoadAcheive(eACHEIVEMENTTYPE.ClearStage4);
					break;
				case 4 :
					Listener.Inst.LoadAcheive(eACHEIVEMENTTYPE.ClearStage5);
					break;
				case 5 :
					Listener.Inst.LoadAcheive(eACHEIVEMENTTYPE.ClearStage6);
					break;
				case 6 :
					Listener.Inst.LoadAcheive(eACHEIVEMENTTYPE.ClearStage7);
					break;
				case 7 :
					Listener.Inst.LoadAcheive(eACHEIVEMENTTYPE.ClearStage8);
					break;
				case 8 :
					Listener.Inst.LoadAcheive(eACHEIVEMENTTYPE.ClearStage9);
					break;
				}

				// 무한모드 오픈
				if(mapInfo_.type_ == eSTAGETYPE.INFINITEOPEN)
				{
					SaveInfo.InfinitedMap = true;
				}
				
				// When a reward stage exists, it is added to the map lists and made the next map
				// to start, and the start button text changes to match.
				MapData newMap = DataTable.Instance.GetMapTable(mapInfo_.iRewardStage_);
				
				if(newMap != null)
				{
					SaveInfo.AddNewMapList(newMap.Iindex_);
					SaveInfo.AddHaveMap(newMap.Iindex_);
					SaveInfo.SaveNowMapIndex(newMap.iSort_);
					
					lbl_StartText_.text = DataTable.Instance.GetSystemString(255);

					GameSystem.Instance.iStarter_ = newMap.iStartUnit_;
					GameSystem.Instance.iMapIndex_ = newMap.Iindex_;
				}
				
				if(mapInfo_.iRewardHero_ > 0)
				{
					uGameNewHero	newHero = UiManager.Instance.Show(eType.GameNewHero) as uGameNewHero;
					newHero.SetNewHero(mapInfo_);
				}
			}
			else
			{
				lbl_StartText_.text = DataTable.Instance.GetSystemString(13);
			}

			goButton_.SetActive(true);
			break;
		case eGAMEMODE.RankMode:
			goButton_.SetActive(true);

			if(gScore.iInfinitedWave_ < iResultWave_)
			{
				gScore.SetInifiniteWave(iResultWave_);
			}

			lbl_StartText_.text = DataTable.Instance.GetSystemString(13);
			break;
		}
	}

	/** unityAds 게임 결과 더블 보상
	 * 
	 * 
	 */
	public	void AdsResultPoint(UnityAdsInfo _info, bool _bSuccess)
	{
		// A failed ad leaves the flag unset, so the button can be tried again. On success the
		// earned amount is doubled: 35 gold earned becomes iGold_ = 70, shown as "+70" and passed
		// to gScore.SetScore.
		if(_bSuccess == false)
		{
			return;
		}

		string	strAlert = DataTable.Instance.GetSystemString(109) + "\n\n";

		if(_info.id_ == eUNITYADSID.ResultGold)
		{
			iGold_ = iResultGold_ * 2;
			strAlert += DataTable.Instance.GetSystemString(110) + "[ffd02d]" + string.Format(" +{0}", iGold_.ToString());
			GraphicSystem.Instance.PushMessege(new Messaging.MSG_AlertPopup(strAlert));

 			gScore.SetScore(eGetScroe.Gold, iGold_);
			bAdsGoldShow_ = true;
		}
		else if(_info.id_ == eUNITYADSID.ResultMiracle)
		{
			iMiracle_ = iResultMiracle_ * 2;
			strAlert += DataTable.Instance.GetSystemString(111) + "[3ae0da]" + string.Format(" +{0}", iMiracle_.ToString());
			GraphicSystem.Instance.PushMessege(new Messaging.MSG_AlertPopup(strAlert));

			gScore.SetScore(eGetScroe.Miracle, iMiracle_);
			bAdsMiracleShow_ = true;
		}
	}

	public void	ButtonFacebook()
	{
		Debug.Log("Facebook Feed");
		FacebookCustom.Instance.FaceBookFeed();
	}

	/// <summary>
	/// Chooses gold or miracle by the clicked object's name. Once a doubling has succeeded, the
	/// button shows an alert until the next Show. AdsResultPoint is registered as the callback
	/// before the ad is shown. Names other than the two do nothing.
	/// </summary>
	public void	ButtonUnityAds(GameObject go)
	{


		UnityAdsInfo	info = null;
		if(go.name == "UnityAds")
		{
			info = UnityAdsCustom.Inst.GetInfo(eUNITYADSID.ResultGold);

			if(bAdsGoldShow_ == true)
			{
				string	strAlert = DataTable.Instance.GetSystemString(193);
				GraphicSystem.Instance.PushMessege(new Messaging.MSG_AlertPopup(strAlert));
				
				return;
			}

			UnityAdsCustom.Inst.cbResult_ = AdsResultPoint;
			UnityAdsCustom.Inst.ShowUnityAds(info);
		}
		else if(go.name == "UnityAds2")
		{
			info = UnityAdsCustom.Inst.GetInfo(eUNITYADSID.ResultMiracle);

			if(bAdsMiracleShow_ == true)
			{
				string	strAlert = DataTable.Instance.GetSystemString(193);
				GraphicSystem.Instance.PushMessege(new Messaging.MSG_AlertPopup(strAlert));
				
				return;
			}

			UnityAdsCustom.Inst.cbResult_ = AdsResultPoint;
			UnityAdsCustom.Inst.ShowUnityAds(info);
		}
	}

	public void	ButtonShop()
	{
		uGameShop		windowShop = UiManager.Instance.Show(eType.CommonShop) as uGameShop;
		windowShop.Show();
	}

	/// <summary>
	/// Both result and emergency windows are hidden before the game scene reloads.
	/// </summary>
	public void	ButtonRestart()
	{
		UiManager.Instance.Hide(eType.GameResult);
		UiManager.Instance.Hide(eType.GameEmergency);
		GameSystem.Instance.ChangeScene(eSCENEID.GAME);
		AudioManager.Instance.PlaySfx("BattleMove");
	}

	/// <summary>
	/// Also reached through BackEvent, so the back key leaves the result screen the same way.
	/// </summary>
	public void	ButtonExit()
	{
		GraphicSystem.Instance.PushMessege(new Messaging.Msg_PrevScene());

		AudioManager.Instance.StopBgm();
		AudioManager.Instance.PlaySfx("UiSelect");
	}

	public void	ButtonSkip()
	{
		Debug.Log("ButtonSkip");
	}

	/// <summary>
	/// Shows the current gold total from gScore, formatted with Local.IntToNumber rather than
	/// NumberingText.
	/// </summary>
	public void ButtonGold()
	{
		string		contents = DataTable.Instance.GetSystemString(110);
		contents += " : [ffd02d]" + Local.IntToNumber(gScore.iGold_);
		GraphicSystem.Instance.PushMessege(new Messaging.MSG_AlertView(contents));

		AudioManager.Instance.PlaySfx("UiSelect");
	}

	public void ButtonMiracle()
	{
		string		contents = DataTable.Instance.GetSystemString(111);
		contents += " : [3ae0da]" + Local.IntToNumber(gScore.iMiracle_);
		GraphicSystem.Instance.PushMessege(new Messaging.MSG_AlertView(contents));

		AudioManager.Instance.PlaySfx("UiSelect");
	}
}
