// Stands in for Unity's UnityEngine.Application, Screen, Handheld and the platform enums: an Android
// player whose save folder is GAME_SAVE_DIR (default save/ in the working folder).
using System;
using System.IO;

namespace UnityEngine
{
    public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13, LinuxEditor = 16 }
    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public static class Application
    {
        static string s_LevelName = "";
        /// <summary>
        /// Fixed here, as version and internetReachability below are; Unity reports the platform
        /// the player runs on, the project's bundle version and the device's current connection.
        /// </summary>
        public static RuntimePlatform platform => RuntimePlatform.Android;
        public static string version => "1.0";
        public static NetworkReachability internetReachability => NetworkReachability.ReachableViaLocalAreaNetwork;
        public static int targetFrameRate { get; set; } = -1;

        public static string persistentDataPath
        {
            get
            {
                // Unlike Unity's per-application device folder, the path is made absolute against
                // the working folder, created on every read and returned with forward slashes.
                string p = Path.GetFullPath(Environment.GetEnvironmentVariable("GAME_SAVE_DIR") is string s && s.Length > 0 ? s : "save");
                Directory.CreateDirectory(p);
                return p.Replace('\\', '/');
            }
        }
        // The folder that holds the game's Resources folder.
        public static string dataPath => Path.GetDirectoryName(Resources.Root.TrimEnd('/', '\\')).Replace('\\', '/');

        public static string loadedLevelName => s_LevelName;
        public static void LoadLevel(string name) => Player.LoadLevel(name);
        internal static void SetLevel(string name) { s_LevelName = name; }
        internal static void ResetLevel() { s_LevelName = ""; targetFrameRate = -1; }

        public static void Quit() => Player.Quit();
    }

    public enum ScreenOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, AutoRotation, Landscape = LandscapeLeft }
    public static class SleepTimeout { public const int SystemSetting = -2; }

    public static class Screen
    {
        public static int width { get; private set; } = 1280;
        public static int height { get; private set; } = 720;
        public static ScreenOrientation orientation { get; set; } = ScreenOrientation.LandscapeLeft;
        public static bool autorotateToPortrait { get; set; }
        public static bool autorotateToPortraitUpsideDown { get; set; }
        public static bool autorotateToLandscapeLeft { get; set; } = true;
        public static bool autorotateToLandscapeRight { get; set; } = true;
        public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
    }

    public enum FullScreenMovieControlMode { Full, Minimal, CancelOnInput, Hidden }
    public enum FullScreenMovieScalingMode { None, AspectFit, AspectFill, Fill }
    public static class Handheld
    {
        public static bool PlayFullScreenMovie(string path, Color bgColor, FullScreenMovieControlMode controlMode, FullScreenMovieScalingMode scalingMode) => true;
    }
}
