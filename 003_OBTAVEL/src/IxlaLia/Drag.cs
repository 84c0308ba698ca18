using DG.Tweening;
using UnityEngine;

namespace IxlaLia
{
    /// <summary>
    /// A drag gesture: the finger moves through the points over the duration, looping as set.
    /// </summary>
    public class Drag
    {
        public readonly Vector3[] points;
        public readonly float duration;
        public int loops = 1;
        public LoopType loopType;

        public Drag(Vector3[] points, float duration)
        {
            this.points = points;
            this.duration = duration;
        }

        public Drag SetLoops(int loops, LoopType loopType)
        {
            this.loops = loops;
            this.loopType = loopType;
            return this;
        }
    }
}
