using UnityEngine;

namespace OBTAVEL
{
    /// <summary>
    /// Haptic pulses on phones, which the player may switch off.
    /// </summary>
    public static class Vibration
    {
        private const string settings_vibration_pref = "vibration";
        private static bool enabled = PlayerPrefs.GetInt(settings_vibration_pref, 1) == 1;

        public static bool IsAllowPlatform(RuntimePlatform platform)
        {
            return platform == RuntimePlatform.Android || platform == RuntimePlatform.IPhonePlayer;
        }

        public static bool IsEnabled()
        {
            return enabled;
        }

        /// <summary>
        /// save_settings keeps the choice in PlayerPrefs, read back at start.
        /// </summary>
        public static void SetEnabled(bool enabled, bool save_settings)
        {
            Vibration.enabled = enabled;
            if (save_settings)
                PlayerPrefs.SetInt(settings_vibration_pref, enabled ? 1 : 0);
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
