/*
 * Gives the interstitial-ads offer a fixed set of five scenes (None, MainMenu, RateMeScene,
 * PurchaseMe and HomeADSBox) held in a field named as a not-allowed list.
 */
using OBTAVEL.ADS.Core;
using OBTAVEL.Security;
using System;
using System.Collections.Generic;

namespace OBTAVEL.SceneManagement
{

    [InitializeSceneOffer]
    public class InterstitialAdsOffer : InterstitialAdsBaseOffer
    {
        private readonly HashSet<String> not_allowed_interstitial = new HashSet<string>
        {
            { Scenes.None },
            { Scenes.MainMenu },
            { Scenes.RateMeScene },
            { Scenes.PurchaseMe },
            { Scenes.HomeADSBox }

        };

        public override HashSet<String> ScenesList()
        {
            return not_allowed_interstitial;
        }
    }

}
