/*
 * Three stream groups: FX is zero, VOICE one, MUSIC two.
 */
namespace OBTAVEL {
    public enum StreamGroup
    {
        FX,
        VOICE,
        MUSIC
    }
}
