using UnityEngine;

namespace OBTAVEL.Audio
{
    /// <summary>
    /// The static entry to the audio: one AudioStreamContainer per entry of the settings'
    /// audio_groups, in their order, with clips found by name through LocalizationManager.
    /// </summary>
    public class AudioControllerBase
    {
        const string log_prefix = "AudioController: ";

        static AudioStreamContainer[] containers;

        /// <summary>
        /// The groups, built at first use; each reads its saved volume and mute.
        /// </summary>
        internal static AudioStreamContainer[] GetContainers()
        {
            if (containers == null)
            {
                AudioGroupSettings[] settings = OBTAVELSettings.settings.audio_groups;
                containers = new AudioStreamContainer[settings.Length];

                for (int i = 0; i < settings.Length; i++)
                {
                    containers[i] = new AudioStreamContainer(settings[i], AudioGroupSettings.GetDefaultNameGroup(i));
                }
            }

            return containers;
        }

        internal static AudioStreamContainer GetContainer(int index)
        {
            return GetContainers()[index];
        }

        public static AudioHandler Play(string clip)
        {
            return new AudioHandler(new[] { clip });
        }

        /// <summary>
        /// The clips play one after another.
        /// </summary>
        public static AudioHandler Play(string[] clips)
        {
            return new AudioHandler(clips);
        }

        /// <summary>
        /// Plays a voice line and returns the seconds it will play, 0 when it is not found.
        /// </summary>
        public static float PlayVoice(string name, float volume = 1, bool loop = false)
        {
            return PlayInGroup(name, AudioGroupSettings.VOICE, volume, loop);
        }

        public static PlayingSound PlayMusic(string name, float volume, bool loop)
        {
            return PlayInGroup(name, AudioGroupSettings.MUSIC, volume, loop);
        }

        protected static PlayingSound PlayInGroup(string name, int group, float volume, bool loop)
        {
            AudioHandler handler = Play(name);
            handler.group = group;
            handler.volume = volume;
            handler.loop = loop;
            return handler.Start();
        }

        /// <summary>
        /// Stops the sound, its name in any case, in every group; returns the count stopped.
        /// </summary>
        public static int StopSound(string name)
        {
            int counter = 0;

            foreach (AudioStreamContainer container in GetContainers())
            {
                counter += container.StopSound(name);
            }

            return counter;
        }

        /// <summary>
        /// Stops the voices only, or every group but the music-like ones.
        /// </summary>
        public static void Release(bool onlyVoices)
        {
            AudioStreamContainer[] all = GetContainers();

            for (int i = 0; i < all.Length; i++)
            {
                if (onlyVoices ? i == AudioGroupSettings.VOICE : !all[i].IsMusicLike())
                    all[i].Release();
            }
        }

        public static void MuteAllStreams(bool mute, bool save_settings)
        {
            foreach (AudioStreamContainer container in GetContainers())
            {
                container.Mute(mute, save_settings);
            }
        }

        public static void SetSoundsVolume(float volume)
        {
            GetContainer(AudioGroupSettings.FX).SetVolume(volume);
        }

        /// <summary>
        /// False when the player is not playing, so waits on sounds end; a listener pause holds a
        /// sound, which keeps it playing, so such waits hold until the pause ends.
        /// </summary>
        public static bool IsValidPlay()
        {
            return Application.isPlaying;
        }

        /// <summary>
        /// Errors always; other messages only with the settings' audio_controller_debug.
        /// </summary>
        public static void LogMessage(string msg, bool error = false)
        {
            if (error)
                Debug.LogError(log_prefix + msg);
            else if (OBTAVELSettings.settings.audio_controller_debug)
                Debug.Log(log_prefix + msg);
        }
    }
}
