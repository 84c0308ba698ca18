/*
 * Loads sound clips from Resources. Language-independent clips are loaded once at construction
 * from Sounds/NonLanguage/. Clips for one language come from Sounds/MultiLanguage/<language>/ and
 * replace the previous language's set. After loading, SetReadyLanguage marks that language as
 * ready.
 */
using UnityEngine;

namespace OBTAVEL.Localization
{
	public class LocalizationResources : LocalizationStorage
	{
		private const string multilanguage_path = "Sounds/MultiLanguage/";
		private const string nonlanguage_path = "Sounds/NonLanguage/";

		public LocalizationResources()
		{
			var all_sounds = Resources.LoadAll<AudioClip>(nonlanguage_path);
			for (int i = 0; i < all_sounds.Length; i++)
			{
				AddSound(all_sounds[i], nonlanguage_sounds);
			}
		}

		public override void InitLanguage()
		{
			// Unlike the overload below, this reloads every time without checking the loaded
			// language or availability.
			InitLanguageSounds(Languages.DetectLanguage(true));
		}

		public override void InitLanguage(Languages.Language required_lang)
		{
			// Asking for the language already loaded does nothing. An unavailable language logs an
			// error and leaves the current clips in place.
			if (loaded_lang == required_lang)
			{
				return;
			}

			if (!Languages.IsAvailable(required_lang))
			{
				Debug.LogError($"{log_prefix}Language are not available for project {required_lang}");
				return;
			}

			InitLanguageSounds(required_lang);
		}

		private void InitLanguageSounds(Languages.Language required_lang)
		{
			// Clearing first keeps clips from the previous language from surviving. The folder
			// name is the enum member's name; for example, a member English gives
			// "Sounds/MultiLanguage/English/".
			language_sounds.Clear();

			string full_path = $"{multilanguage_path}{required_lang}/";
			var all_sounds = Resources.LoadAll<AudioClip>(full_path);

			if (Debug.isDebugBuild)
			{
				Debug.Log($"{log_prefix}Initialization localization resources for {required_lang}");
			}

			for (int i = 0; i < all_sounds.Length; i++)
			{
				AddSound(all_sounds[i], language_sounds);
			}

			// Called only after the clips are in the dictionary, so listeners of the ready event
			// can already look them up.
			SetReadyLanguage(required_lang);
		}
	}
}
