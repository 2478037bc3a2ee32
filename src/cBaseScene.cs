using UnityEngine;

public abstract class cBaseScene : MonoBehaviour {

	//
	//멤버변수
	//
	// 씬 ID
	protected eSCENEID sceneId_ = eSCENEID.MAX;

	//
	//Property
	//
	public eSCENEID GetSceneID { get { return sceneId_; } }

	//
	//Method
	//
	// 초기화 작업
	public virtual void Initialize() {
		// 전해지는 값들 초기화
		GameSystem.isGameEnd_ = false;
		// Resets the end and pause flags so a new scene does not inherit them from the last one.
		GameSystem.isGamePause_ = false;

		// 범용 UI 초기화
		UiManager.Instance.Hide(uBase.eType.CommonInven);
	}
	// 끝손질
	public virtual void EndScene() {
	}

	// 메시지 요청
	public virtual void RequestMessege(Messaging.IMessage _msg) {
	}
}
