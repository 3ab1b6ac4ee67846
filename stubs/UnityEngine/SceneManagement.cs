// Stand-in for Unity's scene management (not Unity): scenes come from Engine.BuildList; loads and
// unloads happen at the end of the current frame.
using System.Collections.Generic;
using UnityEngine;

namespace UnityEngine.SceneManagement
{
    /// <summary>
    /// Keeps the loaded scenes and queues loads and unloads on Engine.loads; a queued load builds
    /// from Engine.BuildList, and a single one first destroys objects outside Engine.kept.
    /// </summary>
    public enum LoadSceneMode { Single, Additive }

    /// <summary>
    /// A class here, unlike Unity's Scene struct, so it can be null.
    /// </summary>
    public class Scene
    {
        public string name { get; }
        public int buildIndex { get; }

        internal Scene(string name, int buildIndex)
        {
            this.name = name;
            this.buildIndex = buildIndex;
        }
    }

    public static class SceneManager
    {
        static readonly List<Scene> loaded = new List<Scene>();
        static Scene active;

        static SceneManager() { Reset(); }

        internal static void Reset()
        {
            loaded.Clear();
            active = new Scene("Untitled", -1);
            loaded.Add(active);
        }

        public static int sceneCount { get { return loaded.Count; } }

        public static Scene GetActiveScene() { return active; }

        public static Scene GetSceneAt(int index) { return loaded[index]; }

        public static void LoadScene(string sceneName, LoadSceneMode mode = LoadSceneMode.Single)
        {
            Queue(Engine.BuildList.FindIndex(s => s.name == sceneName), sceneName, mode);
        }

        public static void LoadScene(int sceneBuildIndex, LoadSceneMode mode = LoadSceneMode.Single)
        {
            Queue(sceneBuildIndex, sceneBuildIndex, mode);
        }

        //a single load destroys every object not kept by DontDestroyOnLoad, an additive one keeps them
        static void Queue(int index, object asked, LoadSceneMode mode)
        {
            if (index < 0 || index >= Engine.BuildList.Count)
            {
                Debug.LogError("Scene '" + asked + "' couldn't be loaded because it has not been added to the build settings");
                return;
            }
            Engine.loads.Add(() =>
            {
                var scene = new Scene(Engine.BuildList[index].name, index);
                if (mode == LoadSceneMode.Single)
                {
                    foreach (var go in Engine.objects.ToArray())
                        if (go.scene != Engine.kept) Engine.DestroyNow(go);
                    loaded.Clear();
                    active = scene;
                }
                loaded.Add(scene);
                Engine.Build(scene);
            });
        }

        public static void UnloadSceneAsync(string sceneName)
        {
            Engine.loads.Add(() =>
            {
                var scene = loaded.Find(s => s.name == sceneName);
                if (scene == null) return;
                loaded.Remove(scene);
                foreach (var go in Engine.objects.ToArray())
                    if (go.scene == scene) Engine.DestroyNow(go);
            });
        }
    }
}
