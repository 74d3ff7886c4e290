// Stands in for the Unity engine: UnityEngine.Random over System.Random.
namespace UnityEngine
{
    public sealed class Random
    {
        static System.Random s_random = new System.Random();

        public static float value { get { return (float)s_random.NextDouble(); } }

        /// <summary>
        /// The result here never reaches max, unlike Unity, whose float Range can return max.
        /// </summary>
        public static float Range(float min, float max) { return min + (float)s_random.NextDouble() * (max - min); }

        public static int Range(int min, int max) { return max <= min ? min : s_random.Next(min, max); }

        public static Vector3 insideUnitSphere
        {
            get
            {
                while (true)
                {
                    Vector3 v = new Vector3(Range(-1f, 1f), Range(-1f, 1f), Range(-1f, 1f));
                    if (v.sqrMagnitude <= 1f) return v;
                }
            }
        }
    }
}
