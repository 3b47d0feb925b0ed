// Stand-in for the Unity player: the build's scene list, scene loading and the frame loop, plus the engine's
// Time, Application and UnityEngine.SceneManagement. The host (the example or a test) lists the scenes, each
// a name and the code that creates its objects, runs frames and delivers contacts. Not Unity itself.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using UnityStandardAssets.CrossPlatformInput;

namespace UnityEngine
{
    public static class Host
    {
        /// <summary>Seconds per frame; also the fixed step (the scripts ask for 50 frames a second).</summary>
        public const float Step = 0.02f;

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Component> waking = new List<Component>();
        static readonly List<Object> dying = new List<Object>();
        static readonly List<Routine> routines = new List<Routine>();
        static (string name, Action build)[] scenes;
        internal static int active;
        static int frame;
        static int? requested;

        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public float wait;
            public int frame;
        }

        /// <summary>Starts afresh with the build's scenes in order and loads the first (or the given) one.</summary>
        public static void Play((string name, Action build)[] buildScenes, int first = 0)
        {
            objects.Clear();
            waking.Clear();
            dying.Clear();
            requested = null;
            Time.timeScale = 1;
            Input.buttons.Reset();
            CrossPlatformInputManager.buttons.Reset();
            AudioSource.OneShots.Clear();
            Application.quitRequested = false;
            scenes = buildScenes;
            Load(first);
        }

        /// <summary>Keeps a GameObject (and its children) out of the running scene, as a prefab asset.</summary>
        public static GameObject Prefab(GameObject go)
        {
            go.prefab = true;
            return go;
        }

        public static void Frame(int count = 1)
        {
            for (int i = 0; i < count; i++)
            {
                frame++;
                Awaken();
                for (var fresh = Unstarted(); fresh.Count > 0; fresh = Unstarted())
                    foreach (var script in fresh)
                    {
                        script.started = true;
                        Call(script, "Start");
                    }
                var running = Live<MonoBehaviour>();
                if (Time.timeScale > 0)
                {
                    foreach (var script in running)
                        Call(script, "FixedUpdate");
                    foreach (var body in Live<Rigidbody2D>())
                        body.transform.position += (Vector3)(body.velocity * Step);
                }
                foreach (var script in running)
                    Call(script, "Update");
                // A wait counts scaled time; the small tolerance absorbs the rounding of summed float steps.
                foreach (var routine in routines.ToList())
                {
                    if (!routine.owner)
                        routines.Remove(routine);
                    else if (routine.frame != frame && (routine.wait -= Time.deltaTime) <= 0.0001f)
                        Resume(routine);
                }
                foreach (var obj in dying.ToList())
                    Remove(obj);
                dying.Clear();
                if (requested is int next)
                {
                    requested = null;
                    Load(next);
                }
                Input.buttons.EndFrame();
                CrossPlatformInputManager.buttons.EndFrame();
            }
        }

        /// <summary>Holds a button (see Input) for one frame.</summary>
        public static void Press(string button)
        {
            Input.Press(button);
            Frame();
            Input.Release(button);
        }

        /// <summary>A trigger contact (or its exit, by message name) as the engine reports it to both sides.</summary>
        public static void Trigger(GameObject a, GameObject b, string message = "OnTriggerEnter2D")
        {
            a.SendMessage(message, b.GetComponent<Collider2D>());
            b.SendMessage(message, a.GetComponent<Collider2D>());
        }

        /// <summary>A collision as the engine reports it to both sides.</summary>
        public static void Collide(GameObject a, GameObject b)
        {
            a.SendMessage("OnCollisionEnter2D", new Collision2D(b));
            b.SendMessage("OnCollisionEnter2D", new Collision2D(a));
        }

        internal static string ActiveName => scenes[active].name;

        internal static bool IsLive(GameObject go) => !go.destroyed && !go.isPrefab && go.activeInHierarchy;

        internal static List<T> Live<T>() => objects.Where(IsLive).SelectMany(go => go.components.OfType<T>()).ToList();

        static List<MonoBehaviour> Unstarted() => Live<MonoBehaviour>().Where(script => !script.started).ToList();

        /// <summary>Runs Awake on the components added since the last call (a scene's, once it is built), but a prefab's.</summary>
        internal static void Awaken()
        {
            var now = waking.ToList();
            waking.Clear();
            foreach (var component in now.Where(c => !c.gameObject.isPrefab))
                Call(component, "Awake");
        }

        internal static void Destroy(Object obj) => dying.Add(obj);

        internal static void Request(int index)
        {
            if (index >= 0 && index < scenes.Length)
                requested = index;
            else
                Debug.Log("Scene " + index + " couldn't be loaded: it is not in the build");
        }

        internal static void Request(string name) => Request(Array.FindIndex(scenes, scene => scene.name == name));

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator body)
        {
            var routine = new Routine { owner = owner, body = body };
            routines.Add(routine);
            Resume(routine);
            return new Coroutine();
        }

        static void Resume(Routine routine)
        {
            routine.frame = frame;
            if (routine.body.MoveNext())
                routine.wait = routine.body.Current is WaitForSeconds wait ? wait.seconds : 0;
            else
                routines.Remove(routine);
        }

        static void Load(int index)
        {
            foreach (var go in objects.Where(go => !go.isPrefab).ToList())
                Remove(go);
            routines.Clear();
            active = index;
            scenes[index].build();
            Awaken();
        }

        static void Remove(Object obj)
        {
            obj.destroyed = true;
            if (obj is GameObject go)
            {
                foreach (var child in go.transform.children.ToList())
                    Remove(child.gameObject);
                foreach (var component in go.components)
                    component.destroyed = true;
                go.transform.parent = null;
                objects.Remove(go);
            }
            else if (obj is Component component)
                component.gameObject.components.Remove(component);
        }

        internal static void Call(object target, string method, object value = null)
        {
            var m = target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            try
            {
                m?.Invoke(target, m.GetParameters().Length == 1 ? new[] { value } : null);
            }
            catch (TargetInvocationException e)
            {
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }
        }
    }

    public static class Time
    {
        public static float timeScale = 1;

        public static float deltaTime => Host.Step * timeScale;
    }

    public static class Application
    {
        public static int targetFrameRate;

        public static bool quitRequested { get; internal set; }

        public static int loadedLevel => Host.active;

        public static void LoadLevel(int index) => Host.Request(index);

        public static void Quit() => quitRequested = true;
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex;
        public string name;
    }

    public static class SceneManager
    {
        /// <summary>The load happens at the end of the frame.</summary>
        public static void LoadScene(int index) => Host.Request(index);

        public static void LoadScene(string name) => Host.Request(name);

        public static void LoadSceneAsync(int index) => Host.Request(index);

        public static Scene GetActiveScene() => new Scene { buildIndex = Host.active, name = Host.ActiveName };
    }
}
