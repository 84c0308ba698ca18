using System.Collections.Generic;
using OBTAVEL.SceneManagement;

namespace OBTAVEL.Security
{
    /// <summary>
    /// An offer shown when leaving one of its scenes: it opens its own scene instead of the
    /// target, at most once per interval (in seconds of play).
    /// </summary>
    public abstract class BaseOffer : ISceneOffer
    {
        private float last_shown = float.NegativeInfinity;

        public abstract HashSet<string> ScenesList();

        public virtual string OfferScene()
        {
            return null;
        }

        public virtual float Interval(string current_scene)
        {
            return 0f;
        }

        public virtual bool CanBeShown(string current_scene)
        {
            return ScenesList().Contains(current_scene) && UnityEngine.Time.realtimeSinceStartup - last_shown >= Interval(current_scene);
        }

        public virtual OfferReply OnShow(string current_scene)
        {
            last_shown = UnityEngine.Time.realtimeSinceStartup;
            SceneLoaderBase.SetTargetScene(OfferScene());
            return OfferReply.Show;
        }
    }
}
