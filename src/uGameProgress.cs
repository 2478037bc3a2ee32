/*
 * Drives the in-battle HUD. Awake finds child widgets by their object names and caches them. Each
 * frame, Update polls gScore, the fight and mover managers and the boss, and redraws a label only
 * when its cached value differs from the live one. Helper classes run the fading control-hint
 * panels, the boss panel and two countdown slots for upcoming heroes. Button handlers forward taps
 * to GameSystem, UiManager, the mover and the quest widget. Start fills the Fight and Mover
 * properties, which Update and SetInventory read.
 */
using UnityEngine;


public class uGameProgress : uBase
{
	const int iHeroBirthSlot = 2;  // 오른쪽 상단에 총 몇명의 영웅 슬롯이 있나요

	/// <summary>
	/// Number of direction-pointer sprites. Awake fills them only by the names HeroPos1 and
	/// HeroPos2, so a larger value needs matching object names.
	/// </summary>
	const int iHeroPosSlot = 2;

	/// <summary>
	/// Wraps one control-scheme hint object and fades all of its sprites together. When built with
	/// bAlpha false it never fades, and Update reports done at once.
	/// </summary>
	private class BattleControll
	{
		private GameObject go_;
		private UISprite[] SprIcon_;
		private bool bAlpha_;

		public BattleControll(GameObject go, bool bAlpha = true)
		{
			go_ = go;

			// A null object leaves SprIcon_ null and bAlpha_ false, so Reset and Update return
			// before touching the array.
			if (go == null)
				return;

			SprIcon_ = go.GetComponentsInChildren<UISprite>(true);
			bAlpha_ = bAlpha;
		}

		public void SetActive(bool bActive)
		{
			uBase.SetActive(go_, bActive);
		}

		public void Reset()
		{
			if (!bAlpha_)
				return;

			for (int i = 0; i < SprIcon_.Length; i++)
				SprIcon_[i].alpha = 1.0f;
		}

		/// <summary>
		/// Lowers each sprite's alpha by the frame time, so a fade from 1 takes about one second.
		/// It returns false as soon as one sprite reaches zero, and the owner stops calling it
		/// then; sprites after that one are not lowered in that frame.
		/// </summary>
		public bool Update()
		{
			if (!bAlpha_)
				return false;

			for (int i = 0; i < SprIcon_.Length; i++)
			{
				SprIcon_[i].alpha -= Time.deltaTime;

				if (SprIcon_[i].alpha <= 0.0f)
					return false;
			}

			return true;
		}
	}

	/// <summary>
	/// Holds the boss panel widgets, whose fields are assigned by object name in the outer Awake.
	/// SetBossName assumes the name label was found.
	/// </summary>
	class BattleBossInfo
	{
		public GameObject go_;
		public UISlider sliderHp_;
		public UISprite spr_BossImmunityATK_;
		public UILabel lbl_BossName_;

		public void SetBossName(string name) { lbl_BossName_.text = name; }
		public void SetActive(bool bShow) 
		{ 
			if(go_ != null) go_.SetActive(bShow); 
		}
		/// <summary>
		/// Picks the marker sprite for the attack style the boss is immune to; any other style
		/// clears the sprite name.
		/// </summary>
		public void SetImmunityAttack(eUNITSTYLE _style)
		{
			if (spr_BossImmunityATK_ == null) return;

			switch (_style)
			{
			case eUNITSTYLE.Knight:
				spr_BossImmunityATK_.spriteName = "None_Attack";
				break;
			case eUNITSTYLE.Bow:
				spr_BossImmunityATK_.spriteName = "None_Missile";
				break;
			case eUNITSTYLE.Magician:
				spr_BossImmunityATK_.spriteName = "None_Magic";
				break;
			default:
				spr_BossImmunityATK_.spriteName = string.Empty;
				break;
			}
		}
	}

	/// <summary>
	/// One countdown slot for an upcoming hero. SettingHero fills the icon, rank stars and seconds,
	/// and Update counts the seconds down and resets the slot at zero. bSetting tells whether the
	/// slot is in use.
	/// </summary>
	class BattleHeroBith
	{
		private GameObject go_;
		private UISprite spr_HeroIcon_;
		private UISprite spr_HeroRank_;
		private UILabel lbl_HeroTime_;
		private float fTime_;
		private float fFrame_;
		private UnitData info_;

