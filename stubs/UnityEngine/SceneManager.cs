// Stand-in for Unity's scene manager, not Unity itself: the scene asked for is built by Host.cs
// at the end of the frame.
namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        internal static string pending;

        public static void LoadScene(string sceneName)
        {
            pending = sceneName;
        }
    }
}
