using System;
using System.Collections.Generic;
using UnityEngine;

namespace OBTAVEL
{
    /// <summary>
    /// Defers work to the next frame on a hidden agent: queued calls, and one PlayerPrefs.Save
    /// for any number of SavePrefs requests.
    /// </summary>
    [AddComponentMenu("")]
    public class NextFrameCall : AgentObject<NextFrameCall>
    {
        private static List<Action> queued = new List<Action>();
        private static bool save_prefs;

        public static void Add(Action action)
        {
            CheckAgent();
            queued.Add(action);
        }

        public static void SavePrefs()
        {
            CheckAgent();
            save_prefs = true;
        }

        private void Update()
        {
            // Calls queued while these run wait for the frame after.
            List<Action> calls = queued;
            queued = new List<Action>();
            foreach (Action call in calls)
            {
                try
                {
                    call();
                }
                catch (Exception ex)
                {
                    Utils.LogException(ex, "NextFrameCall:");
                }
            }

            if (save_prefs)
            {
                save_prefs = false;
                PlayerPrefs.Save();
            }
        }
    }
}
