/*
 * Shows one quest's progress in the battle HUD. Start picks the quest: in rank mode a random quest
 * table entry, while story mode leaves none. Update copies point and link totals from gScore into
 * the quest, and PushQuest adds counted events for other types. Whenever progress changes,
 * UpdateQuestData fills the icon. When progress reaches the target, it marks the quest clear, pays
 * the reward and stops further updates.
 */
using System.Collections.Generic;
using UnityEngine;


public class QuestInfo
{


    private eQUESTTYPE type_;
}


public class uGameQuest : MonoBehaviour
{
    private UISprite spr_Icon_;
	private UISprite spr_Clear_;
    private UILabel lbl_Name_;

	/// <summary>
	/// Null means there is no quest, and the methods that read it check for null first.
	/// </summary>
	private QuestData curruntQuest_;

	/// <summary>
	/// Last progress value shown; Update redraws only when the quest's iNow_ differs from it.
	/// </summary>
	private int iNow_;
	private bool isClear_;

    void Awake()
    {
        foreach (UISprite spr in gameObject.GetComponentsInChildren<UISprite>(true))
        {
            switch (spr.name)
            {
                case "QuestIcon":
                    spr_Icon_ = spr;
                    break;
				case "QuestClear":
					spr_Clear_ = spr;
					break;
            }
        }

        foreach (UILabel lbl in gameObject.GetComponentsInChildren<UILabel>(true))
        {
            switch (lbl.name)
            {
                case "QuestText":
                    lbl_Name_ = lbl;
                    break;
            }
        }
    }

    void Start()
    {
		eGAMEMODE iMode = nMonoSingleton<GameSystem>.Instance.GameMODE;
		switch( iMode )
		{
		case eGAMEMODE.StoryMode:
		{
		} break;
		case eGAMEMODE.RankMode:
		{
			#region 테스트 기능
			// Collects the table keys so one can be drawn at random; Random.Range with int bounds
			// excludes the upper bound, so any index it returns is valid.
			List<int> list = new List<int>();
			foreach (int idx in nMonoSingleton<DataTable>.Instance.questTable_.Keys)
			{
				list.Add(idx);
			}

			if (list.Count > 0)
			{
				int range = Random.Range(0, list.Count);
				range = list[range];
				if (curruntQuest_ == null)
				{
					curruntQuest_ = new QuestData();
				}
				curruntQuest_.Set( nMonoSingleton<DataTable>.Instance.GetQuestData((range)) );
			}
			#endregion
		} break;
		}

		SetQuest();
		UpdateQuestData();
    }

	void Update()
	{
		if (isClear_)
			return;

		// Point and link quests take their progress straight from gScore each frame, replacing
		// iNow_; other types change only through PushQuest.
		if (curruntQuest_ != null)
		{
			switch ((eQUESTTYPE)curruntQuest_.iType_)
			{
			case eQUESTTYPE.GetPoint:
				curruntQuest_.iNow_ = gScore.iPoint_;
				break;
			case eQUESTTYPE.Link:
				curruntQuest_.iNow_ = gScore.GetNowScore(eGetScroe.ConnectHero);
				break;
			}

			if (iNow_ != curruntQuest_.iNow_)
			{
				iNow_ = curruntQuest_.iNow_;
				UpdateQuestData();
			}
		}
	}

    private eQUESTTYPE ConvertType(eSTAGECLEARTYPE _type)
    {
        switch (_type)
        {
            case eSTAGECLEARTYPE.GetPoint:
                {
                    return eQUESTTYPE.GetPoint;
                } break;
            case eSTAGECLEARTYPE.HeroLink:
                {
                    return eQUESTTYPE.Link;
                } break;
            case eSTAGECLEARTYPE.KillMonster:
            case eSTAGECLEARTYPE.KillBoss: {
                    return eQUESTTYPE.Kill;
                } break;
        }

        return eQUESTTYPE.MAX;
    }

	private void SetQuest()
    {
		if( curruntQuest_ != null )
		{
			spr_Clear_.gameObject.SetActive( false );
			isClear_ = false;
		}
    }

