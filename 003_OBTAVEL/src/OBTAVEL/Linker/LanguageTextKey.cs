/*
 * Subclasses the localization LanguageTextKey, adding a LinkerWarning field and an empty
 * component-menu path.
 */
using System.Runtime.CompilerServices;
using OBTAVEL;
using UnityEngine;
using OBTAVEL.Localization;

namespace OBTAVEL.Linker
{
    [AddComponentMenu("")]
    public class LanguageTextKey : OBTAVEL.Localization.LanguageTextKey
    {
        public LinkerWarning lm;
    }
}
