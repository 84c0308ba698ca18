using System;

namespace OBTAVEL
{
    /// <summary>
    /// Marks a Linker component: a subclass kept only so that scenes referring to the old Linker
    /// class still load; it adds nothing to its base.
    /// </summary>
    [Serializable]
    public class LinkerWarning
    {
    }
}
