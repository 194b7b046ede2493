// Stand-in for UnityEngine.Time: game and real clocks advanced by Engine.Frame.
namespace UnityEngine
{
    public static class Time
    {
        internal static double s_Time;
        internal static double s_FixedTime;
        internal static double s_Unscaled;
        internal static double s_LevelStart;
        internal static float s_Delta;
        internal static float s_UnscaledDelta;
        internal static int s_FrameCount;
        internal static bool s_InFixed;

        public static float timeScale = 1f;
        public static float fixedDeltaTime = 0.02f;
        public static float maximumDeltaTime = 1f / 3f;

        public static float time
        {
            get { return (float)(s_InFixed ? s_FixedTime : s_Time); }
        }

        public static float deltaTime
        {
            get { return s_InFixed ? fixedDeltaTime : s_Delta; }
        }

        public static float fixedTime
        {
            get { return (float)s_FixedTime; }
        }

        public static float unscaledDeltaTime
        {
            get { return s_UnscaledDelta; }
        }

        public static float realtimeSinceStartup
        {
            // Unity reads this from the system clock, so it also moves during a frame; here it
            // holds only what s_Unscaled was last given.
            get { return (float)s_Unscaled; }
        }

        public static int frameCount
        {
            get { return s_FrameCount; }
        }

        public static float timeSinceLevelLoad
        {
            get { return (float)(s_Time - s_LevelStart); }
        }

        internal static void ResetAll()
        {
            s_Time = s_FixedTime = s_Unscaled = s_LevelStart = 0;
            s_Delta = s_UnscaledDelta = 0f;
            s_FrameCount = 0;
            s_InFixed = false;
            timeScale = 1f;
            fixedDeltaTime = 0.02f;
            maximumDeltaTime = 1f / 3f;
        }
    }
}
