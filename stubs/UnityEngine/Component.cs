// Stand-in for Unity's Component: something attached to a GameObject.
using System;

namespace UnityEngine
{
    /// <summary>Base of everything attached to a GameObject.</summary>
    public class Component : Object
    {
        [ThreadStatic] private static GameObject s_constructing;
        internal GameObject m_gameObject;

        /// <summary>Components are made by GameObject.AddComponent; the new one already knows its GameObject.</summary>
        public Component() { m_gameObject = s_constructing; }

        internal static Component Create(Type type, GameObject owner)
        {
            GameObject previous = s_constructing;
            s_constructing = owner;
            try
            {
                Component c = (Component)Activator.CreateInstance(type, true);
                c.m_gameObject = owner;
                return c;
            }
            finally
            {
                s_constructing = previous;
            }
        }

        /// <summary>The GameObject this is attached to.</summary>
        public GameObject gameObject { get { return m_gameObject; } }
        /// <summary>The GameObject's Transform.</summary>
        public Transform transform { get { return m_gameObject.transform; } }

        internal override string GetName() { return m_gameObject != null ? m_gameObject.name : base.GetName(); }
        internal override void SetName(string value)
        {
            if (m_gameObject != null) m_gameObject.name = value;
            else base.SetName(value);
        }

        /// <summary>The first component of type T on the same GameObject, or null.</summary>
        public T GetComponent<T>() { return m_gameObject.GetComponent<T>(); }
        /// <summary>Components of type T on this GameObject and below.</summary>
        public T[] GetComponentsInChildren<T>(bool includeInactive) { return m_gameObject.GetComponentsInChildren<T>(includeInactive); }    }
}
