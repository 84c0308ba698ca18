// Stand-in for UnityEngine.SceneManagement: a scene loads by name through the set-up the player
// registers for it; loading destroys what is not DontDestroyOnLoad and fires sceneLoaded and
// activeSceneChanged. An unknown name fails as Unity's does.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public struct Scene
    {
        internal int handle;

        public string name { get; internal set; }

        public static bool operator ==(Scene a, Scene b) { return a.handle == b.handle; }

        public static bool operator !=(Scene a, Scene b) { return a.handle != b.handle; }

        public override bool Equals(object other) { return other is Scene s && s.handle == handle; }

        public override int GetHashCode() { return handle; }
    }

    public static class SceneManager
    {
        static readonly Dictionary<string, Action> setups = new Dictionary<string, Action>();
        internal static readonly List<Scene> loaded = new List<Scene>();
        static readonly List<Action> pending = new List<Action>();
        static Scene active;
        static int next_handle;

        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;
        public static event UnityAction<Scene, Scene> activeSceneChanged;

        /// <summary>The set-up that builds a scene's objects, as the scene file would hold them.</summary>
        public static void Register(string sceneName, Action build) { setups[sceneName] = build; }

        public static bool IsRegistered(string sceneName) { return setups.ContainsKey(sceneName); }

        public static Scene GetActiveScene() { return active; }

        static bool Known(string name)
        {
            if (setups.ContainsKey(name))
                return true;
            Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings or the AssetBundle has not been loaded.");
            return false;
        }

        public static void LoadScene(string sceneName) { LoadScene(sceneName, LoadSceneMode.Single); }

        public static void LoadScene(string sceneName, LoadSceneMode mode)
        {
            if (Known(sceneName))
                pending.Add(() => Load(sceneName, mode));
        }

        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode = LoadSceneMode.Single)
        {
            if (!Known(sceneName))
                return null;
            var op = new AsyncOperation();
            op.SetProgress(0.1f);
            pending.Add(() =>
            {
                op.SetProgress(0.9f);
                pending.Add(() =>
                {
                    Load(sceneName, mode);
                    op.Complete();
                });
            });
            return op;
        }

        public static AsyncOperation UnloadSceneAsync(string sceneName)
        {
            // Unloading the only loaded scene is allowed here, where Unity refuses it and returns
            // null.
            if (!loaded.Any(s => s.name == sceneName))
                throw new ArgumentException("Scene to unload is invalid");
            var op = new AsyncOperation();
            pending.Add(() =>
            {
                var scene = loaded.First(s => s.name == sceneName);
                Unload(scene);
                op.Complete();
            });
            return op;
        }

        public static Scene CreateScene(string sceneName)
        {
            var scene = new Scene { handle = ++next_handle, name = sceneName };
            loaded.Add(scene);
            return scene;
        }

        /// <summary>Loads a scene at once, as the first scene of a build is loaded.</summary>
        public static void LoadFirstScene(string sceneName)
        {
            if (Known(sceneName))
                Load(sceneName, LoadSceneMode.Single);
        }

        internal static void RunPending()
        {
            var now = pending.ToArray();
            pending.Clear();
            foreach (var run in now)
                run();
        }

        static void Unload(Scene scene)
        {
            foreach (var go in EngineLoop.LiveObjects().Where(o => o.transform.parent == null && !o.persistent && o.scene == scene).ToArray())
                EngineLoop.DestroyNow(go);
            loaded.Remove(scene);
            if (active == scene && loaded.Count > 0)
                SetActive(loaded[0]);
        }

        static void SetActive(Scene scene)
        {
            var old = active;
            active = scene;
            activeSceneChanged?.Invoke(old, scene);
        }

        static void Load(string name, LoadSceneMode mode)
        {
            var old = active;
            if (mode == LoadSceneMode.Single)
                foreach (var scene_to_unload in loaded.ToArray())
                {
                    foreach (var go in EngineLoop.LiveObjects().Where(o => o.transform.parent == null && !o.persistent && o.scene == scene_to_unload).ToArray())
                        EngineLoop.DestroyNow(go);
                    loaded.Remove(scene_to_unload);
                }
            var scene = CreateScene(name);
            if (mode == LoadSceneMode.Single)
                active = scene;
            using (EngineLoop.DeferAwake())
                setups[name]();
            if (mode == LoadSceneMode.Single)
                activeSceneChanged?.Invoke(old, scene);
            sceneLoaded?.Invoke(scene, mode);
        }
    }
}
