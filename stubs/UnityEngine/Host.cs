// A plain stand-in for the Unity engine, not the engine: the frame loop, time, mouse and scenes.
// Host, Input.PressMouse and SceneManager.Register are its own, for the program that plays Unity's
// part.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    /// <summary>
    /// Runs frames as Unity does: Start once before an object's first Update (those made during
    /// Start are started too), Update, coroutine steps, then the removals and the scene load asked
    /// for during the frame.
    /// </summary>
    public static class Host
    {
        internal static readonly List<(MonoBehaviour owner, IEnumerator routine)> coroutines = new List<(MonoBehaviour, IEnumerator)>();
        internal static readonly List<(GameObject gameObject, float time)> destroying = new List<(GameObject, float)>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static bool building;
        static int frame;

        public static void RunFrame()
        {
            LoadScene();
            Time.time = frame++ * Time.deltaTime;
            List<MonoBehaviour> starting;
            while ((starting = Behaviours().Where(b => !b.started).ToList()).Count > 0)
            {
                foreach (var behaviour in starting)
                {
                    behaviour.started = true;
                    Call(behaviour, "Start");
                }
            }
            var routines = coroutines.ToList();
            foreach (var behaviour in Behaviours().Where(b => b.started).ToList())
            {
                if (Alive(behaviour))
                {
                    Call(behaviour, "Update");
                }
            }
            foreach (var routine in routines)
            {
                if (!Alive(routine.owner) || !routine.routine.MoveNext())
                {
                    coroutines.Remove(routine);
                }
            }
            var due = destroying.Where(d => d.time <= Time.time + 0.0001f).ToList();
            destroying.RemoveAll(due.Contains);
            due.ForEach(d => Remove(d.gameObject));
            LoadScene();
            Input.down = false;
        }

        static IEnumerable<MonoBehaviour> Behaviours()
        {
            return GameObject.live.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>());
        }

        static bool Alive(MonoBehaviour behaviour)
        {
            return !behaviour.gameObject.destroyed && behaviour.gameObject.activeInHierarchy;
        }

        /// <summary>
        /// Awake once on each behaviour of an active object and its children, but not while a
        /// scene is being built.
        /// </summary>
        internal static void Awake(GameObject gameObject)
        {
            if (building || !gameObject.activeInHierarchy)
            {
                return;
            }
            foreach (var behaviour in gameObject.components.OfType<MonoBehaviour>().Where(b => !b.awoken).ToList())
            {
                behaviour.awoken = true;
                Call(behaviour, "Awake");
            }
            foreach (var child in gameObject.transform.children.ToList())
            {
                Awake(child.gameObject);
            }
        }

        /// <summary>
        /// Calls a method without parameters, private or inherited, and tells whether there was one.
        /// </summary>
        internal static bool Call(Component component, string name)
        {
            var key = (component.GetType(), name);
            if (!methods.TryGetValue(key, out var method))
            {
                for (var type = component.GetType(); method == null && type != null; type = type.BaseType)
                {
                    method = type.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                }
                methods[key] = method;
            }
            method?.Invoke(component, BindingFlags.DoNotWrapExceptions, null, null, null);
            return method != null;
        }

        static void Remove(GameObject gameObject)
        {
            foreach (var child in gameObject.transform.children.ToList())
            {
                Remove(child.gameObject);
            }
            gameObject.destroyed = true;
            GameObject.live.Remove(gameObject);
            gameObject.transform.parent = null;
        }

        static void LoadScene()
        {
            var build = SceneManager.TakePending();
            if (build == null)
            {
                return;
            }
            GameObject.live.ToList().ForEach(Remove);
            coroutines.Clear();
            destroying.Clear();
            building = true;
            build();
            building = false;
            GameObject.live.Where(g => g.transform.parent == null).ToList().ForEach(Awake);
        }
    }

    public static class Time
    {
        /// <summary>
        /// A fixed step of 1/60 s a frame.
        /// </summary>
        public static float deltaTime => 1f / 60f;
        public static float time { get; internal set; }
    }

    public static class Input
    {
        internal static bool down;
        public static Vector3 mousePosition { get; private set; }

        public static bool GetMouseButtonDown(int button)
        {
            return button == 0 && down;
        }

        /// <summary>
        /// Presses the left button at a screen point; GetMouseButtonDown(0) is true on the next frame.
        /// </summary>
        public static void PressMouse(float x, float y)
        {
            mousePosition = new Vector3(x, y, 0);
            down = true;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    public static class SceneManager
    {
        static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        static string pending;
        static Scene active;

        /// <summary>
        /// Names the builder that makes a scene's objects, as the scene file would.
        /// </summary>
        public static void Register(string sceneName, Action build)
        {
            builders[sceneName] = build;
        }

        public static Scene GetActiveScene()
        {
            return active;
        }

        /// <summary>
        /// Loads at the end of the frame; a scene with no builder is not in the build.
        /// </summary>
        public static void LoadScene(string sceneName)
        {
            if (builders.ContainsKey(sceneName))
            {
                pending = sceneName;
            }
            else
            {
                Console.Error.WriteLine($"Scene '{sceneName}' couldn't be loaded because it has not been added to the build settings.");
            }
        }

        internal static Action TakePending()
        {
            if (pending == null)
            {
                return null;
            }
            active = new Scene { name = pending };
            pending = null;
            return builders[active.name];
        }
    }
}
