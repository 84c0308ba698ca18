// Stand-in for Unity's audio: a source plays its clip for the clip's length (divided by pitch)
// on the frame loop, so isPlaying, time and timeSamples move; AudioListener.pause holds every
// source that does not ignore it. Nothing is heard: each clip that starts is announced instead.
using System;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public sealed class AudioClip : Object
    {
        float length_value = 1f;

        public float length { get { return length_value; } }

        public int frequency { get { return 44100; } }

        /// <summary>A clip from a file: a WAV file's own length, otherwise one second (a blank
        /// placeholder).</summary>
        internal static AudioClip FromFile(string file)
        {
            var clip = new AudioClip();
            try
            {
                var data = File.ReadAllBytes(file);
                if (data.Length > 44 && data[0] == 'R' && data[1] == 'I' && data[8] == 'W')
                {
                    int byte_rate = BitConverter.ToInt32(data, 28);
                    if (byte_rate > 0)
                        clip.length_value = (data.Length - 44) / (float)byte_rate;
                }
            }
            catch (IOException) { }
            return clip;
        }
    }

    public static class AudioListener
    {
        public static bool pause;
        public static float volume = 1f;
    }

    public sealed class AudioSource : Behaviour
    {
        [NonSerialized] bool playing, paused;
        [NonSerialized] float position;

        public AudioClip clip;
        public float volume = 1f;
        public float pitch = 1f;
        public bool loop, mute, ignoreListenerPause, playOnAwake = true;
        public Audio.AudioMixerGroup outputAudioMixerGroup;

        /// <summary>Called with each clip that starts playing.</summary>
        public static event Action<AudioSource> clipStarted;

        public bool isPlaying { get { return playing && !paused && !Held; } }

        bool Held { get { return AudioListener.pause && !ignoreListenerPause; } }

        public float time
        {
            get { return position; }
            set { position = clip == null ? 0f : Mathf.Clamp(value, 0f, clip.length); }
        }

        public int timeSamples { get { return clip == null ? 0 : (int)(position * clip.frequency); } }

        public void Play()
        {
            if (clip == null)
                return;
            playing = true;
            paused = false;
            position = 0f;
            clipStarted?.Invoke(this);
        }

        public void Stop()
        {
            playing = paused = false;
            position = 0f;
        }

        public void Pause() { paused = true; }

        public void UnPause() { paused = false; }

        internal static void UpdateAll()
        {
            foreach (var source in EngineLoop.LiveComponents().OfType<AudioSource>().ToArray())
                if (source.isPlaying)
                    source.Tick(Time.unscaledDeltaTime * Mathf.Abs(source.pitch));
        }

        void Tick(float delta)
        {
            position += delta;
            if (position + 1e-4f < clip.length)
                return;
            if (loop && clip.length > 0f)
                position %= clip.length;
            else
                Stop();
        }
    }
}

namespace UnityEngine.Audio
{
    public class AudioMixerGroup : Object { }
}
