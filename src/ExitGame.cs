/*
 * Drives an exit confirmation dialog. Start sets its four labels to Vietnamese or English from the
 * system language. Escape or the exit button shows the dialog. Yes hides the ad object, tries a
 * full-screen ad, shows a thank-you panel and quits after three seconds. checkPresent mirrors
 * whether the dialog is shown, and blExit blocks Escape once quitting has begun.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class ExitGame : MonoBehaviour
{
    [SerializeField]
    private Text confirmText;
    [SerializeField]
    private Text introductionText;
    [SerializeField]
    private Text ButtonYesText;
    [SerializeField]
    private Text ButtonNoText;
    [SerializeField]
    private GameObject Exit;
    [SerializeField]
    private GameObject ThankYou;
    [SerializeField]
    private GameObject AD;
    /// <summary>
    /// Set when Yes is pressed and never cleared, so Escape is ignored during the three-second wait
    /// before quitting.
    /// </summary>
    private bool blExit;
    /// <summary>
    /// Tracks the dialog's visibility; every handler sets it first and then passes it to
    /// Exit.SetActive.
    /// </summary>
    private bool checkPresent;
    private void Start()
    {
        if (Application.systemLanguage == SystemLanguage.Vietnamese)
            confirmText.text = "Xác Nhận!";
        else
            confirmText.text = "Confirm!";

        if (Application.systemLanguage == SystemLanguage.Vietnamese)
            introductionText.text = "Bạn muốn thoát trò chơi?";
        else
            introductionText.text = "Do you want to exit game?";

        if (Application.systemLanguage == SystemLanguage.Vietnamese)
            ButtonYesText.text = "ĐỒNG Ý";
        else
            ButtonYesText.text = "Agree";

        if (Application.systemLanguage == SystemLanguage.Vietnamese)
            ButtonNoText.text = "TRỞ VỀ";
        else
            ButtonNoText.text = "BACK";
    }
    public void ButtonExitGame()
    {
        checkPresent = true;
        Exit.SetActive(checkPresent);
    }
    public void ButtonYes()
    {
        AD.SetActive(false);
        ManagerAudio.ins.PlayAudio(Audio.Click);
        blExit = true;
        checkPresent = false;
        Exit.SetActive(checkPresent);
        // Any exception from the ad call is swallowed, so the thank-you panel and the quit still
        // run.
        try {
            MyAdvertisement.ShowFullNormal();
        }catch{}
       
        StartCoroutine(WaitExit());
    }
    IEnumerator WaitExit()
    {
        ThankYou.SetActive(true);
        // WaitForSeconds counts scaled time, so this delay follows Time.timeScale.
        yield return new WaitForSeconds(3f);
        Application.Quit();
        
    }
    public void ButtonNo()
    {
        ManagerAudio.ins.PlayAudio(Audio.Click);
        checkPresent = false;
        Exit.SetActive(checkPresent);
    }
    private void Update()
    {
        if (!blExit && Input.GetKeyDown(KeyCode.Escape))
        {
            if (!checkPresent)
            {
                checkPresent = true;
                Exit.SetActive(checkPresent);
            }
            else if (checkPresent)
            {
                checkPresent = false;
                Exit.SetActive(checkPresent);
            }
        }
    }
}
