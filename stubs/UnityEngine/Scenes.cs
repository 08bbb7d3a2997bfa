// A plain stand-in for the Unity engine, which is not rebuilt: scenes, their asynchronous loading and
// prefabs, with only the members that the scripts call and the engine's side that hands them over.
using System;
using System.Collections.Generic;
using UnityEngine.Host;

namespace UnityEngine
{
    public class AsyncOperation
    {
        internal readonly int sceneBuildIndex;

        internal AsyncOperation(int sceneBuildIndex)
        {
            this.sceneBuildIndex = sceneBuildIndex;
        }

        public float progress { get; internal set; }
        public bool isDone { get; internal set; }
        public bool allowSceneActivation { get; set; } = true;
    }

    public static class Resources
    {
        private static readonly Dictionary<string, GameObject> _prefabs = new Dictionary<string, GameObject>();

        /// <summary>
        /// Engine side: keeps the hierarchy, built inactive, as the prefab under this path. It leaves
        /// the scene: never found, updated or woken.
        /// </summary>
        public static void Add(string path, GameObject prefab)
        {
            Engine.Mark(prefab, false);
            prefab.SetActive(true);
            _prefabs[path] = prefab;
        }

        public static Object Load(string path)
        {
            _prefabs.TryGetValue(path, out GameObject prefab);
            return prefab;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        private static readonly Dictionary<int, Action> _scenes = new Dictionary<int, Action>();
        internal static AsyncOperation loading;

        /// <summary>
        /// Engine side: hands over the code that builds the scene with this build index.
        /// </summary>
        public static void AddScene(int sceneBuildIndex, Action build)
        {
            _scenes[sceneBuildIndex] = build;
        }

        /// <summary>
        /// The current scene's objects go, but those given to DontDestroyOnLoad, and the scene is built.
        /// </summary>
        public static void LoadScene(int sceneBuildIndex)
        {
            Engine.Unload();
            _scenes[sceneBuildIndex]();
        }

        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex)
        {
            loading = new AsyncOperation(sceneBuildIndex);
            return loading;
        }

        /// <summary>
        /// Progress climbs to 0.9 over three frames and waits there until activation is allowed;
        /// the scene is then loaded at the end of the frame.
        /// </summary>
        internal static void EndOfFrame()
        {
            if (loading == null) { return; }
            AsyncOperation operation = loading;
            if (operation.progress < 0.9f) { operation.progress = Math.Min(0.9f, operation.progress + 0.3f); }
            else if (operation.allowSceneActivation)
            {
                loading = null;
                LoadScene(operation.sceneBuildIndex);
                operation.progress = 1f;
                operation.isDone = true;
            }
        }
    }
}
