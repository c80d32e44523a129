/*
 * Drives one animal inside a cage through a feed, wait and harvest cycle whose state survives
 * restarts through PlayerPrefs keys built from idBreed, the parent Breed's idSeri and this idSeri.
 * Start reads the parent cage's id and the configured time, then InitData restores status and
 * catches up the countdown using real time that passed since the last save. Dropping food on an
 * idle animal starts the TimeLive coroutine, which ticks once a second until status becomes 2; a
 * harvest tool then resets it to 0 and pays out through Harvest. A tap opens the cage tool and the
 * countdown clock.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Spine.Unity;

public class Animal : MonoBehaviour
{
    [SerializeField] private int idSeri;
    [SerializeField] private int idBreed;
    [SerializeField] private GameObject Breed;
    private bool dragging = false;
    /// <summary>
    /// 0 waits for food, 1 counts down, 2 accepts the harvest tool; each change is written to the
    /// StatusAnimal key.
    /// </summary>
    private int status = 0;
    private int idSeriBreads;
    private int timeLive;
    private int totalTime;
    private Vector3 oldScale;
    private Vector3 camfirstPos;
    private IEnumerator IETimeLive;
    private SkeletonAnimation ske;

    void Start()
    {
        // The parent cage's idSeri becomes the middle part of every save key, so animals in
        // different cages of the same breed keep separate state.
        idSeriBreads = Breed.GetComponent<Breed>().idSeri;
        totalTime = ManagerData.ins.cages.Data[idBreed].inforAnimal.time;
        ske = GetComponent<SkeletonAnimation>();
        InitData();
    }
    void OnMouseDown()
    {
        oldScale = transform.localScale;
        camfirstPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        // A tiny scale bump marks the press; OnMouseDrag or OnMouseUp puts oldScale back.
        transform.localScale = new Vector3(oldScale.x + 0.0002f, oldScale.y + 0.0002f, oldScale.z);
    }
    void OnMouseDrag()
    {
        if (!dragging)
        {
            // Movement over 0.2 world units turns the gesture into a drag, which suppresses the
            // tap on release.
            if (Vector3.Distance(camfirstPos, Camera.main.ScreenToWorldPoint(Input.mousePosition)) > 0.2f)
            {
                dragging = true;
                transform.localScale = oldScale;
            }
        }
    }
    void OnMouseUp()
    {
        if (!dragging)
        {
            if (Vector3.Distance(camfirstPos, Camera.main.ScreenToWorldPoint(Input.mousePosition)) <= 0.2f)
            {
                ManagerAudio.ins.PlayAudio(Audio.Click);
                transform.localScale = oldScale;
                // Picks the Vietnamese name when the device language is Vietnamese and the English
                // name otherwise.
                string nameItemBreed = Application.systemLanguage == SystemLanguage.Vietnamese ? ManagerData.ins.cages.Data[idBreed].inforAnimal.name : ManagerData.ins.cages.Data[idBreed].inforAnimal.engName;
                Vector3 posClock = new Vector3(transform.position.x, transform.position.y, 0f);
                Vector3 posToolCage = new Vector3(transform.parent.position.x - 1.5f, transform.parent.position.y + 1f, 0f);
                // Other tools and the shop preview are closed before the cage tool opens 1.5 units
                // left of and 1 unit above the cage.
                ManagerTool.ins.DisableTool();
                ManagerShop.ins.CanelReview();
                ManagerTool.ins.ShowToolCage(idBreed, posToolCage);
                // The 1 passed here is the clock type that TimeLive later checks through
                // CheckStype[1] before refreshing this clock.
                ManagerTool.ins.RegisterShowClock(1, idBreed, idSeriBreads, idSeri, nameItemBreed, posClock);
                ManagerTool.ins.ShowClockBread(status, timeLive, totalTime);
            }
        }
        else if (dragging)
        {
            dragging = false;
        }
    }
    /// <summary>
    /// Runs one second of the countdown and schedules the next tick as a new coroutine instead of
    /// looping.
    /// </summary>
    IEnumerator TimeLive()
    {
        yield return new WaitForSeconds(1f);
        timeLive--;
        // Saving the remaining time together with the current real time lets InitData subtract the
        // seconds that passed while the game was closed.
        PlayerPrefs.SetInt("TimeLiveAnimal" + idBreed + "-" + idSeriBreads + "-" + idSeri, timeLive);
        PlayerPrefs.SetInt("TimeLastAnimal" + idBreed + "-" + idSeriBreads + "-" + idSeri, ManagerGame.ins.RealTime());
        if (timeLive <= 0)
        {
            status = 2;
            PlayerPrefs.SetInt("StatusAnimal" + idBreed + "-" + idSeriBreads + "-" + idSeri, status);
            ske.AnimationName = "lo";
        }
        else if (timeLive > 0)
        {
            IETimeLive = TimeLive();
            StartCoroutine(IETimeLive);
        }
        // The clock is refreshed only while the open clock is of type 1 and shows exactly this
        // breed, cage and animal, so ticks of other animals leave it alone.
        if (ManagerTool.ins.detailClock.CheckShow && ManagerTool.ins.detailClock.CheckStype[1] && ManagerTool.ins.detailClock.Product == idBreed && ManagerTool.ins.detailClock.IdProduct == idSeriBreads && ManagerTool.ins.detailClock.IdShow == idSeri)
        {
            ManagerTool.ins.ShowClockBread(status, timeLive, totalTime);
        }
    }
    void Harvest()
    {
        // Price and experience from the breed's item data are handed to ManagerTool together with
        // the animal's position.
        var priceItem = ManagerData.ins.cages.Data[idBreed].inforItem.price;
        var experienceItem = ManagerData.ins.cages.Data[idBreed].inforItem.experience;
        Vector3 posHarvest = new Vector3(transform.position.x, transform.position.y, transform.position.z);
        int numberItem = ManagerData.ins.cages.Data[idBreed].inforAnimal.quantity;
        ManagerTool.ins.RegisterExperienceCoin(priceItem, experienceItem, posHarvest);
    }
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (status == 0)
        {
            // Food counts only when it matches the food selected in ManagerFoods and one unit is
            // in stock; with no stock a message in the device language says there is not enough
            // food.
            if (collision.tag == "Foods" && idBreed == ManagerFoods.ins.idFoodNow)
            {
                if (ManagerFoods.ins.CheckNumberFoods(idBreed, 1))
                {
                    status = 1;
                    PlayerPrefs.SetInt("StatusAnimal" + idBreed + "-" + idSeriBreads + "-" + idSeri, status);
                    ManagerFoods.ins.MinusFoods(idBreed, 1);
                    ske.AnimationName = "an";
                    // The countdown restarts from the full configured time on every feeding.
                    timeLive = ManagerData.ins.cages.Data[idBreed].inforAnimal.time;
                    PlayerPrefs.SetInt("TimeLiveAnimal" + idBreed + "-" + idSeriBreads + "-" + idSeri, timeLive);
                    PlayerPrefs.SetInt("TimeLastAnimal" + idBreed + "-" + idSeriBreads + "-" + idSeri, ManagerGame.ins.RealTime());
                    IETimeLive = TimeLive();
                    StartCoroutine(IETimeLive);
                }
                else if (!ManagerFoods.ins.CheckNumberFoods(idBreed, 1))
                {
                    string notificationFoodNotEnough =
                        Application.systemLanguage == SystemLanguage.Vietnamese ? "Không đủ thức ăn, bạn có thể mua trong chợ!" : "Not enough food, you can buy more from the market!";
                    Notification.ins.Below(notificationFoodNotEnough);
                }
            }
        }
        else if (status == 2)
        {
            if (collision.tag == "ToolHarvestBreed" && idBreed == ManagerTool.ins.idToolHarvestBreed)
            {
                status = 0;
                PlayerPrefs.SetInt("StatusAnimal" + idBreed + "-" + idSeriBreads + "-" + idSeri, status);
                ske.AnimationName = "doi";
                Harvest();
            }
        }
    }
    void InitData()
    {
        // On first run the default status 0 and timeLive 0 are saved.
        if (!PlayerPrefs.HasKey("StatusAnimal" + idBreed + "-" + idSeriBreads + "-" + idSeri))
        {
            PlayerPrefs.SetInt("StatusAnimal" + idBreed + "-" + idSeriBreads + "-" + idSeri, status);
            PlayerPrefs.SetInt("TimeLiveAnimal" + idBreed + "-" + idSeriBreads + "-" + idSeri, timeLive);
            PlayerPrefs.SetInt("TimeLastAnimal" + idBreed + "-" + idSeriBreads + "-" + idSeri, ManagerGame.ins.RealTime());
        }
        else if (PlayerPrefs.HasKey("StatusAnimal" + idBreed + "-" + idSeriBreads + "-" + idSeri))
        {
            status = PlayerPrefs.GetInt("StatusAnimal" + idBreed + "-" + idSeriBreads + "-" + idSeri);
            if (status == 0)
            {
                ske.AnimationName = "doi";
            }
            else if (status == 1)
            {
                ske.AnimationName = "an";
                timeLive = PlayerPrefs.GetInt("TimeLiveAnimal" + idBreed + "-" + idSeriBreads + "-" + idSeri);
                int realTimeNow = ManagerGame.ins.RealTime();
                int timeDone = PlayerPrefs.GetInt("TimeLastAnimal" + idBreed + "-" + idSeriBreads + "-" + idSeri);
                // Example: 30 seconds saved at real time 1000 and a restart at 1012 leaves 18 and
                // resumes ticking; a restart at 1040 gives -10, so the animal goes straight to
                // status 2.
                int timeMinusDone = realTimeNow - timeDone;
                timeLive -= timeMinusDone;
                if (timeLive > 0)
                {
                    IETimeLive = TimeLive();
                    StartCoroutine(IETimeLive);
                }
                else if (timeLive <= 0)
                {
                    status = 2;
                    ske.AnimationName = "lo";
                }
            }
            else if (status == 2)
            {
                ske.AnimationName = "lo";
            }
        }
    }
}
