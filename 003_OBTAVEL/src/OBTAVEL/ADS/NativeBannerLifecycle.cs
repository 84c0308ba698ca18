/*
 * A concrete native-banner lifecycle that adds nothing to its base class.
 */
using OBTAVEL.ADS.Core;
namespace OBTAVEL.ADS
{
    public class NativeBannerLifecycle : NativeBannerAdLifecycle
    {
    }
}
