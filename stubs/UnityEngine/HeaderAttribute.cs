// Stand-in for Unity's Header attribute: an inspector heading, no effect here.
using System;

namespace UnityEngine
{
    /// <summary>Inspector heading above a field.</summary>
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true, Inherited = true)]
    public class HeaderAttribute : Attribute
    {
        /// <summary>The heading text.</summary>
        public readonly string header;

        /// <summary>A heading.</summary>
        public HeaderAttribute(string header) { this.header = header; }
    }
}
