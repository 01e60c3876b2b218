// Stand-in for Unity's Range attribute: an inspector slider range, no effect here.
using System;

namespace UnityEngine
{
    /// <summary>Inspector slider range of a number field.</summary>
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = false, Inherited = true)]
    public class RangeAttribute : Attribute
    {
        /// <summary>Range ends.</summary>
        public readonly float min, max;

        /// <summary>A range.</summary>
        public RangeAttribute(float min, float max) { this.min = min; this.max = max; }
    }
}
