// Stand-in for UnityEngine.Time, advanced by EngineHost.Step (Unity isn't available here).
using System;

namespace UnityEngine
{
    public static class Time
    {
        static float scale = 1f;
        public static float time { get; private set; }
        public static float deltaTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static int frameCount { get; private set; }
        public static float timeScale
        {
            get => scale;
            set { if (value < 0) throw new ArgumentException("Time.timeScale can't be negative"); scale = value; }
        }

        // Frame times add up in float steps (0.02 * 5 < 0.1), so a due time counts as reached within a small margin.
        internal static bool Reached(float due) => time >= due - 1e-4f;

        internal static void Advance(float dt)
        {
            frameCount++;
            unscaledDeltaTime = dt;
            deltaTime = dt * scale; time += deltaTime;
        }
        internal static void Reset()
        {
            time = deltaTime = unscaledDeltaTime = 0; frameCount = 0; scale = 1f;
        }
    }
}
