using System;
using UnityEngine;
using Object = System.Object;

namespace OBTAVEL.Linker
{
    /// <summary>
    /// Empty subclasses that expose the OBTAVEL settings types under the Linker namespace.
    /// </summary>
    public class EditorOBTAVELSettingsData : OBTAVEL.EditorOBTAVELSettingsData { }

    public class ProjectSettingsContainer : OBTAVELSettingsData { }
}
