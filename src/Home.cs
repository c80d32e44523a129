/*
 * Runs the home screen. Start picks the audio button's sprite from the current audio state and
 * sets the four New labels to Vietnamese or English. ButtonPlay loads the Game scene, ButtonAudio
 * flips the audio setting, and four buttons open store pages by package id.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
public class Home : MonoBehaviour
{
    [SerializeField]
    private Sprite TurnOnAudio;
    [SerializeField]
    private Sprite TurnOffAudio;
    [SerializeField]
    private Image ButtonAudioImage;
    [SerializeField]
    private Text new1;
    [SerializeField]
    private Text new2;
    [SerializeField]
    private Text new3;
    [SerializeField]
    private Text new4;
    private void Start()
    {
        // When CheckAudio is false the turn-on sprite is shown, otherwise the turn-off sprite;
        // ButtonAudio keeps this pairing after each toggle.
        if (!ManagerAudio.ins.CheckAudio())
        {
            ButtonAudioImage.sprite = TurnOnAudio;
        }
        else if(ManagerAudio.ins.CheckAudio())
        {
            ButtonAudioImage.sprite = TurnOffAudio;
        }
        if(Application.systemLanguage == SystemLanguage.Vietnamese)
        {
            new1.text = "Mới";
            new2.text = "Mới";
            new3.text = "Mới";
            new4.text = "Mới";
        }
        else
        {
            new1.text = "New";
            new2.text = "New";
            new3.text = "New";
            new4.text = "New";
        }
    }
    public void ButtonPlay()
    {
        ManagerAudio.ins.PlayAudio(Audio.Click);
        SceneManager.LoadScene("Game");
    }
    public void ButtonAudio()
    {
        ManagerAudio.ins.PlayAudio(Audio.Click);
        // Each branch sets the sprite for the state opposite the one just checked, then calls
        // ChangeAudio.
        if (!ManagerAudio.ins.CheckAudio())
        {
            ButtonAudioImage.sprite = TurnOffAudio;
            ManagerAudio.ins.ChangeAudio();
        }
        else if(ManagerAudio.ins.CheckAudio())
        {
            ButtonAudioImage.sprite = TurnOnAudio;
            ManagerAudio.ins.ChangeAudio();
        }
    }
    public void btnHarvestfarm()
    {
        // Application.OpenURL hands the market-scheme link to the platform; the four store buttons
        // differ only in package id.
        Application.OpenURL("market://details?id=com.example.gameone");
    }
    public void btnTopFarmFrenzy()
    {
        Application.OpenURL("market://details?id=com.example.gametwo");
    }
    public void btnFamilyFarmLife()
    {
        Application.OpenURL("market://details?id=com.example.gamethree");
    }
    public void btnFarmLife()
    {
        Application.OpenURL("market://details?id=com.example.gamefour");
    }
}
