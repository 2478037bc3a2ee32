/*
 * Shows one story stage's preview: localized title and name, lock and new markers, that stage's
 * enemies laid out in a grid, and its map backdrop. SetMapData does all of this and keeps the data
 * so LocalizingUI can redraw it after a language change. PlayAnimation acts only on the enemy
 * slots SetMapData filled. ButtonStart sends a story-mode game-start message, or a locked-stage
 * alert while the block overlay is active.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Awake must run before SetMapData, because the three labels and the new marker are only found
/// here.
/// </summary>
public class cFakeStage : cBaseObject {
	[SerializeField]
	private GameObject go_Block_;

	private GameObject go_New_;

	[SerializeField]
	private cFakeUnit[] enemyArray_;

	[SerializeField]
	private GameObject[] mapArray_;

	[SerializeField]
	private UIGrid grid_Enemy_;

	private UILabel lbl_Title_;
	private UILabel lbl_StageName_;
	private UILabel lbl_Start_;

	private int iPickHero_;
	private int iPickMonster_;
	private int iMonsterCount_;

	private MapData curruntData_;

	protected override void Awake() {
		go_ = gameObject;
		trans_ = transform;

		// Passing true also searches inactive children, so labels under hidden parts are still
		// found.
		UILabel[] arrayUILabel = go_.GetComponentsInChildren<UILabel>(true);
		foreach( UILabel eachLabel in arrayUILabel ) {
			if ( eachLabel.name == "TitleText" ) {
				lbl_Title_ = eachLabel;
			} else if ( eachLabel.name == "StageNameText" ) {
				lbl_StageName_ = eachLabel;
			} else if ( eachLabel.name == "StartText" ) {
				lbl_Start_ = eachLabel;
			}
		}

		UISprite[] arrayUISprite = go_.GetComponentsInChildren<UISprite>(true);
		foreach( UISprite eachUISprite in arrayUISprite ) {
			if ( eachUISprite.name == "New" ) {
				go_New_ = eachUISprite.gameObject;
			}
		}
	}

	public void LocalizingUI() {
		SetMapData(curruntData_);
	}

	public void PlayAnimation( bool bPlay ) {
		// iMonsterCount_ bounds the loop, so slots SetMapData left hidden are never animated or
		// stopped.
		for ( int i = 0; i < iMonsterCount_; i++ ) {
			if ( bPlay ) {
				enemyArray_[i].SetCharacterState(eCHARACTERSTATE.Waking);
			} else {
				enemyArray_[i].StopSpriteProgress();
			}
		}
	}

	/// <summary>
	/// A null argument is stored but leaves every label, slot and map object as it was.
	/// </summary>
	public void SetMapData( MapData _data ) {
		isInfinited_ = false;
		curruntData_ = _data;

		if ( _data != null ) {
			lbl_Start_.text = nMonoSingleton<DataTable>.Instance.GetSystemString(STRING_UI.BATTLE_LOBBY);
			// iSort_ is shown one-based, so a stage with iSort_ 0 is titled with 1.
			lbl_Title_.text = string.Format(nMonoSingleton<DataTable>.Instance.GetSystemString(STRING_UI.TEXT_STORY_STAGE), _data.iSort_ + 1);
			lbl_StageName_.text = nMonoSingleton<DataTable>.Instance.GetObjectString(_data.iName_);

			int iIndex = _data.Iindex_;
			go_Block_.SetActive(!SaveInfo.IsHaveMap(iIndex));
			go_New_.SetActive(SaveInfo.IsNewMapList(iIndex));
			
			// When no reward hero is set, the hero table is scanned for a hero whose iCatch_
			// equals this map's index. The last match wins, and the result is written back into
			// the shared MapData, so later calls skip the scan.
			if ( _data.iRewardHero_ <= 0 ) {
				List<HeroData> listHero = Local.ConvertList<int, HeroData>(nMonoSingleton<DataTable>.Instance.heroTable_);
				for ( int i = 0; i < listHero.Count; i++ ) {
					if ( listHero[i].iCatch_ == _data.Iindex_ ) {
						_data.iRewardHero_ = listHero[i].Iindex_;
					}
				}
			}

			// Zero or negative enemy IDs are skipped, so live enemies pack into the front slots.
			// For example, iEnemy_ {5, 0, 7} fills slots 0 and 1 and sets iMonsterCount_ to 2.
			int iIndexing = 0;
			for ( int i = 0; i < _data.iEnemy_.Length; i++ ) {
				int iEnemyID = _data.iEnemy_[i];
				if ( iEnemyID > 0 ) {
					EnemyData pData = nMonoSingleton<DataTable>.Instance.GetMonsterTable(iEnemyID);

					enemyArray_[iIndexing].gameObject.SetActive(true);
					enemyArray_[iIndexing].SetInfo(pData);

					// Scale falls back to 1 when the monster table has no entry for the ID.
					float fScale = ( pData != null ) ? pData.fScale_ : 1f;
					enemyArray_[iIndexing].SetScale(Vector3.one * fScale);
					iIndexing++;
				}
			}

			iMonsterCount_ = iIndexing;

			for ( int i = iIndexing; i < enemyArray_.Length; i++ ) {
				enemyArray_[i].gameObject.SetActive(false);
			}

			// Map objects are matched by GameObject name, so only the one named with this map's
			// index as text, such as "12", stays active.
			for ( int i = 0; i < mapArray_.Length; i++ ) {
				GameObject goMap = mapArray_[i];
				goMap.SetActive(goMap.name == _data.Iindex_.ToString());
			}

			// Asks the grid to lay out again, because the set of active enemy slots may have
			// changed.
			grid_Enemy_.repositionNow = true;
		}
	}

	public void ButtonStart() {
		// The block overlay stands for a locked stage, so the start is replaced by the break
		// alert.
		if ( go_Block_.activeSelf == true ) {
			ButtonBreak();
			return;
		}

		Messaging.Msg_GameStart msg;
		msg = new Messaging.Msg_GameStart();

		// Without stored data the message is still sent, but with its fields left at their
		// defaults.
		if ( curruntData_ != null ) {
			msg.iStarter_ = curruntData_.iStartUnit_;
			msg.iMapIndex_ = curruntData_.Iindex_;
			msg.iGamewave_ = 1;
			msg.mode_ = eGAMEMODE.StoryMode;
		}

		nMonoSingleton<AudioManager>.Instance.PlaySfx("BattleMove");
		nMonoSingleton<GraphicSystem>.Instance.PushMessege(msg);
	}

	public void ButtonBack() {
		UiManager.Instance.Hide(uBase.eType.LobbyStoryMode);
		nMonoSingleton<AudioManager>.Instance.PlaySfx("UiSelect");
	}

	public void ButtonBreak() {
		string textMsg = nMonoSingleton<DataTable>.Instance.GetSystemString(STRING_UI.INFO_BREAK_STAGE);

		nMonoSingleton<GraphicSystem>.Instance.PushMessege(new Messaging.MSG_AlertPopup(textMsg));
	}
}
