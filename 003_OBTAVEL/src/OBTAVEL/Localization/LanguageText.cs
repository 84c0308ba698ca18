/*
 * Fills the required UI Text with the localized string keyed by the chosen alias name. It
 * refreshes on enable and whenever a language finishes loading.
 */
using System;
using UnityEngine;
using OBTAVEL.Localization;
using UnityEngine.UI;

namespace OBTAVEL.Localization
{
    [RequireComponent(typeof(Text)), AddComponentMenu("UI/OBTAVEL/Localized Text Enum Key")]
    public class LanguageText : MonoBehaviour
    {
        public enum AliasNames
        {
            play_btn
        }

        public AliasNames alias = AliasNames.play_btn;

        private void OnEnable()
        {
            Refresh();
            // Paired with the removal in OnDisable, so disabled texts stop updating.
            LocalizationManager.OnLanguageLoaded += Refresh;
        }

        private void OnDisable()
        {
            LocalizationManager.OnLanguageLoaded -= Refresh;
        }

        /// <summary>
        /// The language argument is not read; its default lets the method be called bare and still
        /// fit the event.
        /// </summary>
        public void Refresh(Languages.Language any_lang = default(Languages.Language))
        {
            GetComponent<Text>().text = LocalizationManager.GetString(alias.ToString());
        }
    }
}
