using System;
using OBTAVEL.Localization;
using UnityEngine;

namespace OBTAVEL
{
    /// <summary>
    /// Owns the language resources: which language is loaded, its text and its sounds. The
    /// language detected at start is loaded by the static awake.
    /// </summary>
    public static class LocalizationManager
    {
        private const string log_prefix = "LocalizationManager: ";

        private static LocalizationStorage storage;
        private static LocalizationText text;

        /// <summary>
        /// Raised once a language's sounds and text are loaded.
        /// </summary>
        public static event Action<Languages.Language> OnLanguageLoaded;

        [AwakeStatic(false)]
        private static void StaticAwake()
        {
            AwakeStatic.Done(typeof(LocalizationManager));
            CheckStorage();
        }

        private static void CheckStorage()
        {
            if (storage != null)
                return;

            LocalizationStorage.OnLanguageLoaded += lang => OnLanguageLoaded?.Invoke(lang);
            storage = new LocalizationResources();
            storage.InitLanguage();

            if (Debug.isDebugBuild)
            {
                Debug.Log($"{log_prefix}{storage.GetLoadedLang()} loaded, {storage.language_sounds.Count} language sounds and {storage.nonlanguage_sounds.Count} other sounds found");
            }
        }

        public static void SetLanguage(Languages.Language lang)
        {
            CheckStorage();
            storage.InitLanguage(lang);
        }

        public static Languages.Language GetLanguage()
        {
            CheckStorage();
            return storage.GetLoadedLang();
        }

        internal static void InitLanguageText(Languages.Language lang)
        {
            OBTAVELSettingsData settings = OBTAVELSettings.settings;
            new LoadableLangText(settings.localized_text_path, settings.locale_text_format, OnTextLoaded, lang).Load();
        }

        private static void OnTextLoaded(LocalizationText result, bool successfully, Languages.Language lang)
        {
            if (successfully && result != null)
            {
                result.loaded_lang = lang;
                text = result;
            }
            else
            {
                Debug.LogError($"{log_prefix}Text for {lang} could not be loaded");
            }
        }

        public static string FileExtension(TextFormat format)
        {
            switch (format)
            {
                case TextFormat.JsonSingleRoot:
                case TextFormat.JsonSeveralRoot:
                    return ".json";
                case TextFormat.XmlSingleRoot:
                case TextFormat.XmlSeveralRoot:
                    return ".xml";
            }
            return string.Empty;
        }

        /// <summary>
        /// The loaded language's text for the key; "####" while no text is loaded.
        /// </summary>
        public static string GetString(string key)
        {
            CheckStorage();
            return text == null ? LocalizationText.empty : text[key];
        }

        /// <summary>
        /// A clip by name in any case: the language's sounds first, then the others.
        /// </summary>
        public static bool TryGetSound(string name, out AudioClip clip)
        {
            CheckStorage();
            return storage.TryGetSoundLang(name, out clip) || storage.TryGetSoundNonLang(name, out clip);
        }
    }
}
