using UnityEngine;

namespace OBTAVEL.Security
{
    /// <summary>
    /// Keeps the screen awake while the scene being entered is one of its scenes; it never
    /// answers, so the offers after it are asked too.
    /// </summary>
    public abstract class SleeplessSceneBaseOffer : BaseOffer
    {
        public override bool CanBeShown(string current_scene)
        {
            bool awake = ScenesList().Contains(SceneManagement.SceneLoaderBase.GetTargetSceneName());
            Screen.sleepTimeout = awake ? SleepTimeout.NeverSleep : SleepTimeout.SystemSetting;
            return false;
        }
    }
}
