/*
 * Tracks whether each expansion plot of land is locked, ready to buy or bought, saves each plot's
 * state in PlayerPrefs, and drives the note and purchase-confirmation dialogs. A tapped plot calls
 * RegisterUnlockPlot, which shows either a level note or the confirm dialog and remembers that
 * plot in IdPlotNow for ButtonAgree. CheckUnlock moves locked plots forward when the level rises.
 * InitData restores the saved states at Start and destroys the objects of plots already bought.
 */
using UnityEngine;
using UnityEngine.UI;

public class ManagerWild : MonoBehaviour
{
    /// <summary>
    /// Singleton reference set in Awake; Plot and other scripts reach this manager through it.
    /// </summary>
    public static ManagerWild ins = null;
    /// <summary>
    /// Index of the plot the confirm dialog refers to; only RegisterUnlockPlot sets it, when that
    /// plot is buyable, and ButtonAgree reads it, since the buttons take no argument.
    /// </summary>
    private int IdPlotNow;

    /// <summary>
    /// Per-plot state indexed like Plot: 0 locked by level, 1 unlocked and buyable, 2 bought. Each
    /// entry is saved under "StatusPlot" plus its index.
    /// </summary>
    private int[] StatusPlot;
    [SerializeField] private Sprite IconUnlock;
    [SerializeField] private Text TitleText;
    [SerializeField] private Text DecriptionText;
    [SerializeField] private Text ButtonConfirmText;
    [SerializeField] private Text ButtonBackText;
    [SerializeField] private Text CoinBuyPlotText;
    [SerializeField] private GameObject Comfirm;
    /// <summary>
    /// Coin price per plot index; it is shown in the dialog and deducted on purchase.
    /// </summary>
    [SerializeField] private int[] PurchasePlot;
    /// <summary>
    /// Level threshold per plot index; the notes show it plus one, so a stored 4 reads as level 5.
    /// </summary>
    [SerializeField] private int[] LevelUnlock;
    [SerializeField] private GameObject[] Plot;
    [SerializeField] private Text TitleNoteText;
    [SerializeField] private Text InformationNoteText;
    [SerializeField] private Text ConfirmNoteText;
    [SerializeField] private GameObject Note;
    void Awake()
    {
        // The first instance keeps the reference, and any later duplicate destroys its whole
        // GameObject.
        if (ins == null)
        {
            ins = this;
        }
        else if (ins != this)
        {
            Destroy(gameObject);
        }
    }
    void Start()
    {
        InitData();
    }

    public void RegisterUnlockPlot(int idPlot)
    {
        MainCamera.instance.lockCam();
        // Entry 0 gates the whole feature: while plot 0 is still locked, any tapped plot shows the
        // feature note with plot 0's level instead of its own.
        if (StatusPlot[0] == 0)
        {
            InformationNoteText.text = Application.systemLanguage == SystemLanguage.Vietnamese ? "Tính năng mở rộng ô đất được mở khi bạn đạt cấp độ " + (LevelUnlock[0] + 1) : "Expanding land feature will be unlocked when you reach level " + (LevelUnlock[0] + 1);
            Note.SetActive(true);
        }
        else if (StatusPlot[0] > 0)
        {
            if (StatusPlot[idPlot] == 0)
            {
                InformationNoteText.text = Application.systemLanguage == SystemLanguage.Vietnamese ? "Bạn sẽ được mở ô đất khi đạt cấp độ: " + (LevelUnlock[idPlot] + 1) : "You will able to open a new land slot when reach level: " + (LevelUnlock[idPlot] + 1);
                Note.SetActive(true);
            }
            else if (StatusPlot[idPlot] == 1)
            {
                IdPlotNow = idPlot;
                DecriptionText.text = Application.systemLanguage == SystemLanguage.Vietnamese ? "Bạn đồng ý mua ô đất với giá :" : "Do you agree buy slot of land: ";
                CoinBuyPlotText.text = PurchasePlot[IdPlotNow].ToString();
                Comfirm.SetActive(true);

            }
        }
    }

