// Stand-in for UnityEngine.Random: random numbers backed by System.Random.
namespace UnityEngine
{
    public static class Random
    {
        private static System.Random s_Random = new System.Random();

        // Engine.Reset starts every run from the same numbers, so that a test repeats itself.
        internal static void Reseed(int seed)
        {
            s_Random = new System.Random(seed);
        }

        // The upper bound is excluded; an empty range gives min.
        public static int Range(int min, int max)
        {
            if (max <= min)
            {
                return min;
            }
            return s_Random.Next(min, max);
        }
    }
}
