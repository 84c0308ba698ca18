/*
 * Declares what AdsManager needs from each ad network: Init with flags and settings built from
 * GetNecessaryParams, show and refresh calls, and events it relays as full-screen visibility and
 * reward completion.
 */
using System;

namespace OBTAVEL.ADS
{
    /// <summary>
    /// An ad network that AdsManager shows banners, native ads, interstitials and rewarded videos
    /// through.
    /// </summary>
    public interface IAdProvider
    {
        event Action<string, bool> OnMessageLogged;
        event Action OnInterstitialClosed;
        event Action OnInterstitialShown;
        event Action OnRewardedShown;
        event Action OnRewardedClosed;
        event Action OnRewardedCompleted;

        void DisableAds();
        void EnableAds();
        AdNetwork GetNetworkType();
        string[] GetNecessaryParams();
        /// <summary>
        /// AdsManager passes true, true and false for the three flags after ads_enabled.
        /// </summary>
        void Init(bool ads_enabled, bool children_tagged, bool for_families, bool non_personalized, object settings);
        void RefreshBannerAd(AdPosition ad_pos, AdSize ad_size);
        void ShowBannerAd(bool show);
        /// <summary>
        /// True only if an ad was shown; AdsManager stops at the first provider returning true.
        /// </summary>
        bool ShowInterstitialAd();
        bool ShowRewardedAd();
        void ShowNativeAd(bool show);
        void RefreshNativeAd(AdPosition ad_pos, AdSize ad_size);
    }
}
