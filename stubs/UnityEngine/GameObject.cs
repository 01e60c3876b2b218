// Stand-in for Unity's GameObject: a named node holding a Transform and components, active or not.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>A node of the scene: a Transform plus components.</summary>
    public sealed class GameObject : Object
    {
        internal readonly List<Component> m_components = new List<Component>();
        internal bool m_activeSelf = true;
        /// <summary>Root of a prefab asset (Host.Prefab): never live.</summary>
        internal bool m_asset;
        /// <summary>Kept across scene loads (DontDestroyOnLoad).</summary>
        internal bool m_keep;
        /// <summary>Being built (scene build or Instantiate): gets no messages until woken.</summary>
        internal bool m_dormant;

        #region Construction
        /// <summary>A new active root object with only a Transform.</summary>
        public GameObject() : this("New Game Object") { }

        /// <summary>A new active root object with only a Transform.</summary>
        public GameObject(string name) : this(name, Type.EmptyTypes) { }

        /// <summary>A new active root object with these components; typeof(RectTransform) makes its transform a RectTransform.</summary>
        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            bool rect = Array.IndexOf(components, typeof(RectTransform)) >= 0;
            Transform t = rect ? new RectTransform() : new Transform();
            t.m_gameObject = this;
            m_components.Add(t);
            World.Register(this);
            foreach (Type type in components)
            {
                if (type != typeof(Transform) && type != typeof(RectTransform)) AddComponent(type);
            }
        }
        #endregion

        #region Components
        /// <summary>The object's Transform (first component).</summary>
        public Transform transform { get { return (Transform)m_components[0]; } }

        /// <summary>Adds a component of type T; on a live object its Awake and OnEnable run at once.</summary>
        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        /// <summary>Adds a component of that type (and first any it requires through RequireComponent).</summary>
        public Component AddComponent(Type componentType)
        {
            foreach (RequireComponent req in componentType.GetCustomAttributes(typeof(RequireComponent), true))
            {
                if (GetComponent(req.m_Type0) == null) AddComponent(req.m_Type0);
            }
            Component c = Component.Create(componentType, this);
            Cloner.FillEmptyCollections(c);
            m_components.Add(c);
            World.RefreshComponent(c);
            return c;
        }

        /// <summary>The first component of type T, or null.</summary>
        public T GetComponent<T>()
        {
            foreach (Component c in m_components)
            {
                if (c is T found) return found;
            }
            return default(T);
        }

        /// <summary>The first component of that type, or null.</summary>
        public Component GetComponent(Type type)
        {
            foreach (Component c in m_components)
            {
                if (type.IsInstanceOfType(c)) return c;
            }
            return null;
        }

        /// <summary>Components of type T on this object and all below it, depth first; inactive objects only when asked.</summary>
        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            var list = new List<T>();
            Collect(this, includeInactive, list);
            return list.ToArray();
        }

        private static void Collect<T>(GameObject go, bool includeInactive, List<T> list)
        {
            if (!includeInactive && !go.activeInHierarchy) return;
            foreach (Component c in go.m_components)
            {
                if (c is T found) list.Add(found);
            }
            foreach (Transform child in go.transform.m_children)
            {
                Collect(child.gameObject, includeInactive, list);
            }
        }
        #endregion

        #region Activation
        /// <summary>The object's own active flag.</summary>
        public bool activeSelf { get { return m_activeSelf; } }

        /// <summary>Active itself and all its parents (never for a prefab asset or a destroyed object).</summary>
        public bool activeInHierarchy
        {
            get
            {
                if (!m_activeSelf || m_destroyed) return false;
                Transform parent = transform.m_parent;
                if (ReferenceEquals(parent, null)) return !m_asset;
                return parent.gameObject.activeInHierarchy;
            }
        }

        /// <summary>Old name of activeSelf / SetActive.</summary>
        [Obsolete("GameObject.active is obsolete. Use GameObject.SetActive(), GameObject.activeSelf or GameObject.activeInHierarchy.")]
        public bool active
        {
            get { return activeSelf; }
            set { SetActive(value); }
        }

        /// <summary>Activates or deactivates the object: OnEnable / OnDisable run below it, deactivation stops coroutines.</summary>
        public void SetActive(bool value)
        {
            if (m_activeSelf == value) return;
            m_activeSelf = value;
            World.RefreshTree(this);
        }
        #endregion

        /// <summary>The first active object with that name, or null.</summary>
        public static GameObject Find(string name)
        {
            foreach (GameObject go in World.Objects)
            {
                if (go.name == name && go.activeInHierarchy) return go;
            }
            return null;
        }
    }
}
