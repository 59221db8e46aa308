// Stand-in for the Unity engine: scenes are methods registered in Engine.Scenes.
namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    public static class SceneManager
    {
        internal static string activeScene;

        /// <summary>
        /// Loads at the end of the frame, or at once when called between frames.
        /// </summary>
        public static void LoadScene(string sceneName)
        {
            Engine.Load(sceneName);
        }

        public static Scene GetActiveScene()
        {
            return new Scene { name = activeScene };
        }
    }
}
