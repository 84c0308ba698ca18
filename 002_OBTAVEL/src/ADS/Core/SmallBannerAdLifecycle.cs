/*
 * Passes fade-driven show and hide calls to AdsManager, which shows each provider's banner only
 * while ads are enabled.
 */
namespace OBTAVEL.ADS.Core
{
    /// <summary>
    /// The small banner's lifecycle.
    /// </summary>
    public class SmallBannerAdLifecycle : AdLifecycleBase
    {
        protected override void Show(bool show, AdPosition position, AdSize size)
        {
            AdsManager.ShowBanner(show, position, size);
        }
    }
}
