/*
 * An offer that targets the PurchaseMe scene; its scene set starts empty and nothing in this class
 * adds to it.
 */
using OBTAVEL.Security;
using System;
using System.Collections.Generic;

namespace OBTAVEL.PurchaseDialogue
{
    [SceneManagement.InitializeSceneOffer]
    public class PurchaseOffer : PurchaseBaseOffer
    {
        private readonly HashSet<String> purchase_dialogue_after = new HashSet<String>();

        public override HashSet<String> ScenesList()
        {
            return purchase_dialogue_after;
        }

        public override string OfferScene()
        {
            return Scenes.PurchaseMe.ToString();
        }
    }
}
