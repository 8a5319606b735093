// Stand-in for the Unity engine: Random (Range with an exclusive int top and an inclusive float top, value).
namespace UnityEngine
{
    public static class Random
    {
        static System.Random s_rng = new System.Random();

        public static float value { get { return s_rng.Next(0, 0x1000001) / (float)0x1000000; } }
        public static int Range(int min, int max) { return max > min ? s_rng.Next(min, max) : min; }
        public static float Range(float min, float max) { return min + value * (max - min); }
    }
}
