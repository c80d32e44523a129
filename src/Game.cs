/*
 * Plays the start-game sound when the scene starts, and its button handler plays a click and loads
 * the Home scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
public class Game : MonoBehaviour
{
    private void Start()
    {
        ManagerAudio.ins.PlayAudio(Audio.StartGame);
    }
    public void ButtonHome()
    {
        ManagerAudio.ins.PlayAudio(Audio.Click);
        SceneManager.LoadScene("Home");
    }
}
