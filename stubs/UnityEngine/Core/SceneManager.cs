// Stand-in for UnityEngine.SceneManagement.SceneManager (a load is recorded; the current scene's objects go at the end of the frame).
namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string sceneName) { Host.LoadedScenes.Add(sceneName); PlayerLoop.sceneLoad = true; }
    }
}
