// Stand-in for the Unity engine: the frame loop that the host (the example, the tests) drives, and
// Time, Input, Debug and Application.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        internal const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly HashSet<GameObject> destroyed = new HashSet<GameObject>();
        static readonly HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour>();
        static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();
        static HashSet<string> lastHeld = new HashSet<string>();
        static bool inFrame;
        static string pendingScene;

        /// <summary>
        /// Scenes by name; loading one clears every object and runs its method.
        /// </summary>
        public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
        public static bool QuitRequested { get; internal set; }

        /// <summary>
        /// Every object of the loaded scene, hidden ones included.
        /// </summary>
        public static IReadOnlyList<GameObject> Objects => objects;

        /// <summary>
        /// An object kept out of the scene, to be cloned by Instantiate.
        /// </summary>
        public static GameObject Prefab(string name)
        {
            var prefab = new GameObject(name);
            objects.Remove(prefab);
            return prefab;
        }

        /// <summary>
        /// Sets a field by name, private ones included, as Unity's serializer does from the scene file.
        /// </summary>
        public static void Serialize(object target, string field, object value)
        {
            for (Type type = target.GetType(); ; type = type.BaseType)
            {
                FieldInfo info = type.GetField(field, Fields | BindingFlags.DeclaredOnly);
                if (info != null)
                {
                    info.SetValue(target, value);
                    return;
                }
            }
        }

        public static void Frame(float seconds)
        {
            inFrame = true;
            Time.deltaTime = seconds * Time.timeScale;
            Input.anyKeyDown = Input.Held.Except(lastHeld).Any();
            lastHeld = new HashSet<string>(Input.Held);
            foreach (Rigidbody2D body in Active<Rigidbody2D>())
            {
                body.transform.position = body.transform.position + (Vector3)(body.velocity * Time.deltaTime);
            }
            List<Collider2D> colliders = Active<Collider2D>();
            var now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    if (colliders[i].gameObject != colliders[j].gameObject && colliders[i].IsTouching(colliders[j]))
                    {
                        now.Add((colliders[i], colliders[j]));
                    }
                }
            }
            // Every overlapping pair of active colliders on different objects gets
            // OnTriggerEnter2D here. Unity sends trigger messages only when one collider is a
            // trigger and a Rigidbody2D is involved.
            foreach (var (a, b) in now.Except(touching))
            {
                Send(a.gameObject, "OnTriggerEnter2D", b);
                Send(b.gameObject, "OnTriggerEnter2D", a);
            }
            foreach (var (a, b) in touching.Except(now))
            {
                Send(a.gameObject, "OnTriggerExit2D", b);
                Send(b.gameObject, "OnTriggerExit2D", a);
            }
            touching = now;
            List<MonoBehaviour> behaviours = Active<MonoBehaviour>();
            foreach (MonoBehaviour behaviour in behaviours.Where(b => b.gameObject.activeSelf && started.Add(b)))
            {
                Call(behaviour, "Start");
            }
            behaviours.ForEach(b => Call(b, "Update"));
            Active<Animator>().ForEach(a => a.time += Time.deltaTime);
            behaviours.ForEach(b => Call(b, "LateUpdate"));
            objects.RemoveAll(destroyed.Contains);
            destroyed.Clear();
            inFrame = false;
            if (pendingScene != null)
            {
                SceneManager.LoadScene(pendingScene);
            }
        }

        internal static void Load(string name)
        {
            if (inFrame)
            {
                pendingScene = name;
                return;
            }
            pendingScene = null;
            objects.Clear();
            destroyed.Clear();
            started.Clear();
            touching.Clear();
            SceneManager.activeScene = name;
            Scenes[name]();
        }

        static List<T> Active<T>()
        {
            return objects.Where(o => o.activeSelf).SelectMany(o => o.components.OfType<T>()).ToList();
        }

        static void Send(GameObject target, string message, Collider2D other)
        {
            target.components.OfType<MonoBehaviour>().ToList().ForEach(b => Call(b, message, other));
        }

        /// <summary>
        /// Calls a message by name, private ones included, on a behaviour of an active object; an
        /// exception is logged and the frame goes on, as in Unity.
        /// </summary>
        static void Call(MonoBehaviour behaviour, string message, params object[] args)
        {
            // Any behaviour on an active object gets the message. There is no enabled flag here,
            // unlike Unity, which skips disabled behaviours.
            for (Type type = behaviour.GetType(); type != typeof(MonoBehaviour); type = type.BaseType)
            {
                MethodInfo method = type.GetMethod(message, Fields | BindingFlags.DeclaredOnly);
                if (method != null)
                {
                    try
                    {
                        if (behaviour.gameObject.activeSelf)
                        {
                            method.Invoke(behaviour, args);
                        }
                    }
                    catch (TargetInvocationException e)
                    {
                        Debug.Log(e.InnerException);
                    }
                    return;
                }
            }
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float timeScale = 1f;
    }

    public enum KeyCode
    {
        Escape
    }

    /// <summary>
    /// Held names: the axes' "left", "right", "up", "down", the buttons' own names and the keys'
    /// KeyCode names.
    /// </summary>
    public static class Input
    {
        public static readonly HashSet<string> Held = new HashSet<string>();
        public static Vector3 mousePosition;
        public static bool anyKeyDown { get; internal set; }

        /// <summary>
        /// Gives -1, 0 or 1 at once from the held names, unlike Unity's keyboard axes, which ease
        /// toward those values over several frames.
        /// </summary>
        public static float GetAxis(string axisName)
        {
            (string minus, string plus) = axisName == "Horizontal" ? ("left", "right") : ("down", "up");
            return (Held.Contains(plus) ? 1 : 0) - (Held.Contains(minus) ? 1 : 0);
        }

        public static bool GetButton(string buttonName) => Held.Contains(buttonName);

        public static bool GetKey(KeyCode key) => Held.Contains(key.ToString());
    }

    public static class Debug
    {
        public static void Log(object message) => Console.Error.WriteLine(message);

        public static void LogError(object message) => Console.Error.WriteLine(message);
    }

    public static class Application
    {
        /// <summary>
        /// Only sets the flag the host's loop reads, whereas a Unity build closes the application.
        /// </summary>
        public static void Quit()
        {
            Engine.QuitRequested = true;
        }
    }
}
