// Part of the player: the set-up of every scene the game enters, as the scene files would hold
// them. Each scene is a public static method of this class named after the scene, in its own file.
using System.Reflection;
using System.Runtime.ExceptionServices;
using UnityEngine.SceneManagement;

namespace Player
{
    public static partial class SceneSetups
    {
        public static void RegisterAll()
        {
            foreach (var method in typeof(SceneSetups).GetMethods(BindingFlags.Public | BindingFlags.Static | BindingFlags.DeclaredOnly))
                if (method.Name != nameof(RegisterAll))
                    SceneManager.Register(method.Name, () => Build(method));
        }

        static void Build(MethodInfo setup)
        {
            try
            {
                setup.Invoke(null, null);
            }
            catch (TargetInvocationException e)
            {
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }
        }
    }
}
