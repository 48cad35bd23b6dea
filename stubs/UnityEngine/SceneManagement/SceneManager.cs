// Stand-in for UnityEngine.SceneManagement (SceneManager, Scene, LoadSceneMode): the host builds scenes in sceneLoaded.
using System;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode
    {
        Single = 0,
        Additive = 1
    }

    public struct Scene
    {
        private readonly string sceneName;
        internal Scene(string name) { sceneName = name; }
        public string name { get { return sceneName ?? ""; } }
    }

    public static class SceneManager
    {
        private static Scene activeScene;

        /// <summary>Raised after a load; the host creates the scene's objects in its handler.</summary>
        public static event Action<Scene, LoadSceneMode> sceneLoaded;
        public static Scene GetActiveScene() { return activeScene; }

        /// <summary>Inside Engine.Step the load waits for the end of the frame; outside it happens at once.</summary>
        public static void LoadScene(string sceneName)
        {
            if (Engine.inStep)
            {
                Engine.pendingScene = sceneName;
            }
            else
            {
                Load(sceneName);
            }
        }

        /// <summary>Destroys every root object not kept by DontDestroyOnLoad, then raises sceneLoaded.</summary>
        internal static void Load(string sceneName)
        {
            // Objects made during the teardown (a lazy singleton reached from OnDisable) belong to
            // the closing scene too, so the sweep repeats until none is left.
            bool found = true;
            while (found)
            {
                found = false;
                foreach (GameObject go in Engine.objects.ToArray())
                {
                    if (!go.isDestroyed && go.transform.parentTransform == null && !go.dontDestroyOnLoad)
                    {
                        Engine.DestroyNow(go);
                        found = true;
                    }
                }
            }
            activeScene = new Scene(sceneName);
            sceneLoaded?.Invoke(activeScene, LoadSceneMode.Single);
        }

        internal static void Reset() { activeScene = default(Scene); }
    }
}
