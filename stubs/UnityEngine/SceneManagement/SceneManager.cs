// Stand-in for UnityEngine.SceneManagement.SceneManager and Scene (Unity engine): loads go through Host.Player (RequestScene, SceneBuilder).
using UnityEngine.Host;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        public static Scene GetActiveScene() { return new Scene { name = Player.ActiveScene }; }
        public static void LoadScene(string sceneName) { Player.RequestScene(sceneName); }

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            var op = new AsyncOperation();
            bool requested = false;
            Player.EachFrame(() =>
            {
                if (requested) { op.progress = 1f; op.isDone = true; return true; }
                op.progress = 0.9f;
                if (!op.allowSceneActivation) return false;
                Player.RequestScene(sceneName);
                requested = true;
                return false;
            });
            return op;
        }
    }
}
