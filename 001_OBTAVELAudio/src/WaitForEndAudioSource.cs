/*
 * A coroutine wait that lasts while an AudioSource plays or its sample position is not zero, so a
 * paused source keeps the wait going. It ends when the position returns to the start or when
 * reading the source throws.
 */
using UnityEngine;
using System.Collections;

namespace OBTAVEL.Audio
{
    public class WaitForEndAudioSource : IEnumerator
    {
        readonly AudioSource source;

        public object Current
        {
            get
            {
                return null;
            }
        }

        public WaitForEndAudioSource(AudioSource source)
        {
            this.source = source;
        }

        public bool MoveNext()
        {
            try
            {
                return source.isPlaying || source.timeSamples != 0;
            }
            catch
            {
                return false;
            }
        }

        public void Reset()
        {

        }
    }
}
