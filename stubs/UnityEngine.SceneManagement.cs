// Stand-in for Unity's scene manager (UnityEngine.SceneManagement). A load takes effect at the
// start of the next frame: the scene's objects are cleared and the host builds the new one.
using System;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
        public int buildIndex;
    }

    public static class SceneManager
    {
        public static void LoadScene(string sceneName)
        {
            LoadScene(Array.IndexOf(Engine.scenes, sceneName));
        }

        /// <summary>An index or name that is not in the build is ignored.</summary>
        public static void LoadScene(int sceneBuildIndex)
        {
            if (sceneBuildIndex >= 0 && sceneBuildIndex < Engine.scenes.Length)
            {
                Engine.pendingScene = sceneBuildIndex;
            }
        }

        public static Scene GetActiveScene()
        {
            int index = Engine.sceneIndex;
            return new Scene { name = index < 0 ? "" : Engine.scenes[index], buildIndex = index };
        }
    }
}
