using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace OBTAVEL.Core
{
    /// <summary>
    /// Calls every [AwakeStatic] method once when the application starts; those that keep on
    /// scene unload are called again after each later scene load. A method skipped through
    /// AwakeStatic.Done (static initialization off in the settings) is passed over quietly.
    /// </summary>
    public static class AwakeStaticInitializer
    {
        private static readonly List<MethodInfo> kept_methods = new List<MethodInfo>();

        [RuntimeInitializeOnLoadMethod(RuntimeInitializeLoadType.BeforeSceneLoad)]
        private static void Initialize()
        {
            foreach (Type type in typeof(AwakeStaticInitializer).Assembly.GetTypes())
            {
                foreach (MethodInfo method in type.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    AwakeStaticAttribute attribute = method.GetCustomAttribute<AwakeStaticAttribute>();
                    if (attribute == null)
                        continue;
                    if (attribute.keep_on_scene_unload)
                        kept_methods.Add(method);
                    Call(method);
                }
            }

            if (kept_methods.Count > 0)
                SceneManager.sceneLoaded += (scene, mode) => kept_methods.ForEach(Call);
        }

        private static void Call(MethodInfo method)
        {
            try
            {
                method.Invoke(null, null);
            }
            catch (TargetInvocationException ex)
            {
                if (!(ex.InnerException is AwakeStatic.SkipAwakeStatic))
                    Utils.LogException(ex.InnerException, "AwakeStatic " + method.DeclaringType + "." + method.Name + ":");
            }
        }
    }
}
