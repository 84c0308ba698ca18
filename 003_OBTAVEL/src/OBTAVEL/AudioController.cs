using System;
using OBTAVEL.Audio;
using UnityEngine;

namespace OBTAVEL
{
    /// <summary>
    /// The game's audio calls, by StreamGroup (in the order of the settings' audio_groups).
    /// PlaySound is declared here, as callers import it with using static.
    /// </summary>
    public class AudioController : AudioControllerBase
    {
        public static PlayingSound PlaySound(string name, StreamGroup group = StreamGroup.FX, float volume = 1, bool loop = false)
        {
            return PlayInGroup(name, (int)group, volume, loop);
        }

        /// <summary>
        /// Plays one of the names picked at random from first to last index, both included.
        /// </summary>
        public static PlayingSound PlaySound(string[] names, StreamGroup group, int first, int last = int.MaxValue)
        {
            return PlaySound(names[UnityEngine.Random.Range(first, Mathf.Min(last, names.Length - 1) + 1)], group);
        }

        public static AudioStreamContainer GetGroup(StreamGroup group)
        {
            return GetContainer((int)group);
        }

        public static void Release(StreamGroup group)
        {
            GetGroup(group).Release();
        }

        /// <summary>
        /// Whether the sound, its name in any case, plays in any group.
        /// </summary>
        public static bool IsSoundPlaying(string name)
        {
            return Array.Exists(GetContainers(), container => container.IsSoundPlaying(name));
        }
    }
}
