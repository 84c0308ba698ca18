using System;

namespace OBTAVEL.ADS
{
    /// <summary>
    /// An ad network that AdsManager shows banners, native ads, interstitials and rewarded videos
    /// through.
    /// </summary>
    public interface IAdProvider
    {
        event Action<AdNetwork, bool> OnBannerEvent;
        event Action<AdNetwork, bool> OnNativeEvent;
        event Action<AdNetwork, bool> OnInterstitialEvent;
        event Action<AdNetwork, bool> OnRewardedEvent;
        event Action<string, bool> OnMessageLogged;
        event Action OnInterstitialClosed;
        event Action OnInterstitialShown;
        event Action OnBannerReadyChanged;
        event Action OnNativeReadyChanged;
        event Action OnRewardedShown;
        event Action OnRewardedClosed;
        event Action OnRewardedCompleted;

        void DisableAds();
        void EnableAds();
        AdNetwork GetNetworkType();
        string[] GetNecessaryParams();
        void SetRequestInterval(float interval);
        void Init(bool ads_enabled, bool children_tagged, bool for_families, bool non_personalized, object settings);
        string GetMediationAdapterClassName(BannerAdType type);
        bool IsBannerAdAvailable();
        void RefreshBannerAd(AdPosition ad_pos, AdSize ad_size);
        void ShowBannerAd(bool show);
        bool ShowInterstitialAd();
        bool ShowRewardedAd();
        bool IsNativeAdAvailable();
        void ShowNativeAd(bool show);
        void RefreshNativeAd(AdPosition ad_pos, AdSize ad_size);
    }
}
