// Stand-in for the Unity engine's UI text, held and not drawn, and scene loading: a scene is a
// builder that the host gives, run at the end of the frame.
namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static System.Action[] scenes;

        public static void LoadScene(int sceneBuildIndex) => Engine.pendingScene = sceneBuildIndex;
    }
}
