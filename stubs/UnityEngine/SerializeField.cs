// Stand-in for Unity's SerializeField attribute: a private field that Instantiate copies.
using System;

namespace UnityEngine
{
    /// <summary>Marks a non-public field as serialized (copied by Instantiate).</summary>
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }
}
