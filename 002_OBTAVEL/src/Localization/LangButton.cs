using UnityEngine;

namespace OBTAVEL.Localization
{
    /// <summary>
    /// The framework component that OBTAVEL.Linker.LangButton derives from for older scenes; the game
    /// calls none of its members.
    /// </summary>
    public class LangButton : MonoBehaviour
    {
    }
}
