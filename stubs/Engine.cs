// A plain stand-in for the Unity engine: the frame loop, scenes, time, input, immediate-mode GUI, ray casts
// and the small platform services that the scripts call.
using System.Collections;
using System.Reflection;
using N = System.Numerics;

namespace UnityEngine
{
    public static class Engine
    {
        public static List<(string name, Action build)> scenes = new List<(string, Action)>();
        public static List<GameObject> objects = new List<GameObject>();
        public static List<string> drawn = new List<string>();
        public static string scene;
        public static bool quit;
        internal static List<(MonoBehaviour owner, float due, object work)> timers = new List<(MonoBehaviour, float, object)>();
        internal static float time;
        internal static object next;

        public static void Load(object level)
        {
            int index = level is int i ? i : scenes.FindIndex(s => s.name == (string)level);
            scene = scenes[index].name;
            Console.WriteLine("LoadLevel " + scene);
            objects.Clear();
            timers.Clear();
            drawn.Clear();
            next = null;
            scenes[index].build();
        }

        public static void Step(float seconds)
        {
            Time.deltaTime = seconds * Time.timeScale;
            time += Time.deltaTime;
            foreach (var script in Scripts().Where(s => !s.awoken)) { script.awoken = true; Call(script, "Awake"); }
            foreach (var script in Scripts().Where(s => !s.started)) { script.started = true; Call(script, "Start"); }
            if (Input.mouseDown)
                foreach (var texture in objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<GUITexture>()).ToList())
                    if (texture.enabled && texture.pixelInset.Contains(new Vector2(Input.mousePosition.x, Input.mousePosition.y)))
                        foreach (var script in texture.gameObject.components.OfType<MonoBehaviour>()) Call(script, "OnMouseDown");
            foreach (var script in Scripts()) Call(script, "Update");
            foreach (var timer in timers.Where(t => t.due <= time).ToList())
            {
                timers.Remove(timer);
                Try(() => { if (timer.work is string method) Call(timer.owner, method); else timer.owner.StartCoroutine((IEnumerator)timer.work); });
            }
            foreach (var script in Scripts()) Call(script, "LateUpdate");
            drawn.Clear();
            foreach (var script in Scripts()) { GUI.matrix = Matrix4x4.identity; Call(script, "OnGUI"); }
            Input.keysUp.Clear();
            Input.mouseDown = Input.mouseUp = false;
            Input.axes.Remove("Mouse X");
            Input.axes.Remove("Mouse Y");
            if (next != null) Load(next);
        }

        /// <summary>
        /// Disabled behaviours are included too, unlike Unity, which skips Start, Update,
        /// LateUpdate and OnGUI while enabled is false.
        /// </summary>
        static List<MonoBehaviour> Scripts() => objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();

        static void Call(MonoBehaviour script, string method)
        {
            // Only public parameterless methods are found, unlike Unity, which calls private ones
            // too.
            MethodInfo m = script.GetType().GetMethod(method, Type.EmptyTypes);
            if (m != null) Try(() => m.Invoke(script, null));
        }

        static void Try(Action action)
        {
            try { action(); }
            catch (Exception e)
            {
                if (e is TargetInvocationException) e = e.InnerException;
                Console.WriteLine(e.GetType().Name + ": " + e.Message);
            }
        }
    }

    public static class Time
    {
        public static float deltaTime;
        public static float timeScale = 1;
    }

    public static class Input
    {
        public static HashSet<KeyCode> keysUp = new HashSet<KeyCode>();
        public static bool mouseDown, mouseUp;
        public static Vector3 mousePosition;
        public static Dictionary<string, float> axes = new Dictionary<string, float>();
        public static bool GetKeyUp(KeyCode key) => keysUp.Contains(key);
        /// <summary>
        /// The button number is ignored here and in GetMouseButtonUp, unlike Unity, which tracks
        /// each button apart.
        /// </summary>
        public static bool GetMouseButtonDown(int button) => mouseDown;
        public static bool GetMouseButtonUp(int button) => mouseUp;
        public static float GetAxis(string name) => axes.GetValueOrDefault(name);
    }

    public static class Application
    {
        public static void LoadLevel(int index) => Engine.next = index;
        public static void LoadLevel(string name) => Engine.next = name;
        public static void Quit() => Engine.quit = true;
    }

    public static class GUI
    {
        public static Matrix4x4 matrix = Matrix4x4.identity;
        public static void DrawTexture(Rect position, Texture image) => Engine.drawn.Add(image.name + " " + position);
        public static bool Button(Rect position, string text, GUIStyle style)
        {
            Engine.drawn.Add("button " + style.name + " " + position);
            N.Matrix4x4.Invert(matrix.m, out N.Matrix4x4 inverse);
            N.Vector2 p = N.Vector2.Transform(new N.Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y), inverse);
            return Input.mouseUp && position.Contains(new Vector2(p.X, p.Y));
        }
    }

    public static class Physics
    {
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance)
        {
            hit = new RaycastHit();
            N.Vector3 along = N.Vector3.Normalize(direction);
            // Only SphereColliders are tested, unlike Unity, which hits every collider type.
            foreach (var sphere in Engine.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<SphereCollider>()))
            {
                N.Vector3 toCentre = sphere.transform.position - origin;
                float middle = N.Vector3.Dot(toCentre, along), half = sphere.radius * sphere.radius - toCentre.LengthSquared() + middle * middle;
                float distance = middle - MathF.Sqrt(half);
                if (half >= 0 && distance >= 0 && distance <= maxDistance)
                {
                    maxDistance = distance;
                    hit.collider = sphere;
                    hit.transform = sphere.transform;
                }
            }
            return hit.collider != null;
        }
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 1280 by 800, unlike Unity, where these report the real screen.
        /// </summary>
        public static int width = 1280, height = 800, sleepTimeout;
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public static class QualitySettings
    {
        public static int vSyncCount;
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Values last only for the run, unlike Unity, which saves them between runs.
        /// </summary>
        static Dictionary<string, int> integers = new Dictionary<string, int>();
        public static int GetInt(string key) => integers.GetValueOrDefault(key);
        public static void SetInt(string key, int value) => integers[key] = value;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void DrawRay(Vector3 start, Vector3 direction, Color color) { }
    }

    public static class Handheld
    {
        public static void SetActivityIndicatorStyle(AndroidActivityIndicatorStyle style) => Console.WriteLine("Handheld: activity indicator style " + style);
        public static void StartActivityIndicator() => Console.WriteLine("Handheld: activity indicator started");
        public static void StopActivityIndicator() => Console.WriteLine("Handheld: activity indicator stopped");
    }
}
