// Stand-in for Unity's SceneManager: loads the scenes the host registered, at the end of the frame.
namespace UnityEngine.SceneManagement
{
    /// <summary>Scene loading.</summary>
    public static class SceneManager
    {
        /// <summary>
        /// At the end of the frame, destroys every object not kept by DontDestroyOnLoad and builds the scene registered
        /// under that name (Host.RegisterScene); an unknown name is logged as an error.
        /// </summary>
        public static void LoadScene(string sceneName) { World.RequestScene(sceneName); }
    }
}
