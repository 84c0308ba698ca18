// Stand-in for UnityEngine.Handheld: there is no device here, so a vibration is not felt; each
// pulse is printed instead.
namespace UnityEngine
{
    public static class Handheld
    {
        public static void Vibrate() { Debug.Log("[vibrate]"); }
    }
}
