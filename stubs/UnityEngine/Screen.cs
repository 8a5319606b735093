// Stand-in for the Unity engine: Screen (a fixed portrait phone screen).
namespace UnityEngine
{
    public static class Screen
    {
        public static int width { get; internal set; } = 640;
        public static int height { get; internal set; } = 960;
    }
}
