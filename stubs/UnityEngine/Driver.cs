// Stand-in for the Unity engine (UnityEngine): the player loop that the host drives (scenes,
// frames, Invokes, coroutines, Destroys), with Time, Application and Input.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>The stand-in's own driver, for the host: it plays Unity's part.</summary>
    public static class Driver
    {
        internal class Timer
        {
            public MonoBehaviour owner;
            public string method;
            public IEnumerator routine;
            public float due;
            public int frame;
        }

        /// <summary>
        /// Each frame advances game time by this fixed step times timeScale, unlike Unity, whose
        /// deltaTime is the measured frame time.
        /// </summary>
        public const float Step = 0.02f;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Timer> timers = new List<Timer>();
        internal static int frame;
        internal static double time;
        internal static string pending;
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
        static readonly Dictionary<Object, float> doomed = new Dictionary<Object, float>();
        static HashSet<(SphereCollider, SphereCollider)> touching = new HashSet<(SphereCollider, SphereCollider)>();

        /// <summary>Keys that the host holds down.</summary>
        public static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        public static bool quit;

        public static void Register(string scene, Action build)
        {
            scenes[scene] = build;
        }

        internal static bool Has(string scene) => scenes.ContainsKey(scene);

        /// <summary>Starts over as a new run of the game would: no scene, time 0, prefs read anew.</summary>
        public static void Reset()
        {
            Clear();
            keys.Clear();
            quit = false;
            time = 0;
            frame = 0;
            Time.timeScale = 1;
            Application.loadedLevelName = null;
            AudioListener.pause = false;
            AdMobPlugin.admobShow = false;
            PlayerPrefs.Unload();
        }

        /// <summary>Marks an object as a prefab: it stays out of the scene and only its clones play.</summary>
        public static GameObject Prefab(GameObject prefab)
        {
            prefab.prefab = true;
            version++;
            return prefab;
        }

        public static IEnumerable<GameObject> LiveObjects => Alive();

        /// <summary>Counts changes to which objects and colliders are live, so that the lists are made anew only then.</summary>
        internal static int version;
        static int aliveVersion = -1;
        static GameObject[] alive;
        static SphereCollider[] colliders;
        static MonoBehaviour[] scripts;
        static Vector3[] centres;
        static int centresVersion = -1;

        static GameObject[] Alive()
        {
            if (aliveVersion != version)
            {
                alive = objects.Where(Live).ToArray();
                colliders = alive.SelectMany(o => o.GetComponents<SphereCollider>()).ToArray();
                scripts = alive.SelectMany(o => o.GetComponents<MonoBehaviour>()).ToArray();
                aliveVersion = version;
            }
            return alive;
        }

        /// <summary>The colliders' centres as the last contact step found them (rays see the physics world of that step).</summary>
        internal static Vector3[] Centres(bool fresh)
        {
            Colliders();
            if (fresh || centresVersion != version)
            {
                centres = colliders.Select(c => c.transform.position).ToArray();
                centresVersion = version;
            }
            return centres;
        }

        public static void Load(string scene)
        {
            foreach (var o in objects.ToArray())
                Kill(o);
            Clear();
            Application.loadedLevelName = scene;
            scenes[scene]();
            foreach (var script in objects.Where(o => !IsPrefab(o)).SelectMany(o => o.GetComponents<MonoBehaviour>()).ToArray())
                Call(script, "Awake");
        }

        /// <summary>One frame; the host's input (a click, say) comes just before Update.</summary>
        public static void Frame(Action input = null)
        {
            frame++;
            Time.deltaTime = Step * Time.timeScale;
            time += Time.deltaTime;
            foreach (var script in Running())
                Send(script, null);
            // Exactly one FixedUpdate and contact step run per frame, and none while timeScale is
            // 0, unlike Unity, which runs as many fixed steps as the elapsed time calls for.
            if (Time.timeScale > 0)
            {
                foreach (var script in Running())
                    Send(script, "FixedUpdate");
                Contacts();
            }
            input?.Invoke();
            foreach (var script in Running())
                Send(script, "Update");
            foreach (var t in timers.ToArray())
            {
                if (t.frame > frame || t.due > Time.time || !timers.Remove(t) || t.owner.destroyed)
                    continue;
                if (t.routine == null)
                    Call(t.owner, t.method);
                else
                    Resume(t);
            }
            foreach (var d in doomed.Where(d => d.Value <= Time.time).ToArray())
            {
                doomed.Remove(d.Key);
                Kill(d.Key);
            }
            if (pending != null)
            {
                var scene = pending;
                pending = null;
                Load(scene);
            }
        }

        static void Clear()
        {
            version++;
            objects.Clear();
            timers.Clear();
            doomed.Clear();
            touching.Clear();
            pending = null;
        }

        static bool IsPrefab(GameObject o) => o.prefab || (o.transform.parent != null && IsPrefab(o.transform.parent.gameObject));

        internal static bool Live(GameObject o) => !o.destroyed && o.active && !IsPrefab(o);

        static MonoBehaviour[] Running()
        {
            Alive();
            return scripts;
        }

        /// <summary>Start (once) and then the message, to a live, enabled script.</summary>
        static void Send(MonoBehaviour script, string message)
        {
            if (script.destroyed || !script.enabled || !Live(script.gameObject))
                return;
            if (!script.started)
            {
                script.started = true;
                Call(script, "Start");
            }
            if (message != null)
                Call(script, message);
        }

        internal static bool Call(MonoBehaviour script, string method, params object[] args)
        {
            var key = (script.GetType(), method, args.Length);
            if (!methods.TryGetValue(key, out var m))
            {
                m = key.Item1.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                // A method is called only when its parameter count matches the arguments given, so
                // a handler declared without its argument, such as OnCollisionEnter(), is never
                // called here, though Unity calls it.
                methods[key] = m = m?.GetParameters().Length == args.Length ? m : null;
            }
            if (m == null)
                return false;
            try
            {
                m.Invoke(script, args);
            }
            catch (TargetInvocationException e)
            {
                Console.Error.WriteLine(e.InnerException);
            }
            return true;
        }

        internal static void Resume(Timer t)
        {
            try
            {
                if (!t.routine.MoveNext())
                    return;
            }
            catch (Exception e)
            {
                Console.Error.WriteLine(e);
                return;
            }
            t.frame = frame + 1;
            t.due = t.routine.Current is WaitForSeconds w ? Time.time + w.seconds : 0;
            timers.Add(t);
        }

        internal static GameObject Clone(GameObject original, Vector3 position, Quaternion rotation)
        {
            var map = new Dictionary<Object, Object>();
            var clone = Copy(original, null, map);
            clone.name = original.name + "(Clone)";
            clone.transform.position = position;
            clone.transform.rotation = rotation;
            // Only fields holding a Unity object directly are pointed at the copies; references
            // kept in arrays or lists still point at the original, while Unity's Instantiate
            // remaps those too.
            foreach (var c in map.Values.OfType<Component>())
                for (var type = c.GetType(); type != typeof(Object); type = type.BaseType)
                    foreach (var f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (f.GetValue(c) is Object value && map.TryGetValue(value, out var counterpart))
                            f.SetValue(c, counterpart);
            foreach (var script in map.Values.OfType<MonoBehaviour>().ToArray())
                Call(script, "Awake");
            return clone;
        }

        static GameObject Copy(GameObject original, Transform parent, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(original.name) { tag = original.tag, activeSelf = original.activeSelf };
            copy.transform.parent = parent;
            copy.transform.localPosition = original.transform.localPosition;
            copy.transform.localRotation = original.transform.localRotation;
            map[original] = copy;
            map[original.transform] = copy.transform;
            foreach (var c in original.components.Where(c => !(c is Transform)))
            {
                var cc = c.Copy();
                cc.gameObject = copy;
                if (cc is MonoBehaviour script)
                    script.started = false;
                copy.components.Add(cc);
                map[c] = cc;
            }
            foreach (var child in Children(original))
                Copy(child, copy.transform, map);
            return copy;
        }

        static GameObject[] Children(GameObject o) => objects.Where(c => ReferenceEquals(c.transform.parent, o.transform)).ToArray();

        internal static void Destroy(Object obj, float t)
        {
            if (!obj)
                return;
            float due = Time.time + t;
            if (!doomed.TryGetValue(obj, out var was) || due < was)
                doomed[obj] = due;
        }

        static void Kill(Object obj)
        {
            obj.destroyed = true;
            version++;
            if (obj is Component c)
            {
                c.gameObject.components.Remove(c);
                return;
            }
            var o = (GameObject)obj;
            foreach (var child in Children(o))
                Kill(child);
            foreach (var part in o.components)
                part.destroyed = true;
            objects.Remove(o);
            timers.RemoveAll(t => ReferenceEquals(t.owner.gameObject, o));
        }

        internal static SphereCollider[] Colliders()
        {
            Alive();
            return colliders;
        }

        static GameObject Root(Component c)
        {
            var t = c.transform;
            while (t.parent != null)
                t = t.parent;
            return t.gameObject;
        }

        /// <summary>After FixedUpdate: contacts that begin, go on and end between live colliders.</summary>
        static void Contacts()
        {
            // Only sphere colliders meet here, with no Rigidbody needed, and two colliders under
            // one root object never do; Unity needs a Rigidbody on one side and handles other
            // collider shapes as well.
            var all = Colliders();
            var roots = all.Select(Root).ToArray();
            var centres = Centres(true);
            var now = new HashSet<(SphereCollider, SphereCollider)>();
            // Sweep along x: only colliders whose spans on x overlap are compared.
            var order = Enumerable.Range(0, all.Length).OrderBy(i => centres[i].x - all[i].radius).ToArray();
            for (int a = 0; a < order.Length; a++)
                for (int b = a + 1; b < order.Length; b++)
                {
                    int i = Math.Min(order[a], order[b]), j = Math.Max(order[a], order[b]);
                    if (centres[order[b]].x - all[order[b]].radius >= centres[order[a]].x + all[order[a]].radius)
                        break;
                    float reach = all[i].radius + all[j].radius;
                    if (Math.Abs(centres[i].y - centres[j].y) < reach && !ReferenceEquals(roots[i], roots[j]) && (centres[i] - centres[j]).magnitude < reach)
                        now.Add((all[i], all[j]));
                }
            foreach (var (a, b) in now)
            {
                bool trigger = a.isTrigger || b.isTrigger;
                if (!touching.Contains((a, b)))
                {
                    if (trigger)
                    {
                        Tell(a, "OnTriggerEnter", b);
                        Tell(b, "OnTriggerEnter", a);
                    }
                    else
                    {
                        // Solid contacts get only OnCollisionEnter; Unity also sends
                        // OnCollisionStay and OnCollisionExit.
                        Tell(a, "OnCollisionEnter", new Collision(b));
                        Tell(b, "OnCollisionEnter", new Collision(a));
                    }
                }
                else if (trigger)
                {
                    Tell(a, "OnTriggerStay", b);
                    Tell(b, "OnTriggerStay", a);
                }
            }
            var live = new HashSet<SphereCollider>(all);
            foreach (var (a, b) in touching)
                if (!now.Contains((a, b)) && live.Contains(a) && live.Contains(b) && (a.isTrigger || b.isTrigger))
                {
                    Tell(a, "OnTriggerExit", b);
                    Tell(b, "OnTriggerExit", a);
                }
            touching = now;
        }

        static void Tell(Collider to, string message, object arg)
        {
            // Messages go only to scripts on the collider's own object, whereas Unity also sends
            // them to the object of the attached Rigidbody.
            foreach (var script in to.GetComponents<MonoBehaviour>())
                Call(script, message, arg);
        }
    }

    public static class Time
    {
        public static float time => (float)Driver.time;
        public static float deltaTime { get; internal set; }
        public static float timeScale = 1;
    }

    public static class Application
    {
        public static string loadedLevelName { get; internal set; }

        /// <summary>Loads the scene at the end of the current frame; a scene that the game does not have is an error in the log.</summary>
        public static void LoadLevel(string name)
        {
            if (Driver.Has(name))
                Driver.pending = name;
            else
                Console.Error.WriteLine("Level '" + name + "' couldn't be loaded: the game has no such scene.");
        }

        public static void Quit()
        {
            Driver.quit = true;
        }
    }

    public enum KeyCode
    {
        /// <summary>
        /// Escape is the only key defined here; Unity's KeyCode has a member for each key.
        /// </summary>
        Escape = 27,
    }

    public static class Input
    {
        public static bool GetKey(KeyCode key) => Driver.keys.Contains(key);
    }
}
