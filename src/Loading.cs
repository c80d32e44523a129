/*
 * Shows a loading bar that counts from 1% to 100% over about loadingTime seconds, then tries a
 * full-screen ad and loads the Home scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
public class Loading : MonoBehaviour
{
    [SerializeField]
    private float loadingTime;
    [SerializeField]
    private Text loadingText;
    [SerializeField]
    private Image contentImage;
    [SerializeField]
    private GameObject Loaded;
    [SerializeField]
    private GameObject ButtonUI;
    void Start()
    {
        StartCoroutine(Load());
    }
    IEnumerator Load()
    {
        for (int i = 1; i < 101; i++)
        {
            loadingText.text = i.ToString() + "%";
            contentImage.fillAmount = i / 100f;
            // Each of the 100 steps waits a hundredth of loadingTime; with loadingTime 5, each
            // step waits 0.05 seconds.
            yield return new WaitForSeconds(loadingTime / 100);
        }
        try {
            MyAdvertisement.ShowFullNormal();
        }catch{}
        
        SceneManager.LoadScene("Home");
    }
}
