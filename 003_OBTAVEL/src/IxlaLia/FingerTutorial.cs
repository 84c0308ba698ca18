/*
 * Runs a Drag on the shared finger from FingerManager: Play sets it on the first point, shows it
 * and walks it through the points at a linear pace, and Stop, called by hand or when the path
 * completes, kills that tween and hides the finger.
 */
using DG.Tweening;

namespace IxlaLia
{
    /// <summary>
    /// Shows the player a gesture with the tutorial finger until stopped.
    /// </summary>
    public class FingerTutorial
    {
        private readonly Drag drag;
        private Tween tween;

        public FingerTutorial(Drag drag)
        {
            this.drag = drag;
        }

        public bool IsPlaying
        {
            get { return tween.IsActive(); }
        }

        public void Play()
        {
            FingerManager.Finger.transform.position = drag.points[0];
            FingerManager.Finger.SetActive(true);
            tween = FingerManager.Finger.transform.DOPath(drag.points, drag.duration).SetLoops(drag.loops, drag.loopType).SetEase(Ease.Linear)
                .OnComplete(Stop);
        }

        public void Stop()
        {
            tween.Kill();
            FingerManager.Finger.SetActive(false);
        }
    }
}
