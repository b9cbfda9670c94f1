// Stand-in for the Unity engine's Time: one frame is 1/60 s; deltaTime is scaled by timeScale
// (inside FixedUpdate it is the fixed step, 0.02 s).
namespace UnityEngine
{
    public static class Time
    {
        internal const float FrameSeconds = 1f / 60f;
        internal static long s_FrameCount;
        internal static double s_Time;          // scaled time since start
        internal static bool s_InFixedStep;

        public static float timeScale { get; set; } = 1f;
        public static float deltaTime => s_InFixedStep ? fixedDeltaTime : FrameSeconds * timeScale;
        public static float fixedDeltaTime => 0.02f;
    }
}
