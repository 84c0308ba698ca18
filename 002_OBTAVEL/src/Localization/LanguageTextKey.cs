using UnityEngine;
using UnityEngine.UI;

namespace OBTAVEL.Localization
{
    /// <summary>
    /// Shows the language text of its key in the Text on the same object, and again whenever a
    /// language finishes loading.
    /// </summary>
    [RequireComponent(typeof(Text))]
    public class LanguageTextKey : MonoBehaviour
    {
        [LocalizedTextKey]
        public string key;

        private void OnEnable()
        {
            Refresh();
            LocalizationManager.OnLanguageLoaded += Refresh;
        }

        private void OnDisable()
        {
            LocalizationManager.OnLanguageLoaded -= Refresh;
        }

        public void Refresh(Languages.Language any_lang = default(Languages.Language))
        {
            GetComponent<Text>().text = LocalizationManager.GetString(key);
        }
    }
}