		public BattleHeroBith(GameObject go)
		{
			go_ = go;
			if (go == null) return;

			UISprite[] spr = go.GetComponentsInChildren<UISprite>(true);
			for (int i = 0; i < spr.Length; i++)
			{
				if (spr[i].name == "HeroIcon") { spr_HeroIcon_ = spr[i]; }
				else if (spr[i].name == "HeroRank") { spr_HeroRank_ = spr[i]; }
			}

			UILabel[] lbl = go.GetComponentsInChildren<UILabel>(true);
			for (int i = 0; i < lbl.Length; i++)
			{
				if (lbl[i].name == "HeroTime") { lbl_HeroTime_ = lbl[i]; }
			}

			bSetting = false;
		}

		public bool bSetting { get; set; }

		/// <summary>
		/// Counts whole seconds: fFrame_ gathers frame time and, at one second, the label drops by
		/// one. Example: SettingHero(5, 3f) shows 3, then 2, 1 and 0 at one-second steps, and at 0
		/// the slot is reset through SettingHero(0).
		/// </summary>
		public void Update()
		{
			if (!bSetting) return;

			fFrame_ += Time.deltaTime;
			if (fFrame_ >= 1.0f)
			{
				// Set back to zero rather than reduced by one, so the leftover part of the frame
				// is dropped and each tick lasts at least one second.
				fFrame_ = 0.0f;
				fTime_--;

				lbl_HeroTime_.text = ((int)fTime_).ToString();
			}

			if (fTime_ <= 0.0f)
			{
				SettingHero(0);
			}
		}

		/// <summary>
		/// Looks the index up in the hero table first and then in the NPC table. If neither finds
		/// it, the slot is marked free and hidden; otherwise the unit is shown and the countdown
		/// restarts from fTime.
		/// </summary>
		public void SettingHero(int iIndex, float fTime = 0.0f)
		{
			info_ = nMonoSingleton<DataTable>.Instance.GetHeroTable(iIndex);
			if (info_ == null)
				info_ = nMonoSingleton<DataTable>.Instance.GetNpcTable(iIndex);

			if (info_ != null)
			{
				uBase.SetSprite(spr_HeroIcon_, info_.sprite_);

				// The sprite name is built from the rank, so rank 3 selects Icon_Star2_3;
				// MakePixelPerfect then sizes the sprite to that image.
				spr_HeroRank_.spriteName = string.Format("Icon_Star2_{0}", info_.iRank_);
				spr_HeroRank_.MakePixelPerfect();

				lbl_HeroTime_.text = ((int)fTime).ToString();

				fTime_ = fTime;
				fFrame_ = 0f;

				bSetting = true;
			}
			else
			{
				bSetting = false;
			}
			SetActive(go_, bSetting);
		}

		public void ShowInfo()
		{
		}
	}

	/// <summary>
	/// Indexed by the eCONTROLTYPE value. An entry stays null for any type whose object name Awake
	/// does not match.
	/// </summary>
	BattleControll[] battleControl = new BattleControll[(int)eCONTROLTYPE.MAX];

	UISprite[] spr_HeroPos_ = new UISprite[iHeroPosSlot];
	BattleHeroBith[] heroBirth_ = new BattleHeroBith[iHeroBirthSlot];
	BattleBossInfo bossInfo_ = new BattleBossInfo();

	cBounds boundsGold_;
	cBounds boundsMiracle_;
	cBounds boundsWave_;
	cBounds boundsHeroLink_;

	/// <summary>
	/// Last values written to the labels. Starting at -1 makes them differ from the live values, so
	/// the first comparison redraws.
	/// </summary>
	long iScore_ = -1;
	int iWave_ = -1;
	int iGold_ = -1;
	int iMiracle_ = -1;
	int iHeroLink_ = -1;
	int iKillEnemy_ = -1;
	float fFeverPoint_ = -1f;

	UILabel lbl_Wave_;
	UILabel lbl_WaveText_;
	UILabel lbl_Score_;
	UILabel lbl_Gold_;
	UILabel lbl_Miracle_;
	UILabel lbl_HeroLink_;
	UILabel lbl_KillEnemy_;

