// Stand-in for the Unity engine: Application (levels through the scene builders the host registers, Quit).
namespace UnityEngine
{
    public static class Application
    {
        internal static string s_loadedLevelName = "";

        public static string loadedLevelName { get { return s_loadedLevelName; } }

        public static void LoadLevel(string name) { Engine.LoadLevel(name); }
        public static AsyncOperation LoadLevelAsync(string name) { return Engine.LoadLevelAsync(name); }
        public static void Quit() { Engine.QuitRequested = true; }
    }
}
