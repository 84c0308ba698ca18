using OBTAVEL.PromoModules;
using UnityEngine.SceneManagement;

namespace OBTAVEL.ADS.Core
{
    /// <summary>
    /// Shows an ad while a scene is on screen and hides it while the screen is covered between
    /// scenes: visible on the scenes IsVisibleOnScene allows, unless an override says otherwise.
    /// </summary>
    public abstract class AdLifecycleBase : IFadeReceiver
    {
        private bool? visible_override;
        private AdPosition position = AdPosition.Default;
        private AdSize size;

        protected virtual bool IsVisibleOnScene(string scene_name)
        {
            return true;
        }

        protected abstract void Show(bool show, AdPosition position, AdSize size);

        /// <summary>
        /// visible null drops the override; a size places the ad anew.
        /// </summary>
        public void OverrideSettings(bool? visible, AdPosition pos, AdSize size)
        {
            visible_override = visible;
            position = pos;
            this.size = size;
            OnFade(0f);
        }

        public void OnFade(float alpha)
        {
            if (alpha >= 1f)
            {
                Show(false, position, size);
            }
            else if (alpha <= 0f)
            {
                Show(visible_override ?? IsVisibleOnScene(SceneManager.GetActiveScene().name), position, size);
            }
        }
    }
}
