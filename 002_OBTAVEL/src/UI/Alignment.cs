using UnityEngine;

namespace OBTAVEL
{
    /// <summary>
    /// The framework component that OBTAVEL.Linker.Alignment derives from for older scenes; the game
    /// calls none of its members.
    /// </summary>
    public class Alignment : MonoBehaviour
    {
    }
}
