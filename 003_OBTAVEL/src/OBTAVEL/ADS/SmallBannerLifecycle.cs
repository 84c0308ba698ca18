/*
 * A small-banner lifecycle that hides the banner on a fixed set of seven scenes and defers to the
 * base visibility rule everywhere else. One instance is registered with ServiceFade during static
 * awake.
 */
using OBTAVEL.ADS.Core;
using OBTAVEL.Security;
using System;
using System.Collections.Generic;

namespace OBTAVEL.ADS
{
    public class SmallBannerLifecycle : SmallBannerAdLifecycle
    {
        private readonly HashSet<String> not_allowed_scenes = new HashSet<String>
        {
            { Scenes.MainMenu },
            {Scenes.PurchaseMe },
            {Scenes.RateMeScene },
            {Scenes.HomeADSBox },
            { Scenes.ChooiceContactLenses },
            { Scenes.OculistCabinet },
            { Scenes.CheckEyes }

        };


        /// <summary>
        /// Marks the type's static awake as done, then registers a fresh instance as a fade
        /// receiver.
        /// </summary>
        [AwakeStatic(keep_on_scene_unload: false)]
        public static new void StaticAwake()
        {
            AwakeStatic.Done(typeof(SmallBannerLifecycle));
            ServiceFade.AddReceiver(new SmallBannerLifecycle());
        }

        /// <summary>
        /// A blocked scene returns false regardless of what the base would decide.
        /// </summary>
        protected override Boolean IsVisibleOnScene(String scene_name)
        {
            if (not_allowed_scenes.Contains(scene_name))
                return false;
            return base.IsVisibleOnScene(scene_name);
        }
    }
}
