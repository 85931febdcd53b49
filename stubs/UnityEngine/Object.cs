// A stand-in for the Unity engine: objects, components and transforms, with only the members the
// game's scripts and the host (example/) call. Not Unity's code.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        string label;
        internal bool destroyed, kept;

        public string name { get => this is Component c ? c.gameObject.name : label; set => label = value; }

        public static implicit operator bool(Object o) => o is not null && !o.destroyed;

        public override string ToString() => name;

        /// <summary>Copies the object, its components and children; the copy is active and awake at once.</summary>
        public static GameObject Instantiate(GameObject original)
        {
            GameObject copy = original.Copy(null);
            copy.name = original.name + "(Clone)";
            // The clone is made active whatever the original's state, unlike Unity, where a clone
            // keeps the original's active state.
            copy.SetActive(true);
            foreach (Behaviour b in copy.GetComponentsInChildren<Behaviour>()) PlayerLoop.Awake(b);
            return copy;
        }

        /// <summary>The object leaves at the end of the frame; null is ignored.</summary>
        public static void Destroy(Object o)
        {
            if (o is not null) PlayerLoop.dying.Add(o);
        }

        public static void DontDestroyOnLoad(Object o) => ((o as Component)?.gameObject ?? (GameObject)o).kept = true;

        /// <summary>The components of type T on active objects.</summary>
        public static T[] FindObjectsOfType<T>() => PlayerLoop.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<T>()).ToArray();
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public int layer;
        public readonly Transform transform;
        internal readonly List<Component> components = new List<Component>();
        bool active = true;

        public GameObject(string name = "GameObject")
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            PlayerLoop.objects.Add(this);
        }

        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        /// <summary>
        /// Only the flag changes here; Unity also calls OnEnable or OnDisable on the object's
        /// scripts.
        /// </summary>
        public void SetActive(bool value) => active = value;

        public T AddComponent<T>() where T : Component, new()
        {
            // Awake is not called here but on the next frame, unlike Unity, which calls it at once
            // on an active object.
            T c = new T { gameObject = this };
            components.Add(c);
            return c;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();
        public T GetComponentInChildren<T>() => GetComponentsInChildren<T>().FirstOrDefault();

        /// <summary>The components on this object and its descendants, active ones only.</summary>
        public T[] GetComponentsInChildren<T>()
        {
            if (!active) return new T[0];
            return GetComponents<T>().Concat(transform.children.SelectMany(t => t.gameObject.GetComponentsInChildren<T>())).ToArray();
        }

        /// <summary>
        /// Any tag string is accepted and a miss gives null; Unity throws for a tag that is not
        /// defined.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) => PlayerLoop.objects.FirstOrDefault(g => g.tag == tag && g.activeInHierarchy);
        /// <summary>
        /// Names match whole, so a path with slashes, which Unity walks through the hierarchy,
        /// finds nothing here unless an object bears that exact name.
        /// </summary>
        public static GameObject Find(string name) => PlayerLoop.objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);

        /// <summary>Calls the named method on every script of this object that has it.</summary>
        public void SendMessage(string method, object value = null)
        {
            // A method no script has is skipped silently, while Unity by default logs an error
            // when nothing receives the message.
            foreach (MonoBehaviour b in GetComponents<MonoBehaviour>()) PlayerLoop.Call(b, method, value);
        }

        internal GameObject Copy(Transform parent)
        {
            GameObject copy = new GameObject(name) { tag = tag, layer = layer, active = active };
            copy.transform.localPosition = transform.localPosition;
            copy.transform.localRotation = transform.localRotation;
            copy.transform.Attach(parent);
            foreach (Component c in components.Skip(1)) copy.components.Add(c.CopyTo(copy));
            foreach (Transform child in transform.children) child.gameObject.Copy(copy.transform);
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();
        public T[] GetComponentsInChildren<T>() => gameObject.GetComponentsInChildren<T>();

        internal virtual Component CopyTo(GameObject owner)
        {
            Component c = (Component)MemberwiseClone();
            c.gameObject = owner;
            return c;
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
        internal bool awoken, started;

        internal override Component CopyTo(GameObject owner)
        {
            Behaviour b = (Behaviour)base.CopyTo(owner);
            b.awoken = b.started = false;
            return b;
        }
    }

    public class MonoBehaviour : Behaviour
    {
        /// <summary>Runs the routine to its first yield at once; it ends with this object.</summary>
        public void StartCoroutine(IEnumerator routine) => PlayerLoop.Start(this, routine);
    }

    /// <summary>Position and rotation, local to the parent; no scale.</summary>
    public class Transform : Component
    {
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;

        public Transform parent { get => parentTransform; set => SetParent(value); }

        /// <summary>Changes the parent and keeps the world pose.</summary>
        public void SetParent(Transform newParent)
        {
            Vector3 worldPosition = position;
            Quaternion worldRotation = rotation;
            Attach(newParent);
            position = worldPosition;
            rotation = worldRotation;
        }

        internal void Attach(Transform newParent)
        {
            parentTransform?.children.Remove(this);
            parentTransform = newParent;
            newParent?.children.Add(this);
        }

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

        public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
        public Vector3 localEulerAngles { get => localRotation.eulerAngles; set => localRotation = Quaternion.Euler(value); }
        public Vector3 forward => rotation * new Vector3(0, 0, 1);
        public Vector3 TransformDirection(Vector3 direction) => rotation * direction;
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
    }
}