	[SerializeField] GameObject goControll_;
	[SerializeField] GameObject goSkillInfo_;
	[SerializeField] uGameQuest quest_;

	UILabel lbl_SkillName_;
	UILabel lbl_SkillDesc_;
	UISprite spr_SkillIcon_;

	UISprite spr_BossImmunityATK_;
	UISlider slider_Fever_;

	/// <summary>
	/// Starts at None, so Update's comparison with SaveInfo.controlType_ triggers the first
	/// ControllTutorial whenever the saved type is anything else.
	/// </summary>
	eCONTROLTYPE curControll_ = eCONTROLTYPE.None;
	eGAMEMODE gameMode_ = eGAMEMODE.MAX;
	int iHeroPos_;
	
	private bool bControllTuto_;

	private FightManager Fight { get; set; }
	private MoverManager Mover { get; set; }

	private cEnemy pBoss_;

	/// <summary>
	/// Each lookup scans all children, inactive ones included, and matches exact object names. A
	/// renamed object leaves its field null, and any later access to that field throws.
	/// </summary>
	protected override void Awake()
	{
		base.Awake();

		Transform[] tr = go_.GetComponentsInChildren<Transform>(true);
		for (int i = 0; i < tr.Length; i++)
		{
			if (tr[i].name == "BossInform") bossInfo_.go_ = tr[i].gameObject;
		}

		UISlider[] slider = go_.GetComponentsInChildren<UISlider>(true);
		for (int i = 0; i < slider.Length; i++)
		{
			switch (slider[i].name)
			{
			case "Fever":   slider_Fever_ = slider[i]; break;
			case "BossHp":  bossInfo_.sliderHp_ = slider[i]; break;
			}
		}

		cBounds[] bound = go_.GetComponentsInChildren<cBounds>(true);
		for (int i = 0; i < bound.Length; i++)
		{
			switch (bound[i].name)
			{
			case "Gold":	boundsGold_ = bound[i]; break;
			case "Miracle":	boundsMiracle_ = bound[i]; break;
			case "Wave":	boundsWave_ = bound[i]; break;
			case "HeroLink":boundsHeroLink_ = bound[i]; break;
			}
		}

		UILabel[] lbl = go_.GetComponentsInChildren<UILabel>(true);
		for(int i = 0; i < lbl.Length; i++)
		{
			switch( lbl[i].name )
			{
			case "WaveNowText":		lbl_Wave_	   = lbl[i]; break; //-- Wave
			case "WaveDestText":	lbl_WaveText_  = lbl[i]; break;
			case "ScoreText":		lbl_Score_	   = lbl[i]; break; //-- Score
			case "GoldText":		lbl_Gold_	   = lbl[i]; break; //-- Gold
			case "MiracleText":		lbl_Miracle_   = lbl[i]; break; //-- Miracle
			case "LinkText":		lbl_HeroLink_  = lbl[i]; break; //-- Connect
			case "KillEnemyText":	lbl_KillEnemy_ = lbl[i]; break; //-- Kill
			case "BossName":		bossInfo_.lbl_BossName_ = lbl[i]; break;
			}
		}

		UISprite[] sprite = go_.GetComponentsInChildren<UISprite>(true);
		for (int i = 0; i < sprite.Length; i++)
		{
			switch (sprite[i].name)
			{
			case "HeroPos1":   spr_HeroPos_[0] = sprite[i]; break;
			case "HeroPos2":   spr_HeroPos_[1] = sprite[i]; break;
			case "HeroBirth1": heroBirth_[0] = new BattleHeroBith(sprite[i].gameObject); break;
			case "HeroBirth2": heroBirth_[1] = new BattleHeroBith(sprite[i].gameObject); break;
			case "SkillIcon":  spr_SkillIcon_ = sprite[i]; break;
			}
		}

		//-- Controller
		tr = goControll_.GetComponentsInChildren<Transform>(true);
		for(int i = 0; i < tr.Length; i++)
		{
			switch( tr[i].name )
			{
			case "2Button":			battleControl[(int)eCONTROLTYPE.Button]	= new BattleControll(tr[i].gameObject, true); break;
			case "4Button":			battleControl[(int)eCONTROLTYPE.ButtonFour]	= new BattleControll(tr[i].gameObject, true); break;
			case "Swife":			battleControl[(int)eCONTROLTYPE.Swife]	= new BattleControll(tr[i].gameObject, true); break;
			case "VirtualButton":	battleControl[(int)eCONTROLTYPE.VirtualButton]	= new BattleControll(tr[i].gameObject, false); break;
			}
		}

		for (int i = 0; i < iHeroPosSlot; i++)
			SetActive(spr_HeroPos_[i], false);

		// Passes index 0 to reset each slot; a slot is shown only if the table lookup for 0 finds
		// a unit.
		for (int i = 0; i < iHeroBirthSlot; i++)
			heroBirth_[i].SettingHero(0);

		SkillInfo(null);

		bossInfo_.SetActive(false);
		gameMode_ = nMonoSingleton<GameSystem>.Instance.GameMODE;

		// Draws each score once through SetScore, which also stores the values Update compares
		// against; types with no case there are skipped.
		for (int i = 0; i < (int)eGetScroe.MAX; i++)
			SetScore((eGetScroe)i);
	}

