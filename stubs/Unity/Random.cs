// Stand-in for UnityEngine.Random: random numbers in a range, from one shared generator.
namespace UnityEngine
{
    public static class Random
    {
        private static readonly System.Random generator = new System.Random();

        /// <summary>
        /// A whole number from min up to but not including max; min itself when max is not above it.
        /// </summary>
        public static int Range(int min, int max)
        {
            if (max <= min)
            {
                return min;
            }
            lock (generator)
            {
                return generator.Next(min, max);
            }
        }

        /// <summary>
        /// A number from min to max, both ends included.
        /// </summary>
        public static float Range(float min, float max)
        {
            double t;
            lock (generator)
            {
                t = generator.NextDouble();
            }
            return (float)(min + (max - min) * t);
        }
    }
}
