// Stand-in for Unity's ScreenOrientation enum.
namespace UnityEngine
{
    /// <summary>How the screen is turned.</summary>
    public enum ScreenOrientation
    {
        Unknown = 0,
        Portrait = 1,
        PortraitUpsideDown = 2,
        LandscapeLeft = 3,
        LandscapeRight = 4,
        AutoRotation = 5,
    }
}
