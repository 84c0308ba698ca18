/*
 * Computes the camera's visible world rectangle afresh from Camera.main on every read, so the
 * edges follow camera moves and zoom.
 */
using UnityEngine;

namespace OBTAVEL
{
    /// <summary>
    /// The world-space edges of what the main orthographic camera shows.
    /// </summary>
    public static class GetScreen
    {
        public static float left { get { return Center.x - HalfWidth; } }

        public static float right { get { return Center.x + HalfWidth; } }

        public static float bottom { get { return Center.y - Camera.main.orthographicSize; } }

        public static float top { get { return Center.y + Camera.main.orthographicSize; } }

        private static Vector3 Center { get { return Camera.main.transform.position; } }

        /// <summary>
        /// orthographicSize is half the view height; times aspect it gives half the width, e.g.
        /// size 5 at aspect 1.6 gives 8.
        /// </summary>
        private static float HalfWidth { get { return Camera.main.orthographicSize * Camera.main.aspect; } }
    }
}
