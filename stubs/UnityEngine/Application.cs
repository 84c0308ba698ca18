// Stand-in for UnityEngine.Application: the Android player, with its data folders under the
// working folder; OpenURL is printed.
using System;
using System.IO;

namespace UnityEngine
{
    public enum RuntimePlatform
    {
        OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13
    }

    public enum SystemLanguage
    {
        Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English, Estonian, Faroese,
        Finnish, French, German, Greek, Hebrew, Hungarian, Icelandic, Indonesian, Italian, Japanese, Korean, Latvian, Lithuanian,
        Norwegian, Polish, Portuguese, Romanian, Russian, SerboCroatian, Slovak, Slovenian, Spanish, Swedish, Thai, Turkish,
        Ukrainian, Vietnamese, ChineseSimplified, ChineseTraditional, Unknown
    }

    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);

        /// <summary>Every log line; the console gets it unless console output is off.</summary>
        public static event LogCallback logMessageReceived;

        public static bool logToConsole = true;

        internal static void Log(string condition, string stack_trace, LogType type)
        {
            if (logToConsole)
                Console.WriteLine(type == LogType.Log ? condition : type + ": " + condition);
            logMessageReceived?.Invoke(condition, stack_trace, type);
        }

        public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }

        public static bool isMobilePlatform { get { return true; } }

        public static bool isEditor { get { return false; } }

        public static bool isPlaying { get { return true; } }

        public static string identifier { get { return "com.OBTAVEL.Game"; } }

        public static string version { get { return "1.0"; } }

        public static string unityVersion { get { return "2019.4.0f1"; } }

        /// <summary>
        /// Always English here; Unity reports the device's language.
        /// </summary>
        public static SystemLanguage systemLanguage { get { return SystemLanguage.English; } }

        public static int targetFrameRate { get; set; } = -1;

        public static string streamingAssetsPath { get { return Folder("StreamingAssets"); } }

        public static string temporaryCachePath { get { return Folder("Cache"); } }

        static string Folder(string name) { return Path.Combine(Directory.GetCurrentDirectory(), "PlayerData", name); }

        public static void OpenURL(string url) { Log("[url] " + url, string.Empty, LogType.Log); }

        /// <summary>
        /// Only a log line is written and play goes on; Unity closes the player here.
        /// </summary>
        public static void Quit() { Log("[quit]", string.Empty, LogType.Log); }
    }
}
