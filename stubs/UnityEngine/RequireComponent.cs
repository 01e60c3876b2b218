// Stand-in for Unity's RequireComponent attribute: AddComponent adds the required components first.
using System;

namespace UnityEngine
{
    /// <summary>Components that AddComponent adds first when missing.</summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
    public sealed class RequireComponent : Attribute
    {
        /// <summary>The required type.</summary>
        public Type m_Type0;

        /// <summary>Requires one component type.</summary>
        public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }    }
}
