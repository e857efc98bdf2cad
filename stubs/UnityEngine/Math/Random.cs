// Stand-in for UnityEngine's Random (a seeded System.Random).
namespace UnityEngine
{
    public static class Random
    {
        static System.Random rng = new System.Random();

        public static void InitState(int seed) => rng = new System.Random(seed);
        // Ints: upper bound exclusive (Range(0, 0) gives 0); floats: both bounds inclusive.
        public static int Range(int minInclusive, int maxExclusive) =>
            maxExclusive <= minInclusive ? minInclusive : rng.Next(minInclusive, maxExclusive);
        public static float Range(float minInclusive, float maxInclusive) =>
            minInclusive + (maxInclusive - minInclusive) * (float)(rng.Next(0, (1 << 24) + 1) / (double)(1 << 24));
    }
}
