/*
 * Requests banners, interstitials and rewarded videos from the GoogleMobileAds plug-in and turns
 * its load, fail, open and close callbacks into the ready, shown and closed calls of the base
 * class. Each request builds a new plug-in object and stores it in the field that the matching
 * show method uses later, so only the latest request is shown. A full-screen ad reports readiness
 * false after it closes. The Param methods name the settings keys for the unit ids.
 */
using GoogleMobileAds.Api;
using Mobile = GoogleMobileAds.Api;

namespace OBTAVEL.ADS
{
    /// <summary>
    /// The Google ads provider: banners, interstitials and rewarded videos through the
    /// GoogleMobileAds plug-in, with the unit ids of the settings.
    /// </summary>
    public class GoogleAdsProvider : AdProviderBase
    {
        private BannerView banner;
        private InterstitialAd interstitial;
        private RewardedAd rewarded;
        /// <summary>
        /// Starts at the 320x50 preset; RefreshBannerAd replaces it, and the next banner request
        /// uses the new size.
        /// </summary>
        private AdSize banner_size = AdSize.Standard_banner_320x50;

        public override AdNetwork GetNetworkType()
        {
            return AdNetwork.GoogleAds;
        }

        protected override string GetBannerParam()
        {
            return "GOOGLEADS_BANNER_ID";
        }

        protected override string GetInterstitialParam()
        {
            return "GOOGLEADS_INTERSTITIAL_ID";
        }

        protected override string GetNativeParam()
        {
            return string.Empty;
        }

        protected override string GetRewardedParam()
        {
            return "GOOGLEADS_REWARDED_ID";
        }

        public override string[] GetNecessaryParams()
        {
            // AdsManager hands these keys to AdsSettings.GetSettings to build the settings passed
            // to Init; no native key is included.
            return new[] { GetBannerParam(), GetInterstitialParam(), GetRewardedParam() };
        }

        public override void DisableAds()
        {
            ads_enabled = false;
            // Only the banner is hidden; ShowInterstitialAd then refuses through ads_enabled.
            HideBanner();
        }

        public override void EnableAds()
        {
            ads_enabled = true;
            // Re-requests the banner and the interstitial; the rewarded ad is not requested here.
            LoadBanner(true);
            LoadInterstitial(true);
        }

        private static BannerView Load(string id, AdSize size, System.Action<bool> ready)
        {
            // The shared size becomes the plug-in's size of the same width and height, placed at
            // the bottom.
            BannerView view = new BannerView(id, new Mobile.AdSize(size.width, size.height), Mobile.AdPosition.Bottom);
            view.OnAdLoaded += (sender, args) => ready(true);
            // Success and failure both go through one callback, as true or false.
            view.OnAdFailedToLoad += (sender, args) => ready(false);
            view.LoadAd(new AdRequest.Builder().Build());
            return view;
        }

        protected override void RequestBanner(string id, bool forse)
        {
            // Marks a load in flight and its time before the new view replaces the stored banner.
            banner_loading = true;
            last_banner_request = UnityEngine.Time.time;
            banner = Load(id, banner_size, ready => BannerReadyChanged(ready));
        }

        public override void RefreshBannerAd(AdPosition ad_pos, AdSize ad_size)
        {
            banner_size = ad_size;
            LoadBanner(true);
        }

        protected override void ShowBanner()
        {
            banner_visible = true;
            // While the banner is not ready, only banner_visible records the wish to show.
            if (banner_ready)
                banner.Show();
        }

        protected override void HideBanner()
        {
            banner_visible = false;
            // The null check covers a hide before any banner was requested.
            banner?.Hide();
        }

        /// <summary>
        /// Loads a full-screen ad, reporting its readiness, its opening and its closing, after
        /// which it is used up.
        /// </summary>
        private static T Load<T>(T ad, System.Action<bool> ready, System.Action shown, System.Action closed) where T : FullScreenAd
        {
            ad.OnAdLoaded += (sender, args) => ready(true);
            ad.OnAdFailedToLoad += (sender, args) => ready(false);
            ad.OnAdOpening += (sender, args) => shown();
            // Closing reports closed first, then readiness false, since a shown full-screen ad is
            // spent.
            ad.OnAdClosed += (sender, args) => {
                closed();
                ready(false);
            };
            ad.LoadAd(new AdRequest.Builder().Build());
            return ad;
        }

        protected override void RequestInterstitial(string id, bool forse)
        {
            interstitial_loading = true;
            last_interstitial_request = UnityEngine.Time.time;
            interstitial = Load(new InterstitialAd(id), InterstitialReadyChanged, InterstitialShown, InterstitialClosed);
        }

        public override bool ShowInterstitialAd()
        {
            if (!interstitial_ready || !ads_enabled)
                return false;
            interstitial.Show();
            return true;
        }

        protected override void RequestRewardedAd(string id, bool forse)
        {
            rewarded_loading = true;
            last_rewarded_request = UnityEngine.Time.time;
            rewarded = new RewardedAd(id);
            // Only a rewarded ad has a reward event, so it is wired here rather than in the shared
            // Load.
            rewarded.OnUserEarnedReward += (sender, args) => RewardedCompleted();
            Load(rewarded, RewardedReadyChanged, RewardedShown, RewardedClosed);
        }

        public override bool ShowRewardedAd()
        {
            // No ads_enabled check, so rewarded videos still show with ads turned off.
            if (!rewarded_ready)
                return false;
            rewarded.Show();
            return true;
        }
    }
}
