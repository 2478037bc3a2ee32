/*
 * Lobby strip that scrolls the player's units sideways in a grid and shuffles their order each
 * time the strip wraps around. Start makes one cFakeUnit slot for each owned hero of rank 1 or
 * lower and each owned NPC, then hides the template. keyList_ and slotList_ are kept in step by
 * SetData, and UnitShuffle reorders the keys and redraws each slot by index. UpdateLobby refreshes
 * or adds one unit, and UpdateTiles picks the active background tile.
 */
using System.Collections.Generic;
using UnityEngine;

public class uLobbyTile : MonoBehaviour {
	[SerializeField]
	private UIGrid unitGrid_;

	[SerializeField]
	private cFakeUnit original_;
	[SerializeField]
	private GameObject[] goTiles_;

	private List<int> keyList_ = new List<int>();
	private List<cFakeUnit> slotList_ = new List<cFakeUnit>();
	private Dictionary<int, float> sortValue_ = new Dictionary<int, float>();

	private void Awake() {
	}

	private void Start() {
		List<HeroData> listHero = Local.ConvertList<int, HeroData>(nMonoSingleton<DataTable>.Instance.heroTable_);
		for ( int i = 0; i < listHero.Count; i++ ) {
			HeroData pHeroData = listHero[i];
			if ( SaveInfo.IsHaveHero(pHeroData.Iindex_) && pHeroData.iRank_ <= 1 ) {
				SetData(pHeroData.Iindex_);
			}
		}

		List<UnitData> listNpc = Local.ConvertList<int, UnitData>(nMonoSingleton<DataTable>.Instance.npcTable_);
		for ( int i = 0; i < listNpc.Count; i++ ) {
			UnitData pNpcData = listNpc[i];
			if ( SaveInfo.IsHaveHero(pNpcData.Iindex_) ) {
				SetData(pNpcData.Iindex_);
			}
		}

		unitGrid_.repositionNow = true;
		UnitShuffle();
		original_.Hide();
	}

	private void Update() {
		// Scrolling stops while the game has ended or is paused.
		if ( GameSystem.isGameEnd_ || GameSystem.isGamePause_ ) {
			return;
		}

		Vector3 vPos = unitGrid_.transform.localPosition;
		vPos.x += 1.7f;

		// The strip moves 1.7 units each frame and wraps once it has scrolled 720 plus the width
		// of all slots. With a cellWidth of 100 and 10 slots, it resets at 1720.
		if ( vPos.x >= 720f + ( unitGrid_.cellWidth * slotList_.Count) ) {
			vPos.x = 0;
			UnitShuffle();
		}

		unitGrid_.transform.localPosition = vPos;
	}

	private void OnDestroy() {
		slotList_.Clear();
	}

	private int SortList(int _dest, int _sour) {
		// Orders by the random value UnitShuffle drew for each key, so the comparer stays
		// consistent and the order is a uniform shuffle.
		return sortValue_[_dest].CompareTo(sortValue_[_sour]);
	}

	/// <summary>
	/// Looks the ID up in the hero table first and then the NPC table. IDs found in neither are
	/// ignored.
	/// </summary>
	private void SetData(int _iID, int _i = 0) {
		UnitData pData = nMonoSingleton<DataTable>.Instance.GetHeroTable(_iID);
		if ( pData == null ) {
			pData = nMonoSingleton<DataTable>.Instance.GetNpcTable(_iID);
		}

		if ( pData != null ) {
			cFakeUnit pUnit = null;

			// A new key creates a slot; a known key reuses slot _i, which is only right when
			// called with its index, as UnitShuffle and UpdateLobby do.
			if ( keyList_.Contains(_iID) == false ) {
				keyList_.Add(_iID);

				pUnit = Instantiate(original_);
				Local.AddChildNGUI(unitGrid_.gameObject, pUnit.gameObject);

				slotList_.Add(pUnit);
			} else {
				pUnit = slotList_[_i];
			}

			pUnit.Show();
			pUnit.SetInfo(pData);
			pUnit.SetScale(Vector3.one * pData.fScale_);
			pUnit.SetCharacterState(eCHARACTERSTATE.Waking);
		}
	}

	/// <summary>
	/// A fresh random value is drawn for each key before sorting, so each shuffle gives a new
	/// order. Each key is then redrawn into the slot matching its new position.
	/// </summary>
	private void UnitShuffle() {
		for ( int i = 0; i < keyList_.Count; i++ ) {
			sortValue_[keyList_[i]] = Random.value;
		}
		keyList_.Sort(SortList);

		for ( int i = 0; i < keyList_.Count; i++ ) {
			SetData(keyList_[i], i);
		}

		unitGrid_.repositionNow = true;
	}

	public void UpdateTiles(int _iIdx) {
		// An index past the end of the tile array changes nothing.
		if ( goTiles_.Length > _iIdx ) {
			for ( int i = 0; i < goTiles_.Length; i++ ) {
				goTiles_[i].SetActive(i == _iIdx);
			}
		}
	}

	public void UpdateLobby(int _iIndex) {
		// For a key not yet listed, IndexOf gives -1, but SetData then takes the new-slot path and
		// never uses that index.
		SetData(_iIndex, keyList_.IndexOf(_iIndex));

		unitGrid_.repositionNow = true;
	}
}
