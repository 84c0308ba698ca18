/*
 * Holds the localization sound clips in two dictionaries keyed by lower-cased clip name: one per
 * language, one language-independent. Subclasses fill them and then call SetReadyLanguage. That
 * method records the language, loads its text through LocalizationManager, saves the setting and
 * raises OnLanguageLoaded.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

namespace OBTAVEL.Localization
{
	public abstract class LocalizationStorage
	{
		protected const string log_prefix = "LocalizationManager: ";

		protected internal Dictionary<string, AudioClip> language_sounds = new Dictionary<string, AudioClip>();
		protected internal Dictionary<string, AudioClip> nonlanguage_sounds = new Dictionary<string, AudioClip>();

		/// <summary>
		/// Stays None until SetReadyLanguage runs; None serves as the "not ready" marker.
		/// </summary>
		protected Languages.Language loaded_lang;

		internal static event Action<Languages.Language> OnLanguageLoaded;

		public abstract void InitLanguage();

		public abstract void InitLanguage(Languages.Language required_lang);

		#region Languge related functions
		
		/// <summary>
		/// Before any language is loaded, this returns a detected language instead of None.
		/// </summary>
		public virtual Languages.Language GetLoadedLang()
		{
			if (loaded_lang == Languages.Language.None)
			{
				return Languages.DetectLanguage(false);
			}
			else
			{
				return loaded_lang;
			}
		}

		public virtual bool IsLanguageReady()
		{
			return loaded_lang != Languages.Language.None;
		}

		/// <summary>
		/// Text and the saved setting are updated before the event, so listeners see the new
		/// language everywhere.
		/// </summary>
		protected void SetReadyLanguage(Languages.Language lang)
		{
			loaded_lang = lang;
			LocalizationManager.InitLanguageText(lang);
			Languages.SaveSetting(lang);
			OnLanguageLoaded?.Invoke(lang);
		}

		#endregion

		#region Get-Set sound functions
		
		/// <summary>
		/// Keys are lower-cased, so "Click" and "click" collide. Dictionary.Add then throws
		/// ArgumentException, which is caught and logged, and the first clip is kept.
		/// </summary>
		protected internal void AddSound(AudioClip clip, Dictionary<string, AudioClip> list)
		{
			try
			{
				list.Add(clip.name.ToLower(), clip);
			}
			catch (ArgumentException ex)
			{
				Utils.LogException(ex, "LocalizationManager: Can't add sound [" + clip.name + "]");
			}
		}

		/// <summary>
		/// Lower-cases the name to match the keys written by AddSound.
		/// </summary>
		public virtual bool TryGetSoundLang(string name, out AudioClip result)
		{
			name = name.ToLower();
			return language_sounds.TryGetValue(name, out result);
		}

		public virtual bool TryGetSoundNonLang(string name, out AudioClip result)
		{
			name = name.ToLower();
			return nonlanguage_sounds.TryGetValue(name, out result);
		}
		
		#endregion
	}
}
