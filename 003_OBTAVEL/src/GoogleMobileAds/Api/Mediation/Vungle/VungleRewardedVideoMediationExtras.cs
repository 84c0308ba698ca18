/*
 * Gives the Vungle mediation extras for rewarded video the Android builder class name, overriding
 * the property the base extras class declares.
 */
using GoogleMobileAds.Common;

namespace GoogleMobileAds.Api.Mediation.Vungle
{
    public class VungleRewardedVideoMediationExtras : VungleMediationExtras
    {
        public VungleRewardedVideoMediationExtras()
        {
        }

        public override string AndroidMediationExtraBuilderClassName
        {
            get
            {
                // Fully qualified Java class name, returned unchanged on every read.
                return "com.google.unity.mediation.vungle.VungleUnityRewardedVideoExtrasBuilder";
            }
        }
    }
}
