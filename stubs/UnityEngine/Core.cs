// Stand-in of the game engine's (Unity's) API for running the project's scripts here; it is not the engine.
// Object model, scenes, the frame loop, coroutines, time, input, screen, application, debug.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>The host's side: scenes, frames, input, and what the GUI drew.</summary>
    public static class Engine
    {
        public static Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
        public static List<GameObject> Objects = new List<GameObject>();
        public static List<(string Text, Rect Rect)> Drawn = new List<(string Text, Rect Rect)>();
        public static Action<string, object[]> Page;
        public static Vector3 MousePosition;
        public static float Step = 0.02f;

        internal static int frame;
        internal static double now;
        internal static bool building;
        internal static string level;
        internal static List<MonoBehaviour> awakes = new List<MonoBehaviour>();
        internal static List<Coroutine> routines = new List<Coroutine>();
        internal static List<Object> destroys = new List<Object>();
        internal static bool[] held = new bool[3], down = new bool[3], up = new bool[3];
        internal static float scroll;
        internal static string typed = "";
        static double lastDown = -1;
        static Vector2 lastDownPos;
        static int clicks;

        public static void Reset()
        {
            Clear();
            Drawn.Clear();
            level = null;
            frame = 0;
            now = 0;
            held = new bool[3]; down = new bool[3]; up = new bool[3];
            scroll = 0;
            typed = "";
            MousePosition = Vector3.zero;
            lastDown = -1;
            clicks = 0;
            GUI.pressed = null;
            GUI.focused = null;
        }

        static void Clear()
        {
            foreach (var go in Objects.ToList()) go.Kill();
            Objects.Clear();
            awakes.Clear();
            routines.Clear();
            destroys.Clear();
        }

        /// <summary>Current objects go, then the scene's builder runs; Awake of what it made runs after it.</summary>
        public static void LoadScene(string name)
        {
            if (!Scenes.TryGetValue(name, out var build)) { Console.WriteLine("Level '" + name + "' couldn't be loaded"); return; }
            Clear();
            building = true;
            try { build(); } finally { building = false; }
            var list = awakes.ToList();
            awakes.Clear();
            foreach (var b in list) b.Call("Awake");
        }

        /// <summary>Takes go out of the scene: it never runs and is only copied by Instantiate.</summary>
        public static void Prefab(GameObject go)
        {
            go.prefab = true;
            Objects.Remove(go);
            awakes.RemoveAll(b => b.gameObject == go);
        }

        public static void SetButton(int b, bool isDown)
        {
            if (isDown && !held[b]) down[b] = true;
            if (!isDown && held[b]) up[b] = true;
            held[b] = isDown;
        }

        public static void Scroll(float v) => scroll = v;

        /// <summary>Characters typed in the next frame; '\b' is Backspace.</summary>
        public static void Type(string text) => typed = text;

        public static void Frames(int n) { for (int i = 0; i < n; i++) Frame(); }

        static IEnumerable<MonoBehaviour> Behaviours() =>
            Objects.ToList().SelectMany(g => g.comps.OfType<MonoBehaviour>().ToList()).Where(b => b.enabled && !b.destroyed);

        public static void Frame()
        {
            frame++;
            List<MonoBehaviour> pending;
            while ((pending = Behaviours().Where(b => !b.started).ToList()).Count > 0)
                foreach (var b in pending) if (!b.started) { b.started = true; b.Call("Start"); }

            Resume(c => c.frame < frame && c.wait is WaitForFixedUpdate);
            foreach (var b in Behaviours().Where(b => b.started).ToList())
                if (b.enabled && !b.destroyed) b.Call("Update");
            Resume(c => c.frame < frame && Ready(c));

            var gui = Behaviours().Where(b => b.started && b.Has("OnGUI")).ToList();
            var m = new Vector2(MousePosition.x, Screen.height - MousePosition.y);
            Gui(gui, EventType.Layout, m);
            if (down[0])
            {
                clicks = now - lastDown <= 0.3 && (m - lastDownPos).magnitude < 5 ? 2 : 1;
                lastDown = clicks == 2 ? -1 : now;
                lastDownPos = m;
                GUI.pressed = null;
                Gui(gui, EventType.MouseDown, m);
            }
            if (up[0]) Gui(gui, EventType.MouseUp, m);
            foreach (char c in typed) Gui(gui, EventType.KeyDown, m, c);
            Drawn.Clear();
            Gui(gui, EventType.Repaint, m);

            Resume(c => c.wait is WaitForEndOfFrame);

            foreach (var o in destroys.ToList()) o.Kill();
            destroys.Clear();
            routines.RemoveAll(c => c.done || c.owner.destroyed);

            if (level != null) { var l = level; level = null; LoadScene(l); }

            now += (double)(decimal)Step;
            down = new bool[3]; up = new bool[3];
            scroll = 0;
            typed = "";
        }

        static void Gui(List<MonoBehaviour> list, EventType type, Vector2 m, char character = '\0')
        {
            var e = Event.current = new Event { type = type, clickCount = clicks, character = character };
            foreach (var b in list)
            {
                if (!b.enabled || b.destroyed) continue;
                e.mousePosition = m;
                GUI.BeginOnGUI();
                b.Call("OnGUI");
            }
        }

        static bool Ready(Coroutine c)
        {
            switch (c.wait)
            {
                case WaitForFixedUpdate _: case WaitForEndOfFrame _: return false;
                case WaitForSeconds _: return now >= c.until;
                case WWW w: return w.isDone;
                case Coroutine k: return k.done;
                default: return true;
            }
        }

        static void Resume(Func<Coroutine, bool> due)
        {
            foreach (var c in routines.ToList())
                if (!c.done && !c.owner.destroyed && due(c)) Advance(c);
        }

        internal static void Advance(Coroutine c)
        {
            try
            {
                if (!c.e.MoveNext())
                {
                    c.done = true;
                    // A routine waiting on this one goes on at once.
                    foreach (var p in routines.Where(p => p.wait == c && !p.done).ToList()) Advance(p);
                    return;
                }
                object w = c.e.Current;
                if (w is IEnumerator ie) w = c.owner.StartCoroutine(ie);
                c.wait = w;
                c.frame = frame;
                if (w is WaitForSeconds s) c.until = now + s.seconds - 1e-9;
            }
            catch (Exception ex) { c.done = true; Report(ex); }
        }

        internal static void Report(Exception e)
        {
            if (e is TargetInvocationException t && t.InnerException != null) e = t.InnerException;
            var at = (e.StackTrace ?? "").Split('\n').FirstOrDefault(l => l.Trim().Length > 0)?.Trim();
            Console.WriteLine(e.GetType().Name + ": " + e.Message + (at == null ? "" : " " + at));
        }

        internal static void Awake(MonoBehaviour b)
        {
            if (building) awakes.Add(b); else b.Call("Awake");
        }
    }

    public class Object
    {
        internal bool destroyed;
        string objName;
        public virtual string name { get => objName; set => objName = value; }

        static bool Dead(Object o) => (object)o == null || o.destroyed;
        public static implicit operator bool(Object o) => !Dead(o);
        public static bool operator ==(Object a, Object b)
        {
            if ((object)a == null || (object)b == null) return Dead(a) && Dead(b);
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object o) => o is Object x ? this == x : o == null && Dead(this);
        public override int GetHashCode() => base.GetHashCode();
        public override string ToString() => name;

        internal virtual void Kill() => destroyed = true;

        /// <summary>Takes effect at the end of the frame.</summary>
        public static void Destroy(Object o)
        {
            if (!Dead(o) && !Engine.destroys.Contains(o)) Engine.destroys.Add(o);
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            var t = GameObjectOf(original).transform;
            return Instantiate(original, t.position, t.rotation);
        }

        /// <summary>A live copy: each component copied with its (serialized) field values; Awake runs at once.</summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            var src = GameObjectOf(original);
            var go = new GameObject(src.name + "(Clone)") { layer = src.layer };
            go.transform.position = position;
            go.transform.rotation = rotation;
            go.transform.localScale = src.transform.localScale;
            foreach (var c in src.comps.Skip(1)) go.Attach(c.CloneFor(go));
            foreach (var b in go.comps.OfType<MonoBehaviour>().ToList()) Engine.Awake(b);
            return original is GameObject ? (T)(Object)go : (T)(Object)go.comps[src.comps.IndexOf(original as Component)];
        }

        static GameObject GameObjectOf(Object o) => o as GameObject ?? ((Component)o).gameObject;
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> comps = new List<Component>();
        internal bool prefab;
        public int layer;
        public Transform transform { get; }

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform();
            Attach(transform);
            Engine.Objects.Add(this);
        }

        internal Component Attach(Component c)
        {
            c.gameObject = this;
            comps.Add(c);
            return c;
        }

        internal override void Kill()
        {
            destroyed = true;
            foreach (var c in comps) c.destroyed = true;
            Engine.Objects.Remove(this);
        }

        public T GetComponent<T>() => comps.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component
        {
            var c = (T)Activator.CreateInstance(typeof(T), true);
            Attach(c);
            if (c is MonoBehaviour b) Engine.Awake(b);
            return c;
        }

        public static GameObject CreatePrimitive(PrimitiveType type)
        {
            var go = new GameObject(type.ToString());
            // Every primitive gets an empty mesh and a BoxCollider in this stub. Unity gives each
            // shape its own mesh, with a SphereCollider for a sphere, a CapsuleCollider for a
            // capsule and a MeshCollider for a plane or quad.
            go.Attach(new MeshFilter { mesh = new Mesh() });
            go.Attach(new MeshRenderer());
            go.Attach(new BoxCollider());
            return go;
        }

        /// <summary>Calls the named method (any access) on every script of the object.</summary>
        public void SendMessage(string methodName, object value = null)
        {
            bool any = false;
            foreach (var b in comps.OfType<MonoBehaviour>().ToList())
            {
                var mi = b.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                if (mi == null) continue;
                any = true;
                try { mi.Invoke(b, mi.GetParameters().Length == 0 ? null : new[] { value }); }
                catch (Exception e) { Engine.Report(e); }
            }
            if (!any) Console.WriteLine("SendMessage " + methodName + " has no receiver!");
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();

        internal override void Kill()
        {
            destroyed = true;
            gameObject.comps.Remove(this);
        }

        internal virtual Component CloneFor(GameObject go) => (Component)MemberwiseClone();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        public MonoBehaviour()
        {
            // As the engine's serializer does, serialized style fields are never null.
            foreach (var f in Serialized(GetType()))
                if (f.FieldType == typeof(GUIStyle) && f.GetValue(this) == null) f.SetValue(this, new GUIStyle());
        }

        static IEnumerable<FieldInfo> Serialized(Type t)
        {
            for (; t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if ((f.IsPublic || f.IsDefined(typeof(SerializeField))) && !f.IsDefined(typeof(NonSerializedAttribute)) && !f.IsInitOnly) yield return f;
        }

        // A copy gets fresh private state (its field initializers) and the original's serialized fields.
        internal override Component CloneFor(GameObject go)
        {
            var c = (MonoBehaviour)Activator.CreateInstance(GetType(), true);
            c.enabled = enabled;
            foreach (var f in Serialized(GetType()))
            {
                var v = f.GetValue(this);
                f.SetValue(c, v is Array a ? a.Clone() : v);
            }
            return c;
        }

        public static void print(object message) => Console.WriteLine(message);

        /// <summary>Runs the routine at once up to its first yield.</summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var c = new Coroutine { e = routine, owner = this };
            Engine.routines.Add(c);
            Engine.Advance(c);
            return c;
        }

        static MethodInfo Find(Type type, string method)
        {
            if (methods.TryGetValue((type, method), out var mi)) return mi;
            for (var t = type; mi == null && t != typeof(MonoBehaviour); t = t.BaseType)
                mi = t.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
            return methods[(type, method)] = mi;
        }

        internal bool Has(string method) => Find(GetType(), method) != null;

        internal void Call(string method)
        {
            var mi = Find(GetType(), method);
            if (mi == null) return;
            try
            {
                if (mi.Invoke(this, null) is IEnumerator e) StartCoroutine(e);
            }
            catch (Exception e) { Engine.Report(e); }
        }
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        /// <summary>Degrees, each 0..360.</summary>
        public Vector3 eulerAngles
        {
            get => rotation.eulerAngles;
            set => rotation = Quaternion.Euler(value);
        }

        public Vector3 TransformDirection(Vector3 direction) => rotation * direction;
        public void LookAt(Vector3 worldPosition) => rotation = Quaternion.LookRotation(worldPosition - position, Vector3.up);
    }

    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal IEnumerator e;
        internal MonoBehaviour owner;
        internal object wait;
        internal int frame;
        internal double until;
        internal bool done;
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }
    public sealed class WaitForFixedUpdate : YieldInstruction { }

    public static class Time
    {
        public static float time => (float)Engine.now;
        /// <summary>
        /// A fixed Step in this stub, whereas Unity reports the measured duration of the last
        /// frame.
        /// </summary>
        public static float deltaTime => Engine.Step;
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed, writable sizes in this stub; Unity's are read-only and follow the actual window.
        /// </summary>
        public static int width = 1280;
        public static int height = 800;
    }

    public enum KeyCode { Mouse0 = 323, Mouse1 = 324, Mouse2 = 325 }

    public static class Input
    {
        public static Vector3 mousePosition => Engine.MousePosition;
        static int B(KeyCode k) => k - KeyCode.Mouse0;
        public static bool GetKey(KeyCode k) => Engine.held[B(k)];
        public static bool GetKeyDown(KeyCode k) => Engine.down[B(k)];
        public static bool GetKeyUp(KeyCode k) => Engine.up[B(k)];
        public static bool GetMouseButtonDown(int button) => Engine.down[button];
        /// <summary>
        /// Any other axis name gives 0 here, whereas Unity throws ArgumentException for an axis
        /// that is not set up.
        /// </summary>
        public static float GetAxis(string axisName) => axisName == "Mouse ScrollWheel" ? Engine.scroll : 0;
    }

    public static class Application
    {
        /// <summary>Runs at the end of the current frame.</summary>
        public static void LoadLevel(string name) => Engine.level = name;

        /// <summary>
        /// Only printed and passed to Engine.Page in this stub, whereas Unity calls the named
        /// JavaScript function of the hosting web page.
        /// </summary>
        public static void ExternalCall(string functionName, params object[] args)
        {
            Console.WriteLine("ExternalCall " + functionName + "(" + string.Join(", ", args) + ")");
            Engine.Page?.Invoke(functionName, args);
        }

        /// <summary>
        /// Only printed in this stub; Unity opens the URL in the browser.
        /// </summary>
        public static void OpenURL(string url) => Console.WriteLine("OpenURL " + url);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        /// <summary>
        /// Draws nothing in this stub; Unity draws the line in the Scene view.
        /// </summary>
        public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    public enum PrimitiveType { Sphere, Capsule, Cylinder, Cube, Plane, Quad }

    public class Renderer : Component
    {
        Material own;
        public bool enabled = true;
        public bool castShadows = true;
        /// <summary>This object's own material.</summary>
        public Material material { get => own ??= new Material(Shader.Find("Diffuse")); set => own = value; }
        internal override Component CloneFor(GameObject go)
        {
            var c = (Renderer)MemberwiseClone();
            if (own != null) c.own = new Material(own);
            return c;
        }
    }

    public class MeshRenderer : Renderer { }

    public class MeshFilter : Component
    {
        public Mesh mesh;
    }

    public class Material : Object
    {
        public Shader shader;
        public Color color = new Color(1, 1, 1, 1);
        public Material(Shader shader) { this.shader = shader; name = shader?.name; }
        public Material(Material source) { shader = source.shader; color = source.color; name = source.name; }
        /// <summary>
        /// Only "_Color" is stored in this stub; Unity sets a color under any property name of the
        /// shader.
        /// </summary>
        public void SetColor(string propertyName, Color c) { if (propertyName == "_Color") color = c; }
    }

    public class Shader : Object
    {
        /// <summary>
        /// Gives a new shader for any name in this stub, while Unity returns null for a shader it
        /// cannot find.
        /// </summary>
        public static Shader Find(string name) => new Shader { name = name };
    }

    public class Mesh : Object
    {
        public Vector3[] vertices = new Vector3[0];
        public int[] triangles = new int[0];
        public Vector2[] uv = new Vector2[0];
        public Vector3[] normals = new Vector3[0];
        /// <summary>
        /// Empty in this stub; Unity reorders the mesh data for faster rendering.
        /// </summary>
        public void Optimize() { }
    }

    public class Texture : Object
    {
        public int width, height;
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
    }
}
