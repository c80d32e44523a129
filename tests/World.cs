using System.Globalization;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// Each test starts the game afresh, as the start program does, with the log kept quiet and
    /// an English system language.
    /// </summary>
    public abstract class World
    {
        protected World()
        {
            CultureInfo.CurrentUICulture = new CultureInfo("en-US");
            Engine.Reset();
            Engine.Output = TextWriter.Null;
            Play.Scenes.Start();
        }

        /// <summary>
        /// The first live component of that type on an active object, or null.
        /// </summary>
        protected static T Live<T>() where T : Component
        {
            foreach (GameObject go in Engine.Objects)
            {
                T component = go.GetComponent<T>();
                if (component != null && go.activeInHierarchy)
                {
                    return component;
                }
            }
            return null;
        }

        /// <summary>
        /// The first live object of that name, active or not.
        /// </summary>
        protected static GameObject Find(string name)
        {
            foreach (GameObject go in Engine.Objects)
            {
                if (go.name == name)
                {
                    return go;
                }
            }
            return null;
        }

        /// <summary>
        /// Lets the Loading scene (3 s) run through to Home.
        /// </summary>
        protected static void ToHome()
        {
            Engine.Wait(5);
        }

        /// <summary>
        /// From Loading through Home's Play button into the Game scene, its Starts run.
        /// </summary>
        protected static void ToGame()
        {
            ToHome();
            Live<Home>().ButtonPlay();
            Engine.Frame();
            Engine.Frame();
        }

        /// <summary>
        /// Buys shop item `item` of tab `kind`, places it on a tile and leaves placement mode.
        /// </summary>
        protected static void Place(int kind, int item, float x, float y)
        {
            ManagerShop shop = Live<ManagerShop>();
            shop.ButtonOpenShop();
            shop.ButtonKind(kind);
            shop.ButtonBuy(item);
            Tap(x, y);
            Tap(x, y);
            shop.ButtonDelete();
        }

        protected static void Tap(float x, float y)
        {
            Engine.Press(new Vector2(x, y));
            Engine.Release();
        }

        /// <summary>
        /// Closes the game and opens it again: every object goes, PlayerPrefs stay, and the run
        /// (with a fresh log) goes from Loading to Home.
        /// </summary>
        protected static void Restart()
        {
            foreach (GameObject go in Engine.Objects)
            {
                Object.Destroy(go);
            }
            Engine.Log.Clear();
            SceneManager.LoadScene("Loading");
            Engine.Frame();
            ToHome();
        }
    }
}
