/*
 * Keeps the streams of one audio group and applies group volume and mute to them. At creation it
 * loads the group's volume and mute from PlayerPrefs. Pooled AudioSources live on a GameObject
 * kept across scene loads, and GetEmpty either reuses an idle pooled stream or adds a new source.
 * Name lookups, stopping and playing checks first scan the stream list, then pass a counter to
 * event listeners so they can add their own matches. Volume changes, whether direct or faded, push
 * volume times the group multiplier to each stream and to OnGroupVolumeChanged.
 */
#pragma warning disable 414
#pragma warning disable 618
#pragma warning disable 219
#pragma warning disable 162
using UnityEngine;
using System.Collections;
using UnityEngine.Audio;
using System;
using System.Collections.Generic;
using OBTAVEL;

namespace OBTAVEL.Audio
{
    public sealed class AudioStreamContainer
    {
        /// <summary>
        /// Listeners add to counter for each of their own sounds that match. The name is passed as
        /// null when the request covers every sound.
        /// </summary>
        public delegate void CounterCallback(string snd_name, ref int counter);
        public event CounterCallback OnSoundPlayingRequest, OnStopSound;
        public event Action<float> OnGroupVolumeChanged;
        public event Action<bool> OnGroupMuted;

        /// <summary>
        /// Every stream bound to this group, pooled and custom. The AudioStream constructor adds
        /// streams here, and they are removed only when a custom-source stream stops.
        /// </summary>
        List<AudioStream> elements = new List<AudioStream>();

        readonly GameObject src_parent;

        const string settings_volume_pref = "volume";
        const string settings_muted_pref = "muted";
        public readonly string stream_type_name;

        public readonly AudioGroupSettings group_settings;

        float volume;
        bool mute;
        bool solo_playing;
        Coroutine fadeVolumeAction;

        public AudioStreamContainer(AudioGroupSettings group_settings, string name)
        {
            stream_type_name = name;
            this.group_settings = group_settings;
            solo_playing = group_settings.isSoloGroup;

            // Keys join the pref name and the group name: a group named "Music" reads
            // "volumeMusic" and "mutedMusic". The defaults are full volume and unmuted.
            volume = PlayerPrefs.GetFloat(settings_volume_pref + name, 1);
            mute = PlayerPrefs.GetInt(settings_muted_pref + name, 0) == 1;

            src_parent = new GameObject("[" + name + "] AudioSources");
            UnityEngine.Object.DontDestroyOnLoad(src_parent);
        }

        /// <summary>
        /// Returns the first idle pooled stream, skipping custom-source streams. Otherwise it adds
        /// a new AudioSource to the parent object, and the new stream joins the list in its
        /// constructor, so the pool only grows.
        /// </summary>
        internal AudioStream GetEmpty()
        {
            for (int i = 0; i < elements.Count; i++)
            {
                if (!elements[i].custom_source && !elements[i].IsPlaying())
                    return elements[i];
            }

            AudioControllerBase.LogMessage("Creating new stream on group " + stream_type_name);

            return new AudioStream(src_parent.AddComponent<AudioSource>(), this, false);
        }

        /// <summary>
        /// Matches clip names ignoring case, stopping and counting each match; listeners then stop
        /// and count their own. An empty name stops nothing and returns 0.
        /// </summary>
        public int StopSound(string snd_name)
        {
            if (string.IsNullOrEmpty(snd_name))
                return 0;

            AudioControllerBase.LogMessage("StopSound " + snd_name);
              
            int counter = 0;

            for (int i = 0; i < elements.Count; i++)
            {
                if (elements[i].GetClipName().Equals(snd_name, StringComparison.OrdinalIgnoreCase))
                {
                    elements[i].Stop();
                    counter++;
                }
            }

            if (OnStopSound != null)
                OnStopSound(snd_name, ref counter);

            return counter;
        }

        /// <summary>
        /// True when any busy stream's clip name matches ignoring case, or when a listener reports
        /// a match.
        /// </summary>
        public bool IsSoundPlaying(string snd_name)
        {
            if (string.IsNullOrEmpty(snd_name))
                return false;

            int counter = 0;

            for (int i = 0; i < elements.Count; i++)
            {
                if (elements[i].IsPlaying() && snd_name.Equals(elements[i].GetClipName(), StringComparison.OrdinalIgnoreCase))
                {
                    counter++;
                }
            }

            if (OnSoundPlayingRequest != null)
                OnSoundPlayingRequest(snd_name, ref counter);

            return counter > 0;
        }

        /// <summary>
        /// Returns on the first busy stream without asking listeners. Listeners get a null name
        /// only when no stream is busy.
        /// </summary>
        public bool IsSoundPlayingAny()
        {
            for (int i = 0; i < elements.Count; i++)
            {
                if (elements[i].IsPlaying())
                    return true;
            }

            int counter = 0;

            if (OnSoundPlayingRequest != null)
                OnSoundPlayingRequest(null, ref counter);

            return counter > 0;
        }

        /// <summary>
        /// Stops every stream, then asks listeners, with a null name, to stop all of theirs.
        /// </summary>
        public void Release()
        {
            for (int i = 0; i < elements.Count; i++)
            {
                elements[i].Stop();
            }

            int counter = 0;

            if (OnStopSound != null)
                OnStopSound(null, ref counter);
        }

