// Part of the stand-in for Unity's engine: the one world of objects, their messages, the frame and scene loading.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>Holds every GameObject, sends the lifecycle messages, runs frames and loads scenes.</summary>
    internal static class World
    {
        /// <summary>Every GameObject not destroyed (prefab assets too), in creation order.</summary>
        internal static readonly List<GameObject> Objects = new List<GameObject>();

        private static readonly Dictionary<string, Action> s_scenes = new Dictionary<string, Action>();
        private static readonly List<Object> s_pendingDestroy = new List<Object>();
        private static string s_pendingScene;
        private static int s_building;

        internal static int FrameCount;
        /// <summary>Game time in seconds: frames / 60.</summary>
        internal static double Time { get { return FrameCount / 60.0; } }
        internal static int ScreenWidth = 720, ScreenHeight = 1280;
        internal static ScreenOrientation Orientation = ScreenOrientation.Portrait;

        internal static void RemoveRef<T>(List<T> list, T item) where T : class
        {
            int i = list.FindIndex(x => ReferenceEquals(x, item));
            if (i >= 0) list.RemoveAt(i);
        }

        /// <summary>Adds a new GameObject; inside a scene build it stays dormant until the build is done.</summary>
        internal static void Register(GameObject go)
        {
            go.m_dormant = s_building > 0;
            Objects.Add(go);
        }

        internal static bool Building { get { return s_building > 0; } }

        #region Lifecycle messages
        /// <summary>
        /// Brings a script in line with its state: Awake once at first activation, OnEnable when it goes live,
        /// OnDisable when it stops being live; an inactive GameObject's scripts lose their coroutines.
        /// </summary>
        internal static void RefreshComponent(Component c)
        {
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb == null || mb.m_destroyed) return;
            GameObject go = mb.m_gameObject;
            if (go == null || go.m_dormant) return;
            if (!go.activeInHierarchy)
            {
                if (mb.m_live)
                {
                    mb.m_live = false;
                    Messages.Send(mb, "OnDisable");
                }
                Scheduler.StopAll(mb);
                return;
            }
            if (!mb.m_awoken)
            {
                mb.m_awoken = true;
                Messages.Send(mb, "Awake");
            }
            bool want = !mb.m_destroyed && mb.m_Enabled && go.activeInHierarchy;
            if (want && !mb.m_live)
            {
                mb.m_live = true;
                Messages.Send(mb, "OnEnable");
            }
            else if (!want && mb.m_live)
            {
                mb.m_live = false;
                Messages.Send(mb, "OnDisable");
            }
        }

        /// <summary>Refreshes every component of the object, in order.</summary>
        internal static void RefreshObject(GameObject go)
        {
            foreach (Component c in go.m_components.ToArray()) RefreshComponent(c);
        }

        /// <summary>Refreshes the object and everything below it, parents first.</summary>
        internal static void RefreshTree(GameObject go)
        {
            RefreshObject(go);
            foreach (Transform child in go.transform.m_children.ToArray()) RefreshTree(child.gameObject);
        }

        /// <summary>Wakes dormant objects (after a build or a clone) and sends Awake/OnEnable in creation order.</summary>
        internal static void Wake(List<GameObject> objects)
        {
            foreach (GameObject go in objects) go.m_dormant = false;
            foreach (GameObject go in objects)
            {
                if (!go.m_destroyed) RefreshObject(go);
            }
        }
        #endregion

        #region Destroy
        internal static void ScheduleDestroy(Object obj)
        {
            if (!obj.m_destroyed && !s_pendingDestroy.Exists(o => ReferenceEquals(o, obj))) s_pendingDestroy.Add(obj);
        }

        /// <summary>Destroys now: OnDisable on live scripts, coroutines and invokes stop, then it reads as null.</summary>
        internal static void DestroyNow(Object obj)
        {
            if (obj.m_destroyed) return;
            if (obj is GameObject go)
            {
                Transform parent = go.transform.m_parent;
                DestroyTree(go);
                if (!ReferenceEquals(parent, null)) RemoveRef(parent.m_children, go.transform);
            }
            else if (obj is Transform)
            {
                Debug.LogError("Destroying the transform component is not allowed.");
            }
            else if (obj is Component c)
            {
                Shutdown(c);
                c.m_destroyed = true;
                RemoveRef(c.m_gameObject.m_components, c);
            }
            else
            {
                obj.m_destroyed = true;
            }
        }

        private static void DestroyTree(GameObject go)
        {
            foreach (Component c in go.m_components.ToArray()) Shutdown(c);
            foreach (Transform child in go.transform.m_children.ToArray()) DestroyTree(child.gameObject);
            foreach (Component c in go.m_components) c.m_destroyed = true;
            go.m_destroyed = true;
            RemoveRef(Objects, go);
        }

        private static void Shutdown(Component c)
        {
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb == null) return;
            if (mb.m_live)
            {
                mb.m_live = false;
                Messages.Send(mb, "OnDisable");
            }
            Scheduler.StopAll(mb);
            Scheduler.CancelInvokes(mb, null);
        }

        private static void RunPendingDestroys()
        {
            for (int guard = 0; s_pendingDestroy.Count > 0 && guard < 100; guard++)
            {
                Object[] batch = s_pendingDestroy.ToArray();
                s_pendingDestroy.Clear();
                foreach (Object o in batch) DestroyNow(o);
            }
        }
        #endregion

        #region Scenes
        internal static void RegisterScene(string name, Action build) { s_scenes[name] = build; }

        /// <summary>Asks for the scene to load at the end of the frame; an unknown name is an error.</summary>
        internal static void RequestScene(string name)
        {
            if (name == null || !s_scenes.ContainsKey(name))
            {
                Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings.");
                return;
            }
            s_pendingScene = name;
        }

        /// <summary>Destroys every root not kept, builds the scene, then sends Awake/OnEnable in creation order.</summary>
        private static void LoadPendingScene()
        {
            string name = s_pendingScene;
            s_pendingScene = null;
            if (name == null) return;
            foreach (GameObject go in Objects.ToArray())
            {
                if (!go.m_destroyed && ReferenceEquals(go.transform.m_parent, null) && !go.m_keep && !go.m_asset) DestroyNow(go);
            }
            s_building++;
            try
            {
                s_scenes[name]();
            }
            catch (Exception e)
            {
                Messages.Report(e);
            }
            finally
            {
                s_building--;
            }
            if (s_building == 0) Wake(Objects.FindAll(go => go.m_dormant));
        }
        #endregion

        #region Frame
        /// <summary>One frame of 1/60 s, in Unity's order.</summary>
        internal static void Frame()
        {
            FrameCount++;
            RunStarts();
            Broadcast("FixedUpdate");
            Input.NextFrame();
            RunStarts();
            Broadcast("Update");
            Scheduler.RunDue();
            Scheduler.RunInvokes();
            Broadcast("LateUpdate");
            RenderCameras();
            Scheduler.RunEndOfFrame();
            RunPendingDestroys();
            LoadPendingScene();
        }

        private static IEnumerable<MonoBehaviour> Scripts()
        {
            var list = new List<MonoBehaviour>();
            foreach (GameObject go in Objects)
            {
                foreach (Component c in go.m_components)
                {
                    if (c is MonoBehaviour mb) list.Add(mb);
                }
            }
            return list;
        }

        /// <summary>Start, once, for live scripts that have not started.</summary>
        private static void RunStarts()
        {
            foreach (MonoBehaviour mb in Scripts())
            {
                if (mb.m_live && !mb.m_started && !mb.m_destroyed)
                {
                    mb.m_started = true;
                    Messages.Send(mb, "Start");
                }
            }
        }

        /// <summary>Sends a per-frame message to live, started scripts.</summary>
        private static void Broadcast(string message)
        {
            foreach (MonoBehaviour mb in Scripts())
            {
                if (mb.m_live && mb.m_started && !mb.m_destroyed) Messages.Send(mb, message);
            }
        }

        /// <summary>OnPreCull then OnPostRender on the scripts of each active GameObject with an enabled Camera.</summary>
        private static void RenderCameras()
        {
            foreach (GameObject go in Objects.ToArray())
            {
                Camera cam = go.GetComponent<Camera>();
                if (cam == null || !cam.isActiveAndEnabled) continue;
                foreach (string message in new[] { "OnPreCull", "OnPostRender" })
                {
                    foreach (Component c in go.m_components.ToArray())
                    {
                        if (c is MonoBehaviour mb && mb.m_live && !mb.m_destroyed) Messages.Send(mb, message);
                    }
                }
            }
        }
        #endregion

        /// <summary>Destroys every object (kept ones too), drops schedules, input and time; prefab assets and scenes stay.</summary>
        internal static void Reset()
        {
            foreach (GameObject go in Objects.ToArray())
            {
                if (!go.m_destroyed && ReferenceEquals(go.transform.m_parent, null) && !go.m_asset) DestroyNow(go);
            }
            s_pendingDestroy.Clear();
            s_pendingScene = null;
            Scheduler.Clear();
            Input.Clear();
            FrameCount = 0;
            ScreenWidth = 720;
            ScreenHeight = 1280;
            Orientation = ScreenOrientation.Portrait;
        }
    }
}
