using UnityEngine;

namespace OBTAVEL
{
    /// <summary>
    /// The framework component that OBTAVEL.Linker.SettingsPanel derives from for older scenes; the game
    /// calls none of its members.
    /// </summary>
    public class SettingsPanel : MonoBehaviour
    {
    }
}
