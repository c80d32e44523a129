using UnityEngine;
using UnityEngine.SceneManagement;

namespace Play
{
    /// <summary>
    /// The game's three scenes, by the names its code loads them with.
    /// </summary>
    public static class Scenes
    {
        public static void Register()
        {
            Engine.RegisterScene("Loading", HomeScenes.Loading);
            Engine.RegisterScene("Home", HomeScenes.Home);
            Engine.RegisterScene("Game", GameScene.Build);
        }

        public static void Start()
        {
            Register();
            SceneManager.LoadScene("Loading");
            Engine.Frame();
        }
    }
}
