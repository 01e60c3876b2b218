// Stand-in for Unity's Random: random numbers from one shared generator.
namespace UnityEngine
{
    /// <summary>Random numbers.</summary>
    public static class Random
    {
        private static System.Random s_random = new System.Random();

        /// <summary>An int in [min, max); min when max &lt;= min.</summary>
        public static int Range(int min, int max)
        {
            return max <= min ? min : s_random.Next(min, max);
        }

        /// <summary>A float in [min, max], both ends included.</summary>
        public static float Range(float min, float max)
        {
            float t = (float)(s_random.Next(0, (1 << 24) + 1) / (double)(1 << 24));
            return min + (max - min) * t;
        }
    }
}
