// Stand-in for Unity's Tooltip attribute: an inspector hint, no effect here.
using System;

namespace UnityEngine
{
    /// <summary>Inspector tooltip of a field.</summary>
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = false, Inherited = true)]
    public class TooltipAttribute : Attribute
    {
        /// <summary>The tooltip text.</summary>
        public readonly string tooltip;

        /// <summary>A tooltip.</summary>
        public TooltipAttribute(string tooltip) { this.tooltip = tooltip; }
    }
}
