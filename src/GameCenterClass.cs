/*
 * Wraps Google Play Games sign-in and leaderboard calls behind one lazily created shared instance.
 * CreateInstance builds the instance under a lock with a second null check and runs AuthSocial on
 * it. AuthSocial configures and activates the Play Games platform and starts sign-in. The submit
 * and show methods act only when the local user is authenticated and otherwise do nothing, and
 * score reports log their outcome through Authend.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using UnityEngine.SocialPlatforms;

public class GameCenterClass
{
    public GameCenterClass()
    {

    }

    //單例
    private static volatile GameCenterClass _instance = null;
    private static readonly object lockHelper = new object();
    //單例工廠
    public static GameCenterClass CreateInstance()
    {
        if (_instance == null)
        {
            // The inner check stops two threads that both saw null from each creating and
            // authenticating an instance.
            lock (lockHelper)
            {
                if (_instance == null)
                {
                    _instance = new GameCenterClass ();
                    _instance.AuthSocial ();
                }
            }
        }
        return _instance;
    }

    public void AuthSocial()
    {
        // Create client configuration
        PlayGamesClientConfiguration config = new
            PlayGamesClientConfiguration.Builder ()
            .Build ();

        PlayGamesPlatform.InitializeInstance(config);
        // Enable debugging output (recommended)
        PlayGamesPlatform.DebugLogEnabled = true;

        // Activate the Google Play Games platform
        PlayGamesPlatform.Activate();

        // Sign-in finishes later through the callback, so the authenticated checks in the submit
        // methods fail for calls made before then.
        Social.Active.localUser.Authenticate(HandlerAuth);
    }

    public void Authend(bool sucess)
    {
        if (sucess)
        {
            Debug.Log("You've successfully logged in");
        }
        else
        {
            Debug.Log("You've logged in error");
        }
    }

    public void SubmitScore(int score)
    {
        if (Social.localUser.authenticated)
        {
            Social.ReportScore(score, "LEADERBOARD_ID_SCORE", Authend);
        }
    }

    private void HandlerAuth(bool sucess)
    {
        
    }

    public void SubmitTimeMode(int score)
    {
        if (Social.localUser.authenticated)
        {
            Social.ReportScore(score, "LEADERBOARD_ID_TIME_MODE", Authend);
        }
        
    }
    public void SubmitStepMode(int score)
    {
        if (Social.localUser.authenticated)
        {
            Social.ReportScore(score, "LEADERBOARD_ID_STEP_MODE", Authend);
        }
    }

    public void ShowLeaderboard()
    {
        if (Social.localUser.authenticated)
        {
            Social.ShowLeaderboardUI();
        }else{
            
        }
        
    }

}
