// A plain stand-in for the Unity engine, which is not rebuilt: objects, components and the
// hierarchy, with only the members that the scripts and example/ call.
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Host;

namespace UnityEngine
{
    /// <summary>
    /// Imitates Unity's objects, hierarchy and component lookups over the engine's list of live
    /// components. Transforms carry only position and rotation, so world positions ignore scale,
    /// unlike Unity. Nothing here ever sends OnEnable, which Unity calls on enabling and on
    /// activation.
    /// </summary>
    public class Object
    {
        public virtual string name { get; set; }

        /// <summary>
        /// Clones the whole hierarchy with its components' field values. The clone is named
        /// "Name(Clone)", joins the scene and wakes up.
        /// </summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            // Only a GameObject can be given here: a component throws on this cast, while Unity
            // clones that component's object and returns the matching component.
            GameObject clone = ((GameObject)(Object)original).Clone(null);
            clone.name = original.name + "(Clone)";
            clone.transform.SetPositionAndRotation(position, rotation);
            Engine.Join(clone);
            return (T)(Object)clone;
        }

        /// <summary>
        /// The object goes at the end of the frame.
        /// </summary>
        public static void Destroy(Object obj)
        {
            // A component throws on this cast, while Unity removes just that component.
            Engine.destroyed.Add((GameObject)obj);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            ((GameObject)target).kept = true;
        }

        /// <summary>
        /// The components of type T on active objects, in the order they were added.
        /// </summary>
        public static T[] FindObjectsOfType<T>() where T : Object
        {
            List<T> found = new List<T>();
            foreach (Component c in Engine.all)
            {
                if (c is T t && c.gameObject.activeInHierarchy) { found.Add(t); }
            }
            return found.ToArray();
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        /// <summary>
        /// Part of the scene; prefabs and clones under construction are not.
        /// </summary>
        internal bool live;
        internal bool kept;
        private bool _active = true;

        public string tag = "Untagged";
        public Transform transform { get; private set; }

        public GameObject(string name) : this(name, true)
        {
        }

        private GameObject(string name, bool live)
        {
            this.name = name;
            this.live = live;
            transform = new Transform();
            Attach(transform);
        }

        public bool activeSelf { get { return _active; } }
        public bool activeInHierarchy
        {
            get { return live && _active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            if (value == _active) { return; }
            bool wasActive = activeInHierarchy;
            if (wasActive) { Engine.Disable(this); }
            _active = value;
            // Awake runs when the object is first activated.
            if (!wasActive && activeInHierarchy) { Engine.Wake(this); }
        }

        public T AddComponent<T>() where T : Component, new()
        {
            return Attach(new T());
        }

        private T Attach<T>(T component) where T : Component
        {
            component.gameObject = this;
            components.Add(component);
            if (live)
            {
                Engine.all.Add(component);
                if (activeInHierarchy) { Engine.Wake(component); }
            }
            return component;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
            {
                if (c is T t) { return t; }
            }
            return default(T);
        }

        public T GetComponentInChildren<T>()
        {
            T[] found = GetComponentsInChildren<T>();
            return found.Length > 0 ? found[0] : default(T);
        }

        /// <summary>
        /// Depth first, the object itself first; inactive objects are skipped.
        /// </summary>
        public T[] GetComponentsInChildren<T>()
        {
            List<T> found = new List<T>();
            Collect(found);
            return found.ToArray();
        }

        private void Collect<T>(List<T> found)
        {
            if (!activeInHierarchy) { return; }
            foreach (Component c in components)
            {
                if (c is T t) { found.Add(t); }
            }
            foreach (Transform child in transform.children) { child.gameObject.Collect(found); }
        }

        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                T found = t.gameObject.GetComponent<T>();
                if (found != null) { return found; }
            }
            return default(T);
        }

