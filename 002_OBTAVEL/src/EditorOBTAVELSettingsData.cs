using UnityEngine;

namespace OBTAVEL
{
    /// <summary>
    /// The editor-side settings asset; a player reads nothing from it.
    /// </summary>
    public class EditorOBTAVELSettingsData : ScriptableObject
    {
    }
}
