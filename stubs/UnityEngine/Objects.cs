// Stand-in for the Unity engine: objects, components, transforms and scripts, as the game's scripts
// rely on them. No physics and no rendering; the host (example/) sends contacts and input.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed, dying;

        // A destroyed object compares equal to null, as in Unity.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = ReferenceEquals(a, null) || a.destroyed, bNull = ReferenceEquals(b, null) || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => other is Object o ? this == o : other == null && destroyed;
        public override int GetHashCode() => base.GetHashCode();
        public override string ToString() => name + " (" + GetType().FullName + ")";

        // The object goes at the end of the frame, so the caller may still read it meanwhile.
        public static void Destroy(Object obj)
        {
            if (!ReferenceEquals(obj, null) && !obj.dying)
            {
                obj.dying = true;
                Engine.pendingDestroy.Add(obj);
            }
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? ((Component)target).gameObject;
            go.transform.Root.gameObject.kept = true;
        }

        // Clones the object with its children and components, keeping the original's active state.
        public static GameObject Instantiate(GameObject original)
        {
            GameObject clone = original.Clone(null);
            clone.name = original.name + "(Clone)";
            clone.transform.position = original.transform.position;
            Engine.AwakeTree(clone);
            return clone;
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public readonly Transform transform;
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true, kept;

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            Engine.objects.Add(this);
        }

        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            active = value;
            if (value)
            {
                Engine.AwakeTree(this);
            }
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T { gameObject = this, name = name };
            components.Add(c);
            // Unity's serializer leaves no public field of a [Serializable] class null.
            foreach (var f in typeof(T).GetFields())
            {
                if (f.GetValue(c) == null && f.FieldType.IsDefined(typeof(SerializableAttribute), false) && f.FieldType.GetConstructor(Type.EmptyTypes) != null)
                {
                    f.SetValue(c, Activator.CreateInstance(f.FieldType));
                }
            }
            Engine.AwakeTree(this);
            return c;
        }

        public T GetComponent<T>() => components.Where(c => !c.destroyed).OfType<T>().FirstOrDefault();

        public static GameObject Find(string name) =>
            Engine.objects.FirstOrDefault(o => !o.destroyed && o.name == name && o.activeInHierarchy);

        // Calls the named method, private or public, on every script of an active object.
        public void SendMessage(string methodName, object value)
        {
            if (activeInHierarchy)
            {
                foreach (var b in components.OfType<MonoBehaviour>().ToList())
                {
                    Engine.Call(b, methodName, value);
                }
            }
        }

        internal GameObject Clone(Transform parent)
        {
            GameObject copy = new GameObject(name) { tag = tag, active = active };
            copy.transform.SetParent(parent);
            copy.transform.localPosition = transform.localPosition;
            copy.transform.localScale = transform.localScale;
            copy.transform.localEulerAngles = transform.localEulerAngles;
            foreach (var c in components.Where(c => !(c is Transform) && !c.destroyed))
            {
                copy.components.Add(c.CloneTo(copy));
            }
            foreach (var child in transform.children)
            {
                child.gameObject.Clone(copy.transform);
            }
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        // Fields are copied as they are; a component with a reference type of its own copies that too.
        internal Component CloneTo(GameObject owner)
        {
            // References to other objects still point where the original's did, unlike Unity's
            // Instantiate, which points references inside the cloned tree at their copies.
            Component c = (Component)MemberwiseClone();
            c.gameObject = owner;
            c.name = owner.name;
            c.dying = false;
            c.Cloned();
            return c;
        }

        internal virtual void Cloned()
        {
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        public Vector3 localEulerAngles;

        public Transform parent { get; private set; }

        internal Transform Root => parent == null ? this : parent.Root;

        /// <summary>
        /// Only parent positions are added, with parent rotation and scale ignored, unlike Unity,
        /// where the world position goes through every parent's rotation and scale.
        /// </summary>
        public Vector3 position
        {
            get { return parent == null ? localPosition : parent.position + localPosition; }
            set { localPosition = parent == null ? value : value - parent.position; }
        }

        public int childCount => children.Count;

        public Transform GetChild(int index) => children[index];

        /// <summary>
        /// The local position is kept, so the world position moves with the new parent, unlike
        /// Unity's SetParent, which keeps the world position by default.
        /// </summary>
        public void SetParent(Transform p)
        {
            parent?.children.Remove(this);
            parent = p;
            p?.children.Add(this);
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        internal override void Cloned()
        {
            awoken = started = false;
        }

        // Runs to the first yield at once, then each frame after Update.
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine c = new Coroutine { owner = this, routine = routine };
            Engine.coroutines.Add(c);
            c.Resume();
            return c;
        }

        public Coroutine StartCoroutine(string methodName) =>
            StartCoroutine((IEnumerator)Engine.Call(this, methodName, null));
    }

    public class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal double resumeAt;
        internal int yieldedFrame;
        internal bool done;

        internal void Resume()
        {
            try
            {
                done = !routine.MoveNext();
            }
            catch (Exception e)
            {
                done = true;
                Engine.Error(e);
            }
            yieldedFrame = Engine.frame;
            resumeAt = Engine.time + (routine.Current is WaitForSeconds w ? w.seconds : 0);
        }
    }

    public class WaitForSeconds
    {
        internal readonly double seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute
    {
    }
}