        public AudioStream GetPlaying(string snd_name)
        {
            if (string.IsNullOrEmpty(snd_name))
                return null;

            for (int i = 0; i < elements.Count; i++)
            {
                if (elements[i].IsPlaying() && snd_name.Equals(elements[i].GetClipName(), StringComparison.OrdinalIgnoreCase))
                {
                    return elements[i];
                }
            }

            return null;
        }

        /// <summary>
        /// Evaluated lazily: the busy check happens as the caller enumerates, not when this method
        /// is called.
        /// </summary>
        public IEnumerable<AudioStream> GetAllPlaying()
        {
            for (int i = 0; i < elements.Count; i++)
            {
                if (elements[i].IsPlaying())
                {
                    yield return elements[i];
                }
            }
        }

        internal void BindStream(AudioStream stream)
        {
            elements.Add(stream);
        }

        internal void UnbindStream(AudioStream stream)
        {
            elements.Remove(stream);
        }

        /// <summary>
        /// Streams muted on their own stay muted when the group is unmuted.
        /// </summary>
        public void Mute(bool param, bool save_settings = false)
        {
            mute = param;

            if (save_settings)
            {
                PlayerPrefs.SetInt(settings_muted_pref + stream_type_name, param ? 1 : 0);
                NextFrameCall.SavePrefs();
            }

            for (int i = 0; i < elements.Count; i++)
            {
                elements[i].OnGroupMute(param);
            }

            if (OnGroupMuted != null)
                OnGroupMuted(param);
        }

        public bool IsMusicLike()
        {
            return group_settings.isMusicLike;
        }
        public bool IsMuted()
        {
            return mute;
        }

        public float Volume
        {
            get
            {
                return volume;
            }
            set
            {
                SetVolume(value);
            }
        }

        /// <summary>
        /// Pushes volume times the group multiplier to each stream and listener; for example, 0.5
        /// with multiplier 0.8 gives 0.4. The field is stored last, so a listener reading Volume
        /// during the event still gets the old value.
        /// </summary>
        public void SetVolume(float volume, bool save_settings = false)
        {
            // A volume set directly ends a fade still running, so the fade can not overwrite it.
            CoroutineHandler.Stop(fadeVolumeAction);

            if (save_settings)
            {
                PlayerPrefs.SetFloat(settings_volume_pref + stream_type_name, volume);
                NextFrameCall.SavePrefs();
            }

            float new_vol = volume * group_settings.volume_multiplier;

            for (int i = 0; i < elements.Count; i++)
            {
                elements[i].OnGroupVolume(new_vol);
            }

            if (OnGroupVolumeChanged != null)
                OnGroupVolumeChanged(new_vol);

            this.volume = volume;    
        }

        /// <summary>
        /// Saves the target before the fade starts, so the stored setting is the final volume even
        /// if the fade is cut short. A zero or negative duration sets the volume at once.
        /// </summary>
        public void SetVolume(float volume, float duration, bool save_settings = false)
        {
            if (duration > 0)
            {
                if (save_settings)
                {
                    PlayerPrefs.SetFloat(settings_volume_pref + stream_type_name, volume);
                    NextFrameCall.SavePrefs();
                }

                CoroutineHandler.Stop(fadeVolumeAction);
                fadeVolumeAction = CoroutineHandler.Start(FadeGroupVolume(volume, duration));
            }
            else
            {
                SetVolume(volume, save_settings);
            }
        }

        /// <summary>
        /// The factor a stream multiplies its own volume by, the same value SetVolume pushes.
        /// </summary>
        public float VolumeMultiplierForStreams()
        {
            return this.volume * group_settings.volume_multiplier;
        }

        /// <summary>
        /// Only stored here; its initial value comes from the group settings.
        /// </summary>
        public bool Solo
        {
            get
            {
                return solo_playing;
            }
            set
            {
                solo_playing = value;
            }
        }

        /// <summary>
        /// Steps every 0.2 seconds of real time, so time scale does not slow it. Each step is a
        /// fifth of the per-second rate: going from 1 to 0.5 over 1 second gives a rate of 0.5, so
        /// each step is 0.1 and five steps finish the fade. The target is clamped to 0..1 first, so
        /// MoveTowards can reach it and the loop ends.
        /// </summary>
        IEnumerator FadeGroupVolume(float target, float duration)
        {
            target = Mathf.Clamp01(target);
            float multiplier = ((1f / duration) * Mathf.Abs(volume - target));
            float smoothingFragmentation = multiplier * 0.2f;

            while (volume != target)
            {
                volume = Mathf.MoveTowards(volume, target, smoothingFragmentation);

                float new_vol = volume * group_settings.volume_multiplier;

                for (int i = 0; i < elements.Count; i++)
                {
                    elements[i].OnGroupVolume(new_vol);
                }

                if (OnGroupVolumeChanged != null)
                    OnGroupVolumeChanged(volume * group_settings.volume_multiplier);

                yield return new WaitForSecondsRealtime(0.2f);
            }

            fadeVolumeAction = null;
        }
    }
}
