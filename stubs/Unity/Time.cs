// Stand-in for the Unity engine (Time): follows the frames that EngineHost.Step runs.
namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime;
        public static float time;
        public static int frameCount;
        public static float timeScale = 1f;
    }
}
