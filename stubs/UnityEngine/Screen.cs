// Stand-in for Unity's Screen: the size and orientation of the (imaginary) display.
namespace UnityEngine
{
    /// <summary>The display.</summary>
    public static class Screen
    {
        /// <summary>Width in pixels (720 in portrait).</summary>
        public static int width { get { return World.ScreenWidth; } }
        /// <summary>Height in pixels (1280 in portrait).</summary>
        public static int height { get { return World.ScreenHeight; } }
        /// <summary>Current orientation (set by the host).</summary>
        public static ScreenOrientation orientation
        {
            get { return World.Orientation; }
            set { World.Orientation = value; }
        }
    }
}
