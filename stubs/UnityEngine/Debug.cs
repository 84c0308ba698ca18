// Stand-in for UnityEngine.Debug: every log line goes to the console and to
// Application.logMessageReceived.
using System;

namespace UnityEngine
{
    public enum LogType { Error, Assert, Warning, Log, Exception }

    public static class Debug
    {
        /// <summary>The player runs as a development build.</summary>
        public static bool isDebugBuild { get { return true; } }

        public static void Log(object message) { Write(message, LogType.Log); }

        /// <summary>
        /// The context is ignored; Unity attaches it to the log entry so the editor can point to
        /// that object.
        /// </summary>
        public static void Log(object message, Object context) { Write(message, LogType.Log); }

        public static void LogWarning(object message) { Write(message, LogType.Warning); }

        public static void LogWarning(object message, Object context) { Write(message, LogType.Warning); }

        public static void LogError(object message) { Write(message, LogType.Error); }

        public static void LogError(object message, Object context) { Write(message, LogType.Error); }

        public static void LogException(Exception exception)
        {
            Application.Log(exception.GetType().Name + ": " + exception.Message, exception.StackTrace, LogType.Exception);
        }

        static void Write(object message, LogType type) { Application.Log(message == null ? "Null" : message.ToString(), string.Empty, type); }
    }
}
