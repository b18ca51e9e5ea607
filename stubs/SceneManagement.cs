// Stand-in for Unity's scene loading (UnityEngine.SceneManagement): no scene files; a load destroys
// every object not kept by DontDestroyOnLoad and makes the index active.
using System.Linq;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex;
    }

    public static class SceneManager
    {
        internal static int active;
        /// <summary>Set by the host's part, as the build settings would.</summary>
        public static int sceneCountInBuildSettings { get; set; }
        public static Scene GetActiveScene() => new Scene { buildIndex = active };

        public static void LoadScene(int sceneBuildIndex)
        {
            foreach (GameObject g in Host.scene.ToArray())
            {
                Transform root = g.transform;
                while (root.parent != null)
                    root = root.parent;
                if (!root.gameObject.kept)
                    Object.DestroyImmediate(g);
            }
            active = sceneBuildIndex;
        }

        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex)
        {
            var load = new AsyncOperation { scene = sceneBuildIndex };
            Host.loads.Add(load);
            return load;
        }
    }
}

namespace UnityEngine
{
    /// <summary>Holds at progress 0.9 while activation is held back, then loads on the next frame.</summary>
    public class AsyncOperation
    {
        internal int scene;
        public bool allowSceneActivation = true;
        public float progress;
        public bool isDone;

        internal void Step()
        {
            if (!allowSceneActivation)
                progress = 0.9f;
            else
            {
                SceneManagement.SceneManager.LoadScene(scene);
                progress = 1f;
                isDone = true;
            }
        }
    }
}
