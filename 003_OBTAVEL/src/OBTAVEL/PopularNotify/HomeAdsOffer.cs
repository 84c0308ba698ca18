/*
 * A scene offer that sends the player to the HomeADSBox scene after MainMenu. It is shown only
 * once at least one patient is counted in CariedPatientsCount and the base offer agrees.
 * ForceShowNextScene either registers a new forced offer or flags the existing one, so at most one
 * instance is added through it.
 */
using OBTAVEL.Security;
using System;
using System.Collections.Generic;

namespace OBTAVEL.PopularNotify
{
    [SceneManagement.InitializeSceneOffer]
    public class HomeAdsOffer : HomeAdsBaseOffer
    {
        private readonly HashSet<String> home_ads_after_end = new HashSet<String>
        {
            { Scenes.MainMenu }
        };

        public HomeAdsOffer() : base(false) { }
        public HomeAdsOffer(bool is_force_show) : base(is_force_show) { }

        public override HashSet<String> ScenesList()
        {
            return home_ads_after_end;
        }

        public override string OfferScene()
        {
            return Scenes.HomeADSBox.ToString();
        }

        public override float Interval(String current_scene)
        {
            // float.MaxValue makes the repeat interval effectively endless.
            return float.MaxValue;
        }

        public override bool CanBeShown(String current_scene)
        {
            // With a count of 0 the offer is never shown, whatever the base decides.
            bool is_caried_patient = BufferManager.GetVar<int>(BufferManagerVars.CariedPatientsCount) > 0;
            return is_caried_patient && base.CanBeShown(current_scene);
        }

        public override OfferReply OnShow(string current_scene)
        {
            return base.OnShow(current_scene);
        }

        /// <summary>
        /// The offer is looked up first so that a second instance is not registered alongside an
        /// existing one.
        /// </summary>
        public static void ForceShowNextScene()
        {
            HomeAdsOffer found_offer = SceneManagement.SceneLoaderBase.FindOffer<HomeAdsOffer>();
            if (found_offer == null)
            {
                SceneManagement.SceneLoaderBase.AddOffer(new HomeAdsOffer(true));

            }
            else
            {
                found_offer.is_force_show = true;
            }
        }
    }
}
