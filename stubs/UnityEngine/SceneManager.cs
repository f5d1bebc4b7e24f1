// Stand-in for the Unity engine's scene list: the root GameObjects of the one loaded scene.
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public GameObject[] GetRootGameObjects()
        {
            return SceneManager.roots.ToArray();
        }
    }

    public static class SceneManager
    {
        internal static readonly List<GameObject> roots = new List<GameObject>();

        public static Scene GetActiveScene()
        {
            return new Scene();
        }
    }
}