        /// <summary>
        /// The first active object with this name.
        /// </summary>
        public static GameObject Find(string name)
        {
            foreach (Transform t in FindObjectsOfType<Transform>())
            {
                if (t.name == name) { return t.gameObject; }
            }
            return null;
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            List<GameObject> found = new List<GameObject>();
            foreach (Transform t in FindObjectsOfType<Transform>())
            {
                if (t.gameObject.tag == tag) { found.Add(t.gameObject); }
            }
            return found.ToArray();
        }

        /// <summary>
        /// Copies this hierarchy outside the scene.
        /// </summary>
        internal GameObject Clone(Transform parent)
        {
            GameObject copy = new GameObject(name, false) { tag = tag, _active = _active };
            copy.transform.Link(parent);
            copy.transform.localPosition = transform.localPosition;
            copy.transform.localRotation = transform.localRotation;
            foreach (Component c in components)
            {
                if (!(c is Transform)) { copy.Attach(c.Copy()); }
            }
            foreach (Transform child in transform.children) { child.gameObject.Clone(copy.transform); }
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
        public T GetComponentInChildren<T>() { return gameObject.GetComponentInChildren<T>(); }
        public T[] GetComponentsInChildren<T>() { return gameObject.GetComponentsInChildren<T>(); }
        public T GetComponentInParent<T>() { return gameObject.GetComponentInParent<T>(); }

        /// <summary>
        /// Copies the field values; a prefab's behaviours are never woken, so neither are the copies.
        /// </summary>
        internal Component Copy()
        {
            // Field values are copied as they stand, so references into the hierarchy still point
            // at the original's objects, which Unity remaps to the clones. The awake and started
            // flags are copied too, so a clone of a live behaviour never gets Awake or Start,
            // unlike in Unity.
            return (Component)MemberwiseClone();
        }
    }

    public class Behaviour : Component
    {
        private bool _enabled = true;

        public bool enabled
        {
            get { return _enabled; }
            set
            {
                if (_enabled && !value && this is MonoBehaviour m && m.awake && gameObject.activeInHierarchy)
                { Engine.Send(m, "OnDisable"); }
                _enabled = value;
            }
        }

        internal bool isActiveAndEnabled { get { return _enabled && gameObject.activeInHierarchy; } }
    }

    /// <summary>
    /// Gets Awake, Start, FixedUpdate, Update and OnDisable by name, private ones too.
    /// </summary>
    public class MonoBehaviour : Behaviour
    {
        internal bool awake, started;

        /// <summary>
        /// Runs the coroutine up to its first yield; each `yield return null` then waits a frame.
        /// </summary>
        public void StartCoroutine(string methodName)
        {
            IEnumerator routine = (IEnumerator)Engine.Send(this, methodName);
            if (routine.MoveNext()) { Engine.coroutines.Add((this, routine)); }
        }
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        internal Vector3 localPosition;
        private Transform _parent;

        public Quaternion localRotation = Quaternion.identity;

        /// <summary>
        /// Setting the parent keeps the world position and rotation.
        /// </summary>
        public Transform parent
        {
            get { return _parent; }
            set
            {
                Vector3 worldPosition = position;
                Quaternion worldRotation = rotation;
                Link(value);
                SetPositionAndRotation(worldPosition, worldRotation);
            }
        }

        internal void Link(Transform parent)
        {
            if (_parent != null) { _parent.children.Remove(this); }
            _parent = parent;
            if (parent != null) { parent.children.Add(this); }
        }

        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }

        public Vector3 position
        {
            get { return _parent == null ? localPosition : _parent.position + _parent.rotation * localPosition; }
            set { localPosition = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * (value - _parent.position); }
        }

        public Quaternion rotation
        {
            get { return _parent == null ? localRotation : _parent.rotation * localRotation; }
            set { localRotation = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * value; }
        }

        public void SetPositionAndRotation(Vector3 position, Quaternion rotation)
        {
            this.position = position;
            this.rotation = rotation;
        }

        public Vector3 TransformDirection(Vector3 direction) { return rotation * direction; }
        public Vector3 forward { get { return rotation * Vector3.forward; } }
        public Vector3 right { get { return rotation * Vector3.right; } }
    }
}
