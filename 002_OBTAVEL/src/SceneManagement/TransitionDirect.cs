using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace OBTAVEL.SceneManagement
{
    /// <summary>
    /// Covers the screen, asks the offers, loads the target straight over the old scene and
    /// uncovers it. With no fade in the old scene stays until the load (a cross-fade); with no
    /// fades at all nothing shows. Without a target scene it only covers and uncovers the screen.
    /// </summary>
    public class TransitionDirect : TransitionHandler
    {
        private readonly bool load_scene;

        internal TransitionDirect(bool load_scene) : base(-1f)
        {
            this.load_scene = load_scene;
        }

        protected override void PrepareTransition()
        {
            ServiceFade.FadeScreen(1f, fade_in_duration, SceneFaded, fade_color);
        }

        private void SceneFaded()
        {
            ScreenObscured();
            string current_scene = SceneLoaderBase.GetCurrentSceneName();
            if (load_scene && SceneLoaderBase.CheckAllOffers(current_scene) == OfferReply.ShowWithAds)
            {
                ServiceFade.SetAlpha(0);
            }
            SceneLoaderBase.TrySetPreviousSceneName(current_scene);
        }

        protected override IEnumerator LoadAction()
        {
            ServiceFade.SetAlpha(1f);
            if (load_scene)
            {
                string target_scene = SceneLoaderBase.GetTargetSceneName();
                AsyncOperation a_op = SceneManager.LoadSceneAsync(target_scene);
                if (a_op == null)
                {
                    target_scene = OBTAVELSettings.settings.first_scene_name;
                    a_op = SceneManager.LoadSceneAsync(target_scene);
                }
                while (!a_op.isDone)
                {
                    SceneLoaderBase.ChangeLoadProgress(a_op.progress);
                    yield return null;
                }
                SceneLoaderBase.ChangeLoadProgress(1f);
            }
            ServiceFade.FadeScreen(0f, fade_out_duration);
            SceneLoaderBase.CompleteTransition();
        }
    }
}
