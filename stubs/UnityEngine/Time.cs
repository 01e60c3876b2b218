// Stand-in for Unity's Time: game time advanced by the host's frames of 1/60 s.
namespace UnityEngine
{
    /// <summary>Game time.</summary>
    public static class Time
    {
        /// <summary>Seconds per frame: always 1/60.</summary>
        public static float deltaTime { get { return 1f / 60f; } }
        /// <summary>Seconds since the start (frames / 60).</summary>
        public static float time { get { return (float)World.Time; } }
    }
}
