using OBTAVEL.Utility;
using UnityEngine;

namespace OBTAVEL
{
    /// <summary>
    /// Settings helpers that differ between the editor and a player; in a player the target
    /// platform is the running one and a missing settings asset is created in memory.
    /// </summary>
    public static class EditorOBTAVELSettings
    {
        public static RuntimePlatform GetTargetPlatform()
        {
            return Application.platform;
        }

        /// <summary>
        /// Creates the settings asset of the named type (the settings base is abstract).
        /// </summary>
        public static T CreateAsset<T>(string assetPath, string typeName) where T : ScriptableObject
        {
            System.Type type = UsedAssemblies.TryGetType(UsedAssemblies.custom, typeName);
            if (type == null)
            {
                Debug.LogError("EditorOBTAVELSettings: type " + typeName + " for " + assetPath + " not found");
                return null;
            }
            return (T)ScriptableObject.CreateInstance(type);
        }
    }
}
