// A plain stand-in for the Unity engine: its objects, components and the behaviours that scripts derive from.
using System.Collections;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;
        public void Invoke(string method, float seconds) => Engine.timers.Add((this, Engine.time + seconds, method));
        public void StartCoroutine(IEnumerator routine)
        {
            if (routine.MoveNext())
                Engine.timers.Add((this, Engine.time + (routine.Current is WaitForSeconds wait ? wait.seconds : 0), routine));
        }
        public static void print(object message) => Console.WriteLine(message);
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public Transform transform;
        public List<Component> components = new List<Component>();
        bool active = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        /// <summary>
        /// Only flips the flag, unlike Unity, which also sends OnEnable or OnDisable.
        /// </summary>
        public void SetActive(bool value) => active = value;
        /// <summary>
        /// Awake and Start wait for the next Engine.Step, unlike Unity, which calls Awake at once
        /// on an active object.
        /// </summary>
        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this, name = name };
            components.Add(component);
            return component;
        }
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.activeInHierarchy && o.name == name);
        public static GameObject FindGameObjectWithTag(string tag) => Engine.objects.FirstOrDefault(o => o.activeInHierarchy && o.tag == tag);

        public void SendMessage(string method, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            bool received = false;
            foreach (var script in components.OfType<MonoBehaviour>().ToList())
            {
                // Only public methods are found, unlike Unity, which reaches private ones too.
                MethodInfo m = script.GetType().GetMethod(method);
                if (m == null) continue;
                received = true;
                if (m.Invoke(script, m.GetParameters().Length == 0 ? null : new[] { value }) is IEnumerator routine)
                    script.StartCoroutine(routine);
            }
            if (!received && options == SendMessageOptions.RequireReceiver)
                Console.WriteLine("SendMessage " + method + " has no receiver!");
        }
    }

    public class Transform : Component
    {
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        Transform parentTransform;
        readonly List<Transform> children = new List<Transform>();

        public Transform parent
        {
            get => parentTransform;
            set { parentTransform?.children.Remove(this); parentTransform = value; value?.children.Add(this); }
        }
        public Vector3 position
        {
            get => parent == null ? localPosition : parent.TransformPoint(localPosition);
            set => localPosition = parent == null ? value : FromParent * (value - parent.position);
        }
        public Quaternion rotation
        {
            get => parent == null ? localRotation : parent.rotation * localRotation;
            set => localRotation = parent == null ? value : FromParent * value;
        }
        Quaternion FromParent => new Quaternion { q = System.Numerics.Quaternion.Inverse(parent.rotation.q) };
        public Vector3 eulerAngles
        {
            get => rotation.eulerAngles;
            set => rotation = Quaternion.Euler(value.x, value.y, value.z);
        }
        public Vector3 forward => rotation * Vector3.forward;
        public Vector3 TransformDirection(Vector3 direction) => rotation * direction;
        public Vector3 TransformPoint(Vector3 point) => position + rotation * point;
        public int GetChildCount() => children.Count;
        public Transform GetChild(int index) => children[index];
    }

    public class Camera : Behaviour
    {
        public static Camera main => Engine.objects.Where(o => o.activeInHierarchy && o.tag == "MainCamera").Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);
    }

    public class GUITexture : Behaviour
    {
        public Rect pixelInset;
    }

    public class AudioSource : Behaviour
    {
        public void Play() => Console.WriteLine("AudioSource " + name + " plays");
    }

    public class Animator : Behaviour
    {
        public Dictionary<string, int> integers = new Dictionary<string, int>();
        public int GetInteger(string name) => integers.GetValueOrDefault(name);
        public void SetInteger(string name, int value) => integers[name] = value;
    }

    public class Rigidbody : Component
    {
        public bool freezeRotation;
    }

    public class SphereCollider : Component
    {
        public float radius;
    }

    public struct RaycastHit
    {
        public Transform transform;
        public SphereCollider collider;
    }

    public class Texture : Object { }

    public class AnimationClip : Object { }

    public class Material : Object
    {
        public Texture mainTexture;
    }

    public class GUIStyle
    {
        public string name;
    }

    public class WaitForSeconds
    {
        public float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public enum KeyCode { Escape }
    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }
    public enum AndroidActivityIndicatorStyle { Large }

    public class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName) { }
    }
}