	private void UpdateQuestData()
	{
		if (curruntQuest_ == null)
			return;

		// Progress fraction: 30 of 120 gives 0.25 for the icon fill, and the label then shows 25%.
		float fPer = (float)iNow_ / (float)curruntQuest_.iNeed_;
		spr_Icon_.fillAmount = fPer;

		// At the target, the text is cleared, the clear mark is shown and isClear_ is set. That
		// flag ends Update's polling, so the reward and the QuestClear count are added only once.
		if ( iNow_ >= curruntQuest_.iNeed_ )
		{
			lbl_Name_.color = Color.green;
			lbl_Name_.text = string.Empty;

			spr_Clear_.gameObject.SetActive( true );
			isClear_ = true;

			string msg = nMonoSingleton<DataTable>.Instance.GetSystemString(202);
			nMonoSingleton<GraphicSystem>.Instance.PushMessege(new Messaging.MSG_AlertView(msg, eALERTTYPE.Normal));

			//보상 지급
			if(curruntQuest_.rewardType_ != eSHOPBUYTYPE.MAX)
			{
				// Only gold and miracle rewards are paid here; other reward types add nothing.
				switch (curruntQuest_.rewardType_)
				{
				case eSHOPBUYTYPE.Gold:		gScore.SetScore(eGetScroe.Gold, curruntQuest_.iReward_); break;
				case eSHOPBUYTYPE.Miracle:	gScore.SetScore(eGetScroe.Miracle, curruntQuest_.iReward_); break;
				}
			}
			

			gScore.SetScore(eGetScroe.QuestClear, 1);
		}
		else
		{
			fPer *= 100.0f;
			int iPer = (int)fPer;
			lbl_Name_.text = string.Format("{0:P1}%", iPer.ToString());
		}
	}

	public void SetMapData(MapData _map)
	{
	}

	/// <summary>
	/// Adds points only when the event type matches the quest and is one of the listed kinds. A
	/// nonzero quest option must equal the event's option, so a quest with option 7 counts only
	/// events with option 7. Point and link quests never match here.
	/// </summary>
	public void PushQuest(eQUESTTYPE _type, int _iOption, int _iPoint = 1)
	{
		if (curruntQuest_ == null) return;

		bool bAdd = false;
		if (curruntQuest_.iType_ == (int)_type)
		{
			//옵션이 0일때는 밀어넣기만 하면됨
			switch (_type)
			{
			case eQUESTTYPE.Kill:
			case eQUESTTYPE.ItemUse:
			case eQUESTTYPE.Summon:
			case eQUESTTYPE.RankUp:
			case eQUESTTYPE.KillEnd:
				{
					if (curruntQuest_.iOption_ == 0)
					{
						bAdd = true;
					}///특수 몬스터 처지 퀘스트
					else if (curruntQuest_.iOption_ == _iOption)
					{
						bAdd = true;
					}
				} break;
			}
		}

		if (bAdd)
		{
			curruntQuest_.iNow_ += _iPoint;
		}
	}

    /// <summary>
    /// Builds a three-line coloured text of title, description and now/need, shows it in a popup
    /// and pauses the game; closing the popup runs CloseQuestInfo.
    /// </summary>
    public void ButtonQuestInfo()
    {
        if (curruntQuest_ != null)
        {
			string sTemp = "[fffd3c]" + DataDescription.GetQuestTitle(curruntQuest_) + "\n";
			sTemp = sTemp + DataDescription.GetQuestDesc(curruntQuest_) + "\n";
			sTemp = sTemp + "[FFFFFF]" + string.Format("{0} / {1}", curruntQuest_.iNow_, curruntQuest_.iNeed_) + "\n";

			PopupIcon poup = new PopupIcon(sTemp, spr_Icon_);
			eGAMEMODE eMode = nMonoSingleton<GameSystem>.Instance.GameMODE;
			if (eMode == eGAMEMODE.StoryMode)
			{
				poup.title_ = nMonoSingleton<DataTable>.Instance.GetSystemString(201);//일반 미션
			}
			else
			{
				poup.title_ = nMonoSingleton<DataTable>.Instance.GetSystemString(199);//플레이 미션
			}
			poup.connectEvent_ = new ConnectEvent(CloseQuestInfo); // 이벤트 등록과 해제해주어야 갱신 됨

			nMonoSingleton<GraphicSystem>.Instance.PushMessege(new Messaging.MSG_AlertPopup(poup));
			nMonoSingleton<GameSystem>.Instance.GamePause(true);
		}
	}

	/// <summary>
	/// Resumes only if the game is still paused, so GamePause(false) is not called again after
	/// something else has already resumed play.
	/// </summary>
	private void CloseQuestInfo(bool _isResult)
	{
		if( GameSystem.isGamePause_ )
		{
			nMonoSingleton<GameSystem>.Instance.GamePause( false );
		}
	}
}
