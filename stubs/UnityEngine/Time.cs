// Stand-in for the Unity engine: Time (a fixed frame step of 1/60 s times timeScale, set by the frame loop).
namespace UnityEngine
{
    public static class Time
    {
        internal const float Step = 1f / 60f;
        internal static float s_time, s_deltaTime, s_realtime;
        internal static int s_frameCount;
        static float s_timeScale = 1f;

        public static float time { get { return s_time; } }
        public static float deltaTime { get { return s_deltaTime; } }
        public static float realtimeSinceStartup { get { return s_realtime; } }
        public static int frameCount { get { return s_frameCount; } }
        public static float timeScale
        {
            get { return s_timeScale; }
            set { s_timeScale = value < 0f ? 0f : value; }
        }

        internal static void Reset()
        {
            s_time = s_deltaTime = s_realtime = 0f;
            s_frameCount = 0;
            s_timeScale = 1f;
        }
    }
}