	/// <summary>
	/// Besides filling fixed texts from system strings, this caches the skill name and description
	/// labels. SkillInfo writes to those labels on its non-null path, and they stay null until this
	/// method has run.
	/// </summary>
	public override void LocalizingUI()
	{
		UILabel[] lbl = go_.GetComponentsInChildren<UILabel>(true);
		foreach( UILabel comp in lbl )
		{
			if( comp.name == "OptionText" )
				comp.text = nMonoSingleton<DataTable>.Instance.GetSystemString(6);
			else if( comp.name == "ChangeText" )
				comp.text = nMonoSingleton<DataTable>.Instance.GetSystemString(60);
			else if( comp.name == "ConvertText" )
				comp.text = nMonoSingleton<DataTable>.Instance.GetSystemString(61);
			else if( comp.name == "MoveText" )
				comp.text = nMonoSingleton<DataTable>.Instance.GetSystemString(62);
			else if( comp.name == "SkillName" )
				lbl_SkillName_ = comp;
			else if( comp.name == "SkillDesc" )
				lbl_SkillDesc_ = comp;

			// Labels that show table data get the font for the current language.
			switch( comp.name )
			{
			case "SkillName":
			case "SkillDesc":
			case "BossName":
				{
					comp.trueTypeFont = ResourcesManager.Instance.GetLanguageFont();
				}
				break;
			}
		}
	}

	// Use this for initialization
	protected override void Start()
    {
        base.Start();

        Fight = FightManager.Inst;
        Mover = MoverManager.Inst;
    }

	/// <summary>
	/// Story mode shows the target wave after a slash, for example /10 beside the current wave.
	/// Rank mode shows a system string instead, and other modes leave the label as it is.
	/// </summary>
	public void SetMapData(MapData _data)
	{
		switch (gameMode_)
		{
		case eGAMEMODE.StoryMode:
			lbl_WaveText_.text = string.Format("/{0}", _data.iWave);
			break;
		case eGAMEMODE.RankMode:
			lbl_WaveText_.text = nMonoSingleton<DataTable>.Instance.GetSystemString(252); 
			break;
		}
	}

	/// <summary>
	/// Fills the first free slot only; when both slots are busy the request is dropped.
	/// </summary>
	public void SetHeroBirth(int _iHeroIndex, float _fLimitTime)
	{
		for (int i = 0; i < iHeroBirthSlot; i++)
		{
			BattleHeroBith slot = heroBirth_[i];
			if (slot.bSetting == false)
			{
				heroBirth_[i].SettingHero(_iHeroIndex, _fLimitTime);
				break;
			}
		}
	}

	public void UpdateStage(int _iWave)
	{
		lbl_Wave_.text = _iWave.ToString();

		if (boundsWave_ != null)
		{
			boundsWave_.StartBounds();
		}
	}

