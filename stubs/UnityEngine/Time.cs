// Stand-in for UnityEngine.Time: each frame of the stand-in engine advances a fixed step, scaled by timeScale.
namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale = 1f;
        public static float deltaTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float time { get; private set; }
        public static float unscaledTime { get; private set; }
        public static int frameCount { get; private set; }

        internal static void Advance(float step)
        {
            frameCount++;
            unscaledDeltaTime = step;
            // Unity caps deltaTime at Time.maximumDeltaTime, but this stub always uses the full
            // step times timeScale.
            deltaTime = step * timeScale;
            unscaledTime += step;
            time += deltaTime;
        }

        internal static void Restart()
        {
            timeScale = 1f;
            deltaTime = unscaledDeltaTime = time = unscaledTime = 0f;
            frameCount = 0;
        }
    }
}
