// Stand-in for UnityEngine.SceneManagement: scenes are not written; a load takes effect at the end
// of the frame (EngineHost destroys the old scene's objects and prints "[scene] <name>").
using System;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        readonly string sceneName;
        internal Scene(string name) { sceneName = name; }
        public string name { get { return sceneName; } }
    }

    public enum LoadSceneMode { Single, Additive }

    public class AsyncOperation : CustomYieldInstruction
    {
        readonly int frame = EngineHost.frame;
        public bool isDone { get { return EngineHost.frame > frame; } }
        public override bool keepWaiting { get { return !isDone; } }
    }

    public static class SceneManager
    {
        internal static Scene activeScene = new Scene("Main");
        /// <summary>Raised after a load, so that a host can fill the new scene.</summary>
        public static event Action<Scene, LoadSceneMode> sceneLoaded;
        public static Scene GetActiveScene() { return activeScene; }
        public static void LoadScene(string sceneName) { EngineHost.QueueScene(sceneName); }
        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            EngineHost.QueueScene(sceneName);
            return new AsyncOperation();
        }
        internal static void ClearLoaded() { sceneLoaded = null; }
        internal static void RaiseLoaded() { if (sceneLoaded != null) sceneLoaded(activeScene, LoadSceneMode.Single); }
    }
}
