// Stand-in for the Unity engine (not the engine itself): objects, components, transforms and the
// player loop (Awake, OnEnable, Start, Update, LateUpdate, FixedUpdate, coroutines, deferred
// Destroy), run by EngineHost. There is no rendering, physics or sound output.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        internal int generation = EngineHost.generation;
        string objectName = "";
        public virtual string name { get { return objectName; } set { objectName = value; } }

        internal bool Alive { get { return !destroyed && generation == EngineHost.generation; } }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || !a.Alive, bNull = b is null || !b.Alive;
            return aNull || bNull ? aNull == bNull : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object o) { return ReferenceEquals(this, o); }
        public override int GetHashCode() { return base.GetHashCode(); }

        public static T Instantiate<T>(T original) where T : Object { return Instantiate(original, null); }

        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
            var map = new Dictionary<Object, Object>();
            GameObject copy = EngineHost.CloneTree(source, map);
            foreach (var pair in map)
                if (pair.Key is Component c && !(c is Transform))
                    EngineHost.CopyFields(c, (Component)pair.Value, map);
            if (parent != null)
                copy.transform.SetParent(parent);
            else
                EngineHost.roots.Add(copy);
            EngineHost.Wake(copy);
            return (T)map[original];
        }

        public static void Destroy(Object o) { EngineHost.destroyQueue.Add(o); }

        /// <summary>
        /// A child here quietly makes its whole root object persistent, whereas Unity's
        /// DontDestroyOnLoad works only on root objects and warns for others.
        /// </summary>
        public static void DontDestroyOnLoad(Object o)
        {
            GameObject g = o as GameObject ?? ((Component)o).gameObject;
            EngineHost.persistent.Add(g.transform.root.gameObject);
        }
    }

    public sealed class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        public Transform transform { get; private set; }
        /// <summary>
        /// Any tag string is accepted, and FindGameObjectsWithTag gives an empty array for an
        /// unknown one, whereas Unity throws for a tag that is not defined.
        /// </summary>
        public string tag = "Untagged";
        public bool activeSelf { get; internal set; } = true;

        public GameObject() : this("New Game Object") { }

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform();
            transform.gameObject = this;
            components.Add(transform);
            EngineHost.roots.Add(this);
        }

        public GameObject gameObject { get { return this; } }

        public bool activeInHierarchy
        {
            get { return activeSelf && (transform.parent is null || transform.parent.gameObject.activeInHierarchy); }
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            EngineHost.InitSerializedFields(c);
            components.Add(c);
            if (c is MonoBehaviour mb)
                EngineHost.OnAdded(mb);
            return c;
        }

        public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }

        public T[] GetComponents<T>() { return components.OfType<T>().ToArray(); }

        public T GetComponentInChildren<T>()
        {
            if (!activeInHierarchy)
                return default(T);
            T own = GetComponent<T>();
            if (own != null)
                return own;
            foreach (Transform child in transform.children)
            {
                T found = child.gameObject.GetComponentInChildren<T>();
                if (found != null)
                    return found;
            }
            return default(T);
        }

        /// <summary>
        /// Going inactive stops the object's coroutines but calls no OnDisable, unlike Unity.
        /// </summary>
        public void SetActive(bool value)
        {
            if (activeSelf == value)
                return;
            bool was = activeInHierarchy;
            activeSelf = value;
            if (!was && activeInHierarchy)
                EngineHost.Wake(this);
            else if (was && !activeInHierarchy)
                EngineHost.StopInactiveCoroutines();
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            return EngineHost.SceneObjects().Where(g => g.activeInHierarchy && g.tag == tag).ToArray();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
        public T[] GetComponents<T>() { return gameObject.GetComponents<T>(); }
        public T GetComponentInChildren<T>() { return gameObject.GetComponentInChildren<T>(); }
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// This is a plain field, so setting it calls no OnEnable or OnDisable as Unity's property
        /// does; the loop just skips disabled behaviours.
        /// </summary>
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var c = new Coroutine { owner = this, routine = routine };
            EngineHost.coroutines.Add(c);
            EngineHost.Step(c);
            return c;
        }

        public void StopCoroutine(Coroutine c)
        {
            if (c != null)
                c.done = true;
        }

        public static void print(object message) { Debug.Log(message); }
    }

    public class ScriptableObject : Object
    {
        /// <summary>
        /// The new instance gets no Awake or OnEnable call, unlike a Unity ScriptableObject.
        /// </summary>
        public static T CreateInstance<T>() where T : ScriptableObject, new() { return new T(); }
    }

    public class Transform : Component, IEnumerable
    {
        Transform parentTransform;
        internal List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = new Vector3(1, 1, 1);

        public Transform parent { get { return parentTransform; } set { SetParent(value); } }

        public Transform root { get { return parentTransform is null ? this : parentTransform.root; } }

        /// <summary>
        /// Keeps localPosition as it is, so the world position shifts with the new parent, whereas
        /// Unity's SetParent keeps the world position by default.
        /// </summary>
        public void SetParent(Transform p)
        {
            if (parentTransform is null)
                EngineHost.roots.Remove(gameObject);
            else
                parentTransform.children.Remove(this);
            parentTransform = p;
            if (p is null)
                EngineHost.roots.Add(gameObject);
            else
                p.children.Add(this);
        }

        /// <summary>The parent's position plus localPosition: parents neither rotate nor scale.</summary>
        public Vector3 position
        {
            get { return parentTransform is null ? localPosition : parentTransform.position + localPosition; }
            set { localPosition = parentTransform is null ? value : value - parentTransform.position; }
        }

        /// <summary>
        /// Rotation is the local one: a parent's rotation is never added, unlike Unity's world
        /// rotation.
        /// </summary>
        public Quaternion rotation { get { return localRotation; } set { localRotation = value; } }
        public Vector3 eulerAngles { get { return localRotation.eulerAngles; } set { localRotation = Quaternion.Euler(value); } }
        public Vector3 localEulerAngles { get { return eulerAngles; } set { eulerAngles = value; } }

        public int childCount { get { return children.Count; } }
        public int GetChildCount() { return children.Count; }
        public Transform GetChild(int index) { return children[index]; }
        public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }

        public void LookAt(Transform target) { rotation = Quaternion.LookRotation(target.position - position); }
    }

    public class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal object waitFor;
        internal float resumeAt;
        internal int frame;
        internal bool done;
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForFixedUpdate : YieldInstruction { }

    /// <summary>
    /// The host's side of the engine: scenes, resources, frames and the log. A host registers its
    /// scenes, loads the first one and runs frames of frameTime seconds.
    /// </summary>
    public static class EngineHost
    {
        public static float frameTime = 0.02f;
        public static bool echo = true;
        public static readonly List<string> log = new List<string>();
        public static readonly List<Exception> errors = new List<Exception>();
        public static int frameCount;
        internal static int generation;
        internal static List<GameObject> roots = new List<GameObject>();
        internal static HashSet<GameObject> persistent = new HashSet<GameObject>();
        internal static List<Object> destroyQueue = new List<Object>();
        internal static List<Coroutine> coroutines = new List<Coroutine>();
        static readonly Dictionary<string, Object> resources = new Dictionary<string, Object>();
        static readonly Dictionary<string, KeyValuePair<int, Action>> scenes = new Dictionary<string, KeyValuePair<int, Action>>();
        static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
        static List<MonoBehaviour> pendingWake;
        static string pendingScene;
        static float fixedTime;

        /// <summary>Ends every object of the last run and starts again with the prefs in prefsPath.</summary>
        public static void Reset(string prefsPath)
        {
            generation++;
            roots = new List<GameObject>();
            persistent.Clear();
            destroyQueue.Clear();
            coroutines.Clear();
            resources.Clear();
            scenes.Clear();
            log.Clear();
            errors.Clear();
            pendingScene = null;
            frameCount = 0;
            Time.timeScale = 1;
            Time.time = 0;
            PlayerPrefs.Open(prefsPath);
            Application.Reset();
        }

        public static void RegisterScene(string name, int buildIndex, Action build)
        {
            scenes[name] = new KeyValuePair<int, Action>(buildIndex, build);
        }

        public static void RegisterResource(string name, Object asset) { resources[name] = asset; }

        internal static Object LoadResource(string name)
        {
            Object asset;
            return resources.TryGetValue(name, out asset) ? asset : null;
        }

        /// <summary>Takes an object out of the scene, as a prefab that Instantiate copies.</summary>
        public static GameObject Prefab(GameObject g)
        {
            roots.Remove(g);
            return g;
        }

        public static void LoadFirstScene()
        {
            LoadScene(scenes.First(s => s.Value.Key == 0).Key);
        }

        internal static void RequestScene(string name)
        {
            // An unregistered scene throws here, where Unity logs an error and loads nothing.
            if (!scenes.ContainsKey(name))
                throw new ArgumentException("Scene '" + name + "' is not registered");
            pendingScene = name;
        }

        static void LoadScene(string name)
        {
            foreach (GameObject g in roots.Where(r => !persistent.Contains(r)).ToList())
                Kill(g);
            Application.loadedLevel = scenes[name].Key;
            pendingWake = new List<MonoBehaviour>();
            try
            {
                scenes[name].Value();
            }
            finally
            {
                List<MonoBehaviour> toWake = pendingWake;
                pendingWake = null;
                foreach (MonoBehaviour mb in toWake)
                    WakeOne(mb);
            }
        }

        public static void Run(float seconds)
        {
            for (float t = 0; t < seconds - frameTime / 2; t += frameTime)
                Frame();
        }

        public static void Frame()
        {
            frameCount++;
            float dt = frameTime * Time.timeScale;
            Time.deltaTime = dt;
            Time.time += dt;
            fixedTime += dt;
            while (fixedTime >= Time.fixedDeltaTime && Time.fixedDeltaTime > 0)
            {
                fixedTime -= Time.fixedDeltaTime;
                Call("FixedUpdate", true);
                Resume(true);
            }
            RunStarts();
            Call("Update", true);
            Resume(false);
            Call("LateUpdate", true);
            foreach (AudioSource source in FindAll<AudioSource>())
                source.Advance(dt);
            foreach (Object o in destroyQueue.ToList())
                Kill(o);
            destroyQueue.Clear();
            if (pendingScene != null)
            {
                string name = pendingScene;
                pendingScene = null;
                LoadScene(name);
            }
            // Prefs go to disk at the end of each frame, whereas Unity writes them on quit or on
            // PlayerPrefs.Save.
            PlayerPrefs.Save();
        }

        static void RunStarts()
        {
            List<MonoBehaviour> toStart;
            while ((toStart = Behaviours().Where(b => !b.started).ToList()).Count > 0)
                foreach (MonoBehaviour mb in toStart.Where(b => b.Alive && b.enabled && b.gameObject.activeInHierarchy))
                {
                    mb.started = true;
                    Invoke(mb, "Start");
                }
        }

        static void Call(string method, bool onlyStarted)
        {
            foreach (MonoBehaviour mb in Behaviours().Where(b => b.started || !onlyStarted).ToList())
                if (mb.Alive && mb.enabled && mb.gameObject.activeInHierarchy)
                    Invoke(mb, method);
        }

        static IEnumerable<MonoBehaviour> Behaviours()
        {
            return SceneObjects().Where(g => g.activeInHierarchy)
                .SelectMany(g => g.components.OfType<MonoBehaviour>()).Where(b => b.enabled);
        }

        public static IEnumerable<GameObject> SceneObjects()
        {
            return roots.ToList().SelectMany(Tree);
        }

        static IEnumerable<GameObject> Tree(GameObject g)
        {
            return new[] { g }.Concat(g.transform.children.ToList().SelectMany(c => Tree(c.gameObject)));
        }

        /// <summary>Every component of type T in the scene, active or not.</summary>
        public static IEnumerable<T> FindAll<T>()
        {
            return SceneObjects().SelectMany(g => g.components.OfType<T>());
        }

        static bool InScene(GameObject g) { return roots.Contains(g.transform.root.gameObject); }

        internal static void OnAdded(MonoBehaviour mb)
        {
            if (pendingWake != null)
                pendingWake.Add(mb);
            else
                WakeOne(mb);
        }

        internal static void Wake(GameObject g)
        {
            foreach (MonoBehaviour mb in Tree(g).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList())
                OnAdded(mb);
        }

        static void WakeOne(MonoBehaviour mb)
        {
            if (!mb.Alive || !mb.gameObject.activeInHierarchy || !InScene(mb.gameObject))
                return;
            if (!mb.awoken)
            {
                mb.awoken = true;
                Invoke(mb, "Awake");
            }
            if (mb.enabled && mb.Alive && mb.gameObject.activeInHierarchy)
                Invoke(mb, "OnEnable");
        }

        static void Invoke(MonoBehaviour mb, string method)
        {
            string key = mb.GetType().FullName + "." + method;
            MethodInfo m;
            if (!methods.TryGetValue(key, out m))
            {
                for (Type t = mb.GetType(); m == null && t != typeof(MonoBehaviour); t = t.BaseType)
                    m = t.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                methods[key] = m;
            }
            if (m == null)
                return;
            try
            {
                // A message declared as IEnumerator, such as a coroutine Start, is called but its
                // returned iterator is dropped, so its body never runs, whereas Unity runs it as a
                // coroutine.
                m.Invoke(mb, null);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
        }

        internal static void Step(Coroutine c)
        {
            try
            {
                if (!c.routine.MoveNext())
                {
                    c.done = true;
                    return;
                }
            }
            catch (Exception e)
            {
                c.done = true;
                Debug.LogException(e);
                return;
            }
            c.waitFor = c.routine.Current;
            c.frame = frameCount;
            if (c.waitFor is WaitForSeconds w)
                c.resumeAt = Time.time + w.seconds;
        }

        static void Resume(bool fixedStep)
        {
            foreach (Coroutine c in coroutines.ToList())
            {
                if (c.done || !c.owner.Alive || !c.owner.gameObject.activeInHierarchy)
                {
                    coroutines.Remove(c);
                    continue;
                }
                // Any yielded value other than WaitForSeconds or WaitForFixedUpdate, a nested
                // Coroutine or IEnumerator included, resumes on the next frame, whereas Unity
                // waits for a yielded coroutine to finish first.
                bool ready = c.waitFor is WaitForFixedUpdate ? fixedStep
                    : !fixedStep && (c.waitFor is WaitForSeconds ? Time.time >= c.resumeAt - 1e-5f : c.frame < frameCount);
                if (ready)
                    Step(c);
            }
        }

        internal static void StopInactiveCoroutines()
        {
            foreach (Coroutine c in coroutines)
                if (!c.owner.gameObject.activeInHierarchy)
                    c.done = true;
        }

        static void Kill(Object o)
        {
            if (o is GameObject g)
            {
                if (g.transform.parent is null)
                    roots.Remove(g);
                else
                    g.transform.parent.children.Remove(g.transform);
                foreach (GameObject part in Tree(g).ToList())
                {
                    // Destroyed objects get no OnDisable or OnDestroy call, unlike Unity.
                    part.destroyed = true;
                    foreach (Component c in part.components)
                        c.destroyed = true;
                }
            }
            else if (o is Component c)
            {
                c.destroyed = true;
                c.gameObject.components.Remove(c);
            }
            else if (!(o is null))
            {
                o.destroyed = true;
            }
        }

        /// <summary>As Unity's serializer does, public (and [SerializeField]) lists and arrays start empty.</summary>
        internal static void InitSerializedFields(Component c)
        {
            foreach (FieldInfo f in Fields(c.GetType()))
            {
                if (f.GetValue(c) != null || !(f.IsPublic || f.IsDefined(typeof(SerializeField), false)))
                    continue;
                if (f.FieldType.IsArray)
                    f.SetValue(c, Array.CreateInstance(f.FieldType.GetElementType(), 0));
                else if (f.FieldType.IsGenericType && f.FieldType.GetGenericTypeDefinition() == typeof(List<>))
                    f.SetValue(c, Activator.CreateInstance(f.FieldType));
            }
        }

        static IEnumerable<FieldInfo> Fields(Type type)
        {
            for (Type t = type; t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    yield return f;
        }

        internal static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map)
        {
            // The copy keeps the source's name, while Unity's Instantiate adds "(Clone)" to it.
            var copy = new GameObject(source.name) { tag = source.tag };
            roots.Remove(copy);
            copy.activeSelf = source.activeSelf;
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localRotation = source.transform.localRotation;
            copy.transform.localScale = source.transform.localScale;
            map[source] = copy;
            map[source.transform] = copy.transform;
            foreach (Component c in source.components.Where(c => !(c is Transform)))
            {
                var c2 = (Component)Activator.CreateInstance(c.GetType());
                c2.gameObject = copy;
                copy.components.Add(c2);
                map[c] = c2;
            }
            foreach (Transform child in source.transform.children)
                CloneTree(child.gameObject, map).transform.SetParent(copy.transform);
            return copy;
        }

        /// <summary>
        /// Copies every instance field, private and non-serialized ones too, and gives the copy the
        /// very same instance of any reference that is not an engine object, array or List, whereas
        /// Unity copies only serialized fields and copies serializable classes by value.
        /// </summary>
        internal static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            if (from is Behaviour b)
                ((Behaviour)to).enabled = b.enabled;
            foreach (FieldInfo f in Fields(from.GetType()))
                f.SetValue(to, Remap(f.GetValue(from), map));
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            Object mapped;
            if (value is Object o)
                return map.TryGetValue(o, out mapped) ? mapped : o;
            if (value is Array a)
            {
                Array copy = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++)
                    copy.SetValue(Remap(a.GetValue(i), map), i);
                return copy;
            }
            if (value is IList list && value.GetType().IsGenericType && value.GetType().GetGenericTypeDefinition() == typeof(List<>))
            {
                var copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list)
                    copy.Add(Remap(item, map));
                return copy;
            }
            return value;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>Ends this scene (but DontDestroyOnLoad objects) at the end of the frame and builds the named one.</summary>
        public static void LoadScene(string sceneName) { EngineHost.RequestScene(sceneName); }
    }
}

namespace UnityEngine.Rendering { }
