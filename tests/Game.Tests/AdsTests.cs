/*
 * Drives the game through a PlayerSession and checks the ads layer from the printed log and from
 * static members of the ads manager, called by name. Each test builds its own session and applies
 * any settings before Start. The tests cover five cases: an interstitial between two scenes, one
 * rewarded video per monitor tap, the interstitial delay and the ads purchase, the provider order
 * filter, and banner visibility per scene.
 */
using System;
using System.Linq;
using Xunit;

namespace Game.Tests
{
    public class AdsTests
    {
        /// <summary>
        /// Full name of the ads manager type, passed to run.Static, which takes type and member
        /// names as strings.
        /// </summary>
        const string Ads = "OBTAVEL.ADS.AdsManager";

        [Fact]
        public void AnInterstitialShowsBetweenTheCabinetAndTheMiniGame()
        {
            using var run = new PlayerSession();
            run.Start("OculistCabinet");
            run.SetVar("CabinetState", "Start");
            string output = run.Do("wait 20");
            // The ad line must come after the start of the output (index above zero) and before
            // the mini-game scene line, so it appeared between the two scenes; right after it,
            // CanShowInterstitial is false.
            int ad = output.IndexOf("[ads] InterstitialAd interstitial opened and closed");
            Assert.True(ad > 0 && ad < output.IndexOf("[scene] ChooiceContactLenses"));
            Assert.Equal(false, run.Static(Ads, "CanShowInterstitial"));
        }

        [Fact]
        public void TheMonitorShowsARewardedVideoThatGrantsNothingAndIsReplacedAtOnce()
        {
            using var run = new PlayerSession();
            run.Setting("manager_google_debug", true);
            run.Setting("analytics_manager_debug", true);
            run.Start("OculistCabinet");
            run.Do("wait 1");
            string taps = run.Do("tap Monitor") + "\n" + run.Do("tap Monitor");
            // Splitting on a line and subtracting one counts its occurrences, so two taps must
            // give exactly two rewarded lines and two debug lines, while the reward event never
            // appears.
            Assert.Equal(2, taps.Split("[ads] RewardedAd rewarded opened and closed").Length - 1);
            Assert.Equal(2, taps.Split("ManagerGoogle: ShowRewardedVideoAd: True").Length - 1);
            Assert.DoesNotContain("Offer_Video_Done", taps);
        }

        [Fact]
        public void InterstitialsWaitTheirDelayAndStopWhenAdsAreBought()
        {
            using var run = PlayerSession.Start("MainMenu");
            // The first call shows and the immediate second is refused. CanShowInterstitial is
            // still false at 29 s and true at 30.1 s, so the delay ends between those waits. Once
            // admob is bought, even a direct show is refused.
            Assert.Equal(true, run.Static(Ads, "ShowInterstitial"));
            Assert.Equal(false, run.Static(Ads, "ShowInterstitial"));
            run.Do("wait 29");
            Assert.Equal(false, run.Static(Ads, "CanShowInterstitial"));
            run.Do("wait 1.1");
            Assert.Equal(true, run.Static(Ads, "CanShowInterstitial"));
            run.Buy("admob");
            Assert.Equal(false, run.Static(Ads, "ShowInterstitial"));
        }

        [Fact]
        public void ProvidersComeInTheSettingsOrderAndOnlyThoseThisPlayerHas()
        {
            using var run = new PlayerSession();
            var network = run.Type("OBTAVEL.ADS.AdNetwork");
            var order = Array.CreateInstance(network, 3);
            // Pairs each name with its index to fill a typed AdNetwork enum array, which the
            // setting needs in place of strings; DUMMY sits between two GoogleAds entries.
            foreach (var (name, i) in new[] { "GoogleAds", "DUMMY", "GoogleAds" }.Select((n, i) => (n, i)))
                order.SetValue(Enum.Parse(network, name), i);
            run.Setting("android_providers_order", order);
            run.Setting("ads_manager_debug", true);
            run.Start("MainMenu");
            // The log keeps the duplicate GoogleAds in order and leaves DUMMY out.
            Assert.Contains("AdsManager: providers: GoogleAds, GoogleAds", run.Output);
        }

        [Fact]
        public void TheBannerShowsOnScenesNotListedUnlessOverriddenOrBought()
        {
            using var run = PlayerSession.Start("MainMenu");
            run.Do("wait 1");
            // Right after the click the banner is not yet shown; it appears within the next
            // second.
            Assert.DoesNotContain("BannerView banner shown", run.Do("click Daltonism") + run.Do("wait 0.3"));
            Assert.Contains("BannerView banner shown", run.Do("wait 1"));
            // Passing false hides the banner; null drops the override, so the scene's own setting
            // shows it again.
            Assert.Contains("BannerView banner hidden", Override(run, false));
            Assert.Contains("BannerView banner shown", Override(run, null));
            Assert.Contains("BannerView banner hidden", run.Do("click ToMainMenu") + run.Do("wait 2"));
            run.Buy("admob");
            Assert.DoesNotContain("BannerView banner shown", run.Do("click Daltonism") + run.Do("wait 2"));
        }

        /// <summary>
        /// Calls the static banner override and returns only what was printed during that call, by
        /// cutting the growing Output at the length taken before.
        /// </summary>
        static string Override(PlayerSession run, bool? visible)
        {
            int printed = run.Output.Length;
            run.Static("OBTAVEL.SceneLoader", "OverrideBannerSettings", visible);
            return run.Output.Substring(printed);
        }
    }
}
