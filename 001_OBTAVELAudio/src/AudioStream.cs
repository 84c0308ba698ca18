/*
 * Wraps one AudioSource as a reusable playback slot that a container hands out and reaches through
 * for group volume and mute. Play copies an AudioHandler's settings onto the source and then takes
 * one of two paths: it plays the first clip, with a coroutine watching for its natural end, or it
 * hands the clips to an AudioSequenceStream. Either way it returns a PlayingSound handle. The end
 * of playback runs through CompleteStream, which fires OnComplete and then Stop; Stop clears the
 * busy flag, releases the clip and fires OnStop. While the stream belongs to a container, its
 * effective volume and mute combine its own setting with the group's.
 */
#pragma warning disable 414
#pragma warning disable 618
#pragma warning disable 219
#pragma warning disable 162
using UnityEngine;
using System.Collections;
using UnityEngine.Audio;
using System;

namespace OBTAVEL.Audio
{
    public sealed class AudioStream
    {
        /// <summary>
        /// Play, Stop and Pause test this with Unity's bool conversion, which is false for a
        /// destroyed object.
        /// </summary>
        AudioSource src;
        /// <summary>
        /// The group this stream is listed in. It is set to null when a custom-source stream stops,
        /// and after that group volume and mute no longer reach it.
        /// </summary>
        AudioStreamContainer container;

        // prefs
        float volume_self = 1;
        bool paused;
        /// <summary>
        /// True from Play until Stop. IsPlaying reports this flag, and a pooled stream can only be
        /// handed out again while it is false.
        /// </summary>
        bool busy;
        /// <summary>
        /// Mute set on this stream alone. While it is set, a group unmute does not reach the
        /// source.
        /// </summary>
        bool mute_self;

        /// <summary>
        /// Marks a stream built around a caller's AudioSource. The container never hands such a
        /// stream out again, and Stop unbinds it from the container.
        /// </summary>
        internal bool custom_source;

        // events
        public event Action OnComplete;
        public event Action OnStop;

        // timers
        Coroutine sound_stop_monitor;
        /// <summary>
        /// Non-null only while a multi-clip sequence plays. It decides whether loop reads and
        /// writes go to the sequence or to the source.
        /// </summary>
        AudioSequenceStream sequence_playing;

        Coroutine smooth_volume_change_action;

        /// <summary>
        /// Registers itself with the container at once, so every stream built here is in the
        /// container's list for group volume, mute and lookups.
        /// </summary>
        internal AudioStream(AudioSource src, AudioStreamContainer container, bool custom_source)
        {
            this.src = src;
            this.src.playOnAwake =false;
            this.custom_source = custom_source;
            this.container = container;
            container.BindStream(this);
        }

        /// <summary>
        /// Resets all per-play state, because a pooled stream may still carry settings from its
        /// previous sound. The handler's callbacks replace, rather than join, those left from that
        /// earlier use. With firstOnly set, the first clip plays directly; otherwise a sequence is
        /// set up and the returned length is the handler's full length.
        /// </summary>
        internal PlayingSound Play(AudioHandler handler, bool firstOnly)
        {
            if (!src)
            {
                LogMessage("Play is called on null AudioSource", true);
                // Returns a handle that is not playing, so its setters do nothing and its
                // callbacks run at once.
                return new PlayingSound();
            }

            OnComplete = handler.complete_action;
            OnStop = handler.stop_action;

            src.ignoreListenerPause = handler.ignore_pause;

            src.outputAudioMixerGroup = handler.mixer_group;
            src.pitch = handler.pitch;

            // Group mute is copied here and mute_self is then cleared, so a stream played again
            // starts unmuted unless its group is muted.
            src.mute = container.IsMuted();

            busy = true;
            paused = false;

            mute_self = false;
            // Goes through the volume setter, so the group multiplier applies. For example,
            // handler volume 0.5 with a group factor of 0.8 gives a source volume of 0.4.
            volume = handler.volume;
           
            float length = 0;

            if (firstOnly)
            {
                length = handler.audio_clips[0].length;

                src.loop = handler.Loop();
                src.clip = handler.audio_clips[0];

                if (handler.start_time > 0)
                {
                    // A start time past the clip's end wraps round: start_time 5 on a 3 second
                    // clip starts playback at 2 seconds.
                    src.time = handler.start_time % length;
                }
                else
                {
                    src.time = 0;
                }

                src.Play();

                // calculate stream length
                length /= Mathf.Abs(handler.pitch);

                // set up stop timer
                if (!handler.Loop())
                {
                    if(handler.managed_call_stop)
                        StartSoundStopMonitor();
                }

                LogClip("Play");
            }
            else
            {
                // Play on the source is not called on this path; the AudioSequenceStream built
                // below receives this stream and the handler instead.
                length = handler.CalculateFullLength();

                src.loop = false;
                src.time = 0;

                sequence_playing = new AudioSequenceStream(this, handler);

                if (OBTAVEL.OBTAVELSettings.settings.audio_controller_debug)
                    LogMessage("Playing sequence " + handler.audio_clips.ConvertToString());
            }

            // The handle subscribes to OnStop when it is built. It must therefore be created after
            // OnStop was assigned above, or that assignment would drop its subscription.
            return new PlayingSound(this, length);
        }

