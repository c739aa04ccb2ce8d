using System;
using UnityEngine.Advertisements;

/// <summary>
/// Unity Ads: the banner in a game, the interstitial on restart and home, and the rewarded ad for
/// the continue offer. The banner and the interstitial stay hidden once the remove-ads purchase
/// has set NoAD; the rewarded ad is the player's choice and still plays.
/// </summary>
public class AdManage
{
    private const string gameId = "UNITY_ADS_GAME_ID";
    private const bool testMode = false;
    private const string bannerPlacement = "banner";
    private const string interstitialPlacement = "video";
    private const string rewardedPlacement = "rewardedVideo";

    private AdManage()
    {
        Advertisement.Initialize(gameId, testMode);
    }

    //單例
    private static volatile AdManage _instance = null;
    private static readonly object lockHelper = new object();
    //單例工廠
    public static AdManage CreateInstance()
    {
        if (_instance == null)
        {
            lock (lockHelper)
            {
                if (_instance == null)
                {
                    _instance = new AdManage();
                }
            }
        }
        return _instance;
    }

    /// <summary>
    /// Raised when a rewarded ad ends. The handlers are the game scenes, which remove themselves
    /// in OnDestroy.
    /// </summary>
    public event EventHandler<UintyAdEventArgs> MyUintyAdEvent;

    public void ShowBarAd()
    {
        if (MainViewModel.CreateInstance().NoAD)
        {
            return;
        }
        Advertisement.Banner.Show(bannerPlacement);
    }

    public void HideAllBar()
    {
        Advertisement.Banner.Hide();
    }

    public void ShowInAD()
    {
        if (MainViewModel.CreateInstance().NoAD)
        {
            return;
        }
        if (Advertisement.IsReady(interstitialPlacement))
        {
            Advertisement.Show(interstitialPlacement);
        }
    }

    /// <summary>
    /// Called after the remove-ads purchase: hides the banner that may be showing. Later calls of
    /// ShowBarAd and ShowInAD see NoAD and show nothing.
    /// </summary>
    public void HideAllAD()
    {
        Advertisement.Banner.Hide();
    }

    public bool IsReadyRewaredAD()
    {
        return Advertisement.IsReady(rewardedPlacement);
    }

    public void ShowRewaredAD()
    {
        Advertisement.Show(rewardedPlacement, new ShowOptions { resultCallback = HandleShowResult });
    }

    private void HandleShowResult(ShowResult result)
    {
        EventHandler<UintyAdEventArgs> handler = MyUintyAdEvent;
        if (handler != null)
        {
            handler(this, new UintyAdEventArgs { IsComplete = result == ShowResult.Finished });
        }
    }
}
