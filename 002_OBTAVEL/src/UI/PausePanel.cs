using UnityEngine;

namespace OBTAVEL
{
    /// <summary>
    /// The framework component that OBTAVEL.Linker.PausePanel derives from for older scenes; the game
    /// calls none of its members.
    /// </summary>
    public class PausePanel : MonoBehaviour
    {
    }
}
