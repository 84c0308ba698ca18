// Part of the player: registers the set-up of every scene the game enters, as the scene files
// would hold them.
using UnityEngine.SceneManagement;

namespace Player
{
    public static partial class SceneSetups
    {
        public static void RegisterAll()
        {
        }
    }
}