	/// <summary>
	/// A null boss hides the panel and returns before pBoss_ is assigned, so a boss set earlier
	/// still drives the HP slider in Update.
	/// </summary>
	public void SetBossData(cEnemy _pInfo)
	{
		if (_pInfo == null)
		{
			bossInfo_.SetActive( false );
			return;
		}
		else
		{
			bossInfo_.SetActive( true );
		}

		string sBossName = nMonoSingleton<DataTable>.Instance.GetObjectString(_pInfo.Info.iName_);
		bossInfo_.SetBossName(sBossName);
		bossInfo_.SetImmunityAttack(_pInfo.Info.immunityAttack_);

		pBoss_ = _pInfo;
	}

	/// <summary>
	/// Shows only the hint for the chosen control type and restarts its fade. The flag keeps
	/// Update polling the fade until it ends.
	/// </summary>
	public void ControllTutorial(eCONTROLTYPE _id)
	{
		bControllTuto_ = true;
		short iIndex = (short)_id;
		// Walks every control type so that all but the chosen one are hidden.
		for (int i = 0; i < (int)eCONTROLTYPE.MAX; i++)
		{
			if (i == iIndex)
			{
				battleControl[i].SetActive(true);
				battleControl[i].Reset();
			}
			else
			{
				battleControl[i].SetActive(false);
			}
		}
		curControll_ = _id;
	}

    // Update is called once per frame
    void Update()
    {
		//-- Score 갱신부분
		if (iWave_ != gScore.GetNowScore(eGetScroe.GameWave))
		{
			// Wave, gold and miracle changes also bounce their widget, while a score change only
			// plays a sound.
			SetScore(eGetScroe.GameWave);
			SetBounds(eGetScroe.GameWave);
		}
		
		if (iScore_ != gScore.iPoint_)
		{
			SetScore(eGetScroe.Score);
			nMonoSingleton<AudioManager>.Instance.PlaySfx("Get_Score");
		}
		
		if (iGold_ != gScore.iGold_)
		{
			SetScore(eGetScroe.Gold);
			SetBounds(eGetScroe.Gold);
			nMonoSingleton<AudioManager>.Instance.PlaySfx("Get_Gold");
		}
		
		if (iMiracle_ != gScore.iMiracle_)
		{
			SetScore(eGetScroe.Miracle);
			SetBounds(eGetScroe.Miracle);
			nMonoSingleton<AudioManager>.Instance.PlaySfx("Get_Miracle");
		}

		//-- Boss HP Sync
		if( pBoss_ != null )
		{
			// Gives the HP fraction for the slider, for example 250 of 1000 gives 0.25. It is
			// recomputed every frame while a boss is set.
			float iHp = pBoss_.Info.fHp_;
			float iFullHp = pBoss_.Info.fMaxHp_;
			bossInfo_.sliderHp_.value = iHp / iFullHp;
		}
		
		if (iHeroLink_ != Mover.connectList_.Count)
		{
			iHeroLink_ = Mover.connectList_.Count;
			// Shows current links over the upgrade limit, for example 3/5.
			lbl_HeroLink_.text = string.Format("{0}/{1}", iHeroLink_.ToString(), gUpgrade.GetPower(eUPGRADE.LINKCOUNT).ToString());
		}
		
		if (iKillEnemy_ != gScore.GetNowScore(eGetScroe.KillMonster))
		{
			iKillEnemy_ = gScore.GetNowScore(eGetScroe.KillMonster);
			lbl_KillEnemy_.text = iKillEnemy_.ToString();
		}
		
		// Fever and control-hint updates stop while the game is paused; the pointer fades and
		// hero-slot countdowns below keep running.
		if (!GameSystem.isGamePause_)
		{
			// During fever the slider shows the remaining time out of 12, so 6 gives 0.5. Outside
			// fever it shows the count out of 15, so 5 gives about 0.33, and it is redrawn only
			// when the count changes.
			if(Fight.Fever.isFever)
			{
				float fTime = Fight.Fever.FeverTime;
				float fMaxTime = 12.0f;
				slider_Fever_.value = fTime / fMaxTime;
			}
			else if (fFeverPoint_ != Fight.Fever.FeverCount)
			{
				fFeverPoint_ = Fight.Fever.FeverCount;
				float iCurrFever = fFeverPoint_;
				float iMaxFever = 15.0f;
				slider_Fever_.value = iCurrFever / iMaxFever;
			}

			// Changing the saved control type during play restarts the hint for the new scheme.
			if (curControll_ != SaveInfo.controlType_)
			{
				ControllTutorial(SaveInfo.controlType_);
			}

			if (bControllTuto_)
			{
				// Keeps polling until the fade reports done. Types built with bAlpha false stop
				// after one call.
				bControllTuto_ = battleControl[(int)curControll_].Update();
			}
		}

		// Pointers fade at half speed, from 1 to 0 in about two seconds after SetHeroPos.
		for (int i = 0; i < spr_HeroPos_.Length; i++)
		{
			if (spr_HeroPos_[i].alpha > 0.0f)
				spr_HeroPos_[i].alpha -= Time.deltaTime * 0.5f;
		}

		for (int i = 0; i < iHeroBirthSlot; i++)
		{
			heroBirth_[i].Update();
		}
	}

