// Stand-in for the Unity engine (UnityEngine and UnityEngine.UI): not the engine, only the members
// the game's scripts call, doing what they rely on. Engine, at the bottom, is the part a host drives:
// the build list, the scene builder, frames, key presses, joystick axes and the log.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        /// <summary>
        /// Only GameObjects can be destroyed in this stub: any other Object fails the cast with
        /// InvalidCastException. Unity's Destroy also removes a single component or asset.
        /// </summary>
        public static void Destroy(Object obj, float t = 0f)
        {
            Engine.destroys.Add(((GameObject)obj, Engine.scaledTime + t));
        }

        /// <summary>The copy is named "name(Clone)" and gets a copy of each component.</summary>
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            // Only a GameObject can be copied in this stub, while Unity's Instantiate also takes a
            // component or another Object.
            var source = (GameObject)original;
            var copy = new GameObject(source.name + "(Clone)") { tag = source.tag };
            copy.activeSelf = source.activeSelf;
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            foreach (var component in source.components.Where(c => !(c is Transform)))
                copy.Add(component.Copy());
            return copy;
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool inScene;
        public string tag = "Untagged";
        public bool activeSelf { get; internal set; } = true;
        public Transform transform { get; }

        public GameObject(string name)
        {
            this.name = name;
            inScene = true;
            Engine.scene.Add(this);
            transform = AddComponent<Transform>();
        }

        /// <summary>
        /// Activation here runs only Awake, once, through Wake. Unity also calls OnEnable on
        /// activation and OnDisable on deactivation.
        /// </summary>
        public void SetActive(bool value)
        {
            activeSelf = value;
            foreach (var behaviour in components.OfType<MonoBehaviour>().ToList()) behaviour.Wake();
        }

        public T AddComponent<T>() where T : Component, new() => (T)Add(new T());

        internal Component Add(Component component)
        {
            component.gameObject = this;
            components.Add(component);
            (component as MonoBehaviour)?.Wake();
            return component;
        }

        public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

        /// <summary>
        /// Any tag string is accepted here, and an unknown one gives null. Unity throws for a tag
        /// that is not defined.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) =>
            Engine.scene.FirstOrDefault(o => o.activeSelf && o.tag == tag);

        /// <summary>Calls the method of that name, private too, on each script of this object.</summary>
        public void SendMessage(string methodName, object value = null)
        {
            bool received = false;
            foreach (var behaviour in components.OfType<MonoBehaviour>().ToList())
                received |= behaviour.Call(methodName, value);
            if (!received) Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
        /// <summary>
        /// The clone shares every reference field with its source. Unity's Instantiate instead
        /// points references to parts of the copied object at the copy's own parts.
        /// </summary>
        internal virtual Component Copy() => (Component)MemberwiseClone();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        internal override Component Copy()
        {
            var copy = (MonoBehaviour)base.Copy();
            copy.awoken = copy.started = false;
            return copy;
        }

        internal void Wake()
        {
            if (awoken || !gameObject.activeSelf || !gameObject.inScene) return;
            awoken = true;
            Call("Awake");
        }

        MethodInfo Find(string method, int parameters) => GetType()
            .GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
            .Where(m => m.Name == method && m.GetParameters().Length <= parameters)
            .OrderByDescending(m => m.GetParameters().Length).FirstOrDefault();

        internal bool Call(string method, object value = null)
        {
            var target = Find(method, value == null ? 0 : 1);
            if (target == null) return false;
            try
            {
                target.Invoke(this, target.GetParameters().Length == 0 ? null : new[] { value });
            }
            catch (TargetInvocationException e)
            {
                Debug.LogError(e.InnerException.GetType().Name + ": " + e.InnerException.Message);
            }
            return true;
        }

        public void Invoke(string methodName, float time)
        {
            if (Find(methodName, 0) == null)
                Debug.LogError("Trying to Invoke method: " + GetType().Name + "." + methodName + " couldn't be called.");
            else
                Engine.invokes.Add((this, methodName, Engine.scaledTime + time));
        }

        public bool IsInvoking(string methodName) => Engine.invokes.Any(v => v.target == this && v.method == methodName);

        public static void print(object message) => Debug.Log(message);
    }

    [System.AttributeUsage(System.AttributeTargets.Field)]
    public class HideInInspector : System.Attribute { }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 up => new Vector3(0, 1, 0);
        public static Vector3 forward => new Vector3(0, 0, 1);
        public float sqrMagnitude => x * x + y * y + z * z;
        public float magnitude => (float)System.Math.Sqrt(sqrMagnitude);
        public Vector3 normalized => magnitude > 1e-5f ? this / magnitude : zero;
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static Vector3 operator *(float d, Vector3 a) => a * d;
        public static Vector3 operator /(Vector3 a, float d) => new Vector3(a.x / d, a.y / d, a.z / d);
        public static float Dot(Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;
        public static Vector3 Cross(Vector3 a, Vector3 b) =>
            new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
        public override string ToString() =>
            string.Format(System.Globalization.CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", x, y, z);
    }

    public struct Quaternion
    {
        public float x, y, z, w;
        public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
        public static Quaternion identity => new Quaternion(0, 0, 0, 1);

        public static Quaternion AngleAxis(float angle, Vector3 axis)
        {
            var half = angle * System.Math.PI / 360;
            var n = axis.normalized * (float)System.Math.Sin(half);
            return new Quaternion(n.x, n.y, n.z, (float)System.Math.Cos(half));
        }

        /// <summary>The rotation whose forward is forward and whose up lies toward Vector3.up.</summary>
        public static Quaternion LookRotation(Vector3 forward)
        {
            var f = forward.normalized;
            var r = Vector3.Cross(Vector3.up, f).normalized;
            if (r.sqrMagnitude == 0) r = new Vector3(1, 0, 0);
            var u = Vector3.Cross(f, r);
            float trace = r.x + u.y + f.z, s;
            if (trace > 0)
            {
                s = (float)System.Math.Sqrt(trace + 1) * 2;
                return new Quaternion((u.z - f.y) / s, (f.x - r.z) / s, (r.y - u.x) / s, s / 4);
            }
            if (r.x > u.y && r.x > f.z)
            {
                s = (float)System.Math.Sqrt(1 + r.x - u.y - f.z) * 2;
                return new Quaternion(s / 4, (u.x + r.y) / s, (f.x + r.z) / s, (u.z - f.y) / s);
            }
            if (u.y > f.z)
            {
                s = (float)System.Math.Sqrt(1 + u.y - r.x - f.z) * 2;
                return new Quaternion((u.x + r.y) / s, s / 4, (f.y + u.z) / s, (f.x - r.z) / s);
            }
            s = (float)System.Math.Sqrt(1 + f.z - r.x - u.y) * 2;
            return new Quaternion((f.x + r.z) / s, (f.y + u.z) / s, s / 4, (r.y - u.x) / s);
        }

        public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(
            a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
            a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
            a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
            a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

        public static Vector3 operator *(Quaternion q, Vector3 v)
        {
            var u = new Vector3(q.x, q.y, q.z);
            return 2 * Vector3.Dot(u, v) * u + (q.w * q.w - Vector3.Dot(u, u)) * v + 2 * q.w * Vector3.Cross(u, v);
        }
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;
        public Vector3 up => rotation * Vector3.up;
        public Vector3 forward => rotation * Vector3.forward;

        public void LookAt(Transform target)
        {
            var look = target.position - position;
            if (look.sqrMagnitude > 1e-10f) rotation = Quaternion.LookRotation(look);
        }

        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            var turn = Quaternion.AngleAxis(angle, axis);
            position = point + turn * (position - point);
            rotation = turn * rotation;
        }

        /// <summary>Moves along the object's own axes.</summary>
        public void Translate(Vector3 translation) => position += rotation * translation;
    }

    public static class Random
    {
        public static int Range(int min, int max) => Engine.random.Next(min, max);
    }

    public static class Debug
    {
        public static void Log(object message) => Engine.log?.Invoke(message?.ToString());
        public static void LogError(object message) => Log("Error: " + message);
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float timeScale = 1;
    }

    public enum KeyCode { Escape = 27, Z = 122 }

    public static class Input
    {
        public static bool GetKeyDown(KeyCode key) => Engine.down.Contains(key);
        public static bool GetMouseButton(int button) => button == 0 && Engine.mouseHeld;
        /// <summary>
        /// An axis never set reads 0 in this stub. Unity throws an ArgumentException for an axis
        /// not set up in its input settings.
        /// </summary>
        public static float GetAxis(string axisName) => Engine.axes.TryGetValue(axisName, out var v) ? v : 0;
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public static class Screen
    {
        public static int sleepTimeout;
    }

    public static class Application
    {
        public static string loadedLevelName { get; internal set; }
        public static int loadedLevel => System.Array.IndexOf(Engine.buildList, loadedLevelName);

        public static void LoadLevel(string name)
        {
            if (Engine.buildList.Contains(name)) Engine.pendingLevel = name;
            else Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings.");
        }

        public static void LoadLevel(int index) => LoadLevel(Engine.buildList[index]);
        public static void Quit() => Engine.quit = true;
        /// <summary>
        /// Nothing is opened in this stub; Unity's OpenURL opens the address in the browser.
        /// </summary>
        public static void OpenURL(string url) => Debug.Log("OpenURL: " + url);
    }

    /// <summary>Saved values, kept in memory for the run.</summary>
    public static class PlayerPrefs
    {
        public static int GetInt(string key, int defaultValue = 0) =>
            Engine.prefs.TryGetValue(key, out var v) ? v : defaultValue;
        public static void SetInt(string key, int value) => Engine.prefs[key] = value;
        /// <summary>
        /// This body is empty because values live only in memory, while Unity's Save writes them to
        /// disk.
        /// </summary>
        public static void Save() { }
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        /// <summary>
        /// Only a flag here: PlayOneShot logs the clip whether the source is muted or not. In Unity
        /// a muted source is silent.
        /// </summary>
        public bool mute;

        /// <summary>There is no speaker here: the clip played is logged.</summary>
        public void PlayOneShot(AudioClip clip, float volumeScale) =>
            Debug.Log(gameObject.name + " plays " + clip?.name + " at volume " + volumeScale);
    }

    public class Animator : Behaviour
    {
        public Dictionary<string, int> integers { get; private set; } = new Dictionary<string, int>();
        public void SetInteger(string name, int value) => integers[name] = value;

        internal override Component Copy()
        {
            var copy = (Animator)base.Copy();
            copy.integers = new Dictionary<string, int>(integers);
            return copy;
        }
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        /// <summary>
        /// The force goes straight into velocity, with no mass or time step, and velocity never
        /// moves the object. Unity's AddForce scales the force by mass and time step, and the body
        /// then moves.
        /// </summary>
        public void AddForce(Vector3 force) => velocity += force;
    }

    public class Collider : Component { }

    public class Collision
    {
        public GameObject gameObject;
    }

    public struct RaycastHit
    {
        public Vector3 point;
        public Collider collider;
    }

    public static class Physics
    {
        /// <summary>
        /// Each collider of an active object is a sphere of radius 0.5 about its position; the
        /// nearest hit wins, and a sphere that holds the origin is passed over.
        /// </summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo)
        {
            const float radius = 0.5f;
            hitInfo = default;
            float nearest = float.MaxValue;
            var d = direction.normalized;
            foreach (var o in Engine.scene.Where(o => o.activeSelf))
            {
                var collider = o.GetComponent<Collider>();
                var toCentre = o.transform.position - origin;
                float along = Vector3.Dot(toCentre, d), aside = toCentre.sqrMagnitude - along * along;
                if (collider == null || toCentre.sqrMagnitude <= radius * radius || along < 0 || aside > radius * radius)
                    continue;
                float distance = along - (float)System.Math.Sqrt(radius * radius - aside);
                if (distance >= nearest) continue;
                nearest = distance;
                hitInfo = new RaycastHit { point = origin + d * distance, collider = collider };
            }
            return hitInfo.collider != null;
        }
    }

    /// <summary>The host's side of the engine: scenes, frames, input and the log.</summary>
    public static class Engine
    {
        internal static readonly List<GameObject> scene = new List<GameObject>();
        internal static readonly List<(MonoBehaviour target, string method, float due)> invokes = new List<(MonoBehaviour, string, float)>();
        internal static readonly List<(GameObject target, float due)> destroys = new List<(GameObject, float)>();
        internal static readonly Dictionary<string, int> prefs = new Dictionary<string, int>();
        internal static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>(), down = new HashSet<KeyCode>();
        internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        internal static readonly System.Random random = new System.Random();
        internal static float scaledTime;
        internal static string pendingLevel;

        public static string[] buildList = new string[0];
        public static System.Action<string> buildScene;
        public static System.Action<string> log;
        public static bool mouseHeld;
        public static bool quit { get; internal set; }
        public static IReadOnlyList<GameObject> objects => scene;

        /// <summary>Clears what outlives a scene: time scale, saved values, input, the scene itself.</summary>
        public static void Reset()
        {
            scene.Clear(); invokes.Clear(); destroys.Clear(); prefs.Clear(); pressed.Clear(); down.Clear(); axes.Clear();
            Time.timeScale = 1;
            scaledTime = 0;
            pendingLevel = Application.loadedLevelName = null;
            mouseHeld = quit = false;
        }

        /// <summary>Takes an object out of the scene, as a prefab that Instantiate copies in.</summary>
        public static GameObject Prefab(GameObject o)
        {
            scene.Remove(o);
            o.inScene = false;
            return o;
        }

        public static void PressKey(KeyCode key) => pressed.Add(key);
        public static void SetAxis(string axisName, float value) => axes[axisName] = value;

        public static void Load(string name)
        {
            foreach (var o in scene) o.inScene = false;
            scene.Clear(); invokes.Clear(); destroys.Clear();
            Application.loadedLevelName = name;
            buildScene(name);
        }

        static bool Runs(MonoBehaviour b) => b.enabled && b.gameObject.activeSelf && b.gameObject.inScene;

        static List<MonoBehaviour> Behaviours() => scene.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();

        public static void Frame(float step)
        {
            Time.deltaTime = step * Time.timeScale;
            down.UnionWith(pressed);
            pressed.Clear();
            foreach (var b in Behaviours())
                if (Runs(b) && !b.started) { b.started = true; b.Call("Start"); }
            foreach (var b in Behaviours())
                if (Runs(b) && b.started) b.Call("Update");
            scaledTime += Time.deltaTime;
            for (int i; (i = invokes.FindIndex(v => v.due <= scaledTime)) >= 0;)
            {
                var (target, method, _) = invokes[i];
                invokes.RemoveAt(i);
                if (target.gameObject.inScene) target.Call(method);
            }
            foreach (var d in destroys.Where(d => d.due <= scaledTime).ToList())
            {
                destroys.Remove(d);
                d.target.inScene = false;
                scene.Remove(d.target);
            }
            down.Clear();
            if (pendingLevel != null)
            {
                var name = pendingLevel;
                pendingLevel = null;
                Load(name);
            }
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text;
    }

    public class Slider : Behaviour { }

    public class Button : Behaviour { }
}
