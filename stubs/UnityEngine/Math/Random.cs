// Stand-in for UnityEngine's Random: one seedable System.Random, so equal seeds give equal runs.
namespace UnityEngine
{
    public static class Random
    {
        static System.Random generator = new System.Random();

        public static void InitState(int seed) { generator = new System.Random(seed); }

        // 2^24 + 1 evenly spaced steps, both 0 and 1 included.
        public static float value => generator.Next(0, 16777217) / 16777216f;

        public static float Range(float minInclusive, float maxInclusive) =>
            minInclusive + (maxInclusive - minInclusive) * value;

        public static int Range(int minInclusive, int maxExclusive) =>
            minInclusive >= maxExclusive ? minInclusive : generator.Next(minInclusive, maxExclusive);
    }
}
