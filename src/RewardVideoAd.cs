/*
 * Runs a reward-video dialog as a scene singleton. ButtonVideo locks the camera and opens the
 * Question panel. ButtonAgree then either shows the ad through MobileRewardVideoAd or posts a
 * notice. Reward receives the outcome and opens the Congretulate or Fail panel. The camera stays
 * locked until ButtonBack, ButtonConfirm or ButtonFail closes a panel and unlocks it. Every label
 * is set once at Start, in Vietnamese or English depending on the system language.
 */
using UnityEngine;
using UnityEngine.UI;



public class RewardVideoAd : MonoBehaviour
{
    [SerializeField]
    Text QuestionRewardText;
    [SerializeField]
    Text QuestionDescribeText;
    [SerializeField]
    Text CongretulateTitleText;
    [SerializeField]
    Text CongretulateDescribeText;
    [SerializeField]
    Text FailText;
    [SerializeField]
    Text FailDecribeText;
    [SerializeField]
    Text ButtonYesText;
    [SerializeField]
    Text ButtonBackText;
    [SerializeField]
    Text ButtonConfirmText;
    [SerializeField]
    Text ButtonFailText;
    [SerializeField]
    GameObject Question;
    [SerializeField]
    GameObject Congretulate;
    [SerializeField]
    GameObject Fail;
    public static RewardVideoAd ins = null;

    /// <summary>
    /// The first instance becomes ins, and any later one destroys its whole GameObject. Other
    /// scripts reach this panel only through ins.
    /// </summary>
    void Awake()
    {
        if (ins == null)
        {
            ins = this;

        }
        else if (ins != this)
        {
            Destroy(this.gameObject);
        }
    }

    // Start is called before the first frame update
    void Start()
    {
        InitLanguage();
    }

    public void ButtonVideo()
    {
        MainCamera.instance.lockCam();
        ManagerAudio.ins.PlayAudio(Audio.Click);
        Question.SetActive(true);
    }
    public void ButtonAgree()
    {
        ManagerAudio.ins.PlayAudio(Audio.Click);
        // totalWatchDay is the daily allowance held by MobileRewardVideoAd. When it is used up,
        // the Question panel stays open and only a notice appears, so the player leaves through
        // ButtonBack.
        if (MobileRewardVideoAd.ins.totalWatchDay > 0)
        {
            if (MobileRewardVideoAd.ins.rewardBasedVideoAd.IsLoaded())
            {
                // The Question panel closes before the ad starts, but the camera stays locked
                // until the result panel is dismissed.
                Question.SetActive(false);
                MobileRewardVideoAd.ins.ShowVideo();
            }
            else if (!MobileRewardVideoAd.ins.rewardBasedVideoAd.IsLoaded())
            {
                // Whether an internet connection is present decides only which message is shown
                // for an ad that has not loaded; no reload is requested here.
                if (Application.internetReachability == NetworkReachability.NotReachable)
                {
                    string NoInternet = Application.systemLanguage == SystemLanguage.Vietnamese ? "Bạn chưa bật kết nối internet!" : "You neet turn on connected to the internet!";
                    Notification.ins.Below(NoInternet);
                }
                else
                if (Application.internetReachability != NetworkReachability.NotReachable)
                {
                    string UnstableInternet = Application.systemLanguage == SystemLanguage.Vietnamese ? "Kết nối internet của bạn không ổn định!" : "Your internet connection is not stable!";
                    Notification.ins.Below(UnstableInternet);
                }
            }
        }
        else
        if (MobileRewardVideoAd.ins.totalWatchDay == 0)
        {
            string NotifyNoGift = Application.systemLanguage == SystemLanguage.Vietnamese ? "Bạn đã hết quà tặng trong ngày!" : "You have missed your gift of the day";
            Notification.ins.Below(NotifyNoGift);
        }
    }
    public void ButtonBack()
    {
        ManagerAudio.ins.PlayAudio(Audio.Click);
        Question.SetActive(false);
        MainCamera.instance.unlockCam();
    }
    public void ButtonConfirm()
    {
        ManagerAudio.ins.PlayAudio(Audio.Click);
        // The 200 coins are granted only when the player confirms the success panel, not when
        // Reward(true) runs.
        ManagerCoin.ins.ReceiveCoin(200);
        Congretulate.SetActive(false);
        MainCamera.instance.unlockCam();
    }
    public void ButtonFail()
    {
        ManagerAudio.ins.PlayAudio(Audio.Click);
        Fail.SetActive(false);
        MainCamera.instance.unlockCam();
    }
    /// <summary>
    /// This only opens the panel for the outcome passed in and plays the matching sound. It grants
    /// no coins and does not unlock the camera.
    /// </summary>
    public void Reward(bool blReward)
    {
        if (!blReward)
        {
            Fail.SetActive(true);
            ManagerAudio.ins.PlayAudio(Audio.Fail);


        }
        else
         if (blReward)
        {
            Congretulate.SetActive(true);
            ManagerAudio.ins.PlayAudio(Audio.Seccess);
        }
    }
    /// <summary>
    /// The Vietnamese system language gets Vietnamese text, and every other language gets English.
    /// Because this runs only in Start, a language change during play is not reflected.
    /// </summary>
    private void InitLanguage()
    {
        QuestionRewardText.text = Application.systemLanguage == SystemLanguage.Vietnamese ? "Xác nhận!" : "Confirm!";
        QuestionDescribeText.text = Application.systemLanguage == SystemLanguage.Vietnamese ? "Bạn đồng ý xem video để nhận quà?" : "Do you agree watch video for gift?";
        CongretulateTitleText.text = Application.systemLanguage == SystemLanguage.Vietnamese ? "Chúc mừng!" : "Congratulations!";
        CongretulateDescribeText.text = Application.systemLanguage == SystemLanguage.Vietnamese ? "Bạn nhận được" : "You receive";
        ButtonYesText.text = Application.systemLanguage == SystemLanguage.Vietnamese ? "ĐỒNG Ý" : "AGREE";
        ButtonBackText.text = Application.systemLanguage == SystemLanguage.Vietnamese ? "TRỞ VỀ" : "BACK";
        ButtonConfirmText.text = Application.systemLanguage == SystemLanguage.Vietnamese ? "XÁC NHẬN" : "CONFIRM";
        FailText.text = Application.systemLanguage == SystemLanguage.Vietnamese ? "Lỗi!" : "Fail!";
        FailDecribeText.text = Application.systemLanguage == SystemLanguage.Vietnamese ? "Bạn chưa nhận được món quà vì bạn chưa hoàn thành nhiệm vụ!" : "You haven't received the gift, because you haven't finished the mision!";
        ButtonFailText.text = Application.systemLanguage == SystemLanguage.Vietnamese ? "XÁC NHẬN" : "CONFIRM";

    }

}
