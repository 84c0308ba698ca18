using System;

namespace OBTAVEL.Engine
{
    /// <summary>
    /// Wraps a caught exception with the place it was caught, for Debug.LogException.
    /// </summary>
    public class CatchedException : Exception
    {
        public CatchedException(string prefix, Exception inner) : base(prefix + " " + inner.Message, inner) { }

        public override string StackTrace
        {
            get { return InnerException.StackTrace; }
        }
    }
}
