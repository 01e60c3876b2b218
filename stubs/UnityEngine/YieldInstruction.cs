// Stand-in for Unity's YieldInstruction: base of the things a coroutine can yield.
namespace UnityEngine
{
    /// <summary>Base of the things a coroutine can wait for.</summary>
    public class YieldInstruction
    {
    }
}
