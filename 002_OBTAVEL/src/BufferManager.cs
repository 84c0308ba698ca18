using System;
using System.Collections.Generic;

namespace OBTAVEL
{
    /// <summary>
    /// Values shared between scenes for as long as the application runs, by key; a key that was
    /// never set gives default(T).
    /// </summary>
    public static class BufferManager
    {
        private static readonly Dictionary<Enum, object> vars = new Dictionary<Enum, object>();

        public static T GetVar<T>(Enum key)
        {
            object value;
            return vars.TryGetValue(key, out value) ? (T)value : default(T);
        }

        public static void SetVar<T>(Enum key, T value)
        {
            vars[key] = value;
        }
    }
}
