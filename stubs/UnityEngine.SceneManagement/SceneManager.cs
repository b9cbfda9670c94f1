// Stand-in for the Unity engine's SceneManager: LoadSceneAsync switches to the scene the host
// registered under that name at the end of the current frame.
namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static AsyncOperation LoadSceneAsync(string sceneName) => Engine.LoadSceneAsync(sceneName);
    }
}
