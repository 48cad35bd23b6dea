// Stand-in for UnityEngine.Time: the clock of the engine's frame loop (Engine.Step sets it).
namespace UnityEngine
{
    public static class Time
    {
        internal static double timeD;
        internal static double realD;
        public static float deltaTime { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; }
        public static float timeScale { get; set; } = 1f;

        /// <summary>Scaled game time since Engine.Reset, in seconds.</summary>
        public static float time { get { return (float)timeD; } }

        /// <summary>Unscaled engine time since Engine.Reset (no wall clock: runs are repeatable).</summary>
        public static float realtimeSinceStartup { get { return (float)realD; } }

        internal static void Advance(float dt)
        {
            unscaledDeltaTime = dt;
            deltaTime = dt * timeScale;
            timeD += deltaTime;
            realD += dt;
        }

        internal static void Reset()
        {
            timeD = 0;
            realD = 0;
            deltaTime = 0f;
            unscaledDeltaTime = 0f;
            timeScale = 1f;
        }
    }
}
