/*
 * Obsolete static facade. Each method forwards unchanged to the matching offer method on
 * SceneLoaderBase, so behaviour is whatever SceneLoaderBase does.
 */
using System;
using OBTAVEL.SceneManagement;
using UnityEngine;

namespace OBTAVEL
{
    /// <summary>
    /// Existing callers still work, but each use is flagged as obsolete.
    /// </summary>
    [Obsolete("Logic moved to SceneLoader.")]
    public static class OffersManager
    {
        public static void AddOffer(ISceneOffer offer) => 
            SceneLoaderBase.AddOffer(offer);

        public static void RemoveOffer(ISceneOffer offer) => 
            SceneLoaderBase.RemoveOffer(offer);
        
        public static void RemoveOffer<T>() where T: ISceneOffer =>
            SceneLoaderBase.RemoveOffers<T>();

        public static T Find<T>() where T : ISceneOffer =>
            SceneLoaderBase.FindOffer<T>();
    }
}
