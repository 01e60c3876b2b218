// Stand-in for Unity's Canvas: the root of a UI (holds nothing here).
namespace UnityEngine
{
    /// <summary>Root of UI objects.</summary>
    public sealed class Canvas : Behaviour
    {
    }
}
