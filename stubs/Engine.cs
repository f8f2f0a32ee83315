// Stand-in for the Unity engine's player loop: scenes, object life, messages, coroutines and frames.
// The host registers the scenes, loads the first one and steps frames; the scripts never see this class.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public const float FrameTime = 0.02f;
        static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<MonoBehaviour> toStart = new List<MonoBehaviour>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<(Object target, double time)> toDestroy = new List<(Object, double)>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        internal static readonly List<AsyncOperation> loading = new List<AsyncOperation>();
        internal static int sceneIndex = -1, sceneToLoad = -1;
        internal static int frame;
        internal static double time, realTime;

        public static bool QuitRequested { get; internal set; }

        public static void RegisterScene(string name, Action build) { scenes.Add((name, build)); }
        internal static int SceneIndex(string name) { return scenes.FindIndex(s => s.name == name); }
        internal static string SceneName(int index) { return index < 0 ? null : scenes[index].name; }

        // Forgets every scene, object, timer and input: a fresh engine for the next run.
        public static void Reset()
        {
            foreach (GameObject g in objects)
            {
                g.destroyed = true;
                foreach (Component c in g.components) c.destroyed = true;
            }
            scenes.Clear(); objects.Clear(); toStart.Clear(); coroutines.Clear(); toDestroy.Clear(); loading.Clear();
            Physics.contacts.Clear();
            sceneIndex = sceneToLoad = -1;
            frame = 0; time = realTime = 0;
            Time.timeScale = 1f;
            QuitRequested = false;
            UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.Clear();
        }

        // Builds the scene now: the old scene's objects go (all but those kept by DontDestroyOnLoad),
        // the new one is built whole, then its active objects wake in the order built.
        public static void LoadScene(int index)
        {
            foreach (GameObject g in objects.Where(g => g.transform.parent is null && !g.persistent).ToList()) DestroyNow(g);
            Physics.contacts.Clear();
            sceneIndex = index;
            int first = objects.Count;
            scenes[index].build();
            foreach (GameObject g in objects.Skip(first).ToList()) g.inPlay = true;
            foreach (GameObject g in objects.Skip(first).ToList()) Refresh(g);
        }

        // A prefab is kept out of play: nothing finds it and it never wakes.
        public static GameObject Prefab(GameObject root)
        {
            foreach (GameObject g in Tree(root)) objects.Remove(g);
            return root;
        }

        internal static void Created(GameObject g) { objects.Add(g); }

        public static void Run(float seconds)
        {
            for (int i = 0, n = (int)Math.Round(seconds / FrameTime); i < n && !QuitRequested; i++) Step();
        }

        // One frame: the scene load asked for in the last one, starts, FixedUpdate and physics (while time
        // runs), Update, coroutines, destroys, async loads.
        public static void Step()
        {
            frame++;
            time += Time.deltaTime;
            realTime += FrameTime;
            if (sceneToLoad >= 0)
            {
                int index = sceneToLoad;
                sceneToLoad = -1;
                LoadScene(index);
            }
            foreach (MonoBehaviour b in toStart.ToList())
            {
                if (!b.onEnableSent && !b.destroyed) continue;
                toStart.Remove(b);
                if (b.destroyed) continue;
                b.started = true;
                Message(b, "Start", null);
            }
            if (Time.timeScale > 0f)
            {
                Broadcast("FixedUpdate");
                Physics.Step(Time.deltaTime);
            }
            Broadcast("Update");
            foreach (Coroutine c in coroutines.ToList())
                if (coroutines.Contains(c) && c.frame < frame && time + 1e-6 >= c.until) Advance(c);
            foreach (var d in toDestroy.Where(d => d.time <= time + 1e-6).ToList())
            {
                toDestroy.Remove(d);
                DestroyNow(d.target);
            }
            foreach (AsyncOperation op in loading.ToList()) op.Advance();
        }

        static void Broadcast(string message)
        {
            foreach (MonoBehaviour b in ActiveObjects().SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList())
                if (b.started && b.onEnableSent && !b.destroyed) Message(b, message, null);
        }

        internal static IEnumerable<GameObject> Tree(GameObject root)
        {
            yield return root;
            foreach (Transform child in root.transform.children.ToList())
                foreach (GameObject g in Tree(child.gameObject)) yield return g;
        }

        internal static GameObject Root(Object o)
        {
            Transform t = o is GameObject g ? g.transform : ((Component)o).transform;
            while (!(t.parent is null)) t = t.parent;
            return t.gameObject;
        }

        internal static IEnumerable<GameObject> ActiveObjects()
        {
            return objects.Where(g => g.inPlay && !g.destroyed && g.activeInHierarchy);
        }

        // Brings each behaviour below root in line with its object's state: Awake the first time the
        // object is active, OnEnable/OnDisable as it turns on or off; an inactive object's coroutines end.
        internal static void Refresh(GameObject root)
        {
            if (root is null || !root.inPlay) return;
            foreach (GameObject g in Tree(root).ToList())
            {
                bool active = !g.destroyed && g.activeInHierarchy;
                if (!active) coroutines.RemoveAll(c => c.owner.gameObject == g);
                foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().ToList())
                {
                    if (active && !b.awoken)
                    {
                        b.awoken = true;
                        Message(b, "Awake", null);
                    }
                    bool on = active && b.enabled && !b.destroyed && !g.destroyed;
                    if (on == b.onEnableSent) continue;
                    b.onEnableSent = on;
                    if (on && !b.started && !toStart.Contains(b)) toStart.Add(b);
                    Message(b, on ? "OnEnable" : "OnDisable", null);
                }
            }
        }

        internal static void Destroy(Object o, float t)
        {
            if (!(o is null)) toDestroy.Add((o, time + t));
        }

        static void DestroyNow(Object o)
        {
            if (o is null || o.destroyed) return;
            if (o is Component c)
            {
                c.destroyed = true;
                c.gameObject.components.Remove(c);
                if (c is MonoBehaviour b && b.onEnableSent)
                {
                    b.onEnableSent = false;
                    Message(b, "OnDisable", null);
                }
                coroutines.RemoveAll(r => r.owner == c);
                return;
            }
            GameObject g = (GameObject)o;
            g.activeOwn = false;
            Refresh(g);
            foreach (GameObject each in Tree(g).ToList())
            {
                each.destroyed = true;
                foreach (Component part in each.components) part.destroyed = true;
                objects.Remove(each);
            }
            g.transform.parent?.children.Remove(g.transform);
        }

        // Copies the whole hierarchy with its components' fields (a script's public ones, all of an
        // engine component's); references into the original's hierarchy point at the copies.
        // The copy is in play and wakes at once.
        internal static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            GameObject source = original is GameObject g ? g : ((Component)original).gameObject;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            GameObject copy = Copy(source, null, map);
            foreach (var pair in map.Where(p => p.Key is Component && !(p.Key is Transform)).ToList())
                for (Type t = pair.Key.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly
                        | (t.Assembly == typeof(Engine).Assembly ? BindingFlags.NonPublic : 0)))
                        f.SetValue(pair.Value, Remap(f.GetValue(pair.Key), map));
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            foreach (GameObject each in Tree(copy)) each.inPlay = true;
            Refresh(copy);
            return map[original];
        }

        static GameObject Copy(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(parent is null ? source.name + "(Clone)" : source.name,
                source.transform is RectTransform ? new[] { typeof(RectTransform) } : new Type[0]);
            copy.tag = source.tag;
            copy.layer = source.layer;
            copy.activeOwn = source.activeOwn;
            copy.transform.parent = parent;
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localRotation = source.transform.localRotation;
            copy.transform.localScale = source.transform.localScale;
            map[source] = copy;
            map[source.transform] = copy.transform;
            foreach (Component c in source.components.Where(c => !(c is Transform)))
            {
                Component made = (Component)Activator.CreateInstance(c.GetType(), true);
                made.gameObject = copy;
                if (c is Behaviour b) ((Behaviour)made).enabled = b.enabled;
                copy.components.Add(made);
                map[c] = made;
            }
            foreach (Transform child in source.transform.children) Copy(child.gameObject, copy.transform, map);
            return copy;
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o && map.TryGetValue(o, out Object mapped)) return mapped;
            if (value is Array a)
            {
                Array copy = (Array)a.Clone();
                for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(copy.GetValue(i), map), i);
                return copy;
            }
            if (value is IList list)
            {
                IList copy = (IList)Activator.CreateInstance(list.GetType());
                foreach (object item in list) copy.Add(Remap(item, map));
                return copy;
            }
            if (value is IDictionary dictionary)
            {
                IDictionary copy = (IDictionary)Activator.CreateInstance(dictionary.GetType());
                foreach (DictionaryEntry e in dictionary) copy.Add(e.Key, Remap(e.Value, map));
                return copy;
            }
            return value;
        }

        // SendMessage: every component of the objects with a method of that name (private ones and
        // those of base classes included); with no receiver it logs an error and goes on.
        internal static void Send(IEnumerable<GameObject> targets, string method, object value)
        {
            bool received = false;
            foreach (MonoBehaviour b in targets.SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList())
                if (Find(b.GetType(), method) != null)
                {
                    received = true;
                    Message(b, method, value);
                }
            if (!received) Debug.LogError("SendMessage " + method + " has no receiver!");
        }

        // An engine message: silent when the script has no such method; an exception is logged.
        internal static object Message(MonoBehaviour b, string method, object value)
        {
            MethodInfo m = Find(b.GetType(), method);
            if (m == null) return null;
            try
            {
                return m.Invoke(b, m.GetParameters().Length == 0 ? null : new[] { value });
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
                return null;
            }
        }

        static MethodInfo Find(Type type, string method)
        {
            if (methods.TryGetValue((type, method), out MethodInfo found)) return found;
            for (Type t = type; found == null && t != typeof(MonoBehaviour); t = t.BaseType)
                found = t.GetMethod(method, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly);
            return methods[(type, method)] = found;
        }

        // A coroutine runs to its first yield at once; null resumes next frame, WaitForSeconds after
        // that much scaled time.
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine == null) return null;
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                return null;
            }
            Coroutine c = new Coroutine { owner = owner, routine = routine };
            coroutines.Add(c);
            Advance(c);
            return c;
        }

        static void Advance(Coroutine c)
        {
            bool more;
            try { more = c.routine.MoveNext(); }
            catch (Exception e) { Debug.LogException(e); more = false; }
            if (!more)
            {
                coroutines.Remove(c);
                return;
            }
            c.frame = frame;
            c.until = c.routine.Current is WaitForSeconds w ? time + w.seconds : 0;
        }
    }
}
