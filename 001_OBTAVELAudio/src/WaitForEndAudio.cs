/*
 * A coroutine wait that lasts until a given stream fires OnStop or AudioControllerBase.IsValidPlay
 * turns false. A stream that is not playing when passed in ends the wait at once.
 */
using System.Collections;

namespace OBTAVEL.Audio
{

    public class WaitForEndAudio : IEnumerator
    {
        protected bool isPlaying;

        public WaitForEndAudio(AudioStream stream)
        {
            if (stream != null && stream.IsPlaying())
            {
                isPlaying = true;
                stream.OnStop += OnStopStream;
            }
        }

        protected void OnStopStream()
        {
            isPlaying = false;
        }

        public bool MoveNext()
        {
            return isPlaying && AudioControllerBase.IsValidPlay();
        }

        public void Reset()
        {

        }

        public object Current
        {
            get
            {
                return null;
            }
        }
    }
}
