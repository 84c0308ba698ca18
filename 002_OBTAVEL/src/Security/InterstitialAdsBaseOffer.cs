using OBTAVEL.ADS;
using OBTAVEL.SceneManagement;

namespace OBTAVEL.Security
{
    /// <summary>
    /// Shows an interstitial between scenes, unless the scene left or entered is one of its
    /// scenes, or the ads are off or within their delay.
    /// </summary>
    public abstract class InterstitialAdsBaseOffer : BaseOffer
    {
        public override bool CanBeShown(string current_scene)
        {
            return !ScenesList().Contains(current_scene) && !ScenesList().Contains(SceneLoaderBase.GetTargetSceneName()) && AdsManager.CanShowInterstitial();
        }

        public override OfferReply OnShow(string current_scene)
        {
            return AdsManager.ShowInterstitial() ? OfferReply.ShowWithAds : OfferReply.None;
        }
    }
}
