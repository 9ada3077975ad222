// A stand-in for the Unity engine, which is not rebuilt here: scene loading and the UI text.
using System;
using System.Linq;

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // The build settings, set by the host: the scene names by build index, and what builds a scene.
        public static string[] sceneNames;
        public static Action<int> sceneBuilder;

        public static void LoadScene(int sceneBuildIndex)
        {
            GameObject.scene.Where(g => !g.kept).ToList().ForEach(Engine.Remove);
            Application.loadedLevelName = sceneNames[sceneBuildIndex];
            sceneBuilder(sceneBuildIndex);
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
    }
}