        public bool ignoreListenerPause { get { return src.ignoreListenerPause; } }

        public float timeLeft
        {
            get
            {
                if (!busy)
                    return 0;

                // Remaining time is scaled by pitch: a 10 second clip at time 4 and pitch 2 has 3
                // seconds left. An idle stream reports 0.
                return (src.clip.length - src.time) / src.pitch;
            }
        }

        public float volume
        {
            get
            {
                return volume_self;
            }
            set
            {
                volume_self = value;

                if (container == null)
                {
                    src.volume = value;
                }
                else
                {
                    src.volume = container.VolumeMultiplierForStreams() * value;
                }
            }
        }

        public float pitch
        {
            get
            {
                return src.pitch;
            }
            set
            {
                src.pitch = value;
            }
        }

        /// <summary>
        /// For a playing single clip, toggling loop also toggles the end monitor. Turning loop off
        /// starts the monitor so the sound can complete; turning it on stops the monitor so a
        /// looping sound is not completed. For a sequence, the flag belongs to the sequence.
        /// </summary>
        public bool loop
        {
            get
            {
                if (IsSequence())
                    return sequence_playing.loop;

                return src.loop;
            }
            set
            {
                if (IsPlaying())
                {
                    if (IsSequence())
                    {
                        sequence_playing.loop = value;
                    }
                    else
                    {
                        src.loop = value;

                        if (src.loop)
                            KillSoundStopMonitor();
                        else
                            StartSoundStopMonitor();
                    }
                }
                else
                {
                    src.loop = value;
                }
            }
        }
        /// <summary>
        /// The getter gives the source's effective mute, which includes group mute. The setter
        /// stores the stream's own setting and ORs it with the group state.
        /// </summary>
        public bool mute
        {
            get
            {
                return src.mute;
            }
            set
            {
                mute_self = value;

                if (container != null)
                {
                    src.mute = mute_self || container.IsMuted();
                }
                else
                {
                    src.mute = mute_self;
                }
            }
        }
        public AudioMixerGroup outputMixerGroup
        {
            get
            {
                return src.outputAudioMixerGroup;
            }
            set
            {
                src.outputAudioMixerGroup = value;
            }
        }
        public float time
        {
            get
            {
                return src.time;
            }
            set
            {
                src.time = value;
            }
        }
        public bool IsSequence()
        {
            return sequence_playing != null;
        }

        public bool IsPlaying()
        {
            return busy;
        }

        /// <summary>
        /// Compares the clip name case-sensitively and without checking busy, unlike the
        /// container's lookups.
        /// </summary>
        public bool IsPlaying(string snd_name)
        {
            return GetClipName().Equals(snd_name);
        }

        /// <summary>
        /// Matches the container's CounterCallback signature. It adds one when this stream is busy
        /// and the name is empty or equals its clip name.
        /// </summary>
        void IsPlaying(string snd_name, ref int counter)
        {
            if (IsPlaying())
            {
                if (string.IsNullOrEmpty(snd_name) || IsPlaying(snd_name))
                    counter++;
            }
        }
        public bool IsPaused()
        {
            return paused;
        }

        void KillSoundStopMonitor()
        {
            CoroutineHandler.Stop(sound_stop_monitor);
            sound_stop_monitor = null;
        }
        /// <summary>
        /// Starts at most one monitor, which waits on WaitForEndAudioSource and has CompleteStream
        /// as its callback.
        /// </summary>
        void StartSoundStopMonitor()
        {
            if (sound_stop_monitor == null) sound_stop_monitor = CoroutineHandler.Start(new WaitForEndAudioSource(src), CompleteStream, false, false);
        }

        public void Stop(float fade_duration)
        {
            // A zero or negative duration stops the sound at once.
            if (fade_duration <= 0)
            {
                Stop();
            }
            else
            {
                // Fades to zero volume, then calls the immediate Stop; a fade already running is
                // replaced, so it can not stop a sound played next.
                CoroutineHandler.Stop(smooth_volume_change_action);
                smooth_volume_change_action = CoroutineHandler.Start(SmoothVolumeAction(fade_duration, 0, Stop));
            }
        }

