// A plain stand-in for the Unity engine: the host's frame loop. Not Unity API; the example and the
// tests call Step and Reset in place of the engine.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class PlayerLoop
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<(MonoBehaviour target, string method, double at)> invokes = new List<(MonoBehaviour, string, double)>();
        internal static readonly List<(Object target, double at)> destroys = new List<(Object, double)>();
        internal static double time;

        /// <summary>Plays frames, one physics step of Time.fixedDeltaTime each, in Unity's order.</summary>
        public static void Step(int frames = 1)
        {
            for (int frame = 0; frame < frames; frame++)
            {
                time += Time.fixedDeltaTime;
                foreach (MonoBehaviour behaviour in Behaviours().Where(b => !b.started))
                {
                    behaviour.started = true;
                    Send(behaviour, "Start");
                }
                Broadcast("FixedUpdate");
                Physics.Simulate(Time.fixedDeltaTime);
                Broadcast("Update");
                foreach (var due in invokes.Where(i => i.at <= time + 1e-6).ToList())
                {
                    invokes.Remove(due);
                    if (due.target.gameObject.activeInHierarchy) Send(due.target, due.method);
                }
                Broadcast("LateUpdate");
                foreach (var due in destroys.Where(d => d.at <= time + 1e-6).ToList())
                {
                    destroys.Remove(due);
                    DestroyNow(due.target);
                }
            }
        }

        /// <summary>Empties the scene and puts time, input, gravity and pending calls back to their start.</summary>
        public static void Reset()
        {
            objects.Clear();
            invokes.Clear();
            destroys.Clear();
            time = 0;
            Input.Reset();
            Physics.Reset();
            InputSystem.InputSystem.Reset();
        }

        static List<MonoBehaviour> Behaviours() =>
            objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();

        static void Broadcast(string message)
        {
            foreach (MonoBehaviour behaviour in Behaviours()) Send(behaviour, message);
        }

        /// <summary>Calls the component's method of that name, private or public, if it has one and still lives.</summary>
        internal static void Send(Component component, string message, params object[] args)
        {
            MethodInfo method = component.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method != null && !component.destroyed && !component.gameObject.destroyed) method.Invoke(component, args.Length == 0 ? null : args);
        }

        internal static void SendToObject(GameObject target, string message, params object[] args)
        {
            if (!target.activeInHierarchy) return;
            foreach (MonoBehaviour behaviour in target.components.OfType<MonoBehaviour>().ToList()) Send(behaviour, message, args);
        }

        internal static void SendToTree(GameObject top, string message)
        {
            foreach (GameObject o in top.Tree()) SendToObject(o, message);
        }

        static void DestroyNow(Object target)
        {
            // Only OnDisable is sent on destruction here, for a whole tree or a single component;
            // Unity also sends OnDestroy.
            if (target.destroyed) return;
            if (target is GameObject gameObject)
            {
                SendToTree(gameObject, "OnDisable");
                foreach (GameObject o in gameObject.Tree())
                {
                    o.destroyed = true;
                    objects.Remove(o);
                }
            }
            else if (target is Component component)
            {
                if (component.gameObject.activeInHierarchy) Send(component, "OnDisable");
                component.destroyed = true;
                component.gameObject.components.Remove(component);
            }
        }
    }
}
