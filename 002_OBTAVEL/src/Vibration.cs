using UnityEngine;

namespace OBTAVEL
{
    /// <summary>
    /// Haptic pulses on phones, which the player may switch off.
    /// </summary>
    public static class Vibration
    {
        private static bool enabled = true;

        public static bool IsAllowPlatform(RuntimePlatform platform)
        {
            return platform == RuntimePlatform.Android || platform == RuntimePlatform.IPhonePlayer;
        }

        public static bool IsEnabled()
        {
            return enabled;
        }

        /// <summary>
        /// Holds for this run: the code names no PlayerPrefs key to save it under.
        /// </summary>
        public static void SetEnabled(bool enabled, bool save_settings)
        {
            Vibration.enabled = enabled;
        }

        /// <summary>
        /// One pulse of the device's own length (Handheld gives no other).
        /// </summary>
        public static void Vibrate(int milliseconds)
        {
            if (enabled && IsAllowPlatform(Application.platform))
                Handheld.Vibrate();
        }
    }
}
