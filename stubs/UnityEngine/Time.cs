// Stand-in for UnityEngine.Time, following the frame loop's fixed step.
namespace UnityEngine
{
    public static class Time
    {
        internal static double time_value, unscaled_value;
        static float delta;

        public static float timeScale { get; set; } = 1f;

        public static float deltaTime { get { return delta; } }

        public static float unscaledDeltaTime { get { return EngineLoop.Step; } }

        public static float fixedDeltaTime { get { return EngineLoop.Step; } }

        public static float time { get { return (float)time_value; } }

        /// <summary>
        /// This advances by one fixed step per frame, not with real time as in Unity.
        /// </summary>
        public static float realtimeSinceStartup { get { return (float)unscaled_value; } }

        public static int frameCount { get; private set; }

        internal static void Advance()
        {
            frameCount++;
            delta = EngineLoop.Step * timeScale;
            time_value += delta;
            unscaled_value += EngineLoop.Step;
        }
    }
}
