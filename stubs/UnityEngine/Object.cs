// Stand-in for Unity's Object: the base of everything the engine owns; a destroyed object compares equal to null.
using System;

namespace UnityEngine
{
    /// <summary>
    /// Base of engine objects. <c>==</c>, <c>!=</c> and the bool conversion treat a destroyed object as null,
    /// as Unity does.
    /// </summary>
    public class Object
    {
        private string m_name = string.Empty;
        internal bool m_destroyed;

        #region Name
        /// <summary>The object's name (a component's name is its GameObject's).</summary>
        public string name
        {
            get { return GetName(); }
            set { SetName(value); }
        }

        internal virtual string GetName() { return m_name; }
        internal virtual void SetName(string value) { m_name = value ?? string.Empty; }
        #endregion

        #region Null semantics
        private static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.m_destroyed; }

        /// <summary>Same object, or both null or destroyed.</summary>
        public static bool operator ==(Object x, Object y)
        {
            bool xNull = IsNull(x), yNull = IsNull(y);
            if (xNull || yNull) return xNull && yNull;
            return ReferenceEquals(x, y);
        }

        /// <summary>Negation of ==.</summary>
        public static bool operator !=(Object x, Object y) { return !(x == y); }

        /// <summary>False for null or destroyed.</summary>
        public static implicit operator bool(Object exists) { return !IsNull(exists); }

        public override bool Equals(object other)
        {
            if (other is Object o) return this == o;
            return other == null && IsNull(this);
        }

        public override int GetHashCode() { return base.GetHashCode(); }
        public override string ToString() { return name + " (" + GetType().FullName + ")"; }
        #endregion

        #region Instantiate
        /// <summary>Clones the object; a GameObject or component clones its whole GameObject tree.</summary>
        public static Object Instantiate(Object original) { return Cloner.Instantiate(original, null, null, null); }
        /// <summary>Clones under <paramref name="parent"/>, keeping the original's local position.</summary>
        public static Object Instantiate(Object original, Transform parent) { return Cloner.Instantiate(original, parent, null, null); }
        /// <summary>Clones at a world position and rotation.</summary>
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Cloner.Instantiate(original, null, position, rotation); }
        /// <summary>Typed <see cref="Instantiate(Object)"/>.</summary>
        public static T Instantiate<T>(T original) where T : Object { return (T)Cloner.Instantiate(original, null, null, null); }
        /// <summary>Typed <see cref="Instantiate(Object, Transform)"/>.</summary>
        public static T Instantiate<T>(T original, Transform parent) where T : Object { return (T)Cloner.Instantiate(original, parent, null, null); }
        /// <summary>Typed <see cref="Instantiate(Object, Vector3, Quaternion)"/>.</summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object { return (T)Cloner.Instantiate(original, null, position, rotation); }
        #endregion

        #region Destroy
        /// <summary>Destroys the object at the end of the frame (OnDisable runs, coroutines stop, then it reads as null).</summary>
        public static void Destroy(Object obj)
        {
            if (!ReferenceEquals(obj, null)) World.ScheduleDestroy(obj);
        }

        /// <summary>Keeps the root of the object's GameObject across scene loads.</summary>
        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject;
            if (ReferenceEquals(go, null) && target is Component c) go = c.gameObject;
            if (ReferenceEquals(go, null)) return;
            go.transform.root.gameObject.m_keep = true;
        }
        #endregion
    }
}
