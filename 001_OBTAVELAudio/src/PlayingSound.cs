/*
 * Handle returned for a started sound, letting callers read and change it through chained calls
 * and wait on it in a coroutine. It keeps the stream only while the sound plays, by subscribing
 * Dispose to the stream's OnStop. Once that runs, every getter returns a default and every setter
 * does nothing, so a pooled stream reused for another sound can not be changed through an old
 * handle. In debug builds, such late access logs a warning.
 */
using UnityEngine;
using UnityEngine.Audio;
using System.Collections;
using System;

namespace OBTAVEL.Audio
{
    public sealed class PlayingSound : IEnumerator, IDisposable
    {
        const string log_prefix = "AudioController: ";

        AudioStream stream;
        readonly float audio_length;
        bool isPlaying;

        /// <summary>
        /// Set only when the handle starts playing, so handles that never played log nothing on
        /// access.
        /// </summary>
        public bool allowWarnings;

        /// <summary>
        /// A handle that never played. Its getters give defaults, and OnComplete or OnStop run the
        /// given action at once.
        /// </summary>
        internal PlayingSound()
        {

        }
        internal PlayingSound(AudioStream stream, float audio_length)
        {
            if (stream != null && stream.IsPlaying())
            {
                this.stream = stream;
                this.isPlaying = true;
                allowWarnings = true;
                stream.OnStop += Dispose;
            }

            // Stored even when the stream is not playing, so Length still reports it.
            this.audio_length = audio_length;
        }

        public bool IsPlaying()
        {
            return isPlaying;
        }
        public bool IsSequence()
        {
            return isPlaying && stream.IsSequence();
        }
        public bool IsPaused()
        {
            return CheckAllow() && stream.IsPaused();
        }

        public float Volume()
        {
            if (!CheckAllow())
                return 1;

            return stream.volume;
        }

        public bool Mute()
        {
            return CheckAllow() && stream.mute;
        }

        public bool Loop()
        {
            return CheckAllow() && stream.loop;
        }

        public bool IgnoreListenerPause()
        {
            return CheckAllow() && stream.ignoreListenerPause;
        }

        public AudioClip Clip()
        {
            return isPlaying ? stream.GetClip() : null;
        }

        public float Length()
        {
            return audio_length;
        }

        /// <summary>
        /// For a sequence, this gives the full length computed at Play, not the time remaining.
        /// </summary>
        public float TimeLeft()
        {
            if (!CheckAllow())
                return 0;

            if (IsSequence())
                return audio_length;

            return stream.timeLeft;
        }

        /// <summary>
        /// Returns 0 if not allowed for playback
        /// </summary>
        public float Time()
        {
            return CheckAllow() ? stream.time : 0;
        }

        public AudioStream GetStream()
        {
            return CheckAllow()? stream: null;
        }

        public PlayingSound GetStream(out AudioStream result)
        {
            result = CheckAllow() ? stream : null;
            return this;
        }

        /// <summary>
        /// A negative volume is treated as full volume, 1.
        /// </summary>
        public PlayingSound Volume(float volume)
        {
            if (volume < 0)
                volume = 1;

            if (CheckAllow())
                stream.volume = volume;
            return this;
        }

        public PlayingSound Loop(bool loop)
        {
            if (CheckAllow())
                stream.loop = loop;
            return this;
        }


        public PlayingSound Mute(bool mute)
        {
            if (CheckAllow())
                stream.mute = mute;
            return this;
        }

        public PlayingSound Pitch(float pitch)
        {
            if (CheckAllow())
                stream.pitch = pitch;
            return this;
        }

        /// <summary>
        /// Adds to the stream's OnComplete alongside the handler's own action. On a finished handle
        /// the action runs at once, so code waiting for completion still continues.
        /// </summary>
        public PlayingSound OnComplete(Action complete_action)
        {
            if (CheckAllow())
                stream.OnComplete += complete_action;
            else if (complete_action != null)
                complete_action();

            return this;
        }

        public PlayingSound OnStop(Action stop_action)
        {
            if (CheckAllow())
                stream.OnStop += stop_action;
            else if (stop_action != null)
                stop_action();

            return this;
        }

        public PlayingSound MixerGroup(AudioMixerGroup mixer_group)
        {
            if (CheckAllow())
                stream.outputMixerGroup = mixer_group;

            return this;
        }
        public PlayingSound Time(float time)
        {
            if (CheckAllow())
                stream.time = time;

            return this;
        }

        public PlayingSound Wait()
        {
            return this;
        }

        public PlayingSound Stop()
        {
            if (isPlaying)
            {
                stream.Stop();
            }
            return this;
        }
        public PlayingSound Stop(float fade_duration)
        {
            if (isPlaying)
            {
                stream.Stop(fade_duration);
            }
            return this;
        }

        public PlayingSound Pause(bool paused)
        {
            if (CheckAllow())
                stream.Pause(paused);
            
            return this;
        }

        /// <summary>
        /// Runs from the stream's OnStop. Detaching in both directions ends the handle's access to
        /// the stream.
        /// </summary>
        public void Dispose()
        {
            if(stream!=null)
                stream.OnStop -= Dispose;

            isPlaying = false;
            stream = null;
        }

        /// <summary>
        /// Only streams built around a caller's source give that source out; pooled sources are not
        /// returned.
        /// </summary>
        public bool TryGetSource(out AudioSource custom_source)
        {
            if (CheckAllow() && stream.custom_source)
            {
                custom_source = stream.GetSource();
                return true;
            }

            custom_source = null;
            return false;
        }

        bool CheckAllow()
        {
            if (isPlaying)
                return true;
            
            if(Debug.isDebugBuild && allowWarnings)
                Debug.LogWarning(log_prefix+"Can not access the stream because it is already completed!");
           
            return false;
        }

        object IEnumerator.Current { get { return null; } }
        /// <summary>
        /// Lets a coroutine yield on the handle: it keeps waiting while the sound plays and
        /// AudioControllerBase.IsValidPlay holds.
        /// </summary>
        bool IEnumerator.MoveNext() { return isPlaying && AudioControllerBase.IsValidPlay(); }
        void IEnumerator.Reset() { }

        /// <summary>
        /// Converts to the time left, so a finished handle gives 0.
        /// </summary>
        public static implicit operator float(PlayingSound handler)
        {
           return handler.TimeLeft();
        }
    }
}
