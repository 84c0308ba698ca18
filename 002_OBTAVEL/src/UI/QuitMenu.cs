using UnityEngine;

namespace OBTAVEL
{
    /// <summary>
    /// The framework component that OBTAVEL.Linker.QuitMenu derives from for older scenes; the game
    /// calls none of its members.
    /// </summary>
    public class QuitMenu : MonoBehaviour
    {
    }
}
