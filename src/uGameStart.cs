/*
 * Types a banner for game start, stage clear or fever time one character per fProcessTime_
 * seconds, then hides itself and pushes a start or clear message. IsDone is false while the banner
 * plays and true after Hide, so callers can poll it.
 */
using UnityEngine;
using System.Collections;

public class uGameStart : uBase
{
	[SerializeField]	private	UILabel		lbl_Start_ = null;
	[SerializeField]	private	float		fProcessTime_ = 0.2f;

	[SerializeField]	private string		gameStart_ = "BattleStart!";
	[SerializeField]	private string		gameClear_ = "StageClear!";
	[SerializeField]	private string		feverTime_ = "FeverHeroTime";

	private	string					original_ = string.Empty;

	private	int						iTextIndex_ = 0;
	private	bool					isTalkEnd_ = false;

	public	bool					IsDone { get; set; }

	private	WaitForSeconds			sUpdate_ = null;

	private	eGAMESTARTTYPE			curruntType_ = eGAMESTARTTYPE.MAX;

	protected override void Awake()
	{
		base.Awake();

		lbl_Start_.text = string.Empty;
		// The wait is built once here, so later changes to fProcessTime_ do not change the typing
		// speed.
		sUpdate_ = new WaitForSeconds(fProcessTime_);
	}

	public override void Show()
	{
		base.Show();

		IsDone = false;
	}

	public override void Hide()
	{
		base.Hide();

		IsDone = true;
		StopAllCoroutines();
	}

	public override bool BackEvent()
	{
		return true;
	}

	/// <summary>
	/// Resets the typing state and picks the text and audio for the type; a type outside the three
	/// keeps the previous text.
	/// </summary>
	public	void GameStart(eGAMESTARTTYPE _type)
	{
		Show();


		iTextIndex_		= 0;
		lbl_Start_.text	= string.Empty;

		isTalkEnd_		= false;
		IsDone			= false;

		switch(_type)
		{
		case eGAMESTARTTYPE.GameStart:
			original_ = gameStart_;

			if(GameSystem.Instance.GameMODE == eGAMEMODE.StoryMode)
			{
				AudioManager.Instance.PlayBgm(eBGMID.Battle);
			}
			else
			{
				AudioManager.Instance.PlayBgm(eBGMID.BattleInfinite);
			}
			break;
		case eGAMESTARTTYPE.GameClear:
			original_ = gameClear_;
			AudioManager.Instance.PlaySfx("BattleWin2");
			break;
		case eGAMESTARTTYPE.FeverTime:
			original_ = feverTime_;
			AudioManager.Instance.PlaySfx("FeverTime");
			break;
		}

		curruntType_ = _type;

		StartCoroutine(ProcessingTalking());
	}

	/// <summary>
	/// "BattleStart!" has 12 characters, so 12 ticks add them and the 13th ends the loop, about 2.6
	/// s at 0.2 s per tick.
	/// </summary>
	private	IEnumerator ProcessingTalking()
	{
		while(isTalkEnd_ == false)
		{
			yield return sUpdate_;

			if(iTextIndex_ >= original_.Length)
			{
				isTalkEnd_ = true;
				break;
			}

			lbl_Start_.text += original_[iTextIndex_++].ToString();
		}

		if(isTalkEnd_ == true)
		{
			// Hide calls StopAllCoroutines, but this coroutine still runs to its next yield, so
			// the message below is pushed; fever time pushes none.
			Hide();

			switch(curruntType_)
			{
			case eGAMESTARTTYPE.GameStart:
				GraphicSystem.Instance.PushMessege(new Messaging.Msg_GameStart());
				break;
			case eGAMESTARTTYPE.GameClear:
				GraphicSystem.Instance.PushMessege(new Messaging.Msg_GameClear());
				break;
			}
		}
	}
}
