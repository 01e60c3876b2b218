// Stand-in for Unity's Input: mouse button and position fed by Host.Tap, no touches.
namespace UnityEngine
{
    /// <summary>Input state for the current frame.</summary>
    public static class Input
    {
        private static readonly Touch[] s_noTouches = new Touch[0];
        internal static Vector3 s_mousePosition;
        internal static bool s_down, s_held, s_up;
        internal static bool s_tapPending;
        internal static int s_stage;
        internal static DeviceOrientation s_deviceOrientation = DeviceOrientation.Portrait;

        /// <summary>Always empty: the host taps with the mouse.</summary>
        public static Touch[] touches { get { return s_noTouches; } }
        /// <summary>Mouse position in screen pixels (bottom-left origin).</summary>
        public static Vector3 mousePosition { get { return s_mousePosition; } }
        /// <summary>How the device is held.</summary>
        public static DeviceOrientation deviceOrientation { get { return s_deviceOrientation; } }

        /// <summary>True on the frame the button went down.</summary>
        public static bool GetMouseButtonDown(int button) { return button == 0 && s_down; }
        /// <summary>True while the button is held.</summary>
        public static bool GetMouseButton(int button) { return button == 0 && s_held; }
        /// <summary>True on the frame the button went up.</summary>
        public static bool GetMouseButtonUp(int button) { return button == 0 && s_up; }

        /// <summary>Frame step: a pending tap goes down, a down goes up the frame after.</summary>
        internal static void NextFrame()
        {
            s_down = s_up = false;
            if (s_stage == 1)
            {
                s_held = false;
                s_up = true;
                s_stage = 0;
            }
            else if (s_tapPending)
            {
                s_tapPending = false;
                s_down = s_held = true;
                s_stage = 1;
            }
        }

        /// <summary>Back to no input.</summary>
        internal static void Clear()
        {
            s_mousePosition = Vector3.zero;
            s_down = s_held = s_up = s_tapPending = false;
            s_stage = 0;
            s_deviceOrientation = DeviceOrientation.Portrait;
        }
    }
}
