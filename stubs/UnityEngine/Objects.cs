// A plain stand-in for the Unity engine: scene objects, components and the transform hierarchy,
// written from the callers in src/. World values follow the parent chain (no scale).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Unity's Object overloads == so that a destroyed object compares equal to null; this class
    /// keeps plain reference equality, so a destroyed object is marked only by its destroyed flag
    /// and still differs from null.
    /// </summary>
    public class Object
    {
        internal bool destroyed;

        public static void Destroy(Object obj) => Destroy(obj, 0f);

        /// <summary>Destroys obj at the end of the frame that is t seconds away.</summary>
        public static void Destroy(Object obj, float t)
        {
            if (obj != null) PlayerLoop.destroys.Add((obj, PlayerLoop.time + t));
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        public void Invoke(string methodName, float time) => PlayerLoop.invokes.Add((this, methodName, PlayerLoop.time + time));

        public void CancelInvoke(string methodName) => PlayerLoop.invokes.RemoveAll(i => i.target == this && i.method == methodName);
    }

    public class GameObject : Object
    {
        public string name;
        /// <summary>
        /// Any string is accepted as a tag here, while Unity throws when a tag that is not defined
        /// in the project's tag list is set or searched with FindGameObjectWithTag.
        /// </summary>
        public string tag = "Untagged";
        public Transform transform { get; }
        internal bool activeSelf = true;
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            PlayerLoop.objects.Add(this);
        }

        internal bool activeInHierarchy => activeSelf && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>This object and every object under it.</summary>
        internal IEnumerable<GameObject> Tree() => PlayerLoop.objects.Where(o => o.transform.IsUnder(transform)).ToList();

        public static GameObject Find(string name) => PlayerLoop.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);

        public static GameObject FindGameObjectWithTag(string tag) => PlayerLoop.objects.FirstOrDefault(o => o.tag == tag && o.activeInHierarchy);

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        /// <summary>Runs the new component's Awake, then its OnEnable while the object is active.</summary>
        public Component AddComponent(Type componentType)
        {
            var component = (Component)Activator.CreateInstance(componentType);
            component.gameObject = this;
            components.Add(component);
            // Awake is sent even when the object is inactive, while Unity holds Awake back until
            // the object first becomes active.
            PlayerLoop.Send(component, "Awake");
            if (activeInHierarchy) PlayerLoop.Send(component, "OnEnable");
            return component;
        }

        public void SetActive(bool value)
        {
            if (value == activeSelf) return;
            if (!value) PlayerLoop.SendToTree(this, "OnDisable");
            activeSelf = value;
            if (value) PlayerLoop.SendToTree(this, "OnEnable");
        }
    }

    public class Transform : Component
    {
        /// <summary>
        /// A plain field here: setting it keeps localPosition and localRotation, so the object
        /// moves in the world, while Unity's parent setter keeps the world position and rotation.
        /// </summary>
        public Transform parent;
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;

        public Vector3 position
        {
            get { return parent == null ? localPosition : parent.TransformPoint(localPosition); }
            set { localPosition = parent == null ? value : parent.rotation.inverse * (value - parent.position); }
        }

        public Quaternion rotation
        {
            get { return parent == null ? localRotation : parent.rotation * localRotation; }
            set { localRotation = parent == null ? value : parent.rotation.inverse * value; }
        }

        public Vector3 up => rotation * Vector3.up;
        public Vector3 right => rotation * Vector3.right;
        public Vector3 forward => rotation * new Vector3(0, 0, 1);
        public Transform root => parent == null ? this : parent.root;

        internal bool IsUnder(Transform other) => this == other || (parent != null && parent.IsUnder(other));

        public Vector3 TransformPoint(Vector3 point) => position + rotation * point;
        public Vector3 TransformDirection(Vector3 direction) => rotation * direction;
        public Vector3 InverseTransformDirection(Vector3 direction) => rotation.inverse * direction;

        public void LookAt(Transform target) => LookAt(target, Vector3.up);
        public void LookAt(Transform target, Vector3 worldUp) => rotation = Quaternion.LookRotation(target.position - position, worldUp);

        public void Rotate(float xAngle, float yAngle, float zAngle, Space relativeTo)
        {
            Quaternion turn = Quaternion.Euler(xAngle, yAngle, zAngle);
            if (relativeTo == Space.Self) localRotation = localRotation * turn;
            else rotation = turn * rotation;
        }

        public void Translate(float x, float y, float z) => Translate(new Vector3(x, y, z), Space.Self);
        public void Translate(Vector3 translation, Space relativeTo) =>
            position = position + (relativeTo == Space.Self ? TransformDirection(translation) : translation);
    }

    public static class Time
    {
        /// <summary>One frame per physics step, so both are the fixed step.</summary>
        public static float fixedDeltaTime => 0.02f;
        public static float deltaTime => fixedDeltaTime;
    }

    public static class Input
    {
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        static readonly HashSet<string> keys = new HashSet<string>();

        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out float value) ? value : 0f;
        public static float GetAxisRaw(string axisName) => GetAxis(axisName);
        public static bool GetKey(string name) => keys.Contains(name);

        /// <summary>Host call: what a stick would hold on that axis.</summary>
        public static void SetAxis(string axisName, float value) => axes[axisName] = value;

        /// <summary>Host call: holds the key down or lets it go.</summary>
        public static void SetKey(string name, bool down)
        {
            if (down) keys.Add(name); else keys.Remove(name);
        }

        internal static void Reset()
        {
            axes.Clear();
            keys.Clear();
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogError(object message) => Console.WriteLine(message);
        public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
    }

    /// <summary>Editor drawing; nothing is drawn here.</summary>
    public static class Gizmos
    {
        public static Color color;
        public static void DrawSphere(Vector3 center, float radius) { }
        public static void DrawRay(Vector3 from, Vector3 direction) { }
    }

    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }
}
