using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace OBTAVEL.Audio
{
    /// <summary>
    /// Plays a handler's clips one after another on its stream's source, from the first again
    /// while loop is set, then completes the stream.
    /// </summary>
    public sealed class AudioSequenceStream
    {
        readonly List<AudioClip> clips;
        readonly Coroutine routine;

        public bool loop { get; set; }

        public AudioSequenceStream(AudioStream stream, AudioHandler handler)
        {
            clips = handler.audio_clips;
            loop = handler.Loop();
            routine = CoroutineHandler.Start(PlayClips(stream.GetSource()), stream.CompleteStream, false, false);
        }

        IEnumerator PlayClips(AudioSource src)
        {
            do
            {
                foreach (AudioClip clip in clips)
                {
                    src.clip = clip;
                    src.Play();
                    yield return new WaitForEndAudioSource(src);
                }
            }
            while (loop);
        }

        public void StopCoroutine()
        {
            CoroutineHandler.Stop(routine);
        }
    }
}
