// Stand-in for Unity's WaitForEndOfFrame: a coroutine resumes after the frame's rendering.
namespace UnityEngine
{
    /// <summary>Yielded from a coroutine: resumes at the end of the frame, after the cameras rendered.</summary>
    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }
}
