/*
 * Connects the game to Play Games services through Unity's Social API. It signs the player in,
 * reports achievements and leaderboard scores, opens the built-in achievements and leaderboard
 * screens, and opens the store review page. The single instance is created lazily and activates
 * the platform in its constructor, so touching Inst is enough to set it up; Init then signs in.
 * Sign-in, reporting and the UI calls return early in the editor.
 */
using UnityEngine;
using Messaging;
using UnityEngine.SocialPlatforms;
using GooglePlayGames;


public class Listener
{
    private static Listener instance_ = null;
    public static Listener Inst
    {
        get
        {
            if (instance_ == null) instance_ = new Listener();
            return instance_;
        }
    }

    public Listener()
    {
        InitGPGS();
    }

    public void Init()
    {
        LogIn();
    }
    /// <summary>
    /// Only drops the cached instance; the next Inst access builds a new one and activates the
    /// platform again.
    /// </summary>
    public void Terminate()
    {
        instance_ = null;
    }

    void InitGPGS()
    {
        Debug.Log("PlayGamesPlatform Activate");
        PlayGamesPlatform.DebugLogEnabled = true;
        PlayGamesPlatform.Activate();
    }

    public void LogIn()
    {

        if (UnityEngine.Application.isEditor) return;
        // Skips a second sign-in prompt when the player is already authenticated.
        if (Social.localUser.authenticated) return;
        Social.localUser.Authenticate(success =>
        {
            if (success)
            {
            }
            else
            {
            }
        });
    }

    public void LoadAcheive(eACHEIVEMENTTYPE _id)
    {
        // Saved locally before the editor check, so achievements are recorded even when no report
        // is sent.
        gAchieve.SaveAchieve(_id);

        if (UnityEngine.Application.isEditor) return;

        AcheivementData tableData = nMonoSingleton<DataTable>.Instance.GetAcheiveData(_id);
        if (tableData != null)
        {
            string achievementID = string.Empty;
            // ReportProgress takes a percentage, so 100 marks the achievement complete.
            int progress = 100;

            achievementID = tableData.strANDROID_;
            progress = 100;

            //Report progress 100% on achievement id
            if (achievementID != string.Empty && achievementID != string.Empty)
            {
                Social.ReportProgress(achievementID, progress, success =>
                {
                    if (success)
                    {
                    }
                    else
                    {
                    }
                });
            }
        }
    }
    public void LoadLearboard(eACHEIVEMENTTYPE _type, int _iScore)
    {

        if (UnityEngine.Application.isEditor) return; 
        AcheivementData tableData = nMonoSingleton<DataTable>.Instance.GetAcheiveData(_type);
        if (tableData != null)
        {
            string learboardID = string.Empty;
            // The leaderboard id comes from the same strANDROID_ field of the achievement table
            // row for _type.
            learboardID = tableData.strANDROID_;

            if (learboardID != string.Empty && learboardID != string.Empty)
            {
                Social.ReportScore(_iScore, learboardID, success =>
                {
                    if (success)
                    {
                    }
                    else
                    {
                    }
                });
            }
        }
    }
    public void ShowGPGSAchievements()
    {

        if (UnityEngine.Application.isEditor) return;

        Debug.Log("ShowGPGSAchievements");

        // When signed out this only starts sign-in and the achievements screen opens on a later
        // call, while the leaderboard method below opens its screen as soon as sign-in succeeds.
        if (!Social.localUser.authenticated)
        {
            Social.localUser.Authenticate(success =>
            {
                if (success)
                {
                }
                else
                {
                }
            });
        }
        else
        {
            Social.ShowAchievementsUI();
        }
    }
    public void ShowGPGSLeaderBoard()
    {

        if (UnityEngine.Application.isEditor) return;

        Debug.Log("ShowGPGSLeaderBoard");

        if (!Social.localUser.authenticated)
        {

            Social.localUser.Authenticate(success =>
            {
                if (success)
                {
                    Social.ShowLeaderboardUI();
                }
                else
                {
                }
            });
        }
        else
        {
            Social.ShowLeaderboardUI();
        }
    }
    public void GotoReviewPage()
    {
        // Other platforms, including the editor, open nothing.
        if (Application.platform == RuntimePlatform.Android)
        {
            string url = @"https://play.google.com/store/apps/details?id=com.lanmero.heroquestbegin";
            Application.OpenURL(url);
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
			string url = @"https://itunes.apple.com/us/app/heroquest-beginning/id1087184728?l=ko&ls=1&mt=8";
            Application.OpenURL(url);
        }
    }
    

    void PushAlert(string msg)
    {
        // Alerts are shown only in build modes other than Real.
        if (Applications.g_BuildMode_ != eGAMEBUILD.Real)
        {
            GraphicSystem.Instance.PushMessege(new MSG_AlertView(msg, eALERTTYPE.Normal));
        }
    }


}
