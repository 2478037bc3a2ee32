/*
 * Holds a three-entry slot array whose first entry is set from the serialized slot in Awake; the
 * other two stay empty.
 */
using UnityEngine;

public class uEvolution : uBaseChild {
	[SerializeField]
	private uEvolutionSlot slotOriginal_;

	private uEvolutionSlot[] slotArray_ = new uEvolutionSlot[3];

	protected override void Awake() {
		base.Awake();

		slotArray_[0] = slotOriginal_;
	}

	public void SetType(uBase.eType _type) {
	}

	public void SetEvolutionSlot(HeroData _data) {
	}
}
