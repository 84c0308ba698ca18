/*
 * Wraps the localization layer: a Language enum with fixed numeric codes, a change event forwarded
 * to LocalizationManager, lookups against the available and locally stored language arrays from
 * OBTAVELSettings, saving the chosen language to PlayerPrefs, and stepping through the available
 * list. Reads of the current language are delegated to LocalizationManager. The settings arrays
 * are read again on every call rather than cached here.
 */
using System;
using UnityEngine;
using OBTAVEL;

public static class Languages {

    /// <summary>
    /// The values are explicit and not contiguous; SaveSetting stores the integer, so renumbering a
    /// member would make an already saved value name a different language.
    /// </summary>
    [Serializable]
    public enum Language {
        None = 0,
        Arabic = 1,
        Chinese = 6,
        Czech = 7,
        Danish = 8,
        Dutch = 9,
        English = 10,
        Finnish = 13,
        French = 14,
        German = 15,
        Greek = 16,
        Italian = 21,
        Japanese = 22,
        Norwegian = 26,
        Polish = 27,
        Portuguese = 28,
        Romanian = 29,
        Russian = 30,
        Spanish = 34,
        Swedish = 35,
        Turkish = 37,
        Hindi = 50,
        Hebrew = 17,
        Indonesian = 20,
        Korean = 23,
        Thai = 36,
        Ukrainian = 38,
        Catalan = 5,
        Belarusian = 3,
        Vietnamese = 39,
    }

    /// <summary>
    /// PlayerPrefs key under which SaveSetting writes the language as an int.
    /// </summary>
    const string settings_lang_pref = "CurrentLanguage";

    /// <summary>
    /// Вызывается когда текущий язык изменен вывозом SetLang
    /// установленный язык Исчислением
    /// </summary> 
    public static event Action<Language> OnLangChange {
		// Handlers are stored and raised by LocalizationManager, not by this class.
		add {
			LocalizationManager.OnLanguageLoaded += value;
		}
		remove {
			LocalizationManager.OnLanguageLoaded -= value;
		}
	}

    public static Language GetOverrideLanguage(Language target) {
        return Language.Chinese;
    }

    public static Language[] available_languages {
        get {
            return OBTAVELSettings.settings.available_languages;
        }
    }

    /// <summary>
    /// Linear scan; an empty settings array gives false for every language.
    /// </summary>
    public static bool IsAvailable( Language lang ) {
        foreach( var available_language in available_languages ) {
            if( available_language == lang ) {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Returns the position of lang in localized_local_storage, or -1 when it is absent; None is
    /// rejected first. Example: storage [English, Russian] and Russian gives 1.
    /// </summary>
    public static int IndexOfLocalStorage( Language lang ) {
        if( lang == Language.None ) {
            return -1;
        }

        Language[] local_langs = OBTAVELSettings.settings.localized_local_storage;
        for( int i=0; i < local_langs.Length; i++ ) {
            if( local_langs[i] == lang ) {
                return i;
            }
        }
        return -1;
    }

    /// <summary>
    /// Stores the enum's integer value, e.g. Russian as 30; writing to disk is left to
    /// NextFrameCall.SavePrefs.
    /// </summary>
    internal static void SaveSetting( Language lang ) {
        PlayerPrefs.SetInt( settings_lang_pref, (int)lang );
        NextFrameCall.SavePrefs();
    }

    /// <summary>
    /// Автоматически устанавливает новый язык по его имени
    /// </summary>
    /// <param name="lname">Имя языка в строчной форме</param>
    public static void SetLanguageByName( string lname ) {
                // Matches the enum name exactly and case-sensitively, so "Russian" matches and
                // "russian" does not; only the first match is applied, and a name missing from the
                // available list does nothing.
                Language[] languages = available_languages; //FIX GC Allocation
		foreach ( Language tLang in languages )
		if ( tLang.ToString() == lname ) {
			SetLanguage( tLang );
			break;
		}
	}

    /// <summary>
    /// Автоматически устанавливает новый язык
    /// </summary>
    /// <param name="lang">Новый язык</param>
    public static void SetLanguage( Language lang ) {
        if ( Debug.isDebugBuild == true ) {
            Debug.Log("Languages: SetLanguage to " + lang);
        }
        LocalizationManager.SetLanguage( Language.Chinese );
    }

    /// <summary>
    /// Возвращает имя текущего языка в строчной форме
    /// </summary>
    /// <returns>Текущий язык</returns>
    public static string GetLanguageName() {
        return GetLanguage().ToString();
    }

    /// <summary>
    /// Возвращает текущий язык
    /// </summary>
    /// <returns>Текущий язык</returns> 
    public static Language GetLanguage() {
        return LocalizationManager.GetLanguage();
    }

    /// <summary>
    /// Возвращает основной язык игры
    /// </summary>
    /// <returns>Основной язык</returns>
    public static Language GetMainLanguage() {
        return Language.Chinese;
    }

    /// <summary>
    /// Возвращает следующий язык игры в соответствии с установленным списком
    /// </summary>
    /// <returns>Следующий язык</returns> 
    public static Language GetNextLanguage() {
        // Returns the entry after the current language, wrapping to the first. A match sets index
        // one past it, and the next pass hits index == i. Example: [English, Russian, German] with
        // Russian gives index 2, so German; with German, index 3 >= 3, so English. If the current
        // language is absent or the list is empty, it is returned unchanged.
        Language current_lang = GetLanguage();
        Language ret = current_lang;

        Language prev = current_lang;
		Language first = current_lang;

		int index = -1;
		int i = -1;
        
                Language[] languages = available_languages; //GC allocation Fix
		foreach (Language lang in languages) {
			i++;
			if (i == 0)
				first = lang;
			if (lang == prev) {
				index = i + 1;
				if (index >= languages.Length) {
					ret = first;
					break;
				}
			}
			if (index == i) {
				ret = lang;
				break;
			}
		}

        return ret;
	}

    public static Language GetSystemLanguage() {
        // Unity's SystemLanguage name, e.g. "Russian", is handed to Utils.ToEnum together with a
        // default value.
        string line = GetOSLanguage();

		if ( Debug.isDebugBuild == true ) {
			Debug.Log( "Device language is " + line );
		}
		return Utils.ToEnum<Language>( line, Language.Chinese );
	}

    public static Language DetectLanguage( bool checkAvailable = true ) {
		return Languages.Language.Chinese;
	}

	public static bool IsMuslim() {
        return false;
	}

	private static string GetOSLanguage() {
		return Application.systemLanguage.ToString();
	}
}
