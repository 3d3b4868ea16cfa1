// Stand-in for the Unity engine's frame loop and scene loading, driven by the host program in place of
// the engine's player. Not Unity's code: only what this game and its host program call.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using DG.Tweening;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    /// <summary>
    /// Stand-in only: the host steps the frames. One step runs the pending Start messages, then the
    /// tweens, then the deferred destroys, then a pending scene load.
    /// </summary>
    public static class EngineLoop
    {
        internal static readonly List<GameObject> SceneRoots = new List<GameObject>();
        internal static readonly List<GameObject> Destroyed = new List<GameObject>();
        private static readonly List<MonoBehaviour> starts = new List<MonoBehaviour>();
        private static string sceneToLoad;
        private static bool sceneLoaded;

        /// <summary>
        /// True while a Start message or a scene load waits for the next step.
        /// </summary>
        public static bool Pending => starts.Count > 0 || sceneToLoad != null;

        public static void Step(float deltaTime)
        {
            while (starts.Count > 0)
            {
                MonoBehaviour behaviour = starts[0];
                starts.RemoveAt(0);
                behaviour.Send("Start");
            }
            DOTween.Update(deltaTime);
            GameObject[] destroyed = Destroyed.ToArray();
            Destroyed.Clear();
            foreach (GameObject gameObject in destroyed)
            {
                Kill(gameObject);
            }
            if (sceneToLoad != null)
            {
                LoadScene(SceneManager.Builders[sceneToLoad]);
            }
        }

        internal static void RequestScene(string sceneName) { sceneToLoad = sceneName; }

        internal static void Awaken(GameObject gameObject)
        {
            foreach (MonoBehaviour behaviour in gameObject.Components.OfType<MonoBehaviour>().ToArray())
            {
                behaviour.Send("Awake");
                behaviour.Send("OnEnable");
                starts.Add(behaviour);
            }
            foreach (Transform child in gameObject.transform.Cast<Transform>().ToArray())
            {
                Awaken(child.gameObject);
            }
        }

        /// <summary>
        /// Sends OnDisable and OnDestroy to the object and its children, then takes it off its parent.
        /// </summary>
        private static void Kill(GameObject gameObject)
        {
            Disable(gameObject);
            gameObject.transform.SetParent(null);
            SceneRoots.Remove(gameObject);
        }

        private static void Disable(GameObject gameObject)
        {
            if (gameObject.IsDestroyed)
            {
                return;
            }
            gameObject.IsDestroyed = true;
            foreach (MonoBehaviour behaviour in gameObject.Components.OfType<MonoBehaviour>())
            {
                starts.Remove(behaviour);
                behaviour.Send("OnDisable");
                behaviour.Send("OnDestroy");
            }
            foreach (Transform child in gameObject.transform)
            {
                Disable(child.gameObject);
            }
        }

        /// <summary>
        /// Destroys the old scene, builds the new one, wakes it, and after the first load of the run
        /// calls the AfterSceneLoad methods once.
        /// </summary>
        private static void LoadScene(Func<GameObject[]> build)
        {
            sceneToLoad = null;
            foreach (GameObject root in SceneRoots.ToArray())
            {
                Kill(root);
            }
            GameObject[] roots = build();
            SceneRoots.AddRange(roots);
            foreach (GameObject root in roots)
            {
                Awaken(root);
            }
            if (sceneLoaded)
            {
                return;
            }
            sceneLoaded = true;
            string stubs = typeof(Object).Assembly.GetName().Name;
            foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies().Where(a => a.GetReferencedAssemblies().Any(r => r.Name == stubs)))
            {
                foreach (MethodInfo method in assembly.GetTypes().SelectMany(t => t.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)))
                {
                    if (method.GetCustomAttribute<RuntimeInitializeOnLoadMethodAttribute>()?.loadType == RuntimeInitializeLoadType.AfterSceneLoad)
                    {
                        method.Invoke(null, null);
                    }
                }
            }
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        internal static readonly Dictionary<string, Func<GameObject[]>> Builders = new Dictionary<string, Func<GameObject[]>>();

        /// <summary>
        /// Stand-in only: the host registers the code that builds a scene and returns its root objects,
        /// in place of the scene asset.
        /// </summary>
        public static void Register(string sceneName, Func<GameObject[]> build) { Builders[sceneName] = build; }

        /// <summary>
        /// Takes effect in the next step.
        /// </summary>
        public static void LoadScene(string sceneName) { EngineLoop.RequestScene(sceneName); }
    }
}
