using UnityEngine;

namespace OBTAVEL
{
    /// <summary>
    /// The global pause: time stands still and the audio listener is paused (sounds that ignore
    /// the listener pause play on).
    /// </summary>
    public static class PauseManager
    {
        private static bool paused;

        public static bool IsPaused()
        {
            return paused;
        }

        public static void SetPause(bool pause)
        {
            paused = pause;
            Time.timeScale = pause ? 0f : 1f;
            AudioListener.pause = pause;
        }

        public static void TogglePause()
        {
            SetPause(!paused);
        }
    }
}
