// Stands in for Unity's UnityEngine.Time: simulated frames of 1/30 s (not the wall clock), scaled
// time, and fixed steps of fixedDeltaTime in scaled time.
namespace UnityEngine
{
    public static class Time
    {
        static double s_Time, s_FixedTime, s_Unscaled;
        static float s_Delta, s_TimeScale = 1f;
        internal static bool s_InFixed;

        public static float time => s_InFixed ? (float)s_FixedTime : (float)s_Time;
        public static float deltaTime => s_InFixed ? fixedDeltaTime : s_Delta;
        public static float unscaledTime => (float)s_Unscaled;
        public static float unscaledDeltaTime => Player.FrameTime;
        public static float realtimeSinceStartup => (float)s_Unscaled;
        public static int frameCount { get; private set; }
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float maximumDeltaTime { get; set; } = 1f / 3f;
        public static float timeScale { get => s_TimeScale; set => s_TimeScale = value < 0 ? 0 : value; }

        internal static void ResetClock()
        {
            s_Time = s_FixedTime = s_Unscaled = 0; s_Delta = 0; s_TimeScale = 1; s_InFixed = false;
            frameCount = 0; fixedDeltaTime = 0.02f;
        }
        internal static void BeginFrame()
        {
            frameCount++;
            s_Unscaled += Player.FrameTime;
            s_Delta = Player.FrameTime * s_TimeScale;
            s_Time += s_Delta;
        }
        // Starts the next fixed step if one is due; the caller clears s_InFixed after it.
        internal static bool NextFixedStep()
        {
            if (fixedDeltaTime <= 0 || s_FixedTime + fixedDeltaTime > s_Time + 1e-6) return false;
            if (s_Time - s_FixedTime > maximumDeltaTime) s_FixedTime = s_Time - maximumDeltaTime;
            s_FixedTime += fixedDeltaTime;
            s_InFixed = true;
            return true;
        }
    }
}
