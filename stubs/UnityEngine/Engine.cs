// Stand-in for the Unity engine: the player loop, which the host (example/) drives frame by frame.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public const float FrameSeconds = 0.02f;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Object> pendingDestroy = new List<Object>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static int frame;
        internal static double time;
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        // Builds scene i, if the host has it, when SceneManager.LoadScene(i) takes effect.
        public static Action<int> SceneBuilder;
        public static int Scene { get; internal set; } = -1;
        internal static int? pendingScene;

        public static IEnumerable<GameObject> Objects => objects.Where(o => !o.destroyed).ToList();

        // Forgets every object, kept ones too, as a new start of the player does.
        public static void Reset()
        {
            foreach (var o in objects.ToList())
            {
                Kill(o);
            }
            coroutines.Clear();
            pendingDestroy.Clear();
            pendingScene = null;
            Scene = -1;
            Time.timeScale = 1;
            Physics2D.ignored.Clear();
            Input.held = Input.down = Input.up = false;
        }

        public static void Frames(int count)
        {
            for (int i = 0; i < count; i++)
            {
                Step();
            }
        }

        /// <summary>
        /// Unlike Unity's player loop, a frame here runs only Start, Update, coroutine resumes and
        /// a single OnGUI call. There is no FixedUpdate, LateUpdate or physics step, so no
        /// collision or trigger message ever arises by itself.
        /// </summary>
        public static void Step()
        {
            frame++;
            time += Time.deltaTime;
            var scripts = Live().ToList();
            foreach (var b in scripts.Where(b => !b.started))
            {
                b.started = true;
                Call(b, "Start", null);
            }
            foreach (var b in scripts.Where(b => b.started && Alive(b)))
            {
                Call(b, "Update", null);
            }
            foreach (var c in coroutines.ToList())
            {
                if (!Alive(c.owner) || !c.owner.gameObject.activeInHierarchy)
                {
                    c.done = true;
                }
                else if (!c.done && frame > c.yieldedFrame && time >= c.resumeAt - 1e-6)
                {
                    c.Resume();
                }
            }
            coroutines.RemoveAll(c => c.done);
            foreach (var b in scripts.Where(b => b.started && Alive(b)))
            {
                Call(b, "OnGUI", null);
            }
            Input.down = Input.up = false;
            Flush();
        }

        // The device's part: every script hears that the application went to the background or came back.
        public static void ApplicationPause(bool paused)
        {
            foreach (var b in Live().ToList())
            {
                Call(b, "OnApplicationPause", paused);
            }
        }

        // Carries out the Destroy calls and the scene load asked for since the last flush.
        public static void Flush()
        {
            while (pendingDestroy.Count > 0)
            {
                var batch = pendingDestroy.ToList();
                pendingDestroy.Clear();
                foreach (var o in batch)
                {
                    if (o is GameObject go)
                    {
                        Kill(go);
                    }
                    else if (o is Component c)
                    {
                        c.destroyed = true;
                        c.gameObject.components.Remove(c);
                    }
                }
            }
            if (pendingScene is int index)
            {
                pendingScene = null;
                foreach (var o in objects.Where(o => o.transform.parent == null && !o.kept).ToList())
                {
                    Kill(o);
                }
                Scene = index;
                SceneBuilder?.Invoke(index);
                Flush();
            }
        }

        internal static void AwakeTree(GameObject go)
        {
            if (!go.activeInHierarchy)
            {
                return;
            }
            foreach (var b in go.components.OfType<MonoBehaviour>().Where(b => !b.awoken).ToList())
            {
                b.awoken = true;
                Call(b, "Awake", null);
            }
            foreach (var child in go.transform.children.ToList())
            {
                AwakeTree(child.gameObject);
            }
        }

        internal static object Call(MonoBehaviour b, string name, object arg)
        {
            var key = (b.GetType(), name);
            if (!methods.TryGetValue(key, out var m))
            {
                methods[key] = m = b.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            }
            if (m == null)
            {
                return null;
            }
            try
            {
                return m.Invoke(b, m.GetParameters().Length == 0 ? null : new[] { arg });
            }
            catch (TargetInvocationException e)
            {
                Error(e.InnerException);
                return null;
            }
        }

        internal static void Error(Exception e)
        {
            Console.Error.WriteLine("Exception: " + e);
        }

        static bool Alive(Component c) => !c.destroyed && !c.dying && !c.gameObject.dying;

        static IEnumerable<MonoBehaviour> Live() =>
            objects.Where(o => !o.destroyed && !o.dying && o.activeInHierarchy)
                .SelectMany(o => o.components.OfType<MonoBehaviour>())
                .Where(b => b.awoken && b.enabled && Alive(b));

        static void Kill(GameObject go)
        {
            foreach (var child in go.transform.children.ToList())
            {
                Kill(child.gameObject);
            }
            go.transform.SetParent(null);
            go.destroyed = true;
            go.components.ForEach(c => c.destroyed = true);
            objects.Remove(go);
        }
    }
}
