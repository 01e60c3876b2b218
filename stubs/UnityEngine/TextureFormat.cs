// Stand-in for Unity's TextureFormat enum.
namespace UnityEngine
{
    /// <summary>Pixel formats.</summary>
    public enum TextureFormat
    {
        RGBA32 = 4,
        ARGB32 = 5,
    }
}
