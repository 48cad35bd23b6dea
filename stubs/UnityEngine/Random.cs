// Stand-in for UnityEngine.Random: one shared generator, reseeded by InitState (a seeded System.Random).
namespace UnityEngine
{
    public static class Random
    {
        private const int Steps = 1 << 24;
        private static System.Random generator = new System.Random();

        public static void InitState(int seed) { generator = new System.Random(seed); }

        /// <summary>Uniform in [0, 1], both ends included.</summary>
        public static float value { get { return generator.Next(Steps + 1) / (float)Steps; } }

        /// <summary>Both ends included.</summary>
        public static float Range(float minInclusive, float maxInclusive)
        {
            return minInclusive + (maxInclusive - minInclusive) * value;
        }

        /// <summary>max excluded; min when both are equal; when max &lt; min the result is in (max, min].</summary>
        public static int Range(int minInclusive, int maxExclusive)
        {
            if (minInclusive < maxExclusive) return minInclusive + generator.Next(maxExclusive - minInclusive);
            if (minInclusive > maxExclusive) return minInclusive - generator.Next(minInclusive - maxExclusive);
            return minInclusive;
        }
    }
}
