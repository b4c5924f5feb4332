// Stands in for the Unity engine: UnityEngine.SceneManagement.SceneManager. Scenes are built in code by the
// builders the host registers (UnityHost.RegisterScene).
namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // Next frame: destroys every root not kept by DontDestroyOnLoad, calls the builder, then isDone.
        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            AsyncOperation op = new AsyncOperation();
            UnityHost.LoadScene(sceneName, op);
            return op;
        }
    }
}
