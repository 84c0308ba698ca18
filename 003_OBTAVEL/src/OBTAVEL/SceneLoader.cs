using System;
using OBTAVEL.ADS;
using OBTAVEL.Linker;
using OBTAVEL.SceneManagement;
using UnityEngine;
using UnityEngine.SceneManagement;
using Object = UnityEngine.Object;

namespace OBTAVEL
{
	/**
	 * Scene loader class for plot scene enter. 
	 * @example Use static method SceneLoader.SwitchToScene() for scene load.
	 */
	public class SceneLoader: SceneLoaderBase
	{	
		#region Scene Loaded Calbacks

		/// <summary>
		/// Scene names with no matching Scenes value arrive as Scenes.None.
		/// </summary>
		public delegate void OnSceneLoadedDelegate(Scenes from, Scenes to);
		
		/**
		 * @brief Event handler for instant reaction.
		 * @note   It's mirror of SceneManager.activeSceneChanged event. It calls only in main thread.
		 * @deprecated Better use SceneManager.activeSceneChanged event instead 
		 */
		[Obsolete("Better use SceneManager.activeSceneChanged event instead")]
		public static event OnSceneLoadedDelegate OnSceneLoaded
		{
			// Unity's activeSceneChanged is hooked only when the first subscriber arrives, so the
			// handler is attached at most once.
			add
			{
				if (onSceneLoaded == null)
					SceneManager.activeSceneChanged += SceneLoadedReady;
				
				onSceneLoaded += value;
			}
			remove
			{
				// Unhooks once the last subscriber leaves, so no idle handler stays on the Unity
				// event.
				onSceneLoaded -= value;
				if (onSceneLoaded == null)
					SceneManager.activeSceneChanged -= SceneLoadedReady;
			}
		}
		
		private static OnSceneLoadedDelegate onSceneLoaded;
		
		/**
		 * @brief Event handler for instant reaction.
		 * @note   It's mirror of SceneManager.activeSceneChanged event. It calls only in main thread.
		 * @deprecated Better use SceneManager.activeSceneChanged event instead
		 */
		[Obsolete("Better use SceneManager.activeSceneChanged event instead")]
		private static void SceneLoadedReady(Scene last, Scene next)
		{
			if (onSceneLoaded != null)
				onSceneLoaded(Utils.ToEnum(last.name, Scenes.None), Utils.ToEnum(next.name, Scenes.None));
		}
		
		#endregion
		
		/// <summary>
		/// Names that are not Scenes values map to Scenes.None.
		/// </summary>
		public static Scenes GetCurrentScene() { return Utils.ToEnum<Scenes>(GetCurrentSceneName(), Scenes.None); }
		public static Scenes GetTargetScene() { return Utils.ToEnum<Scenes>(GetTargetSceneName(), Scenes.None ); }
		public static void    SetTargetScene(Scenes scene) { SetTargetScene(scene.ToString()); }

		/**
	     * <summary>Switch to the scene.</summary>
	     * <param name="target_scene">Target scene.</param>
	     * <returns>Instance of TransitionHandler.</returns>
	     */
        public static TransitionHandler SwitchToScene(Scenes target_scene, 
													  TransitionMethod transition_type = TransitionMethod.Default, 
	                                                  float fade_duration = -1.0f, 
	                                                  LoadSceneMode scene_load_mode = LoadSceneMode.Single)
	    {
		    // None is a sentinel and never a loadable scene, so the caller gets null instead of a
		    // handler.
		    if(target_scene == Scenes.None)
		    {
			    Debug.LogError("SceneLoader: Switch to None scene is impossible!");
			    return null;
		    }

		    return SwitchToScene(target_scene.ToString(), transition_type, fade_duration, scene_load_mode);
	    }
        
		/**
		 * <summary>Simulate switching to a new scene</summary>
		 * @param on_screen_obscured    Callback after fade-in (simulate loading the scene). Could be nullptr
		 * @param show_ads    			if false, will not show the interstitial advertisement
		 * @param override_duration 	override screen obscuring duration. Negative value makes it default.
		 * @return instance of TransitionHandler
		 */
		public static TransitionHandler SimulateTransition(Action on_screen_obscured, bool show_ads = true, float override_duration = -1.0f)
		{
			// With show_ads false a null action is passed, so no interstitial is shown while the
			// screen is obscured.
			return SimulateTransition(on_screen_obscured, show_ads ? global::ManagerGoogle.ShowInterstitial : (Action)null, override_duration);
		}

		/**
		 * OverrideBannerSettings
		 * @param	visible		Small banner visibility. Null - no override.
		 * @param	pos			Where to place
		 * @param	size		Banner size
		 */
		public static void OverrideBannerSettings(bool? visible = null, AdPosition pos = AdPosition.Default, AdSize size = null)
		{
			// Nothing happens if ServiceFade has no small banner receiver.
			SmallBannerLifecycle small_banner = ServiceFade.FindReceiver<SmallBannerLifecycle>();
			if (small_banner != null)
				small_banner.OverrideSettings(visible, pos, size);
		}
		
		/// <summary>
		/// Same as OverrideBannerSettings but for the native banner; a missing receiver is ignored.
		/// </summary>
		public static void OverrideNativeSettings(bool? visible = null, AdPosition pos = AdPosition.Default, AdSize size = null)
		{
			NativeBannerLifecycle native = ServiceFade.FindReceiver<NativeBannerLifecycle>();
			if (native != null)
				native.OverrideSettings(visible, pos, size);
		}
	}
}
