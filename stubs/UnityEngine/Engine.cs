// Stand-in for the Unity engine: the frame loop and object life cycle behind the stand-in, and the host's handle on it (not a Unity API).
// Engine.Reset and the DataFolder setter are the tests' handle: each test starts the game anew in a data folder of its own.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> s_objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> s_behaviours = new List<MonoBehaviour>();
        internal static readonly List<Coroutine> s_coroutines = new List<Coroutine>();
        internal static readonly List<InvokeEntry> s_invokes = new List<InvokeEntry>();
        static readonly List<Object> s_destroyQueue = new List<Object>();
        static readonly Dictionary<string, Action> s_scenes = new Dictionary<string, Action>();
        static readonly List<KeyValuePair<AsyncOperation, string>> s_asyncLoads = new List<KeyValuePair<AsyncOperation, string>>();
        static string s_pendingLevel;
        static bool s_inFrame;
        internal static bool s_buildingAsset;
        internal static int s_suspend;
        static string s_dataFolder;

        internal class InvokeEntry
        {
            public MonoBehaviour owner;
            public string method;
            public float time;
        }

        // ---- host-facing API ----

        public static bool QuitRequested { get; internal set; }

        public static string DataFolder
        {
            get
            {
                if (s_dataFolder == null)
                {
                    string env = Environment.GetEnvironmentVariable("GAME_DATA");
                    s_dataFolder = !string.IsNullOrEmpty(env) ? env : Path.Combine(AppContext.BaseDirectory, "Data");
                }
                return s_dataFolder;
            }
            set { s_dataFolder = value; PlayerPrefs.Unload(); }
        }

        public static string ResourcesFolder { get { return Path.Combine(AppContext.BaseDirectory, "Resources"); } }

        public static void RegisterScene(string name, Action build) { s_scenes[name] = build; }

        public static void PressKey(KeyCode key) { Input.s_pending.Add(key); }

        public static void SetMousePosition(Vector3 position) { Input.s_mousePosition = position; }

        // Runs frames for that many unscaled seconds (stops early once the game asked to quit).
        public static void Run(float seconds)
        {
            int frames = (int)Math.Round(seconds / Time.Step);
            for (int i = 0; i < frames && !QuitRequested; i++) Step();
        }

        // One frame: input, Start, Update, coroutines and invokes, animation, LateUpdate, physics and FixedUpdate, destroys.
        public static void Step()
        {
            s_inFrame = true;
            try { Frame(); }
            finally { s_inFrame = false; }
        }

        static void Frame()
        {
            Time.s_frameCount++;
            // Each frame lasts exactly Time.Step of real time, whereas Unity measures how long the
            // real frame took; deltaTime is that fixed step multiplied by timeScale.
            Time.s_deltaTime = Time.Step * Time.timeScale;
            Time.s_time += Time.s_deltaTime;
            Time.s_realtime += Time.Step;
            Input.BeginFrame();

            MonoBehaviour[] live = s_behaviours.ToArray();
            foreach (MonoBehaviour mb in live)
                if (mb.m_live && !mb.m_started && !mb.m_destroyed) { mb.m_started = true; Call(mb, "Start", null, false); }
            CallAll(live, "Update");

            foreach (Coroutine c in s_coroutines.ToArray())
                if (!c.done && !c.owner.m_destroyed && c.Ready) c.Advance();
            s_coroutines.RemoveAll(c => c.done || c.owner.m_destroyed);

            foreach (InvokeEntry inv in s_invokes.ToArray())
            {
                if (inv.time > Time.time || !s_invokes.Contains(inv)) continue;
                s_invokes.Remove(inv);
                if (!inv.owner.m_destroyed) Call(inv.owner, inv.method, null, false);
            }

            Animator.TickAll(Time.deltaTime);
            Animation.TickAll(Time.deltaTime);
            CallAll(live, "LateUpdate");
            // Unity runs physics and FixedUpdate before Update, at the fixed timestep, so they can
            // run several times in one frame or not at all. Here one physics step of the frame's
            // deltaTime follows LateUpdate, and FixedUpdate is then sent once, but only while
            // scaled time moves.
            Physics.Step(Time.deltaTime);
            if (Time.deltaTime > 0f) CallAll(live, "FixedUpdate");

            EndOfFrame();
        }

        static void CallAll(MonoBehaviour[] list, string message)
        {
            foreach (MonoBehaviour mb in list)
                if (mb.m_live && mb.m_started && !mb.m_destroyed) Call(mb, message, null, false);
        }

        static void EndOfFrame()
        {
            while (s_destroyQueue.Count > 0)
            {
                Object[] batch = s_destroyQueue.ToArray();
                s_destroyQueue.Clear();
                foreach (Object o in batch) if (o) DestroyNow(o);
            }
            foreach (KeyValuePair<AsyncOperation, string> load in s_asyncLoads.ToArray())
            {
                // Progress here rises by a fixed 0.3 at each frame's end, not with any real
                // loading work. It goes 0.3, 0.6, then 0.9 (capped by Min), and at the fourth
                // frame end after the call the level is built, progress becomes 1 and isDone turns
                // true.
                if (load.Key.m_progress < 0.9f) { load.Key.m_progress = Math.Min(0.9f, load.Key.m_progress + 0.3f); continue; }
                s_asyncLoads.Remove(load);
                LoadNow(load.Value);
                load.Key.m_progress = 1f;
                load.Key.m_isDone = true;
            }
            if (s_pendingLevel != null)
            {
                string level = s_pendingLevel;
                s_pendingLevel = null;
                LoadNow(level);
            }
            Sweep();
        }

        static void Sweep()
        {
            s_objects.RemoveAll(g => g.m_destroyed);
            s_behaviours.RemoveAll(b => b.m_destroyed);
            s_invokes.RemoveAll(i => i.owner.m_destroyed);
        }

        // Destroys everything, forgets the scenes, and resets time and input (between tests).
        public static void Reset()
        {
            foreach (GameObject go in s_objects.ToArray())
                if (go && go.transform.m_parent == null) DestroyNow(go);
            s_objects.Clear();
            s_behaviours.Clear();
            s_coroutines.Clear();
            s_invokes.Clear();
            s_destroyQueue.Clear();
            s_asyncLoads.Clear();
            s_scenes.Clear();
            s_pendingLevel = null;
            s_suspend = 0;
            Resources.s_cache.Clear();
            Resources.s_files.Clear();
            Application.s_loadedLevelName = "";
            QuitRequested = false;
            Time.Reset();
            Input.Reset();
            PlayerPrefs.Unload();
        }

        // ---- scenes ----

        internal static void LoadLevel(string name)
        {
            // Unity holds a level load until the frame ends, and a call made inside a frame does
            // the same here; a call the host makes between frames loads at once.
            if (s_inFrame) s_pendingLevel = name; else LoadNow(name);
        }

        internal static AsyncOperation LoadLevelAsync(string name)
        {
            AsyncOperation op = new AsyncOperation();
            s_asyncLoads.Add(new KeyValuePair<AsyncOperation, string>(op, name));
            return op;
        }

        /// <summary>
        /// Unity loads scenes that were added to the build; here a level is only the builder
        /// registered for that name through RegisterScene. An unknown name logs an error and leaves
        /// the current objects as they are.
        /// </summary>
        static void LoadNow(string name)
        {
            Action build;
            if (!s_scenes.TryGetValue(name, out build))
            {
                Debug.LogError("Level '" + name + "' couldn't be loaded because it is not registered.");
                return;
            }
            foreach (GameObject go in s_objects.ToArray())
                if (go && go.transform.m_parent == null && !go.m_keepOnLoad) DestroyNow(go);
            Sweep();
            Application.s_loadedLevelName = name;
            build();
        }

        // ---- life cycle ----

        internal static void Refresh(GameObject go)
        {
            if (s_suspend > 0 || go.m_asset || go.m_destroyed) return;
            foreach (Component c in go.m_components.ToArray()) RefreshComponent(c);
            foreach (Transform t in go.transform.m_children.ToArray()) Refresh(t.m_gameObject);
        }

        // Awake on first activation, then OnEnable/OnDisable as the script's active-and-enabled state changes.
        internal static void RefreshComponent(Component c)
        {
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb == null || s_suspend > 0 || mb.m_destroyed || mb.m_gameObject.m_asset) return;
            bool active = mb.m_gameObject.activeInHierarchy;
            if (active && !mb.m_awoken)
            {
                mb.m_awoken = true;
                s_behaviours.Add(mb);
                Call(mb, "Awake", null, false);
                if (mb.m_destroyed) return;
                active = mb.m_gameObject.activeInHierarchy;
            }
            bool want = active && mb.m_enabled && mb.m_awoken;
            if (want != mb.m_live)
            {
                mb.m_live = want;
                Call(mb, want ? "OnEnable" : "OnDisable", null, false);
            }
            if (!active)
                foreach (Coroutine co in s_coroutines) if (co.owner == mb) co.done = true;
        }

        internal static void ScheduleDestroy(Object obj)
        {
            if (!s_destroyQueue.Contains(obj)) s_destroyQueue.Add(obj);
        }

        internal static void DestroyNow(Object obj)
        {
            GameObject go = obj as GameObject;
            Component comp = obj as Component;
            if (go != null)
            {
                List<GameObject> all = new List<GameObject>();
                Gather(go, all);
                foreach (GameObject g in all)
                    foreach (Component c in g.m_components.ToArray())
                    {
                        MonoBehaviour mb = c as MonoBehaviour;
                        if (mb != null && mb.m_live) { mb.m_live = false; Call(mb, "OnDisable", null, false); }
                    }
                foreach (GameObject g in all)
                {
                    foreach (Component c in g.m_components.ToArray())
                    {
                        MonoBehaviour mb = c as MonoBehaviour;
                        if (mb != null && mb.m_awoken && !mb.m_destroyed) Call(mb, "OnDestroy", null, false);
                        c.m_destroyed = true;
                    }
                    g.m_destroyed = true;
                }
                Transform p = go.transform.m_parent;
                if (p != null) p.m_children.Remove(go.transform);
            }
            else if (comp != null)
            {
                if (comp is Transform) { Debug.LogError("Destroying the transform component is not permitted."); return; }
                MonoBehaviour mb = comp as MonoBehaviour;
                if (mb != null && mb.m_live) { mb.m_live = false; Call(mb, "OnDisable", null, false); }
                if (mb != null && mb.m_awoken && !mb.m_destroyed) Call(mb, "OnDestroy", null, false);
                comp.m_destroyed = true;
                comp.m_gameObject.m_components.Remove(comp);
            }
            else obj.m_destroyed = true;
        }

        static void Gather(GameObject go, List<GameObject> all)
        {
            all.Add(go);
            foreach (Transform t in go.transform.m_children) Gather(t.m_gameObject, all);
        }

        /// <summary>
        /// Unity clones the object as it is in memory, and can clone scene objects too. Here only a
        /// prefab or one of its components can be copied, and the copy is built again from the
        /// prefab's file; a scene object throws instead.
        /// </summary>
        internal static Object Instantiate(Object original, Vector3? position, Quaternion? rotation)
        {
            Component comp = original as Component;
            GameObject src = comp != null ? comp.m_gameObject : original as GameObject;
            if (!original) throw new ArgumentException("The Object you want to instantiate is null.");
            if (src == null) return original.CloneAsset();
            // The scripts instantiate prefabs only: each copy is built anew from the prefab's file.
            if (src.m_prefab == null) throw new NotSupportedException("Instantiate of a scene object");
            GameObject copy;
            s_suspend++;
            try { copy = PrefabLoader.Build(src.m_prefab, false); }
            finally { s_suspend--; }
            copy.name = src.name + "(Clone)";
            if (position.HasValue) copy.transform.position = position.Value;
            if (rotation.HasValue) copy.transform.rotation = rotation.Value;
            Refresh(copy);
            if (comp == null) return copy;
            return copy.m_components[src.m_components.IndexOf(comp)];
        }

        // ---- messages ----

        static readonly Dictionary<Type, Dictionary<string, MethodInfo[]>> s_methods = new Dictionary<Type, Dictionary<string, MethodInfo[]>>();

        // The methods of that name a script declares, at any access level, most derived first.
        static MethodInfo[] Methods(Type type, string name)
        {
            Dictionary<string, MethodInfo[]> byName;
            if (!s_methods.TryGetValue(type, out byName)) s_methods[type] = byName = new Dictionary<string, MethodInfo[]>();
            MethodInfo[] found;
            if (byName.TryGetValue(name, out found)) return found;
            List<MethodInfo> list = new List<MethodInfo>();
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethodDefinition
                        && !list.Exists(x => x.GetBaseDefinition() == m.GetBaseDefinition())) list.Add(m);
            return byName[name] = list.ToArray();
        }

        static MethodInfo Pick(MonoBehaviour mb, string name, object arg, bool hasArg, out object[] args)
        {
            MethodInfo[] ms = Methods(mb.GetType(), name);
            args = new object[0];
            foreach (MethodInfo m in ms)
                if (m.GetParameters().Length == 0 && !(hasArg && arg != null)) return m;
            if (hasArg)
                foreach (MethodInfo m in ms)
                {
                    ParameterInfo[] ps = m.GetParameters();
                    if (ps.Length != 1) continue;
                    Type pt = ps[0].ParameterType;
                    if (arg == null ? !pt.IsValueType : pt.IsInstanceOfType(arg)) { args = new[] { arg }; return m; }
                }
            foreach (MethodInfo m in ms)
                if (m.GetParameters().Length == 0) return m;
            return null;
        }

        // Calls a message on one script; a returned IEnumerator runs as a coroutine. False if the script has no such method.
        internal static bool Call(MonoBehaviour mb, string name, object arg, bool hasArg)
        {
            object[] args;
            MethodInfo m = Pick(mb, name, arg, hasArg, out args);
            if (m == null) return false;
            object result = Invoke(mb, m, args);
            IEnumerator routine = result as IEnumerator;
            if (routine != null) StartCoroutine(mb, routine, name);
            return true;
        }

        internal static IEnumerator CallForRoutine(MonoBehaviour mb, string name, object arg)
        {
            object[] args;
            MethodInfo m = Pick(mb, name, arg, true, out args);
            if (m == null) { Debug.LogError("Coroutine '" + name + "' couldn't be started!"); return null; }
            return Invoke(mb, m, args) as IEnumerator;
        }

        static object Invoke(MonoBehaviour mb, MethodInfo m, object[] args)
        {
            try { return m.Invoke(mb, args); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
            return null;
        }

        internal static Coroutine StartCoroutine(MonoBehaviour mb, IEnumerator routine, string name)
        {
            if (!mb.m_gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + mb.name + "' is inactive!");
                return null;
            }
            Coroutine c = new Coroutine(mb, routine, name);
            s_coroutines.Add(c);
            c.Advance();
            return c;
        }

        internal static void AddInvoke(MonoBehaviour mb, string method, float time)
        {
            s_invokes.Add(new InvokeEntry { owner = mb, method = method, time = Time.time + time });
        }

        // ---- types named in prefabs and GetComponent(string) ----

        static readonly Dictionary<string, Type> s_types = new Dictionary<string, Type>();

        internal static Type FindComponentType(string name)
        {
            Type found;
            if (s_types.TryGetValue(name, out found)) return found;
            List<Assembly> order = new List<Assembly>();
            foreach (string a in new[] { "Game", "Plugins" })
                try { order.Add(Assembly.Load(a)); } catch (Exception) { }
            order.Add(typeof(Engine).Assembly);
            order.AddRange(AppDomain.CurrentDomain.GetAssemblies());
            foreach (Assembly asm in order)
            {
                Type[] types;
                try { types = asm.GetTypes(); }
                catch (ReflectionTypeLoadException e) { types = e.Types; }
                foreach (Type t in types)
                    if (t != null && t.Name == name && typeof(Component).IsAssignableFrom(t)) return s_types[name] = t;
            }
            return s_types[name] = null;
        }
    }
}