    public void ButtonAgree()
    {
        ManagerAudio.ins.PlayAudio(Audio.Click);
        MainCamera.instance.unlockCam();
        // The coin check picks between a "not enough coins" notification and completing the
        // purchase; the dialog closes either way.
        if (ManagerCoin.ins.CheckCoin(PurchasePlot[IdPlotNow]) == false)
        {
            string mess = Application.systemLanguage == SystemLanguage.Vietnamese ? "Bạn không đủ coin để mua thêm!" : "You don't have enough coins to buy more!";
            Notification.ins.Below(mess);
            Comfirm.SetActive(false);
        }
        else if (ManagerCoin.ins.CheckCoin(PurchasePlot[IdPlotNow]) == true)
        {
            // Setting state 2 and saving it makes InitData destroy this plot again on every later
            // load.
            StatusPlot[IdPlotNow] = 2;
            PlayerPrefs.SetInt("StatusPlot" + IdPlotNow, StatusPlot[IdPlotNow]);
            ManagerCoin.ins.MinusCoin(PurchasePlot[IdPlotNow]);
            Destroy(Plot[IdPlotNow]);
            Comfirm.SetActive(false);
        }
    }
    public void ButtonBack()
    {
        ManagerAudio.ins.PlayAudio(Audio.Click);
        MainCamera.instance.unlockCam();
        Comfirm.SetActive(false);
    }
    public void ButtonConfirmNote()
    {
        ManagerAudio.ins.PlayAudio(Audio.Click);
        MainCamera.instance.unlockCam();
        Note.SetActive(false);
    }
    /// <summary>
    /// Every plot in state 0 whose threshold is at most level moves to state 1 and is saved, and
    /// the unlock icon is registered once per plot moved; e.g. thresholds {0,3,5} at level 3 unlock
    /// plots 0 and 1. The loop runs over LevelUnlock, so it must not be longer than Plot.
    /// </summary>
    public void CheckUnlock(int level)
    {
        for (int i = 0; i < LevelUnlock.Length; i++)
        {
            if (StatusPlot[i] == 0 && LevelUnlock[i] <= level)
            {
                StatusPlot[i] = 1;
                PlayerPrefs.SetInt("StatusPlot" + i, StatusPlot[i]);
                ManagerEXP.ins.RegisterUnlockItem(IconUnlock);
            }
        }
    }
    private void InitData()
    {
        TitleText.text = Application.systemLanguage == SystemLanguage.Vietnamese ? "Xác nhận!" : "Confirm!";
        TitleNoteText.text = Application.systemLanguage == SystemLanguage.Vietnamese ? "Xác nhận!" : "Confirm!";
        ButtonConfirmText.text = Application.systemLanguage == SystemLanguage.Vietnamese ? "XÁC NHẬN" : "CONFIRM";
        ConfirmNoteText.text = Application.systemLanguage == SystemLanguage.Vietnamese ? "XÁC NHẬN" : "CONFIRM";
        ButtonBackText.text = Application.systemLanguage == SystemLanguage.Vietnamese ? "TRỞ VỀ" : "BACK";
        // The "StatusExplands" key marks that plot states were saved before; on a first run every
        // plot starts locked and zeros are written for each.
        if (!PlayerPrefs.HasKey("StatusExplands"))
        {
            PlayerPrefs.SetInt("StatusExplands", 0);
            StatusPlot = new int[Plot.Length];
            for (int i = 0; i < StatusPlot.Length; i++)
            {
                StatusPlot[i] = 0;
                PlayerPrefs.SetInt("StatusPlot" + i, StatusPlot[i]);
            }
        }
        else if (PlayerPrefs.HasKey("StatusExplands"))
        {
            StatusPlot = new int[Plot.Length];
            for (int i = 0; i < Plot.Length; i++)
            {
                // GetInt returns 0 for a missing key, so a plot with no saved state reads as
                // locked.
                StatusPlot[i] = PlayerPrefs.GetInt("StatusPlot" + i);
                if (StatusPlot[i] == 2)
                {
                    Destroy(Plot[i]);
                }
            }
        }
    }
}
