// Stand-in for the Unity engine's Random: Range(int, int) excludes the top, Range(float, float)
// includes it; InitState(seed) makes the sequence repeatable. System.Random underneath.
namespace UnityEngine
{
    public static class Random
    {
        static System.Random s_Random = new System.Random();

        public static void InitState(int seed) => s_Random = new System.Random(seed);

        public static int Range(int minInclusive, int maxExclusive) =>
            maxExclusive <= minInclusive ? minInclusive : s_Random.Next(minInclusive, maxExclusive);

        public static float Range(float minInclusive, float maxInclusive)
        {
            double t = s_Random.Next(0, int.MaxValue) / (double)(int.MaxValue - 1);   // 0..1, both ends included
            return (float)(minInclusive + t * (maxInclusive - minInclusive));
        }
    }
}
