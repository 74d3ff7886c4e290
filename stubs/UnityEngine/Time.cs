// Stands in for the Unity engine: Time, moved by PlayerLoop.RunFrame in fixed simulated steps.
namespace UnityEngine
{
    public sealed class Time
    {
        static float s_Time;
        static float s_DeltaTime;
        static float s_Realtime;
        static int s_FrameCount;
        static float s_TimeScale = 1f;

        public static float time { get { return s_Time; } }
        public static float deltaTime { get { return s_DeltaTime; } }
        /// <summary>
        /// Advances only by the fixed simulated frame time, not by wall-clock time as in Unity.
        /// </summary>
        public static float realtimeSinceStartup { get { return s_Realtime; } }
        public static int frameCount { get { return s_FrameCount; } }
        public static float fixedDeltaTime { get; set; } = 0.02f;

        public static float timeScale
        {
            get { return s_TimeScale; }
            set { s_TimeScale = value; }
        }

        internal static void Advance()
        {
            s_FrameCount++;
            s_Realtime += PlayerLoop.FrameTime;
            s_DeltaTime = PlayerLoop.FrameTime * s_TimeScale;
            s_Time += s_DeltaTime;
        }
    }
}
