// Stand-in for the Unity engine: QualitySettings and SystemInfo. Quality values are kept; the device
// figures are plain defaults.
// SystemInfo.graphicsMemorySize's setter (not Unity's) is the tests' handle: a test loads the game on a small card.
namespace UnityEngine
{
    public enum AnisotropicFiltering { Disable = 0, Enable = 1 }

    public enum BlendWeights { OneBone = 1, TwoBones = 2, FourBones = 4 }

    public static class QualitySettings
    {
        public static AnisotropicFiltering anisotropicFiltering { get; set; } = AnisotropicFiltering.Enable;
        public static int antiAliasing { get; set; }
        public static BlendWeights blendWeights { get; set; } = BlendWeights.FourBones;
        public static int masterTextureLimit { get; set; }
    }

    public static class SystemInfo
    {
        public static string graphicsDeviceName { get; } = "Stand-in GPU";
        public static string graphicsDeviceVendor { get; } = "Stand-in";
        public static int graphicsMemorySize { get; set; } = 128;
        public static int maxTextureSize { get; } = 2048;
        public static NPOTSupport npotSupport { get; } = NPOTSupport.Full;
        public static int processorCount { get; } = 4;
        public static int systemMemorySize { get; } = 1024;
    }

    public enum NPOTSupport { Full = 2 }
}
