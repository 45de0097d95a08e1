// Stand-in for the Unity engine (not the engine itself): objects and components, transforms, the frame
// loop with its messages, coroutines and Invoke, input fed by the host, an orthographic camera, PlayerPrefs
// kept in a file, and Resources and scenes registered by the host. Nothing is drawn or heard.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        string objectName;
        internal bool destroyed;
        public virtual string name { get => objectName; set => objectName = value; }

        // A destroyed object equals null and tests false, as in the engine.
        public static implicit operator bool(Object o) => !(o is null) && !o.destroyed;
        public static bool operator ==(Object a, Object b) { bool an = !a, bn = !b; return an || bn ? an && bn : ReferenceEquals(a, b); }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override string ToString() => name + " (" + GetType().FullName + ")";

        public static T Instantiate<T>(T original) where T : Object => Engine.Clone(original, null, null);
        public static T Instantiate<T>(T original, Transform parent) where T : Object => Engine.Clone(original, parent, null);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object =>
            Engine.Clone(original, null, (position, rotation));
        public static void Destroy(Object obj) { if (obj) Engine.doomed.Add(obj); }
        public static void DontDestroyOnLoad(Object target)
        {
            Transform t = (target as GameObject ?? ((Component)target).gameObject).transform;
            while (t.parent != null) t = t.parent;
            t.gameObject.kept = true;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true, asset, kept;
        public string tag = "Untagged";
        public int layer;
        public Transform transform { get; }

        public GameObject(string name = "New Game Object")
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            Engine.objects.Add(this);
        }

        public bool activeSelf => active;
        public bool activeInHierarchy => active && !asset && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>
        /// Turning an object off calls no OnDisable in this stub, unlike Unity, which calls
        /// OnDisable on its enabled behaviours. Turning it on sends Awake (the first time) and
        /// OnEnable down the active hierarchy.
        /// </summary>
        public void SetActive(bool value)
        {
            if (active == value) return;
            active = value;
            if (value) Engine.Wake(this);
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components) if (c is T t) return t;
            return default;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T();
            Engine.Attach(this, c);
            return c;
        }

        public bool CompareTag(string t) => tag == t;
        public static GameObject Find(string name) => Engine.objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.parent) if (t.GetComponent<T>() is T c) return c;
            return default;
        }
        public bool CompareTag(string t) => gameObject.tag == t;
        internal virtual Component Copy() => (Component)MemberwiseClone();
        internal virtual void Attached() { }
        internal virtual void Detached() { }
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// Here enabled is a plain field, so setting it calls neither OnEnable nor OnDisable,
        /// unlike Unity's property, which does. A disabled behaviour here only stops getting Start,
        /// FixedUpdate and Update from Engine.
        /// </summary>
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;
        public static void print(object message) => Debug.Log(message);
        public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);
        public Coroutine StartCoroutine(string methodName) => StartCoroutine((IEnumerator)Engine.Call(this, methodName));
        public void StopAllCoroutines() { foreach (Coroutine c in Engine.coroutines) if (c.owner == this) c.done = true; }
        public void Invoke(string methodName, float time) => Engine.invokes.Add((this, methodName, Time.time + time));
    }

    public class Transform : Component, IEnumerable
    {
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        public Transform parent { get => parentTransform; set => SetParent(value, true); }

        public void SetParent(Transform p, bool worldPositionStays = true)
        {
            Vector3 pos = position;
            Quaternion rot = rotation;
            parentTransform?.children.Remove(this);
            parentTransform = p;
            p?.children.Add(this);
            if (worldPositionStays) { position = pos; rotation = rot; }
        }

        public Vector3 position
        {
            get => parentTransform is null ? localPosition : parentTransform.TransformPoint(localPosition);
            set => localPosition = parentTransform is null ? value : parentTransform.InverseTransformPoint(value);
        }

        public Quaternion rotation
        {
            get => parentTransform is null ? localRotation : parentTransform.rotation * localRotation;
            set => localRotation = parentTransform is null ? value : Quaternion.Inverse(parentTransform.rotation) * value;
        }

        public Vector3 lossyScale => parentTransform is null ? localScale : Vector3.Scale(parentTransform.lossyScale, localScale);
        public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
        public Vector3 up => rotation * Vector3.up;
        public Vector3 right => rotation * Vector3.right;
        public Vector3 forward => rotation * Vector3.forward;

        public Vector3 TransformPoint(Vector3 p) => position + rotation * Vector3.Scale(lossyScale, p);
        public Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 l = Quaternion.Inverse(rotation) * (p - position), s = lossyScale;
            return new Vector3(l.x / s.x, l.y / s.y, l.z / s.z);
        }

        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
        public int GetSiblingIndex() => parentTransform?.children.IndexOf(this) ?? 0;
        public void SetSiblingIndex(int index)
        {
            if (parentTransform is null) return;
            parentTransform.children.Remove(this);
            parentTransform.children.Insert(Math.Min(index, parentTransform.children.Count), this);
        }
        public IEnumerator GetEnumerator() => children.ToArray().GetEnumerator();
    }

    public class YieldInstruction { }
    public sealed class WaitForFixedUpdate : YieldInstruction { }
    public sealed class WaitForEndOfFrame : YieldInstruction { }
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal object wait;
        internal int frame;
        internal float until;
        internal bool done;
    }

    /// <summary>
    /// The host's side of the stand-in: it registers scenes, marks prefabs as assets and runs frames. One frame
    /// is one fixed step: Start, FixedUpdate, the physics step with its contact messages, WaitForFixedUpdate,
    /// then Start, Update, Invoke, yield null and WaitForSeconds, WaitForEndOfFrame, and last the destroys.
    /// </summary>
    public static class Engine
    {
        public static readonly List<GameObject> objects = new List<GameObject>();
        public static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
        public static readonly List<Exception> errors = new List<Exception>();
        public static int scene = -1;
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<(MonoBehaviour mb, string method, float at)> invokes = new List<(MonoBehaviour, string, float)>();
        internal static readonly List<Object> doomed = new List<Object>();
        internal static bool loading;
        static int pending = -1;
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        public static GameObject Asset(GameObject go) { go.asset = true; return go; }

        public static void Reset()
        {
            foreach (GameObject go in objects.ToArray()) Kill(go);
            foreach (var list in new IList[] { objects, scenes, errors, behaviours, coroutines, invokes, doomed }) list.Clear();
            Resources.assets.Clear();
            Physics2D.touching.Clear();
            Physics.touching.Clear();
            pending = scene = -1;
            Time.time = 0;
            Time.frameCount = 0;
            Input.current = new Touch[0];
            Application.quit = false;
        }

        internal static void LoadScene(int index)
        {
            if (index < 0 || index >= scenes.Count) Debug.LogError("Scene " + index + " couldn't be loaded: it is not registered");
            else pending = index;
        }

        public static void Frame(params Touch[] touches)
        {
            Input.current = touches;
            if (touches.Length > 0) Input.mousePosition = touches[0].position;
            Time.frameCount++;
            Time.time += Time.deltaTime;
            if (pending >= 0) Load();
            Starts();
            Send("FixedUpdate");
            Physics2D.Step();
            Physics.Step();
            Resume(c => c.wait is WaitForFixedUpdate && c.frame < Time.frameCount);
            Starts();
            Send("Update");
            foreach (var i in invokes.ToArray())
                if (i.at <= Time.time + 1e-4f) { invokes.Remove(i); if (!i.mb.destroyed) Call(i.mb, i.method); }
            Resume(c => c.wait == null ? c.frame < Time.frameCount : c.wait is WaitForSeconds && Time.time + 1e-4f >= c.until);
            Resume(c => c.wait is WaitForEndOfFrame);
            foreach (Object o in doomed.ToArray()) Kill(o);
            doomed.Clear();
            coroutines.RemoveAll(c => c.done);
        }

        static void Load()
        {
            int index = pending;
            pending = -1;
            foreach (GameObject go in objects.ToArray())
                if (go.transform.parent is null && !go.kept && !go.asset) Kill(go);
            invokes.RemoveAll(i => i.mb.destroyed);
            scene = index;
            loading = true;
            try { scenes[index].build(); }
            finally { loading = false; }
            foreach (MonoBehaviour mb in behaviours.ToArray())
                if (!mb.awoken && !mb.destroyed && mb.gameObject.activeInHierarchy) Enable(mb);
        }

        static void Starts()
        {
            for (bool more = true; more;)
            {
                more = false;
                foreach (MonoBehaviour mb in behaviours.ToArray())
                    if (mb.awoken && !mb.started && !mb.destroyed && mb.enabled && mb.gameObject.activeInHierarchy)
                    {
                        mb.started = more = true;
                        if (Call(mb, "Start") is IEnumerator e) mb.StartCoroutine(e);
                    }
            }
        }

        static void Send(string message)
        {
            foreach (MonoBehaviour mb in behaviours.ToArray())
                if (mb.started && !mb.destroyed && mb.enabled && mb.gameObject.activeInHierarchy) Call(mb, message);
        }

        internal static void Message(GameObject go, string message, object arg)
        {
            foreach (Component c in go.components.ToArray())
                if (c is MonoBehaviour mb && !mb.destroyed) Call(mb, message, arg);
        }

        internal static object Call(MonoBehaviour mb, string name, params object[] args)
        {
            var key = (mb.GetType(), name + args.Length);
            if (!methods.TryGetValue(key, out MethodInfo m))
            {
                for (Type t = mb.GetType(); m == null && t != typeof(MonoBehaviour); t = t.BaseType)
                    m = t.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                        .FirstOrDefault(x => x.Name == name && x.GetParameters().Length == args.Length);
                methods[key] = m;
            }
            try { return m?.Invoke(mb, args); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); return null; }
        }

        internal static void Attach(GameObject go, Component c)
        {
            c.gameObject = go;
            go.components.Add(c);
            c.Attached();
            if (c is MonoBehaviour mb)
            {
                behaviours.Add(mb);
                if (!loading && go.activeInHierarchy) Enable(mb);
            }
        }

        static void Enable(MonoBehaviour mb)
        {
            if (!mb.awoken) { mb.awoken = true; Call(mb, "Awake"); }
            if (mb.enabled) Call(mb, "OnEnable");
        }

        internal static void Wake(GameObject go)
        {
            if (loading || !go.activeInHierarchy) return;
            foreach (Component c in go.components.ToArray()) if (c is MonoBehaviour mb && !mb.destroyed) Enable(mb);
            foreach (Transform child in go.transform) Wake(child.gameObject);
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine == null) return null;
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var c = new Coroutine { owner = owner, routine = routine };
            coroutines.Add(c);
            Step(c);
            return c;
        }

        static void Step(Coroutine c)
        {
            try { if (!c.routine.MoveNext()) { c.done = true; return; } }
            catch (Exception e) { c.done = true; Debug.LogException(e); return; }
            c.wait = c.routine.Current;
            c.frame = Time.frameCount;
            if (c.wait is WaitForSeconds w) c.until = Time.time + w.seconds;
        }

        static void Resume(Func<Coroutine, bool> due)
        {
            foreach (Coroutine c in coroutines.ToArray())
            {
                if (c.done) continue;
                if (c.owner.destroyed || !c.owner.gameObject.activeInHierarchy) c.done = true;
                else if (due(c)) Step(c);
            }
        }

        static void Kill(Object o)
        {
            if (o.destroyed) return;
            o.destroyed = true;
            if (o is GameObject go)
            {
                foreach (Transform child in go.transform) Kill(child.gameObject);
                foreach (Component c in go.components) Kill(c);
                go.transform.parent?.children.Remove(go.transform);
                objects.Remove(go);
            }
            else if (o is Component c)
            {
                c.Detached();
                // Destroying a behaviour sends only OnDestroy in this stub. Unity calls OnDisable
                // first on a behaviour that was enabled and active.
                if (c is MonoBehaviour mb && behaviours.Remove(mb) && mb.awoken) Call(mb, "OnDestroy");
                if (!c.gameObject.destroyed) c.gameObject.components.Remove(c);
            }
        }

        internal static T Clone<T>(T original, Transform parent, (Vector3, Quaternion)? place) where T : Object
        {
            GameObject src = original as GameObject ?? (original as Component).gameObject;
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            bool wasLoading = loading;
            loading = true;
            GameObject copy;
            try
            {
                copy = Copy(src, map);
                copy.name = src.name + "(Clone)";
                foreach (object c in map.Values) if (c is MonoBehaviour mb) Remap(mb, map);
                if (parent != null) copy.transform.SetParent(parent, false);
                if (place is (Vector3 p, Quaternion r)) { copy.transform.position = p; copy.transform.rotation = r; }
            }
            finally { loading = wasLoading; }
            Wake(copy);
            return (T)map[original];
        }

        static GameObject Copy(GameObject src, Dictionary<object, object> map)
        {
            var go = new GameObject(src.name) { tag = src.tag, layer = src.layer, active = src.active };
            map[src] = go;
            map[src.transform] = go.transform;
            go.transform.localPosition = src.transform.localPosition;
            go.transform.localRotation = src.transform.localRotation;
            go.transform.localScale = src.transform.localScale;
            foreach (Component c in src.components.ToArray())
            {
                if (c is Transform) continue;
                Component d;
                if (c is MonoBehaviour)
                {
                    // As the engine copies only what it serializes: public fields, and no delegates.
                    d = (Component)Activator.CreateInstance(c.GetType());
                    foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
                        if (!typeof(Delegate).IsAssignableFrom(f.FieldType)) f.SetValue(d, f.GetValue(c));
                }
                else d = c.Copy();
                map[c] = d;
                Attach(go, d);
            }
            foreach (Transform child in src.transform) Copy(child.gameObject, map).transform.SetParent(go.transform, false);
            return go;
        }

        // References into the copied hierarchy point into the clone, also inside arrays and lists.
        static void Remap(MonoBehaviour mb, Dictionary<object, object> map)
        {
            object Map(object v) => v != null && map.TryGetValue(v, out object m) ? m : v;
            foreach (FieldInfo f in mb.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                object v = f.GetValue(mb);
                if (v is Array a)
                {
                    var n = (Array)a.Clone();
                    for (int i = 0; i < n.Length; i++) n.SetValue(Map(n.GetValue(i)), i);
                    f.SetValue(mb, n);
                }
                else if (v is IList l && v.GetType().IsGenericType)
                {
                    var n = (IList)Activator.CreateInstance(v.GetType(), l.Count);
                    foreach (object e in l) n.Add(Map(e));
                    f.SetValue(mb, n);
                }
                else if (v is Object) f.SetValue(mb, Map(v));
            }
        }
    }

    public static class Time
    {
        public static float fixedDeltaTime = 0.02f;
        /// <summary>
        /// Each frame here is one fixed step, so deltaTime always equals fixedDeltaTime (0.02 by
        /// default, or 50 frames to a second of game time). In Unity, deltaTime is the measured
        /// time of the last frame, and FixedUpdate may run zero or several times a frame.
        /// </summary>
        public static float deltaTime => fixedDeltaTime;
        public static float time { get; internal set; }
        public static int frameCount { get; internal set; }
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public Vector2 deltaPosition { get; set; }
        public TouchPhase phase { get; set; }
    }

    public static class Input
    {
        internal static Touch[] current = new Touch[0];
        public static Touch[] touches => (Touch[])current.Clone();
        public static int touchCount => current.Length;
        public static Vector3 mousePosition { get; set; }
        public static Touch GetTouch(int index) =>
            index >= 0 && index < current.Length ? current[index] : throw new ArgumentException("Index out of bounds.");
    }

    public static class Screen
    {
        /// <summary>
        /// These are fixed, writable numbers here. Unity's Screen.width and Screen.height are
        /// read-only and give the actual window size.
        /// </summary>
        public static int width = 1920, height = 1080;
    }

    public class Camera : Behaviour
    {
        public bool orthographic = true;
        public float orthographicSize = 5;
        public Rect rect = new Rect(0, 0, 1, 1);

        public static Camera main =>
            Engine.objects.Where(g => g.tag == "MainCamera" && g.activeInHierarchy).Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c && c.enabled);

        float HalfWidth => orthographicSize * Screen.width / Screen.height;
        /// <summary>
        /// The conversion treats the camera as orthographic and unrotated, and it ignores rect and
        /// the orthographic flag; Unity applies the camera's rotation, viewport rect and
        /// perspective. For example, with the camera at the origin, size 5 and a 1920 by 1080
        /// screen, point (1920, 540) maps to x = 5 * 1920 / 1080 ≈ 8.89 and y = 0.
        /// </summary>
        public Vector3 ScreenToWorldPoint(Vector3 p) => ViewportToWorldPoint(new Vector3(p.x / Screen.width, p.y / Screen.height, p.z));
        public Vector3 ViewportToWorldPoint(Vector3 v)
        {
            Vector3 c = transform.position;
            return new Vector3(c.x + (2 * v.x - 1) * HalfWidth, c.y + (2 * v.y - 1) * orthographicSize, c.z + v.z);
        }
        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            return new Vector3(((p.x - c.x) / HalfWidth + 1) / 2 * Screen.width, ((p.y - c.y) / orthographicSize + 1) / 2 * Screen.height, p.z - c.z);
        }
    }

    public static class PlayerPrefs
    {
        /// <summary>The file the values are kept in: $PLAYERPREFS, else playerprefs.txt in the working folder.</summary>
        public static string path = Environment.GetEnvironmentVariable("PLAYERPREFS") ?? "playerprefs.txt";
        static Dictionary<string, string> data;
        static string loadedFrom;

        static Dictionary<string, string> Data
        {
            get
            {
                if (data == null || loadedFrom != path)
                {
                    loadedFrom = path;
                    data = File.Exists(path)
                        ? File.ReadAllLines(path).Select(l => l.Split('\t')).Where(p => p.Length == 2).ToDictionary(p => p[0], p => p[1])
                        : new Dictionary<string, string>();
                }
                return data;
            }
        }

        public static bool HasKey(string key) => Data.ContainsKey(key);
        public static int GetInt(string key, int defaultValue = 0) => Data.TryGetValue(key, out string v) && int.TryParse(v, out int i) ? i : defaultValue;
        /// <summary>
        /// Every SetInt rewrites the whole file at once, one key and value per line, split by a
        /// tab. Unity keeps changes in memory and writes them on PlayerPrefs.Save or when the
        /// application quits.
        /// </summary>
        public static void SetInt(string key, int value)
        {
            Data[key] = value.ToString();
            File.WriteAllLines(path, Data.Select(p => p.Key + "\t" + p.Value));
        }
    }

    public static class Resources
    {
        public static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();
        public static Object Load(string path) => assets.TryGetValue(path, out Object o) ? o : null;
    }

    public static class Application
    {
        public static bool quit;
        /// <summary>
        /// Quit only sets a flag for the host to read. In Unity it closes the player, and it is
        /// ignored in the editor.
        /// </summary>
        public static void Quit() => quit = true;
        /// <summary>
        /// This is the folder of the running program, not the StreamingAssets folder that Unity
        /// gives, so XMLAbilityManager.LevelData looks for Levels.xml beside the program.
        /// </summary>
        public static string streamingAssetsPath => AppContext.BaseDirectory;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogError(object message) => Console.Error.WriteLine(message);
        public static void LogException(Exception e) { Engine.errors.Add(e); Console.Error.WriteLine(e); }
        public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration) { }
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();
        /// <summary>
        /// NextDouble gives values from 0 up to but never reaching 1, whereas Unity's Random.value
        /// can also return exactly 1.
        /// </summary>
        public static float value => (float)random.NextDouble();
    }

    public class Sprite : Object { }
    public class AudioClip : Object { }
    public class Material : Object { public Color color = Color.white; }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public void Play() { }
        public void PlayOneShot(AudioClip clip) { }
    }

    public class Animator : Behaviour
    {
        /// <summary>
        /// The call is ignored here. Unity sets the named trigger parameter so that the animator's
        /// state machine can take a transition.
        /// </summary>
        public void SetTrigger(string name) { }
    }

    public class Renderer : Component
    {
        public Material material = new Material();
    }

    public class LineRenderer : Renderer
    {
        Vector3[] points = new Vector3[0];
        public int positionCount { get => points.Length; set => Array.Resize(ref points, value); }
        public void SetPosition(int index, Vector3 p) => points[index] = p;
        public Vector3 GetPosition(int index) => points[index];
        internal override Component Copy() { var c = (LineRenderer)base.Copy(); c.points = (Vector3[])points.Clone(); return c; }
    }

    public class Light : Behaviour
    {
        public Color color = Color.white;
    }

    public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    public class HideInInspector : Attribute { }
    public class ExecuteInEditMode : Attribute { }
    public class RequireComponent : Attribute { public RequireComponent(Type type) { } }
}
