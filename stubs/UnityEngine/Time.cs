// Stand-in for Unity's Time: Engine sets deltaTime to its step times timeScale.
namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; }

        public static float timeScale = 1f;
    }
}
