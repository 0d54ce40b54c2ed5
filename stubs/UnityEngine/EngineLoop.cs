// The stand-in engine's heart, in Unity's place: the objects of the scene in the order they were made, the
// lifecycle messages (Awake, OnEnable, Start, Update, OnDisable, OnDestroy, found by reflection, private too),
// the frame loop with its fixed step, Destroy at the end of the frame, and scene loading through the builders
// the host registers. The host drives it; the game's code never calls it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    internal static class Messages
    {
        private const BindingFlags All = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        private static readonly Dictionary<(Type, string), MethodInfo> lifecycle = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>The parameterless method of that name, looked for from the most derived class up.</summary>
        internal static MethodInfo Find(Type type, string name)
        {
            if (lifecycle.TryGetValue((type, name), out MethodInfo m)) return m;
            m = null;
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && m == null; t = t.BaseType)
                m = t.GetMethods(All).FirstOrDefault(x => x.Name == name && x.GetParameters().Length == 0 && !x.IsGenericMethod);
            return lifecycle[(type, name)] = m;
        }

        /// <summary>The method a message with this argument reaches: one parameter that takes it, else none.</summary>
        internal static MethodInfo FindForMessage(Type type, string name, object value)
        {
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                MethodInfo[] named = t.GetMethods(All).Where(x => x.Name == name && !x.IsGenericMethod).ToArray();
                MethodInfo one = named.FirstOrDefault(x => x.GetParameters().Length == 1 &&
                    (value == null ? !x.GetParameters()[0].ParameterType.IsValueType : x.GetParameters()[0].ParameterType.IsInstanceOfType(value)));
                if (one != null) return one;
                MethodInfo none = named.FirstOrDefault(x => x.GetParameters().Length == 0);
                if (none != null) return none;
            }
            return null;
        }
    }

    public static class EngineLoop
    {
        /// <summary>The game time one frame advances at timeScale 1.</summary>
        public const float FrameTime = 1f / 30f;

        private static readonly List<GameObject> objects = new List<GameObject>();
        private static readonly List<KeyValuePair<Object, float>> destroyQueue = new List<KeyValuePair<Object, float>>();
        private static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        private static readonly List<string> buildOrder = new List<string>();
        private static readonly List<AsyncOperation> operations = new List<AsyncOperation>();
        private static List<GameObject> loading;
        private static string pendingScene;

        /// <summary>While true, new GameObjects are assets (prefabs): outside the scene, never awoken or updated.</summary>
        public static bool BuildingAssets { get; private set; }

        /// <summary>Application.Quit was called.</summary>
        public static bool QuitRequested { get; set; }

        /// <summary>Every error and exception logged since the last Reset.</summary>
        public static readonly List<string> Errors = new List<string>();

        public static string LoadedScene { get; private set; } = "";

        internal static IEnumerable<GameObject> SceneObjects
        {
            get { return objects.Where(o => !o.destroyed); }
        }

        /// <summary>The live objects of the scene, in the order they were made.</summary>
        public static IEnumerable<GameObject> AllObjects { get { return SceneObjects.ToArray(); } }

        /// <summary>Registers a scene: Application.LoadLevel(name) runs the builder, which makes its objects.</summary>
        public static void RegisterScene(string name, Action builder)
        {
            if (!builders.ContainsKey(name)) buildOrder.Add(name);
            builders[name] = builder;
        }

        internal static int SceneIndex(string name) { return buildOrder.IndexOf(name); }
        internal static string SceneName(int index) { return index >= 0 && index < buildOrder.Count ? buildOrder[index] : null; }
        internal static bool HasScene(string name) { return builders.ContainsKey(name); }

        /// <summary>Makes prefabs: GameObjects made inside the action stay outside the scene.</summary>
        public static void MakeAssets(Action make)
        {
            bool was = BuildingAssets;
            BuildingAssets = true;
            try { make(); }
            finally { BuildingAssets = was; }
        }

        /// <summary>Makes objects as a scene file would hold them: their Awake and OnEnable run once all are made.</summary>
        public static void Build(Action make)
        {
            var made = new List<GameObject>();
            List<GameObject> outer = loading;
            loading = made;
            try { make(); }
            finally { loading = outer; }
            var madeSet = new HashSet<GameObject>(made);
            foreach (GameObject go in made)
                if (!go.destroyed && go.activeInHierarchy && !(go.transform.parent != null && madeSet.Contains(go.transform.parent.gameObject)))
                    AwakeObject(go);
        }

        /// <summary>Loads a scene now, as the end of a frame would.</summary>
        public static void LoadScene(string name)
        {
            if (!builders.TryGetValue(name, out Action builder))
            {
                Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings.");
                return;
            }
            foreach (GameObject go in SceneObjects.Where(o => o.transform.parent == null && !o.keptOnLoad).ToArray())
                DestroyNow(go);
            destroyQueue.RemoveAll(p => !p.Key);
            LoadedScene = name;
            Build(builder);
        }

        internal static void RequestScene(string name) { pendingScene = name; }

        internal static void Track(AsyncOperation op) { operations.Add(op); }

        /// <summary>Runs one frame: Start where due, Update, coroutines, the frame's end, destroys, a scene load.</summary>
        public static void Frame()
        {
            // Game time moves by the same FrameTime each frame, however much real time passes,
            // unlike Unity, where a frame's deltaTime follows its real length.
            Time.Advance(FrameTime);
            foreach (GameObject go in SceneObjects.ToArray())
                foreach (Component c in go.components.ToArray())
                    if (c is MonoBehaviour mb && !mb.started && mb.awoken && mb.enabled && mb && go.activeInHierarchy)
                        CallStart(mb);
            foreach (GameObject go in SceneObjects.ToArray())
                foreach (Component c in go.components.ToArray())
                    if (c is MonoBehaviour mb && mb.started && mb.enabled && mb && go.activeInHierarchy)
                        Call(mb, "Update");
            // Frame sends no LateUpdate message, unlike Unity, which sends it to enabled
            // behaviours after all of the frame's Update calls.
            Physics.Tick();
            Animator.Tick();
            operations.RemoveAll(op => op.Step());
            Coroutines.Tick(false);
            Coroutines.Tick(true);
            foreach (var due in destroyQueue.Where(p => p.Value <= Time.time).ToArray())
            {
                destroyQueue.Remove(due);
                DestroyNow(due.Key);
            }
            objects.RemoveAll(o => o.destroyed);
            if (pendingScene != null)
            {
                string name = pendingScene;
                pendingScene = null;
                LoadScene(name);
            }
        }

        /// <summary>Runs frames for that much unscaled time.</summary>
        public static void Run(float seconds)
        {
            int frames = Mathf.CeilToInt(seconds / FrameTime - 0.001f);
            for (int i = 0; i < frames && !QuitRequested; i++) Frame();
        }

        /// <summary>Destroys everything, kept objects too, and starts time again: a new run of the program.</summary>
        public static void Reset()
        {
            foreach (GameObject go in SceneObjects.Where(o => o.transform.parent == null).ToArray()) DestroyNow(go);
            objects.Clear();
            destroyQueue.Clear();
            operations.Clear();
            Coroutines.Clear();
            pendingScene = null;
            LoadedScene = "";
            QuitRequested = false;
            Errors.Clear();
            Input.Reset();
            Time.Restart();
        }

        internal static void Register(GameObject go)
        {
            if (go.isAsset) return;
            objects.Add(go);
            loading?.Add(go);
        }

        internal static void ComponentAdded(Component c)
        {
            GameObject go = c.gameObject;
            if (go.isAsset || loading != null && loading.Contains(go)) return;
            if (go.activeInHierarchy) Wake(c);
        }

        internal static void Instantiated(GameObject copy)
        {
            if (copy.isAsset || loading != null) return;
            if (copy.activeInHierarchy) AwakeObject(copy);
        }

        internal static void Activated(GameObject go)
        {
            if (go.isAsset || loading != null && loading.Contains(go)) return;
            AwakeObject(go);
        }

        /// <summary>Awake and OnEnable for an object that is now active and its active children.</summary>
        private static void AwakeObject(GameObject go)
        {
            if (go.destroyed || !go.activeSelfValue) return;
            foreach (Component c in go.components.ToArray()) Wake(c);
            foreach (Transform child in go.transform.children.ToArray())
                if (!go.destroyed && go.activeInHierarchy) AwakeObject(child.gameObject);
        }

        private static void Wake(Component c)
        {
            if (!c || !c.gameObject.activeInHierarchy) return;
            if (!c.awoken)
            {
                c.awoken = true;
                if (c is MonoBehaviour mb0) Call(mb0, "Awake");
            }
            if (c is MonoBehaviour mb && mb.enabled && mb && mb.gameObject.activeInHierarchy) Call(mb, "OnEnable");
        }

        internal static void Deactivated(GameObject go, bool wasActive)
        {
            if (!wasActive || go.isAsset) return;
            foreach (Component c in go.components.ToArray())
                if (c is MonoBehaviour mb && mb.awoken && mb.enabled && mb) Call(mb, "OnDisable");
            Coroutines.StopAll(go);
            foreach (Transform child in go.transform.children.ToArray())
                if (child.gameObject.activeSelfValue) Deactivated(child.gameObject, true);
        }

        internal static void EnabledChanged(Behaviour b, bool value)
        {
            if (!(b is MonoBehaviour mb)) return;
            Call(mb, value ? "OnEnable" : "OnDisable");
        }

        internal static void ScheduleDestroy(Object obj, float delay)
        {
            if (destroyQueue.Any(p => ReferenceEquals(p.Key, obj))) return;
            destroyQueue.Add(new KeyValuePair<Object, float>(obj, Time.time + delay));
        }

        internal static void DestroyNow(Object obj)
        {
            if (!obj) return;
            if (obj is GameObject go)
            {
                bool active = go.activeInHierarchy;
                foreach (Transform child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
                foreach (Component c in go.components.ToArray())
                {
                    if (c is MonoBehaviour mb && mb.awoken)
                    {
                        if (active && mb.enabled) Call(mb, "OnDisable");
                        Call(mb, "OnDestroy");
                    }
                    c.destroyed = true;
                }
                Coroutines.StopAll(go);
                go.transform.parent?.children.Remove(go.transform);
                go.destroyed = true;
            }
            else if (obj is Transform t)
            {
                // Destroying a Transform here destroys its whole GameObject, unlike Unity, which
                // refuses to destroy a Transform and logs an error instead.
                DestroyNow(t.gameObject);
            }
            else if (obj is Component c)
            {
                if (c is MonoBehaviour mb && mb.awoken)
                {
                    if (mb.enabled && mb.gameObject.activeInHierarchy) Call(mb, "OnDisable");
                    Call(mb, "OnDestroy");
                    Coroutines.StopAll(mb);
                }
                c.gameObject.components.Remove(c);
                c.destroyed = true;
            }
            else
            {
                obj.destroyed = true;
            }
        }

        private static void CallStart(MonoBehaviour mb)
        {
            mb.started = true;
            MethodInfo m = Messages.Find(mb.GetType(), "Start");
            if (m == null) return;
            object result = Invoke(mb, m, null);
            if (result is IEnumerator routine && mb && mb.gameObject.activeInHierarchy) Coroutines.Start(mb, routine, null);
        }

        private static void Call(MonoBehaviour mb, string message)
        {
            MethodInfo m = Messages.Find(mb.GetType(), message);
            if (m != null) Invoke(mb, m, null);
        }

        internal static object Invoke(object target, MethodInfo m, object[] args)
        {
            try
            {
                return m.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
                return null;
            }
        }
    }
}
