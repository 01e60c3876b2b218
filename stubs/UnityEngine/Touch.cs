// Stand-in for Unity's Touch: one finger on the screen (the host never makes any).
namespace UnityEngine
{
    /// <summary>A finger touch.</summary>
    public struct Touch
    {
        /// <summary>Finger id.</summary>
        public int fingerId { get; set; }
        /// <summary>Phase.</summary>
        public TouchPhase phase { get; set; }
        /// <summary>Screen position in pixels.</summary>
        public Vector2 position { get; set; }
    }
}
