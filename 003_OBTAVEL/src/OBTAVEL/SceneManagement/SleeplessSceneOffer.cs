using OBTAVEL.ADS;
using OBTAVEL.Security;
using System;
using System.Collections.Generic;

namespace OBTAVEL.SceneManagement
{
    [InitializeSceneOffer]
    public class SleeplessSceneOffer : SleeplessSceneBaseOffer
    {
        /// <summary>
        /// Returns to the base offer four gameplay scenes (Cabinet, Lift, OculistCabinet and
        /// WaitingRoom) as the scenes this sleepless offer covers.
        /// </summary>
        private readonly HashSet<String> slepless_scenes = new HashSet<String>
        {
            { Scenes.Cabinet },
            {Scenes.Lift},
            { Scenes.OculistCabinet },
            { Scenes.WaitingRoom }

        };

        public override HashSet<String> ScenesList()
        {
            return slepless_scenes;
        }
    }
}
