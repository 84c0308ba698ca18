/*
 * Performs a scene transition through an empty scene. PrepareTransition fades to the fade color,
 * and on completion SceneFaded creates an empty scene named "None" and unloads the current one.
 * LoadAction optionally loads resources, loads the target scene, waits for it to become active and
 * then fades back in. Progress goes to SceneLoaderBase: the unload covers 0 to 0.5 and the target
 * load covers 0.6 to 1.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using OBTAVEL.PromoModules;

namespace OBTAVEL.SceneManagement
{
	public class TransitionViaEmpty : TransitionHandler
	{
		private string current_scene;

		internal TransitionViaEmpty() : base(-1f) { }

		protected override void PrepareTransition()
		{
			// SceneFaded is passed as the callback of the fade to full opacity.
			ServiceFade.FadeScreen(1, fade_in_duration, SceneFaded, fade_color);
		}

		private void SceneFaded()
		{
			ScreenObscured();
			CoroutineHandler.Start(LoadEmptyScene());
		}

		private IEnumerator LoadEmptyScene()
		{
			if (visible_loading_ui)
			{
				ServiceFade.ShowLoadingUI();
			}

			SceneLoaderBase.ChangeLoadProgress(0.01f);

			current_scene = SceneLoaderBase.GetCurrentSceneName();

			// Unity will not unload the only loaded scene, so the empty scene is created before
			// the unload.
			SceneManager.CreateScene("None");
			AsyncOperation a_op = SceneManager.UnloadSceneAsync(current_scene);

			while (!a_op.isDone)
			{
				// Maps unload progress onto 0 to 0.5; for example, 0.8 reports 0.4.
				SceneLoaderBase.ChangeLoadProgress(a_op.progress * 0.5f);
				yield return null;
			}

			// When the offer check answers ShowWithAds, the fade is cleared to fully transparent.
			if (SceneLoaderBase.CheckAllOffers(current_scene) == OfferReply.ShowWithAds)
			{
				ServiceFade.SetAlpha(0);
			}

			SceneLoaderBase.TrySetPreviousSceneName(current_scene);
		}

		protected override IEnumerator LoadAction()
		{
			#region Current

			ServiceFade.SetAlpha(1f);

			if (handle_loadables)
			{
				yield return SceneLoaderBase.LoadResourcesAction();
			}

			#endregion

			string target_scene = SceneLoaderBase.GetTargetSceneName();
			if (OBTAVELSettings.settings.async_load)
			{
				AsyncOperation a_op = SceneManager.LoadSceneAsync(target_scene);

				// When the load call returns null, the configured first scene is loaded instead,
				// and the wait below then targets that scene.
				if (a_op == null)
				{
					target_scene = OBTAVELSettings.settings.first_scene_name;
					a_op = SceneManager.LoadSceneAsync(target_scene);
				}

				while (!a_op.isDone)
				{
					// Maps load progress onto 0.6 to 1; for example, 0.5 reports 0.8.
					SceneLoaderBase.ChangeLoadProgress(Mathf.Min(0.6f + a_op.progress * 0.4f, 1));
					yield return null;
				}

				SceneLoaderBase.ChangeLoadProgress(1f);
			}
			else
			{
				SceneLoaderBase.ChangeLoadProgress(1);
				SceneManager.LoadScene(target_scene);
			}

			// Waits until the target scene is active before hiding the loading UI and fading in.
			while (!SceneLoaderBase.IsSceneActive(target_scene))
			{
				yield return null;
			}

			if (visible_loading_ui)
			{
				ServiceFade.HideLoadingUI();
			}
			ServiceFade.FadeScreen(0f, fade_out_duration);

			SceneLoaderBase.CompleteTransition();
		}
	}
}
