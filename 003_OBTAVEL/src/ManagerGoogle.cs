using OBTAVEL;
using OBTAVEL.ADS;
using UnityEngine;

/// <summary>
/// The game's older entry to the ads: interstitials and rewarded videos through AdsManager.
/// </summary>
public static class ManagerGoogle
{
    public static void ShowInterstitial()
    {
        Log("ShowInterstitial: " + AdsManager.ShowInterstitial());
    }

    /// <summary>
    /// log_result reports a video watched to its end to the analytics (Offer_Video_Done);
    /// ignore_delay shows it even within the rewarded delay.
    /// </summary>
    public static void ShowRewardedVideoAd(bool log_result, bool ignore_delay)
    {
        if (log_result)
        {
            AdsManager.OnRewardedCompleted -= LogVideoDone;
            AdsManager.OnRewardedCompleted += LogVideoDone;
        }
        Log("ShowRewardedVideoAd: " + AdsManager.ShowRewarded(ignore_delay));
    }

    private static void LogVideoDone()
    {
        AdsManager.OnRewardedCompleted -= LogVideoDone;
        AnalyticsManager.LogEvent(AnalyticsEvents.Offer_Video_Done);
    }

    private static void Log(string message)
    {
        if (OBTAVELSettings.settings.manager_google_debug)
        {
            Debug.Log("ManagerGoogle: " + message);
        }
    }
}
