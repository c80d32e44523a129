/*
 * Shows short messages in two independent banners, one between and one below, each visible for 1.5
 * seconds of real time. Calling Between or Below while its banner is up stops the running
 * coroutine and restarts it with the new text, so the timer begins again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Notification : MonoBehaviour
{
    #region Singleton 

    public static Notification ins = null;
    private void Awake()
    {
        if (ins == null) ins = this;
        else if (ins != this) Destroy(gameObject);
    }
    #endregion

    [SerializeField] Text Betweentext;
    [SerializeField] Text Belowtext;
    [SerializeField] GameObject NotificationBetween;
    [SerializeField] GameObject NotificationBelow;

    bool isIEBetween;
    bool isIEBelow;
    /// <summary>
    /// The running coroutine is kept so that a newer message can stop it before it hides the
    /// banner.
    /// </summary>
    IEnumerator IEBetween;
    IEnumerator IEBelow;

    private void Start()
    {

    }


    #region Notification_between

    public void Between(string str)
    {
        if (!isIEBetween)
        {
            isIEBetween = true;
            Betweentext.text = str;
            IEBetween = ShowBetween();
            StartCoroutine(IEBetween);
        }
        else
        {
            StopCoroutine(IEBetween);
            NotificationBetween.SetActive(false);

            Betweentext.text = str;
            IEBetween = ShowBetween();
            StartCoroutine(IEBetween);
        }
    }

    IEnumerator ShowBetween()
    {
        NotificationBetween.SetActive(true);
        // Waiting in real time keeps the delay unaffected by Time.timeScale, so banners still
        // close when time is scaled to 0.
        yield return new WaitForSecondsRealtime(1.5f);
        // The flag clears only when the wait completes; a stopped coroutine leaves it true, which
        // keeps later calls on the restart path.
        isIEBetween = false;
        NotificationBetween.SetActive(false);
    }
    #endregion

    #region Notification_below

    public void Below(string str)
    {
        if (!isIEBelow)
        {
            isIEBelow = true;
            Belowtext.text = str;
            IEBelow = ShowBelow();
            StartCoroutine(IEBelow);
        }
        else
        {
            StopCoroutine(IEBelow);
            NotificationBelow.SetActive(false);

            Belowtext.text = str;
            IEBelow = ShowBelow();
            StartCoroutine(IEBelow);
        }
    }

    IEnumerator ShowBelow()
    {
        NotificationBelow.SetActive(true);
        yield return new WaitForSecondsRealtime(1.5f);
        isIEBelow = false;
        NotificationBelow.SetActive(false);
    }
    #endregion
}
