// Stand-in for the game engine, not the engine itself: the part that runs the scripts. It calls
// their lifecycle methods by reflection, steps frames and coroutines, loads scenes through the
// builders registered for them, and takes clicks for the start and the tests.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using UnityEngine.UI;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> roots = new List<GameObject>();
        private static readonly HashSet<GameObject> kept = new HashSet<GameObject>();
        private static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        private static readonly List<Coroutine> coroutines = new List<Coroutine>();
        private static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        private static bool building;
        private static int frame;
        internal static string pendingLevel;

        public static bool QuitRequested { get; internal set; }

        /// <summary>The scene files' part: a builder creates the objects of that scene.</summary>
        public static void RegisterScene(string name, Action build) => scenes[name] = build;

        /// <summary>Destroys everything and clears time, prefs and any pending load.</summary>
        public static void Reset()
        {
            foreach (GameObject r in roots.ToList()) Destroy(r);
            kept.Clear();
            coroutines.Clear();
            pendingLevel = null;
            QuitRequested = false;
            Time.timeScale = 1f;
            PlayerPrefs.DeleteAll();
        }

        /// <summary>Every live object, root by root, depth first.</summary>
        public static IEnumerable<GameObject> Objects() => roots.ToList().SelectMany(Tree);

        internal static IEnumerable<GameObject> Tree(GameObject g) =>
            new[] { g }.Concat(g.transform.children.ToList().SelectMany(c => Tree(c.gameObject)));

        /// <summary>One frame: time, then Start, Update, coroutines and a pending scene load.</summary>
        public static void Step(float dt)
        {
            frame++;
            Time.Advance(dt);
            List<MonoBehaviour> live = Objects().SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
            foreach (MonoBehaviour b in live)
            {
                if (b.on && !b.started)
                {
                    b.started = true;
                    if (Call(b, "Start") is IEnumerator routine) StartCoroutine(b, routine);
                }
            }
            foreach (MonoBehaviour b in live)
                if (b.on && b.started) Call(b, "Update");
            foreach (Coroutine c in coroutines.ToList())
            {
                double now = c.realtime ? Time.realClock : Time.scaledClock;
                if (!c.done && c.frame < frame && now >= c.until - 1e-6) Advance(c);
            }
            coroutines.RemoveAll(c => c.done);
            if (pendingLevel != null) Load();
        }

        public static void Click(GameObject g)
        {
            Button button = g.GetComponent<Button>();
            if (button != null)
            {
                // A click fires onClick even when the button is disabled or its object inactive,
                // where Unity's Button also needs to be active and enabled.
                if (button.interactable) button.onClick.Invoke();
                return;
            }
            foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().ToList()) Call(b, "OnMouseDown");
        }

        public static void Type(GameObject g, string text)
        {
            InputField field = g.GetComponent<InputField>();
            field.text = text;
            field.onEndEdit.Invoke(text);
        }

        internal static void Created(GameObject g) => roots.Add(g);

        internal static void Keep(Object target)
        {
            Transform t = target is Component c ? c.transform : ((GameObject)target).transform;
            while (t.parent != null) t = t.parent;
            kept.Add(t.gameObject);
        }

        /// <summary>Brings each script of the subtree in line with its active state: Awake at the
        /// first activation, then OnEnable or OnDisable as the state changes.</summary>
        internal static void Sync(GameObject g)
        {
            if (building || g.destroyed) return;
            foreach (GameObject o in Tree(g).ToList())
            {
                foreach (MonoBehaviour b in o.components.OfType<MonoBehaviour>().ToList())
                {
                    // Awake waits for the script to be enabled here; Unity runs Awake when the
                    // object becomes active even for a disabled script.
                    if (ShouldRun(b) && !b.awoken)
                    {
                        b.awoken = true;
                        Call(b, "Awake");
                    }
                    if (ShouldRun(b) && !b.on)
                    {
                        b.on = true;
                        Call(b, "OnEnable");
                    }
                    else if (!ShouldRun(b) && b.on)
                    {
                        b.on = false;
                        Call(b, "OnDisable");
                    }
                }
            }
            EndStoppedCoroutines();
        }

        /// <summary>A coroutine ends when its object is deactivated or destroyed.</summary>
        private static bool Stopped(Coroutine c) => !c.owner.gameObject.activeInHierarchy || c.owner.destroyed;

        private static void EndStoppedCoroutines()
        {
            foreach (Coroutine c in coroutines)
                if (Stopped(c)) c.done = true;
        }

        private static bool ShouldRun(MonoBehaviour b) => !b.destroyed && b.enabled && b.gameObject.activeInHierarchy;

        private static object Call(MonoBehaviour b, string name)
        {
            if (!methods.TryGetValue((b.GetType(), name), out MethodInfo m))
            {
                for (Type t = b.GetType(); m == null && t != typeof(MonoBehaviour); t = t.BaseType)
                    m = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, System.Type.EmptyTypes, null);
                methods[(b.GetType(), name)] = m;
            }
            try
            {
                return m?.Invoke(b, null);
            }
            catch (TargetInvocationException e)
            {
                // An exception from a script's method reaches the caller of Step, Click or Sync;
                // Unity logs it and goes on with the other scripts.
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                throw;
            }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var c = new Coroutine { owner = owner, routine = routine };
            coroutines.Add(c);
            Advance(c);
            return c;
        }

        /// <summary>Runs a coroutine to its next yield: null waits a frame, WaitForSeconds scaled
        /// time, WaitForSecondsRealtime unscaled time.</summary>
        private static void Advance(Coroutine c)
        {
            if (!c.routine.MoveNext())
            {
                c.done = true;
                return;
            }
            c.frame = frame;
            c.realtime = c.routine.Current is WaitForSecondsRealtime;
            // A yielded Coroutine or nested IEnumerator only waits one frame here, where Unity
            // waits for it to finish.
            c.until = c.routine.Current switch
            {
                WaitForSeconds w => Time.scaledClock + w.seconds,
                WaitForSecondsRealtime w => Time.realClock + w.seconds,
                _ => double.MinValue,
            };
            if (Stopped(c)) c.done = true;
        }

        /// <summary>Ends the scene: all but the kept objects are destroyed, then the scene's builder
        /// runs and what it built gets Awake and OnEnable.</summary>
        private static void Load()
        {
            string name = pendingLevel;
            pendingLevel = null;
            foreach (GameObject r in roots.ToList())
                if (!kept.Contains(r)) Destroy(r);
            int first = roots.Count;
            building = true;
            try
            {
                scenes[name]();
            }
            finally
            {
                building = false;
            }
            foreach (GameObject r in roots.Skip(first).ToList()) Sync(r);
        }

        /// <summary>
        /// The object is marked destroyed at once, so it equals null straight after the call; Unity
        /// defers destruction to the end of the frame.
        /// </summary>
        internal static void Destroy(Object obj)
        {
            GameObject g = obj is Component c ? c.gameObject : obj as GameObject;
            if (g == null || g.destroyed) return;
            List<GameObject> tree = Tree(g).ToList();
            foreach (MonoBehaviour b in tree.SelectMany(o => o.components.OfType<MonoBehaviour>()))
            {
                if (b.on)
                {
                    b.on = false;
                    Call(b, "OnDisable");
                }
                if (b.awoken) Call(b, "OnDestroy");
            }
            foreach (GameObject o in tree)
            {
                o.destroyed = true;
                foreach (Component k in o.components) k.destroyed = true;
            }
            if (g.transform.parent != null) g.transform.parent.children.Remove(g.transform);
            roots.Remove(g);
            kept.Remove(g);
            EndStoppedCoroutines();
        }

        /// <summary>Copies the whole hierarchy, each component a new instance with the fields the
        /// inspector shows (the public ones) copied, references into the copy pointing at the copy.</summary>
        internal static T Instantiate<T>(T original, Transform parent, Vector3? position) where T : Object
        {
            GameObject source = original is Component oc ? oc.gameObject : original as GameObject;
            var map = new Dictionary<Object, Object>();
            bool wasBuilding = building;
            building = true;
            GameObject copy = Clone(source, map);
            copy.name = source.name + "(Clone)";
            foreach (KeyValuePair<Object, Object> pair in map)
                if (pair.Key is Component from) CopyFields(from, (Component)pair.Value, map);
            copy.transform.SetParent(parent, false);
            if (position.HasValue) copy.transform.position = position.Value;
            building = wasBuilding;
            Sync(copy);
            return (T)map[original];
        }

        private static GameObject Clone(GameObject source, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(source.name, source.transform is RectTransform ? new[] { typeof(RectTransform) } : System.Type.EmptyTypes);
            copy.active = source.active;
            map[source] = copy;
            map[source.transform] = copy.transform;
            foreach (Component c in source.components.Where(c => !(c is Transform)))
            {
                var k = (Component)Activator.CreateInstance(c.GetType(), true);
                copy.Attach(k);
                map[c] = k;
            }
            foreach (Transform child in source.transform.children)
                Clone(child.gameObject, map).transform.SetParent(copy.transform, false);
            return copy;
        }

        private static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            for (Type t = from.GetType(); t != typeof(Component); t = t.BaseType)
            {
                // Only public fields are copied: a private field marked SerializeField keeps its
                // default, a copied component is always enabled since isEnabled is private, and
                // lists and other values that are not engine Objects are shared with the original;
                // Unity copies every serialized field by value, enabled state included.
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
                    f.SetValue(to, MapValue(f.GetValue(from), map));
            }
        }

        private static object MapValue(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o) return map.TryGetValue(o, out Object m) ? m : o;
            if (!(value is Array a)) return value;
            var copy = (Array)a.Clone();
            for (int i = 0; i < a.Length; i++) copy.SetValue(MapValue(a.GetValue(i), map), i);
            return copy;
        }
    }
}
