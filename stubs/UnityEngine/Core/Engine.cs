// Stand-in for the engine's player loop (not a Unity API): the scene's objects, the script lifecycle
// (Awake, OnEnable, Start, FixedUpdate, Update, coroutines, LateUpdate, the canvases' update, OnPostRender, OnGUI, end-of-frame destroys), Invoke timers
// and scene loads. The Player and the tests drive it through Frame().
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    internal static class Engine
    {
        static readonly List<GameObject> s_roots = new List<GameObject>();
        static readonly List<Object> s_destroyQueue = new List<Object>();
        static readonly List<(float time, Action action, object owner, string name)> s_scheduled = new List<(float, Action, object, string)>();
        static readonly Dictionary<(Type, string), MethodInfo> s_methods = new Dictionary<(Type, string), MethodInfo>();
        internal static string s_pendingScene;
        internal static bool s_quitRequested;
        internal static int s_errorCount;
        /// <summary>The thread that runs the frames and loads the scenes: the engine's API answers on it alone.</summary>
        internal static System.Threading.Thread s_mainThread;

        public static void Register(GameObject go) { if (go.transform.parent == null) Root(go); }
        public static void Root(GameObject go) { if (!s_roots.Contains(go) && !go.m_destroyed) s_roots.Add(go); }
        public static void Unroot(GameObject go) { s_roots.Remove(go); }
        public static int RootIndex(GameObject go) { return s_roots.IndexOf(go); }
        public static void SetRootIndex(GameObject go, int index) { s_roots.Remove(go); s_roots.Insert(Math.Max(0, Math.Min(index, s_roots.Count)), go); }
        public static GameObject[] RootObjects() { return s_roots.Where(g => !g.m_destroyed).ToArray(); }
        public static IEnumerable<GameObject> AllGameObjects()
        {
            foreach (GameObject root in RootObjects())
                foreach (GameObject go in Walk(root)) yield return go;
        }
        static IEnumerable<GameObject> Walk(GameObject go)
        {
            yield return go;
            foreach (Transform c in go.transform.m_children.ToArray())
                foreach (GameObject g in Walk(c.gameObject)) yield return g;
        }
        static IEnumerable<MonoBehaviour> ActiveBehaviours()
        {
            foreach (GameObject go in AllGameObjects().ToArray())
            {
                if (go.m_destroyed || !go.activeInHierarchy) continue;
                foreach (Component c in go.m_components.ToArray())
                    if (c is MonoBehaviour mb && !mb.m_destroyed && mb.m_awoken) yield return mb;
            }
        }

        // ---- lifecycle ----
        internal static MethodInfo Method(Type type, string name)
        {
            if (s_methods.TryGetValue((type, name), out MethodInfo m)) return m;
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                     .FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1 && !x.IsGenericMethodDefinition);
                if (m != null) break;
            }
            return s_methods[(type, name)] = m;
        }
        internal static bool InvokeMessage(MonoBehaviour mb, string name, object arg = null)
        {
            MethodInfo m = Method(mb.GetType(), name);
            if (m == null) return false;
            try
            {
                object r = m.Invoke(mb, m.GetParameters().Length == 0 ? null : new[] { arg });
                // Any message method that returns IEnumerator is started as a coroutine here,
                // whereas Unity does this only for some messages, such as Start, and not for Awake
                // or Update.
                if (r is System.Collections.IEnumerator e && mb.gameObject.activeInHierarchy) mb.StartCoroutine(e);
            }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
            return true;
        }
        internal static void AwakeAndEnable(Component c)
        {
            if (!(c is MonoBehaviour mb) || mb.m_destroyed) return;
            if (!mb.m_awoken) { mb.m_awoken = true; InvokeMessage(mb, "Awake"); }
            if (mb.m_enabled && !mb.m_enabledCalled && mb.gameObject != null && mb.gameObject.activeInHierarchy) CallEnable(mb);
        }
        internal static void CallEnable(MonoBehaviour mb) { mb.m_enabledCalled = true; InvokeMessage(mb, "OnEnable"); }
        internal static void CallDisable(MonoBehaviour mb) { if (!mb.m_enabledCalled) return; mb.m_enabledCalled = false; InvokeMessage(mb, "OnDisable"); }
        internal static void Activate(GameObject go)
        {
            if (!go.m_activeSelf || go.m_destroyed) return;
            foreach (Component c in go.m_components.ToArray()) AwakeAndEnable(c);
            foreach (Transform child in go.transform.m_children.ToArray()) Activate(child.gameObject);
        }
        internal static void Deactivate(GameObject go)
        {
            if (!go.m_activeSelf) return;
            foreach (Component c in go.m_components.ToArray())
                if (c is MonoBehaviour mb) { CallDisable(mb); mb.StopAllCoroutines(); }
            foreach (Transform child in go.transform.m_children.ToArray()) Deactivate(child.gameObject);
        }

        // ---- destroy ----
        internal static void QueueDestroy(Object obj)
        {
            if (!s_destroyQueue.Contains(obj)) s_destroyQueue.Add(obj);
            if (obj is GameObject || obj is Component) return;
            obj.m_destroyed = true;
        }
        internal static void DestroyNow(Object obj)
        {
            if (obj.m_destroyed) return;
            if (obj is GameObject go)
            {
                if (go.activeInHierarchy) Deactivate(go);
                DestroyHierarchy(go);
                if (go.transform.parent != null) go.transform.parent.m_children.Remove(go.transform);
                s_roots.Remove(go);
            }
            else if (obj is Transform t) { DestroyNow(t.gameObject); }
            else if (obj is Component c)
            {
                if (c is MonoBehaviour mb)
                {
                    if (c.gameObject.activeInHierarchy) CallDisable(mb);
                    mb.StopAllCoroutines();
                    if (mb.m_awoken) InvokeMessage(mb, "OnDestroy");
                }
                c.gameObject?.m_components.Remove(c);
                c.m_destroyed = true;
            }
            else obj.m_destroyed = true;
        }
        static void DestroyHierarchy(GameObject go)
        {
            foreach (Transform child in go.transform.m_children.ToArray()) DestroyHierarchy(child.gameObject);
            foreach (Component c in go.m_components.ToArray())
            {
                if (c is MonoBehaviour mb) { mb.StopAllCoroutines(); if (mb.m_awoken) InvokeMessage(mb, "OnDestroy"); }
                c.m_destroyed = true;
            }
            go.m_destroyed = true;
        }

        // ---- timers ----
        internal static void Schedule(float time, Action action, object owner = null, string name = null) { s_scheduled.Add((time, action, owner, name)); }

        // ---- frame ----
        /// <summary>Runs one frame that advances time by dt seconds.</summary>
        internal static void Frame(float dt)
        {
            s_mainThread = System.Threading.Thread.CurrentThread;
            Time.Advance(dt);
            Input.NewFrame();
            GL.NewFrame();
            GUI.NewFrame();
            foreach (var s in s_scheduled.Where(s => s.time <= Time.time).ToArray())
            {
                s_scheduled.Remove(s);
                try { s.action(); } catch (Exception e) { Debug.LogException(e is TargetInvocationException t ? t.InnerException : e); }
            }
            foreach (MonoBehaviour mb in ActiveBehaviours().ToArray())
                if (!mb.m_started && mb.m_enabled && !mb.m_destroyed) { mb.m_started = true; InvokeMessage(mb, "Start"); }
            // FixedUpdate runs exactly once per Frame whatever dt is, unlike Unity, which runs it
            // zero or more times per frame on a fixed timestep.
            Call("FixedUpdate");
            Call("Update");
            StepCoroutines(false);
            Call("LateUpdate");
            Canvas.RenderCanvases();
            PostRender();
            // OnGUI gets one call per frame here, unlike Unity, which calls it several times per
            // frame, once for each GUI event such as layout and repaint.
            Call("OnGUI");
            StepCoroutines(true);
            foreach (Object o in s_destroyQueue.ToArray()) { s_destroyQueue.Remove(o); DestroyNow(o); }
            if (s_pendingScene != null) { string scene = s_pendingScene; s_pendingScene = null; SceneManagement.SceneManager.DoLoad(scene); }
        }
        internal static void SendToAll(string message)
        {
            foreach (MonoBehaviour mb in ActiveBehaviours().ToArray()) InvokeMessage(mb, message);
        }
        static void Call(string message)
        {
            foreach (MonoBehaviour mb in ActiveBehaviours().ToArray())
                if (mb.m_started && mb.m_enabled && !mb.m_destroyed && Method(mb.GetType(), message) != null)
                {
                    if (message == "OnGUI") GUILayout.Begin();
                    InvokeMessage(mb, message);
                }
        }
        /// <summary>Each enabled camera "renders": its object's scripts get OnPostRender with Camera.current set.</summary>
        static void PostRender()
        {
            foreach (Camera cam in Camera.allCameras)
            {
                Camera.current = cam;
                foreach (Component c in cam.gameObject.m_components.ToArray())
                    if (c is MonoBehaviour mb && mb.m_started && mb.m_enabled && !mb.m_destroyed) InvokeMessage(mb, "OnPostRender");
            }
            Camera.current = null;
        }
        static void StepCoroutines(bool endOfFrame)
        {
            foreach (MonoBehaviour mb in ActiveBehaviours().ToArray())
                foreach (Coroutine co in mb.m_coroutines.ToArray())
                    if ((endOfFrame || co.m_stepFrame < Time.frameCount) && co.Ready(endOfFrame)) co.Step();
        }

        /// <summary>Destroys every object, as a new scene with nothing kept would, and clears the timers.</summary>
        internal static void UnloadScene(bool keepDontDestroyOnLoad)
        {
            s_mainThread = System.Threading.Thread.CurrentThread;
            foreach (GameObject go in RootObjects())
                if (!keepDontDestroyOnLoad || !go.m_dontDestroyOnLoad) DestroyNow(go);
            if (!keepDontDestroyOnLoad) s_scheduled.Clear();
            s_destroyQueue.Clear();
        }

        /// <summary>Runs the [RuntimeInitializeOnLoadMethod] hooks of an assembly for one load time.</summary>
        internal static void RunInitializeHooks(Assembly assembly, params RuntimeInitializeLoadType[] when)
        {
            Type[] types;
            try { types = assembly.GetTypes(); } catch (ReflectionTypeLoadException e) { types = e.Types.Where(t => t != null).ToArray(); }
            foreach (Type t in types)
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    var a = m.GetCustomAttribute<RuntimeInitializeOnLoadMethodAttribute>();
                    if (a == null || !when.Contains(a.loadType)) continue;
                    try { m.Invoke(null, null); }
                    catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
                }
        }
    }
}
