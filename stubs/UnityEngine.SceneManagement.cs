// Stand-in for UnityEngine.SceneManagement: loading a scene makes it the active one, which the host then builds.
namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        private static Scene activeScene;
        public static void LoadScene(string sceneName) => activeScene = new Scene { name = sceneName };
        public static Scene GetActiveScene() => activeScene;
    }
}
