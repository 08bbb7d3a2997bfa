// A plain stand-in for the Unity engine, which is not rebuilt: the engine's own side, which keeps the
// live objects, sends the messages and runs the frames. Only example/ and the tests call it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine.Host
{
    public static class Engine
    {
        /// <summary>
        /// The components of the live objects, in the order they were added.
        /// </summary>
        internal static readonly List<Component> all = new List<Component>();
        internal static readonly List<GameObject> destroyed = new List<GameObject>();
        internal static readonly List<(MonoBehaviour owner, IEnumerator routine)> coroutines = new List<(MonoBehaviour, IEnumerator)>();
        private static readonly Dictionary<(Type, string), MethodInfo> _methods = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>
        /// One frame: Start where due, FixedUpdate, the physics step, Update, the coroutines, then
        /// the end of the frame (destroyed objects go, a scene load goes on, input is cleared).
        /// </summary>
        public static void Frame()
        {
            // By index, so that what a Start creates starts in the same pass.
            for (int i = 0; i < all.Count; i++)
            {
                if (all[i] is MonoBehaviour m && !m.started && m.isActiveAndEnabled)
                {
                    m.started = true;
                    Send(m, "Start");
                }
            }
            Broadcast("FixedUpdate");
            Physics.Step();
            Broadcast("Update");
            foreach ((MonoBehaviour owner, IEnumerator routine) in coroutines.ToArray())
            {
                if (!owner.gameObject.live || !routine.MoveNext()) { coroutines.Remove((owner, routine)); }
            }
            foreach (GameObject go in destroyed.ToArray()) { Remove(go); }
            destroyed.Clear();
            SceneManager.EndOfFrame();
            Input.EndFrame();
        }

        /// <summary>
        /// Empties the engine, so that a test starts from nothing.
        /// </summary>
        public static void Reset()
        {
            all.Clear();
            destroyed.Clear();
            coroutines.Clear();
            SceneManager.loading = null;
            Input.held.Clear();
            Input.EndFrame();
            Application.isPlaying = true;
        }

        private static void Broadcast(string message)
        {
            foreach (Component c in all.ToArray())
            {
                if (c is MonoBehaviour m && m.started && m.isActiveAndEnabled) { Send(m, message); }
            }
        }

        /// <summary>
        /// Calls the method of that name, if the behaviour has one, and returns what it returns.
        /// </summary>
        internal static object Send(MonoBehaviour m, string message)
        {
            if (!_methods.TryGetValue((m.GetType(), message), out MethodInfo method))
            {
                method = m.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
                _methods[(m.GetType(), message)] = method;
            }
            return method == null ? null : method.Invoke(m, BindingFlags.DoNotWrapExceptions, null, null, null);
        }

        internal static void Wake(Component c)
        {
            if (c is MonoBehaviour m && !m.awake)
            {
                m.awake = true;
                Send(m, "Awake");
            }
        }

        internal static void Wake(GameObject go)
        {
            foreach (Component c in go.components.ToArray()) { Wake(c); }
            foreach (Transform child in go.transform.children.ToArray())
            {
                if (child.gameObject.activeSelf) { Wake(child.gameObject); }
            }
        }

        internal static void Disable(GameObject go)
        {
            foreach (Component c in go.components)
            {
                if (c is MonoBehaviour m && m.awake && m.enabled) { Send(m, "OnDisable"); }
            }
            foreach (Transform child in go.transform.children)
            {
                if (child.gameObject.activeSelf) { Disable(child.gameObject); }
            }
        }

        /// <summary>
        /// Puts a hierarchy into the scene, or takes it out.
        /// </summary>
        internal static void Mark(GameObject go, bool live)
        {
            go.live = live;
            foreach (Component c in go.components)
            {
                if (live) { all.Add(c); } else { all.Remove(c); }
            }
            foreach (Transform child in go.transform.children) { Mark(child.gameObject, live); }
        }

        internal static void Join(GameObject root)
        {
            Mark(root, true);
            if (root.activeInHierarchy) { Wake(root); }
        }

        private static void Remove(GameObject go)
        {
            if (!go.live) { return; }
            if (go.activeInHierarchy) { Disable(go); }
            Mark(go, false);
            go.transform.Link(null);
        }

        /// <summary>
        /// Every root goes but those given to DontDestroyOnLoad.
        /// </summary>
        internal static void Unload()
        {
            foreach (Component c in all.ToArray())
            {
                if (c is Transform t && t.parent == null && !t.gameObject.kept) { Remove(t.gameObject); }
            }
        }
    }
}
