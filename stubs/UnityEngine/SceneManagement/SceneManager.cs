// Stand-in for Unity's scene manager (not Unity's code): loads a scene that the host registered.
namespace UnityEngine.SceneManagement {

    public static class SceneManager {

        /// <summary>
        /// At the end of the running frame, else at once: every object of the current scene is
        /// destroyed and the named scene is built. Static fields and Time.timeScale stay.
        /// </summary>
        public static void LoadScene(string sceneName) {
            Host.LoadScene(sceneName);
        }
    }
}
