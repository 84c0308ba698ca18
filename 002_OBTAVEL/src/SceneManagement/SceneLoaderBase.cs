/*
 * Runs scene changes through static state shared with the handlers: transition, target_scene,
 * loadables and offers. SwitchToScene or SimulateTransition builds a handler, and Begin starts its
 * Run coroutine. The handler then calls back into CheckAllOffers, TrySetPreviousSceneName,
 * ChangeLoadProgress and finally CompleteTransition, which frees the loader for the next change.
 * The static constructor fills offers by reflection before any member is first used.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace OBTAVEL.SceneManagement
{
    /// <summary>
    /// The single entry point for scene changes: one transition at a time, the target and the
    /// previous scene, the loadables waited for and the offers asked between scenes. Every class
    /// marked [InitializeSceneOffer] is registered as an offer.
    /// </summary>
    public class SceneLoaderBase
    {
        private const string log_prefix = "SceneLoader: ";

        /// <summary>
        /// Non-null from Begin until the handler calls CompleteTransition; while it is set, every
        /// switch or simulation is turned away and gets this handler back.
        /// </summary>
        private static TransitionHandler transition;
        /// <summary>
        /// An offer's OnShow may overwrite this through SetTargetScene before the load, so the
        /// scene loaded can differ from the one requested.
        /// </summary>
        private static string target_scene;
        private static readonly List<ILoadable> loadables = new List<ILoadable>();
        /// <summary>
        /// Asked in list order: reflected types first, in the order GetTypes returns them, then
        /// those added later.
        /// </summary>
        private static readonly List<ISceneOffer> offers = new List<ISceneOffer>();

        public static event Action<float> OnLoadProgressChange;

        static SceneLoaderBase()
        {
            foreach (Type type in typeof(SceneLoaderBase).Assembly.GetTypes())
            {
                if (type.GetCustomAttribute<InitializeSceneOfferAttribute>() != null && typeof(ISceneOffer).IsAssignableFrom(type))
                {
                    // Each marked type needs a parameterless constructor and must not be abstract,
                    // or Activator.CreateInstance throws and type initialization fails.
                    offers.Add((ISceneOffer)Activator.CreateInstance(type));
                }
            }
        }

        public static string GetCurrentSceneName()
        {
            return SceneManager.GetActiveScene().name;
        }

        public static string GetTargetSceneName()
        {
            return target_scene;
        }

        public static void SetTargetScene(string scene)
        {
            target_scene = scene;
        }

        public static bool IsLoadingLevel()
        {
            return transition != null;
        }

        public static bool IsSceneActive(string scene)
        {
            return GetCurrentSceneName() == scene;
        }

        /// <summary>
        /// Starts a transition to the scene; refused for no scene, and while another transition
        /// runs, which is returned instead.
        /// </summary>
        public static TransitionHandler SwitchToScene(string scene, TransitionMethod method = TransitionMethod.Default, float fade_duration = -1f, LoadSceneMode mode = LoadSceneMode.Single)
        {
            if (string.IsNullOrEmpty(scene) || scene == "None")
            {
                Debug.LogError(log_prefix + "Switch to None scene is impossible!");
                return null;
            }
            if (IsLoadingLevel())
            {
                Debug.LogWarning(log_prefix + "Already switching to " + target_scene + ", " + scene + " ignored");
                // The running handler is returned so callers can still subscribe to its
                // OnScreenObscured.
                return transition;
            }

            target_scene = scene;
            return Begin(CreateTransition(method), fade_duration);
        }

        /// <summary>
        /// Covers and uncovers the screen as a scene change would, calling on_screen_obscured and
        /// then on_show_ads while it is covered.
        /// </summary>
        public static TransitionHandler SimulateTransition(Action on_screen_obscured, Action on_show_ads, float override_duration)
        {
            if (IsLoadingLevel())
            {
                return transition;
            }
            // With false, no scene loads and, since TransitionDirect asks offers only when
            // loading, no offer is shown; target_scene is kept.
            TransitionHandler handler = new TransitionDirect(false);
            handler.OnScreenObscured += () => {
                on_screen_obscured?.Invoke();
                on_show_ads?.Invoke();
            };
            return Begin(handler, override_duration);
        }

        private static TransitionHandler Begin(TransitionHandler handler, float fade_duration)
        {
            // A negative duration keeps the handler's own; otherwise both fades take it, e.g. 0.5
            // also replaces a Tween's configured fade-in.
            if (fade_duration >= 0f)
            {
                handler.SetDuration(fade_duration);
            }
            // Stored before the coroutine starts, because TrySetPreviousSceneName marks the scene
            // left only on the stored transition, and Run waits for that mark.
            transition = handler;
            CoroutineHandler.Start(handler.Run());
            return handler;
        }

        private static TransitionHandler CreateTransition(TransitionMethod method)
        {
            if (method == TransitionMethod.Default)
            {
                // If the settings also hold Default, no case matches and the default branch builds
                // a loading TransitionDirect.
                method = OBTAVELSettings.settings.transition_method;
            }

            TransitionHandler handler;
            switch (method)
            {
                case TransitionMethod.Tween:
                    handler = new TransitionViaEmpty();
                    handler.Configure(OBTAVELSettings.settings.transition_duration, true, true);
                    break;
                case TransitionMethod.FADE:
                    handler = new TransitionViaEmpty();
                    break;
                case TransitionMethod.CrossFade:
                    // Instant cover, with no loading UI or loadables; the fade-out keeps the
                    // settings' duration.
                    handler = new TransitionDirect(true);
                    handler.Configure(0f, false, false);
                    break;
                case TransitionMethod.NoTransition:
                    handler = new TransitionDirect(true);
                    handler.SetDuration(0f);
                    break;
                default:
                    handler = new TransitionDirect(true);
                    break;
            }
            return handler;
        }

        internal static void TrySetPreviousSceneName(string scene)
        {
            // Releases Run from its wait so LoadAction starts; with no current transition nothing
            // happens.
            if (transition != null)
            {
                transition.scene_left = true;
            }
        }

        internal static void CompleteTransition()
        {
            // Must be reached at the end of every handler, or IsLoadingLevel stays true and later
            // switches are refused.
            transition = null;
        }

        #region Loading progress

        public static void AddLoadable(ILoadable loadable)
        {
            loadables.Add(loadable);
        }

        internal static IEnumerator LoadResourcesAction()
        {
            // Returns at once when none are registered. Progress maps onto 0.5–0.6: with two
            // loadables, one done and one at 0.4, the average is 0.7 and the report is 0.57. A
            // loadable that never finishes keeps this looping.
            while (loadables.Count > 0 && !loadables.All(l => l.isDone))
            {
                ChangeLoadProgress(0.5f + 0.1f * loadables.Average(l => l.isDone ? 1f : l.progress));
                yield return null;
            }
            loadables.Clear();
        }

        internal static void ChangeLoadProgress(float progress)
        {
            OnLoadProgressChange?.Invoke(progress);
        }

        #endregion

        #region Offers

        /// <summary>
        /// Asks the offers in order; the first that can be shown is shown, and its reply is
        /// returned.
        /// </summary>
        internal static OfferReply CheckAllOffers(string current_scene)
        {
            // A snapshot, so an offer may add or remove offers inside CanBeShown or OnShow; offers
            // after the first that answers are not asked.
            foreach (ISceneOffer offer in offers.ToArray())
            {
                if (offer.CanBeShown(current_scene))
                {
                    return offer.OnShow(current_scene);
                }
            }
            return OfferReply.None;
        }

        public static void AddOffer(ISceneOffer offer)
        {
            // Duplicates are ignored; a new offer goes last and is asked after all present ones.
            if (!offers.Contains(offer))
            {
                offers.Add(offer);
            }
        }

        public static void RemoveOffer(ISceneOffer offer)
        {
            offers.Remove(offer);
        }

        public static void RemoveOffers<T>() where T : ISceneOffer
        {
            offers.RemoveAll(offer => offer is T);
        }

        public static T FindOffer<T>() where T : ISceneOffer
        {
            return offers.OfType<T>().FirstOrDefault();
        }

        #endregion
    }
}
