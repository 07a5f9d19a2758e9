// Stand-in for UnityEngine.SceneManagement and AsyncOperation: scenes are built by EngineHost.SceneBuilder (Unity isn't available here).
using System;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
        internal override bool KeepWaiting => !isDone;
        internal void Complete() => isDone = true;
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single = 0 }

    public struct Scene
    {
        internal string sceneName;
        public string name => sceneName ?? "";
    }

    public static class SceneManager
    {
        static Scene active;
        public static event Action<Scene, LoadSceneMode> sceneLoaded;

        public static Scene GetActiveScene() => active;

        public static void LoadScene(string sceneName) => EngineHost.RequestScene(sceneName);

        internal static void SetActive(string sceneName) => active = new Scene { sceneName = sceneName };

        internal static void Load(string sceneName)
        {
            EngineHost.DestroySceneObjects();
            Physics2D.Clear();
            SetActive(sceneName);
            EngineHost.SceneBuilder?.Invoke(sceneName);
            sceneLoaded?.Invoke(active, LoadSceneMode.Single);
        }
    }
}
