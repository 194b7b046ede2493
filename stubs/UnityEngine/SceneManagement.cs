// Stand-in for UnityEngine.SceneManagement: a load happens at the end of the frame through Engine.SceneBuilder.
namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        internal string m_Name;

        public string name
        {
            get { return m_Name; }
        }
    }

    public static class SceneManager
    {
        public static void LoadScene(string sceneName)
        {
            Engine.RequestScene(sceneName, null);
        }

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            AsyncOperation op = new AsyncOperation();
            Engine.RequestScene(sceneName, op);
            return op;
        }

        // Only one scene is ever loaded, and the last loaded scene cannot be unloaded.
        public static bool UnloadScene(string sceneName)
        {
            return false;
        }

        public static Scene GetActiveScene()
        {
            return new Scene { m_Name = Engine.s_ActiveScene };
        }
    }
}
