// Stand-in for the Unity engine (UnityEngine): objects, components and scripts, with Unity's
// overloaded == that makes a destroyed object equal null.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        static bool Alive(Object o) => !ReferenceEquals(o, null) && !o.destroyed;

        public static bool operator ==(Object a, Object b) => Alive(a) || Alive(b) ? ReferenceEquals(a, b) : true;
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => Alive(o);
        /// <summary>
        /// Equals compares references only, so a destroyed object never Equals null here, unlike
        /// Unity, whose Equals treats a destroyed object as null just as == does.
        /// </summary>
        public override bool Equals(object other) => ReferenceEquals(this, other);
        public override int GetHashCode() => System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);

        /// <summary>
        /// Only a GameObject can be cloned here, and any other Object, such as a component, throws
        /// InvalidCastException, unlike Unity, which clones a component together with its
        /// GameObject.
        /// </summary>
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            return Driver.Clone((GameObject)original, position, rotation);
        }

        public static void Destroy(Object obj)
        {
            Destroy(obj, 0);
        }

        public static void Destroy(Object obj, float t)
        {
            Driver.Destroy(obj, t);
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelf = true;
        internal bool prefab;
        public string tag = "Untagged";
        public Transform transform { get; }

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Driver.objects.Add(this);
        }

        /// <summary>Unity 4's active: set switches the object; get is false under an inactive parent.</summary>
        public bool active
        {
            get => activeSelf && (transform.parent == null || transform.parent.gameObject.active);
            set
            {
                activeSelf = value;
                Driver.version++;
            }
        }

        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            components.Add(c);
            Driver.version++;
            return c;
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();

        public void SendMessage(string methodName)
        {
            bool received = false;
            foreach (var script in GetComponents<MonoBehaviour>())
                received |= Driver.Call(script, methodName);
            if (!received)
                Debug.Log("SendMessage " + methodName + " has no receiver!");
        }

        /// <summary>
        /// Any tag is accepted here, and a tag that was never set gives an empty array, unlike
        /// Unity, which throws for a tag that is not defined.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag) =>
            Driver.LiveObjects.Where(o => o.tag == tag).ToArray();

        public static GameObject FindGameObjectWithTag(string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }
        public bool active { get => gameObject.active; set => gameObject.active = value; }
        public Renderer renderer => GetComponent<Renderer>();
        public AudioSource audio => GetComponent<AudioSource>();
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T[] GetComponents<T>() => gameObject.GetComponents<T>();

        internal virtual Component Copy() => (Component)MemberwiseClone();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        public void Invoke(string methodName, float time)
        {
            Driver.timers.Add(new Driver.Timer { owner = this, method = methodName, due = Time.time + time, frame = Driver.frame + 1 });
        }

        public bool IsInvoking(string methodName) => Driver.timers.Any(t => t.owner == this && t.method == methodName);

        /// <summary>Runs the body at once up to its first yield; the driver goes on with it later.</summary>
        public void StartCoroutine(IEnumerator routine)
        {
            Driver.Resume(new Driver.Timer { owner = this, routine = routine });
        }
    }

    public class Transform : Component
    {
        public Transform parent;
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;

        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + parent.rotation * localPosition;
            set => localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position);
        }

        public Quaternion rotation
        {
            get => parent == null ? localRotation : parent.rotation * localRotation;
            set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
        }

        /// <summary>Moves along the object's own axes.</summary>
        public void Translate(Vector3 translation)
        {
            position += rotation * translation;
        }
    }
}