        /// <summary>
        /// Does nothing unless busy, so repeated calls, including the one at the end of
        /// CompleteStream, have no further effect.
        /// </summary>
        public void Stop()
        {
            if (busy)
            {
                CoroutineHandler.Stop(smooth_volume_change_action);
             
                if (sequence_playing != null)
                {
                    sequence_playing.StopCoroutine();
                    sequence_playing = null;
                }

                smooth_volume_change_action = null;

                sequence_playing = null;
                              
                // A custom-source stream leaves its group when it stops, so the container does not
                // keep a caller's source in its pool.
                if (custom_source)
                {
                    container.UnbindStream(this);
                    container = null;
                }

                KillSoundStopMonitor();

                // busy is cleared before OnStop runs, so a handler sees the stream as stopped and
                // may play on it again.
                busy = false;
                paused = false;

                if (src)
                {
                    LogClip("Stopped");

                    src.Stop();
                    src.clip = null;
                }
                else
                    LogMessage("Stop is called on null AudioSource");

                if (OnStop != null)
                {
                    // The field is cleared before the call, so a handler that plays a new sound on
                    // this stream keeps the OnStop that Play assigns. Any exception is logged so
                    // the stop still completes.
                    Action callback = OnStop;
                    OnStop = null;

                    try
                    {
                        callback();
                    }
                    catch (Exception e)
                    {
                        Utils.LogException(e, "Audio On Stop");
                    }
                }
            }
        }

        public void Pause(bool pause)
        {
            if (!src)
            {
                LogMessage("Pause is called on null AudioSource", true);
                return;
            }

            if (!busy)
            {
                LogMessage("Pause is called on non-playing AudioStream", true);
                return;
            }

            // Pausing an already paused stream, or resuming a running one, does nothing.
            if (paused != pause)
            {
                paused = pause;

                if (pause)
                    src.Pause();
                else
                    src.UnPause();
            }
        }

        public AudioClip GetClip()
        {
            AudioClip clip = null;

            if (src)
            {
                clip = src.clip;
            }

            return clip;
        }
        /// <summary>
        /// Gives an empty name when the source is gone or has no clip, as after Stop. As a result,
        /// lookups by a real name skip idle streams.
        /// </summary>
        public string GetClipName()
        {
            string clip_name = "";

            AudioClip clip = GetClip();
            if (clip)
            {
                clip_name = clip.name;
            }

            return clip_name;
        }
        public string GetName()
        {
            if (!src)
                return "source is missing";

            return src.gameObject.name;
        }

        /// <summary>
        /// Handles the natural end of playback. It fires OnComplete once, only while busy, and then
        /// always calls Stop, so listeners see OnComplete before OnStop.
        /// </summary>
        internal void CompleteStream()
        {
            if (busy)
            {
                LogClip("Completed");

                if (OnComplete != null)
                {
                    Action callback = OnComplete;
                    OnComplete = null;

                    try
                    {
                        callback();
                    }
                    catch (Exception e)
                    {
                        Utils.LogException(e, "Audio On Complete");
                    }
                }
            }

            Stop();
        }

        internal AudioSource GetSource()
        {
            return src;
        }

        /// <summary>
        /// A stream muted on its own stays muted whatever the group says.
        /// </summary>
        internal void OnGroupMute(bool muted)
        {
            if (!mute_self)
                src.mute = muted;
        }

        /// <summary>
        /// The argument is the group's volume, already multiplied by the group factor.
        /// </summary>
        internal void OnGroupVolume(float volume)
        {
            src.volume = volume_self * volume;
        }

        /// <summary>
        /// Moves src.volume directly, leaving volume_self unchanged, at a rate that reaches the
        /// target in the given duration: going from 0.8 to 0 over 2 seconds moves 0.4 per second.
        /// For a non-looping sound, the fade is shortened to the time left so it finishes before
        /// the clip does. Unscaled time is used when the stream ignores listener pause.
        /// </summary>
        IEnumerator SmoothVolumeAction(float duration, float target, Action callback)
        {
            if (duration > 0)
            {
                if (!loop)
                {
                    duration = Math.Min(duration, timeLeft);
                }

                target = Mathf.Clamp01(target);
                float multiplier = (1f / duration) * Mathf.Abs(src.volume - target);

                while (src.volume != target)
                {
                    src.volume = Mathf.MoveTowards(src.volume, target, (ignoreListenerPause ? Time.unscaledDeltaTime : Time.deltaTime) * multiplier);
                    yield return null;
                }
            }
            else
            {
                src.volume = target;
            }
           
            // The callback, which is Stop for a fade-out, runs only after the target is reached.
            if (callback != null)
                callback();

            smooth_volume_change_action = null;
        }

        /// <summary>
        /// Non-error messages appear only when the debug setting is on.
        /// </summary>
        private void LogClip(string msg, bool error = false)
        {
            if (!error && !OBTAVEL.OBTAVELSettings.settings.audio_controller_debug)
                return;

            msg = "Audio " + GetName() + " [" + GetClipName() + "] " + msg;

            if (error)
                Debug.LogError(msg);
            else
                Debug.Log(msg);
        }
        static void LogMessage(string msg, bool error =false)
        {
            msg = "AudioStream: "+msg;

            if (error)
                Debug.LogError(msg);
            else if(OBTAVEL.OBTAVELSettings.settings.audio_controller_debug)
                Debug.Log(msg);
        }

        /// <summary>
        /// True only for a non-null stream whose source has not been destroyed.
        /// </summary>
        public static implicit operator bool(AudioStream stream)
        {
            return stream != null && stream.src;
        }
    }
}
