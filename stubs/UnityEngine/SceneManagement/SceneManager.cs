// Stand-in for UnityEngine.SceneManagement: loading a scene by name, as Application.LoadLevel does.
namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string sceneName) { Application.LoadLevel(sceneName); }
    }
}
