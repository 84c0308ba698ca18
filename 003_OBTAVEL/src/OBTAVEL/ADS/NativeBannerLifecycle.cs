using OBTAVEL.ADS.Core;
namespace OBTAVEL.ADS
{
    /// <summary>
    /// Registers one native banner lifecycle as a fade receiver at start.
    /// </summary>
    public class NativeBannerLifecycle : NativeBannerAdLifecycle
    {
        [AwakeStatic(keep_on_scene_unload: false)]
        public static void StaticAwake()
        {
            AwakeStatic.Done(typeof(NativeBannerLifecycle));
            ServiceFade.AddReceiver(new NativeBannerLifecycle());
        }
    }
}
