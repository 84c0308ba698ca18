using UnityEngine;

namespace OBTAVEL.Localization
{
    /// <summary>
    /// The framework component that OBTAVEL.Linker.LanguageTextKey derives from for older scenes;
    /// the game calls none of its members.
    /// </summary>
    public class LanguageTextKey : MonoBehaviour
    {
    }
}
