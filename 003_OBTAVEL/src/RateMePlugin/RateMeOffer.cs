/*
 * An offer that opens RateMeScene after OculistCabinet, but only when the treated-patient count is
 * positive and even and the base offer allows it.
 */
using OBTAVEL;
using OBTAVEL.Security;
using System;
using System.Collections.Generic;

namespace RateMePlugin
{

    [OBTAVEL.SceneManagement.InitializeSceneOffer]
    public class RateMeOffer : RataMeBaseOffer
    {
        private readonly HashSet<String> rate_me_after_end = new HashSet<String>
        {
            { Scenes.OculistCabinet }
        };

        public override HashSet<String> ScenesList()
        {
            return rate_me_after_end;
        }

        public override String OfferScene()
        {
            return Scenes.RateMeScene.ToString();
        }
        public override Boolean CanBeShown(String current_scene)
        {
            int patient_count = OBTAVEL.BufferManager.GetVar<Int32>(BufferManagerVars.CariedPatientsCount);
            // For example, counts of 2 and 4 pass, while 0, 1 and 3 fail.
            return patient_count > 0 && patient_count % 2 == 0 && base.CanBeShown(current_scene);
        }
    }
}
