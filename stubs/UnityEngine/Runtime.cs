// A plain stand-in for the Unity engine, which is not rebuilt: time, input, the cursor, the log,
// the application, attributes, cameras and renderers, with only the members that the scripts call.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        /// <summary>
        /// Every frame lasts 0.02 s, inside FixedUpdate too.
        /// </summary>
        public static float deltaTime { get { return 0.02f; } }
        public static float timeScale { get { return 1f; } }
    }

    public enum KeyCode
    {
        None, Space, Return, Escape, Tab, LeftShift, UpArrow, DownArrow, LeftArrow, RightArrow,
        Alpha0, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z, Mouse0
    }

    public static class Input
    {
        /// <summary>
        /// The keys held, with the frames each is still held for.
        /// </summary>
        internal static readonly Dictionary<KeyCode, int> held = new Dictionary<KeyCode, int>();
        private static readonly HashSet<KeyCode> _down = new HashSet<KeyCode>(), _released = new HashSet<KeyCode>();
        private static Vector2 _mouse;

        /// <summary>
        /// Engine side: the key is pressed now and held for that many frames.
        /// </summary>
        public static void Press(KeyCode key, int frames)
        {
            if (!held.ContainsKey(key)) { _down.Add(key); }
            held[key] = frames;
        }

        /// <summary>
        /// Engine side: the mouse moves by that much during the next frame.
        /// </summary>
        public static void MoveMouse(float x, float y)
        {
            _mouse = new Vector2 { x = x, y = y };
        }

        internal static void EndFrame()
        {
            _down.Clear();
            _released.Clear();
            _mouse = Vector2.zero;
            foreach (KeyCode key in new List<KeyCode>(held.Keys))
            {
                if (--held[key] <= 0)
                {
                    held.Remove(key);
                    _released.Add(key);
                }
            }
        }

        public static bool anyKey { get { return held.Count > 0; } }
        public static bool GetKey(KeyCode key) { return held.ContainsKey(key); }
        public static bool GetKeyDown(KeyCode key) { return _down.Contains(key); }
        public static bool GetButtonDown(string buttonName) { return buttonName == "Jump" && GetKeyDown(KeyCode.Space); }
        public static bool GetMouseButtonUp(int button) { return _released.Contains(KeyCode.Mouse0 + button); }

        public static float GetAxis(string axisName)
        {
            switch (axisName)
            {
                case "Horizontal": return Held(KeyCode.D, KeyCode.RightArrow) - Held(KeyCode.A, KeyCode.LeftArrow);
                case "Vertical": return Held(KeyCode.W, KeyCode.UpArrow) - Held(KeyCode.S, KeyCode.DownArrow);
                case "Mouse X": return _mouse.x;
                case "Mouse Y": return _mouse.y;
            }
            throw new ArgumentException("Input Axis " + axisName + " is not setup");
        }

        private static float Held(KeyCode key, KeyCode arrow) { return GetKey(key) || GetKey(arrow) ? 1f : 0f; }
    }

    public enum CursorLockMode { None, Locked }

    public static class Cursor
    {
        public static CursorLockMode lockState;
        public static bool visible = true;
    }

    public static class Debug
    {
        public static void Log(object message) { Console.Error.WriteLine(message); }
    }

    public static class Application
    {
        /// <summary>
        /// Turns false on Quit, which ends the frame loop.
        /// </summary>
        public static bool isPlaying { get; internal set; } = true;

        public static void Quit() { isPlaying = false; }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max)
        {
        }
    }

    public class Camera : Behaviour
    {
    }

    public class AudioListener : Behaviour
    {
    }

    public class Material
    {
        public Color color = Color.white;
    }

    public class Renderer : Component
    {
        private Material _material;

        /// <summary>
        /// This renderer's own material, made on first read.
        /// </summary>
        public Material material { get { return _material ?? (_material = new Material()); } }
    }
}
