/*
 * Holds the settings for one audio group as saved with the project settings: whether the group is
 * music-like, whether it is a solo group, and a volume multiplier. The FX, VOICE and MUSIC
 * constants index the group array and give the default group names.
 */
using UnityEngine;
using UnityEngine.Events;

namespace OBTAVEL.Audio
{
    [System.Serializable]
    public struct AudioGroupSettings
    {
        /// <summary>
        /// Indexes into OBTAVELSettingsData.audio_groups, whose defaults are set in this order.
        /// </summary>
        public const int FX = 0;
        public const int VOICE = 1;
        public const int MUSIC = 2;

        public bool isMusicLike;
        public bool isSoloGroup;
        public float volume_multiplier;

        public AudioGroupSettings(bool isMusicLike, bool isSoloGroup, float volume_multiplier)
        {
            this.isMusicLike = isMusicLike;
            this.isSoloGroup = isSoloGroup;
            this.volume_multiplier = volume_multiplier;
        }

        /// <summary>
        /// Maps the three known indices to their constant names; any other index falls back to "Id
        /// " plus the number, so 5 gives "Id 5".
        /// </summary>
        public static string GetDefaultNameGroup(int index)
        {
            switch (index)
            {
                case FX:
                    return "FX";
                case VOICE:
                    return "VOICE";
                case MUSIC:
                    return "MUSIC";
            }
            return "Id " + index;
        }
    }
}