	public override void Show()
	{
		base.Show();
	}

	public override void Hide()
	{
		// Closes the inventory that SetInventory opened, together with this HUD.
		UiManager.Instance.Hide(eType.CommonInven);

		base.Hide();
	}

	/// <summary>
	/// Opens the shared inventory below the HUD and hands it the fight manager, so Start must have
	/// run first.
	/// </summary>
	public void SetInventory()
	{
		uInven inven = UiManager.Instance.Show(eType.CommonInven) as uInven;
		inven.SetLocalPosition(new Vector3(0, -530, 0));
		inven.SetFightManager(Fight);
	}

	/// <summary>
	/// Uses the two pointer sprites in turn, so a third call reuses the first. Each call shows the
	/// pointer at full alpha and turns it toward the target's local position. It then places the
	/// pointer at x -330 for left or 330 for right, and keeps the old position for any other
	/// direction.
	/// </summary>
	public void SetHeroPos(eDIRECTION _dir, cUnit _target)
	{
		Camera cam = nMonoSingleton<CameraManager>.Instance.oCam;

		Vector3 camPos = cam.transform.localPosition;
		Vector3 targetPos = _target.trans_.localPosition;

		if (iHeroPos_ >= spr_HeroPos_.Length)
			iHeroPos_ = 0;

		UISprite sprPointer = spr_HeroPos_[iHeroPos_++];
		SetActive(sprPointer, true);
		sprPointer.alpha = 1.0f;

		// Atan2(y, x) converted to degrees: a target at (0, 5) gives 90, a quarter turn.
		float angle = Mathf.Atan2(targetPos.y, targetPos.x) * Mathf.Rad2Deg;
		sprPointer.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, angle));

		Vector3 vReal = sprPointer.transform.localPosition;
		if(_dir == eDIRECTION.LEFT)
		{
			vReal = new Vector3(-330, 0, 0);
		}
		else if(_dir == eDIRECTION.RIGHT)
		{
			vReal = new Vector3(330, 0, 0);
		}

		sprPointer.transform.localPosition = vReal;
	}

	/// <summary>
	/// Copies the live value into the cache before drawing it, which stops Update from redrawing on
	/// the next frame. Score, gold and miracle are formatted through Local.NumberingText.
	/// </summary>
	private void SetScore(eGetScroe _get)
	{
		switch (_get)
		{
		case eGetScroe.Score:
			iScore_ = gScore.iPoint_;
			lbl_Score_.text = Local.NumberingText(iScore_);
			break;
		case eGetScroe.Gold:
			iGold_ = gScore.iGold_;
			lbl_Gold_.text = Local.NumberingText(iGold_);
			break;
		case eGetScroe.Miracle:
			iMiracle_ = gScore.iMiracle_;
			lbl_Miracle_.text = Local.NumberingText(iMiracle_);
			break;
		case eGetScroe.GameWave:
			iWave_ = gScore.GetNowScore( eGetScroe.GameWave );
			lbl_Wave_.text = iWave_.ToString();
			break;
		}
	}

	/// <summary>
	/// Does nothing for a type with no bounds widget or whose widget Awake did not find; the bool
	/// test uses Unity's object check.
	/// </summary>
	private void SetBounds(eGetScroe _type)
	{
		cBounds bound = null;
		switch (_type)
		{
		case eGetScroe.Gold: bound = boundsGold_; break;
		case eGetScroe.Miracle: bound = boundsMiracle_; break;
		case eGetScroe.GameWave: bound = boundsWave_; break;
		}

		if (bound)
		{
			bound.StartBounds();
		}
	}

	/// <summary>
	/// The quest widget is optional; without it, quest events are dropped.
	/// </summary>
	public void PushQuest(eQUESTTYPE _type, int _iOption, int _iPoint = 1)
	{
		if(quest_)
		{
			quest_.PushQuest(_type, _iOption, _iPoint);
		}
	}

	/// <summary>
	/// Bounces the link widget and shows an error alert.
	/// </summary>
	public void HeroLinkMax()
	{
		if (boundsHeroLink_)
		{
			boundsHeroLink_.StartBounds();
		}
		string msg = nMonoSingleton<DataTable>.Instance.GetSystemString(278);
		nMonoSingleton<GraphicSystem>.Instance.PushMessege(new Messaging.MSG_AlertView(msg, eALERTTYPE.Error));
	}

	public void ButtonLeaderChange()
	{
		Mover.LeaderMoverChange();
	}

	/// <summary>
	/// Pauses the game and the music before opening the options screen.
	/// </summary>
	public void ButtonPause()
	{
		nMonoSingleton<GameSystem>.Instance.GamePause(true);
		
		UiManager.Instance.Show(eType.CommonOption);

		nMonoSingleton<AudioManager>.Instance.PlaySfx("UiOpen");
		nMonoSingleton<AudioManager>.Instance.PauseBgm(true);
	}

	/// <summary>
	/// Pauses the game but, unlike ButtonPause, leaves the music playing.
	/// </summary>
	public void ButtonHeroList()
	{
		nMonoSingleton<GameSystem>.Instance.GamePause(true);

		UiManager.Instance.Show(eType.GameHeroList);

		nMonoSingleton<AudioManager>.Instance.PlaySfx("UiOpen");
	}

	public void ButtonShopOpen()
	{
	}

	public void ButtonGameTime()
	{
		string msg = nMonoSingleton<DataTable>.Instance.GetSystemString(100);
		nMonoSingleton<GraphicSystem>.Instance.PushMessege(new Messaging.MSG_AlertView(msg, eALERTTYPE.Normal));
	}

	public void ButtonHeroLevel()
	{
	}

	public void ButtonKillMonster()
	{
		string msg = nMonoSingleton<DataTable>.Instance.GetSystemString(178);
		nMonoSingleton<GraphicSystem>.Instance.PushMessege(new Messaging.MSG_AlertView(msg, eALERTTYPE.Warning));
	}

	public void ButtonWaveInfo()
	{
	}

	public void ButtonQuest()
	{
		Debug.Log("Quest Information");
	}

	/// <summary>
	/// A null unit hides the panel. Otherwise the icon and title are always set, but the
	/// description is written only when the unit has a skill whose table entry exists, so the label
	/// can keep the earlier text.
	/// </summary>
	public void SkillInfo(cUnit _pInfo)
	{
		if (_pInfo == null)
		{
			goSkillInfo_.SetActive(false);
			return;
		}

		goSkillInfo_.SetActive(true);

		// Skill Icon
		SetSprite(spr_SkillIcon_, DataDescription.GetSkillIcon(_pInfo.Info.pSkill_));

		// Skill Info
		lbl_SkillName_.text = string.Format("[fffd3c]{0}", DataDescription.GetSkillTitle(_pInfo.Info));
		if (_pInfo.Info.pSkill_ != null)
		{
			int iSkillID = _pInfo.Info.pSkill_.iID_;
			SkillData data = nMonoSingleton<DataTable>.Instance.GetSkillTable(iSkillID);
			if (data != null)
			{
				lbl_SkillDesc_.text = string.Format("[FFFFFF]{0}", DataDescription.GetSkillDesc(data));
			}
		}
	}

	/// <summary>
	/// Routes the tap to one of the two slots by the tapped object's name.
	/// </summary>
	public void ButtonHeroBirth(GameObject go)
	{
		switch (go.name)
		{
		case "HeroBirth1": heroBirth_[0].ShowInfo(); break;
		case "HeroBirth2": heroBirth_[1].ShowInfo(); break;
		}
	}
}
