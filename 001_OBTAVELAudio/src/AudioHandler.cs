using UnityEngine;
using UnityEngine.Audio;
using System;
using System.Collections.Generic;

namespace OBTAVEL.Audio
{
    /// <summary>
    /// A play request from AudioControllerBase.Play: the clips found by name and what the stream
    /// takes from it; Start plays it in its group.
    /// </summary>
    public sealed class AudioHandler
    {
        internal readonly List<AudioClip> audio_clips = new List<AudioClip>();

        internal int group = AudioGroupSettings.FX;
        internal float volume = 1;
        internal float pitch = 1;
        internal float start_time;
        internal bool loop;
        internal bool ignore_pause;
        internal bool allow_duplicate = true;
        // The stream watches for the clip's end and stops itself.
        internal bool managed_call_stop = true;
        internal AudioMixerGroup mixer_group;
        internal Action complete_action;
        internal Action stop_action;

        /// <summary>
        /// A name not found is logged as an error and left out.
        /// </summary>
        internal AudioHandler(string[] clip_names)
        {
            foreach (string name in clip_names)
            {
                AudioClip clip;

                if (LocalizationManager.TryGetSound(name, out clip))
                    audio_clips.Add(clip);
                else
                    AudioControllerBase.LogMessage("Sound [" + name + "] is not found", true);
            }
        }

        /// <summary>
        /// The group by its index in the settings' audio_groups, e.g. StreamGroup.VOICE.
        /// </summary>
        public AudioHandler Group(Enum group)
        {
            this.group = Convert.ToInt32(group);
            return this;
        }

        public AudioHandler Loop(bool loop)
        {
            this.loop = loop;
            return this;
        }

        public bool Loop()
        {
            return loop;
        }

        /// <summary>
        /// False skips the play while the same clip already plays in the group.
        /// </summary>
        public AudioHandler AllowDuplicate(bool allow)
        {
            allow_duplicate = allow;
            return this;
        }

        public AudioHandler IgnorePause(bool ignore)
        {
            ignore_pause = ignore;
            return this;
        }

        /// <summary>
        /// Plays on an idle stream of the group; a solo group stops its other sounds first. Gives
        /// the empty PlayingSound when there is nothing to play.
        /// </summary>
        public PlayingSound Start()
        {
            if (audio_clips.Count == 0)
                return new PlayingSound();

            AudioStreamContainer container = AudioControllerBase.GetContainer(group);

            if (!allow_duplicate && container.IsSoundPlaying(audio_clips[0].name))
                return new PlayingSound();

            if (container.Solo)
                container.Release();

            return container.GetEmpty().Play(this, audio_clips.Count == 1);
        }

        /// <summary>
        /// Starts the sound; yielding the result waits for its end.
        /// </summary>
        public PlayingSound Wait()
        {
            return Start();
        }

        internal float CalculateFullLength()
        {
            float length = 0;

            foreach (AudioClip clip in audio_clips)
            {
                length += clip.length;
            }

            return length / Mathf.Abs(pitch);
        }
    }
}
