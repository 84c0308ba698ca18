using System;
using System.Collections.Generic;
using System.Linq;
using OBTAVEL.IAP;
using UnityEngine;

namespace OBTAVEL.ADS
{
    /// <summary>
    /// The ads hub: creates the providers in the settings' order and shows banners, native ads,
    /// interstitials and rewarded videos through them. Interstitials and rewarded videos keep
    /// their delays from the settings; owning an ads-related product turns ads off, except
    /// rewarded videos, which the player asks for.
    /// </summary>
    public static class AdsManager
    {
        private static readonly List<IAdProvider> providers = new List<IAdProvider>();
        private static bool ads_enabled;
        private static float last_interstitial = float.NegativeInfinity;
        private static float last_rewarded = float.NegativeInfinity;

        /// <summary>
        /// Raised when a rewarded video was watched to its end.
        /// </summary>
        public static event Action OnRewardedCompleted;

        [AwakeStatic(false)]
        private static void StaticAwake()
        {
            AwakeStatic.Done(typeof(AdsManager));
            AdsSettings.Init();
            ads_enabled = BillingManagerBase.Products_SKU.All(prop => !prop.ads_related || !BillingManagerBase.IsProductPurchased(prop.product));
            BillingManagerBase.OnAdsEnabled += SetAdsEnabled;

            foreach (AdNetwork network in AdsSettings.GetProvidersList() ?? new AdNetwork[0])
            {
                IAdProvider provider = network == AdNetwork.GoogleAds ? new GoogleAdsProvider() : (IAdProvider)DummyProvider.Create();
                if (provider == null)
                {
                    continue;
                }
                provider.OnMessageLogged += LogMessage;
                provider.OnInterstitialShown += () => ExternalLinksManager.FullScreenAdVisible(true);
                provider.OnInterstitialClosed += () => ExternalLinksManager.FullScreenAdVisible(false);
                provider.OnRewardedShown += () => ExternalLinksManager.FullScreenAdVisible(true);
                provider.OnRewardedClosed += () => ExternalLinksManager.FullScreenAdVisible(false);
                provider.OnRewardedCompleted += () => OnRewardedCompleted?.Invoke();
                provider.Init(ads_enabled, true, true, false, AdsSettings.GetSettings(provider.GetNecessaryParams()));
                providers.Add(provider);
            }
            LogMessage("providers: " + string.Join(", ", providers.Select(provider => provider.GetNetworkType())), false);
        }

        private static void SetAdsEnabled(bool enabled)
        {
            ads_enabled = enabled;
            foreach (IAdProvider provider in providers)
            {
                if (enabled)
                    provider.EnableAds();
                else
                    provider.DisableAds();
            }
        }

        /// <summary>
        /// True once the interstitial delay has passed since the last one shown.
        /// </summary>
        public static bool CanShowInterstitial()
        {
            return ads_enabled && Time.realtimeSinceStartup - last_interstitial >= OBTAVELSettings.settings.ads_interstitial_delay;
        }

        /// <summary>
        /// Shows an interstitial through the first provider that has one ready.
        /// </summary>
        public static bool ShowInterstitial()
        {
            if (!CanShowInterstitial())
            {
                return false;
            }
            IAdProvider shown = providers.FirstOrDefault(provider => provider.ShowInterstitialAd());
            if (shown != null)
            {
                last_interstitial = Time.realtimeSinceStartup;
                LogMessage("interstitial shown by " + shown.GetNetworkType(), false);
            }
            return shown != null;
        }

        /// <summary>
        /// Shows a rewarded video through the first provider that has one ready, unless the
        /// rewarded delay has not passed.
        /// </summary>
        public static bool ShowRewarded(bool ignore_delay)
        {
            if (!ignore_delay && Time.realtimeSinceStartup - last_rewarded < OBTAVELSettings.settings.ads_rewarded_vidoe_delay)
            {
                return false;
            }
            IAdProvider shown = providers.FirstOrDefault(provider => provider.ShowRewardedAd());
            if (shown != null)
            {
                last_rewarded = Time.realtimeSinceStartup;
            }
            LogMessage(shown != null ? "rewarded video shown by " + shown.GetNetworkType() : "no rewarded video ready", false);
            return shown != null;
        }

        public static void ShowBanner(bool show, AdPosition position, AdSize size)
        {
            foreach (IAdProvider provider in providers)
            {
                if (size != null)
                    provider.RefreshBannerAd(position, size);
                provider.ShowBannerAd(show && ads_enabled);
            }
        }

        public static void ShowNative(bool show, AdPosition position, AdSize size)
        {
            foreach (IAdProvider provider in providers)
            {
                if (size != null)
                    provider.RefreshNativeAd(position, size);
                provider.ShowNativeAd(show && ads_enabled);
            }
        }

        public static void LogMessage(string message, bool error)
        {
            message = "AdsManager: " + message;
            if (error)
            {
                Debug.LogError(message);
            }
            else if (OBTAVELSettings.settings.ads_manager_debug)
            {
                Debug.Log(message);
            }
        }
    }
}
