using System;
using System.Collections;
using UnityEngine;

namespace OBTAVEL.SceneManagement
{
    /// <summary>
    /// One scene change: PrepareTransition covers the screen and calls ScreenObscured; once the
    /// old scene is left (SceneLoaderBase.TrySetPreviousSceneName), LoadAction loads the target,
    /// uncovers the screen and calls SceneLoaderBase.CompleteTransition.
    /// </summary>
    public abstract class TransitionHandler
    {
        protected float fade_in_duration;
        protected float fade_out_duration;
        protected Color fade_color = Color.black;
        protected bool visible_loading_ui;
        protected bool handle_loadables;

        internal bool scene_left;

        /// <summary>
        /// Raised when the screen is covered, before the target loads.
        /// </summary>
        public event Action OnScreenObscured;

        /// <summary>
        /// A negative duration takes the settings' transition_duration.
        /// </summary>
        protected TransitionHandler(float duration)
        {
            SetDuration(duration < 0f ? OBTAVELSettings.settings.transition_duration : duration);
        }

        internal void SetDuration(float duration)
        {
            fade_in_duration = duration;
            fade_out_duration = duration;
        }

        internal void Configure(float fade_in, bool loading_ui, bool loadables)
        {
            fade_in_duration = fade_in;
            visible_loading_ui = loading_ui;
            handle_loadables = loadables;
        }

        internal IEnumerator Run()
        {
            PrepareTransition();
            while (!scene_left)
            {
                yield return null;
            }
            yield return LoadAction();
        }

        protected abstract void PrepareTransition();

        protected void ScreenObscured()
        {
            OnScreenObscured?.Invoke();
        }

        protected abstract IEnumerator LoadAction();
    }
}
