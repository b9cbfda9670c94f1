// Stand-in for the Unity engine's player loop and object bookkeeping (internal; the host drives it
// through EngineHost). It keeps the live objects in creation order, wakes scripts (Awake once, then
// OnEnable/OnDisable as active-in-hierarchy or enabled changes), runs a frame (pending Starts, fixed
// steps with FixedUpdate and triggers, Update, scheduled callbacks, coroutines, end of frame,
// destroys, scene switch), and loads scenes from the builders the host registered.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    internal static class Engine
    {
        internal static readonly List<GameObject> s_Objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> s_Behaviours = new List<MonoBehaviour>();
        internal static readonly List<Collider2D> s_Colliders = new List<Collider2D>();
        internal static readonly List<Camera> s_Cameras = new List<Camera>();
        internal static int s_Suspend;            // > 0 while a scene builder or a copy runs: nothing wakes
        internal static bool s_Silent;            // TearDown: destroy without messages

        static readonly List<Object> s_PendingDestroy = new List<Object>();
        static readonly Dictionary<string, Action> s_Scenes = new Dictionary<string, Action>();
        static readonly List<(string name, AsyncOperation op)> s_PendingScenes = new List<(string, AsyncOperation)>();
        static readonly List<(long frame, Action action)> s_Scheduled = new List<(long, Action)>();
        static double s_FixedAccumulator;

        internal static void Register(GameObject go) => s_Objects.Add(go);

        internal static void Register(Component c)
        {
            if (c is MonoBehaviour mb) s_Behaviours.Add(mb);
            else if (c is Collider2D col) s_Colliders.Add(col);
            if (c is Camera cam) s_Cameras.Add(cam);
        }

        internal static void LogException(Exception e) => Console.Error.WriteLine(e);
        internal static void LogError(string message) => Console.Error.WriteLine(message);

        // ---- life cycle ----

        /// <summary>Brings the scripts of go and its children in line with their active/enabled state.</summary>
        internal static void Refresh(GameObject go)
        {
            if (s_Suspend > 0 || go == null) return;
            var list = new List<MonoBehaviour>();
            go.CollectInChildren(list);
            RefreshList(list);
        }

        internal static void RefreshList(List<MonoBehaviour> list)
        {
            if (s_Suspend > 0) return;
            foreach (MonoBehaviour mb in list)
            {
                if (mb.m_Destroyed) continue;
                bool active = mb.m_GameObject.activeInHierarchy;
                if (mb.m_Live && !(active && mb.m_Enabled))
                {
                    mb.m_Live = false;
                    Messages.Call(mb, Messages.For(mb).OnDisable);
                }
                if (!active) mb.StopAllCoroutines();
            }
            // Every Awake in the list runs before any OnEnable in it. Unity instead calls each
            // script's OnEnable right after that script's own Awake, before the next script is
            // woken.
            foreach (MonoBehaviour mb in list)
            {
                if (!mb.m_Awoken && ShouldRun(mb, false))
                {
                    mb.m_Awoken = true;
                    Messages.Call(mb, Messages.For(mb).Awake);
                }
            }
            foreach (MonoBehaviour mb in list)
            {
                if (!mb.m_Live && mb.m_Awoken && ShouldRun(mb, true))
                {
                    mb.m_Live = true;
                    Messages.Call(mb, Messages.For(mb).OnEnable);
                }
            }
        }

        static bool ShouldRun(MonoBehaviour mb, bool needEnabled) =>
            !mb.m_Destroyed && (!needEnabled || mb.m_Enabled) && mb.m_GameObject.activeInHierarchy && !mb.m_GameObject.IsAsset;

        // ---- destroy ----

        internal static void Destroy(Object obj)
        {
            if (obj == null || s_PendingDestroy.Contains(obj)) return;
            s_PendingDestroy.Add(obj);
        }

        internal static void FlushDestroys()
        {
            while (s_PendingDestroy.Count > 0)
            {
                Object[] batch = s_PendingDestroy.ToArray();
                s_PendingDestroy.Clear();
                foreach (Object o in batch) DestroyNow(o);
            }
            Prune();
        }

        static void DestroyNow(Object obj)
        {
            if (obj.m_Destroyed) return;
            switch (obj)
            {
                case GameObject go:
                    go.m_Transform.SetParentRaw(null);
                    DestroyTree(go);
                    break;
                // Destroying a Transform here destroys its whole GameObject, while Unity refuses
                // to destroy a Transform component and logs an error instead.
                case Transform t:
                    DestroyNow(t.m_GameObject);
                    break;
                case Component c:
                    DestroyComponent(c);
                    c.m_GameObject.m_Components.Remove(c);
                    break;
                default:
                    obj.m_Destroyed = true;
                    break;
            }
        }

        static void DestroyTree(GameObject go)
        {
            foreach (Component c in go.m_Components.ToArray()) DestroyComponent(c);
            foreach (Transform child in go.m_Transform.m_Children.ToArray()) DestroyTree(child.m_GameObject);
            go.m_Destroyed = true;
        }

        static void DestroyComponent(Component c)
        {
            if (c.m_Destroyed) return;
            if (c is MonoBehaviour mb)
            {
                if (mb.m_Live && !s_Silent)
                {
                    mb.m_Live = false;
                    Messages.Call(mb, Messages.For(mb).OnDisable);
                }
                if (mb.m_Awoken && !s_Silent) Messages.Call(mb, Messages.For(mb).OnDestroy);
                mb.m_Live = false;
                mb.StopAllCoroutines();
            }
            c.m_Destroyed = true;
        }

        /// <summary>Drops destroyed objects from the bookkeeping lists.</summary>
        static void Prune()
        {
            s_Objects.RemoveAll(o => o.m_Destroyed);
            s_Behaviours.RemoveAll(o => o.m_Destroyed);
            s_Colliders.RemoveAll(o => o.m_Destroyed);
            s_Cameras.RemoveAll(o => o.m_Destroyed);
            Coroutines.StopDead();
        }

        // ---- scenes ----

        internal static void RegisterScene(string name, Action build) => s_Scenes[name] = build;

        internal static void LoadSceneNow(string name)
        {
            if (!s_Scenes.TryGetValue(name, out Action build))
                throw new ArgumentException("Scene '" + name + "' is not registered (EngineHost.RegisterScene).");
            foreach (GameObject go in s_Objects.ToArray())
                if (!go.m_Destroyed && go.m_Transform.m_Parent == null && !go.m_DontDestroy && !go.m_PrefabRoot)
                    DestroyTree(go);
            Prune();
            Physics2D.s_Pairs.Clear();
            s_Suspend++;
            try { build(); }
            finally { s_Suspend--; }
            RefreshList(new List<MonoBehaviour>(s_Behaviours));
            FlushDestroys();
        }

        internal static AsyncOperation LoadSceneAsync(string name)
        {
            if (!s_Scenes.ContainsKey(name))
            {
                LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings");
                return null;
            }
            var op = new AsyncOperation();
            s_PendingScenes.Add((name, op));
            return op;
        }

        // ---- frame ----

        internal static void Schedule(int framesFromNow, Action action) => s_Scheduled.Add((Time.s_FrameCount + framesFromNow, action));

        internal static void Frame()
        {
            Time.s_Time += Time.FrameSeconds * Time.timeScale;

            RunPendingStarts();

            s_FixedAccumulator += Time.FrameSeconds * Time.timeScale;
            while (s_FixedAccumulator >= Time.fixedDeltaTime - 1e-6)
            {
                s_FixedAccumulator -= Time.fixedDeltaTime;
                RunPendingStarts();
                Time.s_InFixedStep = true;
                try
                {
                    foreach (MonoBehaviour mb in s_Behaviours.ToArray())
                        if (mb.m_Live && mb.m_Started && !mb.m_Destroyed)
                            Messages.Call(mb, Messages.For(mb).FixedUpdate);
                    Physics2D.Step();
                }
                finally { Time.s_InFixedStep = false; }
            }

            RunPendingStarts();
            foreach (MonoBehaviour mb in s_Behaviours.ToArray())
                if (mb.m_Live && mb.m_Started && !mb.m_Destroyed)
                    Messages.Call(mb, Messages.For(mb).Update);

            if (s_Scheduled.Count > 0)
            {
                var due = s_Scheduled.FindAll(s => s.frame <= Time.s_FrameCount);
                s_Scheduled.RemoveAll(s => s.frame <= Time.s_FrameCount);
                foreach (var s in due)
                {
                    try { s.action(); }
                    catch (Exception e) { LogException(e); }
                }
            }

            Coroutines.ResumeAfterUpdate();
            Coroutines.ResumeEndOfFrame();
            FlushDestroys();

            if (s_PendingScenes.Count > 0)
            {
                var pending = s_PendingScenes.ToArray();
                s_PendingScenes.Clear();
                // When several async loads were asked for in one frame, only the last scene is
                // built, yet every operation reports done. Unity loads each requested scene in
                // turn.
                LoadSceneNow(pending[pending.Length - 1].name);
                foreach (var p in pending) p.op.isDone = true;
            }

            Input.EndFrame();
            Time.s_FrameCount++;
        }

        // Start runs once, before the component's first FixedUpdate or Update, also for one woken
        // earlier in the same frame.
        static void RunPendingStarts()
        {
            foreach (MonoBehaviour mb in s_Behaviours.ToArray())
            {
                if (mb.m_Live && !mb.m_Started && !mb.m_Destroyed)
                {
                    mb.m_Started = true;
                    Messages.Call(mb, Messages.For(mb).Start);
                }
            }
        }

        // ---- tear down ----

        internal static void TearDown()
        {
            s_Silent = true;
            try
            {
                foreach (GameObject go in s_Objects.ToArray())
                    if (!go.m_Destroyed) DestroyTree(go);
            }
            finally { s_Silent = false; }
            s_PendingDestroy.Clear();
            Prune();
            s_Objects.Clear(); s_Behaviours.Clear(); s_Colliders.Clear(); s_Cameras.Clear();
            Coroutines.Clear();
            s_Scenes.Clear();
            s_PendingScenes.Clear();
            s_Scheduled.Clear();
            s_Suspend = 0;
            s_FixedAccumulator = 0;
            Physics2D.s_Pairs.Clear();
            Resources.Clear();
            Input.Reset();
            Time.timeScale = 1f;
            Time.s_Time = 0;
            Time.s_FrameCount = 0;
        }
    }
}
