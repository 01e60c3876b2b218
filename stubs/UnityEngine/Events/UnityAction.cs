// Stand-in for Unity's UnityAction: a parameterless callback.
namespace UnityEngine.Events
{
    /// <summary>A parameterless callback.</summary>
    public delegate void UnityAction();
}
