/*
 * Passes the lifecycle base's fade-driven show and hide calls to AdsManager, which applies them to
 * each provider's native ad.
 */
namespace OBTAVEL.ADS.Core
{
    /// <summary>
    /// The native banner's lifecycle.
    /// </summary>
    public class NativeBannerAdLifecycle : AdLifecycleBase
    {
        protected override void Show(bool show, AdPosition position, AdSize size)
        {
            AdsManager.ShowNative(show, position, size);
        }
    }
}
