/*
 * Names finger gesture animations: taps, zooms, points, swipes in four directions with stationary
 * variants, twists, shake, clean and wipe.
 */
namespace IxlaLia
{
    public enum FingerAnimations
    {
        Tap_Down,
        Tap,
        Tap_Up,
        Tap_Down_Idle,
        Idle,
        Zoom_In,
        Zoom_Out,
        Double_Tap,
        Tap_Scaling,
        Point_Up,
        Point_Down,
        Point_Left,
        Point_Right,
        Swipe_Up,
        Swipe_Down,
        Swipe_Left,
        Swipe_Right,
        Swipe_Up_Stationary,
        Swipe_Down_Stationary,
        Swipe_Left_Stationary,
        Swipe_Right_Stationary,
        Twist_ClockWise,
        Twist_AntiClockWise,
        Shake,
        Clean,
        Wipe,
        /// <summary>
        /// None is last (26), so default(FingerAnimations) is Tap_Down, not None.
        /// </summary>
        None
    }
}
