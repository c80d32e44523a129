/*
 * Drives the in-world tool layer through one shared instance reached as ins. Callers open a tool
 * or the clock at a world point, and the Disable and Hide methods switch them off again.
 * RegisterShowClock records in detailClock which kind and product the clock describes, and the
 * ShowClock methods then refresh its text and fill. Coin and experience gains are credited at once
 * and animated by Fly coroutines. The hold mark and the eating and growth effects are placed on
 * request.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// What the clock is open on: CheckStype marks the kind (0 crop, 1 animal, 2 tree), then the
/// product, its serial and the slot shown.
/// </summary>
[System.Serializable]
public class DetailClock
{
    public bool CheckShow;
    /// <summary>
    /// RegisterShowClock sets exactly one flag for a kind from 0 to 2; any other kind leaves all
    /// three false.
    /// </summary>
    public bool[] CheckStype = new bool[3];
    public int Product;
    public int IdProduct;
    public int IdShow;
}

/// <summary>
/// The in-world tool layer: the seed, food, harvest and animal tools, the clock, the hold mark and
/// the effects of coins, experience, seeds and growth.
/// </summary>
public class ManagerTool : MonoBehaviour
{
    public static ManagerTool ins = null;

    /// <summary>
    /// Other scripts set and read these fields; HideInInspector hides them in the Inspector without
    /// stopping serialization.
    /// </summary>
    [HideInInspector] public int idBreed;
    [HideInInspector] public int idSeriBreed;
    [HideInInspector] public int idAnimal;
    [HideInInspector] public int idSeed;
    [HideInInspector] public int idToolHarvestBreed;
    [HideInInspector] public bool dragging;
    [HideInInspector] public bool collidered;
    public GameObject TimeWaitPrefabs;
    public GameObject SeedsPrefabs;
    public DetailClock detailClock;

    [SerializeField] private GameObject ToolCrops;
    [SerializeField] private GameObject[] SeedIcons;
    [SerializeField] private GameObject[] ToolCage;
    [SerializeField] private GameObject[] ToolAnimal;
    [SerializeField] private GameObject Clock;
    [SerializeField] private ManagerClock managerClock;
    [SerializeField] private Text NameClockText;
    [SerializeField] private GameObject TimeMove;
    [SerializeField] private GameObject EatOnePrefabs;
    [SerializeField] private GameObject CoinPrefabs;
    [SerializeField] private GameObject ExpPrefabs;
    [SerializeField] private GameObject TreeGrowPrefabs;
    /// <summary>
    /// Seconds a coin or experience label takes to fly; Fly divides by it.
    /// </summary>
    [SerializeField] private float timeFly;

    private void Awake()
    {
        // The first instance becomes ins; any later copy destroys its whole GameObject.
        if (ins == null)
        {
            ins = this;
        }
        else if (ins != this)
        {
            Destroy(gameObject);
        }
    }

    public void DisableTool()
    {
        ToolCrops.SetActive(false);
        // ToolAnimal is indexed with ToolCage's length, so it needs at least as many entries.
        for (int i = 0; i < ToolCage.Length; i++)
        {
            ToolCage[i].SetActive(false);
            ToolAnimal[i].SetActive(false);
        }
        Clock.SetActive(false);
        // Clearing CheckShow records that the clock no longer describes anything.
        detailClock.CheckShow = false;
    }
    public void OpenToolCrops(Vector2 target)
    {
        ToolCrops.transform.position = target;
        ToolCrops.SetActive(true);
    }
    /// <summary>
    /// The dragged seed's icon stays active, so its drag and release still reach it.
    /// </summary>
    public void HideToolCrops()
    {
        for (int i = 0; i < SeedIcons.Length; i++)
        {
            if (i != idSeed)
            {
                SeedIcons[i].SetActive(false);
            }
        }
    }
    public void AppearToolCrops()
    {
        for (int i = 0; i < SeedIcons.Length; i++)
        {
            SeedIcons[i].SetActive(true);
        }
    }
    public void ShowToolCage(int idBreed, Vector2 target)
    {
        // The idBreed parameter, not the field of the same name, picks the tool.
        ToolCage[idBreed].transform.position = target;
        ToolCage[idBreed].SetActive(true);
    }
    public void ShowToolAnimal(int idBreed, Vector2 target)
    {
        ToolAnimal[idBreed].transform.position = target;
        ToolAnimal[idBreed].SetActive(true);
    }
    public void HideToolAnimal()
    {
        for (int i = 0; i < ToolAnimal.Length; i++)
        {
            ToolAnimal[i].SetActive(false);
        }
    }

    public void RegisterShowClock(int stype, int product, int idProduct, int idShow, string name, Vector2 target)
    {
        detailClock.CheckShow = true;
        // For stype 1 the flags become false, true, false.
        for (int i = 0; i < detailClock.CheckStype.Length; i++)
        {
            detailClock.CheckStype[i] = i == stype;
        }
        detailClock.Product = product;
        detailClock.IdProduct = idProduct;
        detailClock.IdShow = idShow;
        NameClockText.text = name;
        Clock.transform.position = target;
        Clock.SetActive(true);
    }
    /// <summary>
    /// Shows the time left and fills the share of the total already passed.
    /// </summary>
    public void ShowClockCrop(int timeLive, int totalTime)
    {
        managerClock.timeLive.text = ManagerGame.ins.TimeText(timeLive);
        // The 1.0f factor makes the division float: 30 seconds left of 120 gives 90/120 = 0.75.
        managerClock.fillTime.fillAmount = 1.0f * (totalTime - timeLive) / totalTime;
    }
    /// <summary>
    /// Trees use the crop display unchanged.
    /// </summary>
    public void ShowClockTree(int timeLive, int totalTime)
    {
        ShowClockCrop(timeLive, totalTime);
    }
    /// <summary>
    /// Status 0 is a hungry animal: the whole time, nothing filled. Status 2 is ready.
    /// </summary>
    public void ShowClockBread(int status, int timeLive, int totalTime)
    {
        // Status 1 shows progress like a crop; a status other than 0, 1 or 2 leaves the clock as
        // it was.
        if (status == 0)
        {
            managerClock.timeLive.text = ManagerGame.ins.TimeText(totalTime);
            managerClock.fillTime.fillAmount = 0;
        }
        else if (status == 1)
        {
            ShowClockCrop(timeLive, totalTime);
        }
        else if (status == 2)
        {
            managerClock.timeLive.text = Application.systemLanguage == SystemLanguage.Vietnamese ? "Hoàn thành" : "Done";
            managerClock.fillTime.fillAmount = 1;
        }
    }

    /// <summary>
    /// Credits the coins and experience at once; the amounts are shown flying to their counters.
    /// </summary>
    public void RegisterExperienceCoin(int coin, int exp, Vector3 from)
    {
        ManagerCoin.ins.ReceiveCoin(coin);
        ManagerEXP.ins.ReceiveExp(exp);
        // Both flights start together and run independently; the counters are already credited
        // when they begin.
        StartCoroutine(Fly(CoinPrefabs, coin, from, ManagerCoin.ins.pointerCoin));
        StartCoroutine(Fly(ExpPrefabs, exp, from, ManagerEXP.ins.pointerExp));
    }
    IEnumerator Fly(GameObject prefabs, int value, Vector3 from, Transform to)
    {
        GameObject fly = Instantiate(prefabs, from, Quaternion.identity);
        fly.GetComponent<Text>().text = "+" + value;
        // t grows by deltaTime/timeFly each frame, so a flight lasts about timeFly seconds; the
        // target's position is read every frame, so a moving counter is followed.
        for (float t = 0; t < 1; t += Time.deltaTime / timeFly)
        {
            fly.transform.position = Vector3.Lerp(from, to.position, t);
            yield return null;
        }
        // The last position drawn has t below 1, so the label is removed just short of the target.
        Destroy(fly);
    }

    /// <summary>
    /// This is the hold mark that Decorate shows during a press and closes when the hold ends.
    /// </summary>
    public void RegisterTimeMove(Vector3 target)
    {
        TimeMove.transform.position = target;
        TimeMove.SetActive(true);
    }
    public void CloseTimeMove()
    {
        TimeMove.SetActive(false);
    }
    public void RegisterEatOne(int number, Sprite icon, Vector3 target)
    {
        GameObject eatOne = Instantiate(EatOnePrefabs, target, Quaternion.identity);
        eatOne.GetComponent<Text>().text = "-" + number;
        eatOne.GetComponent<SpriteRenderer>().sprite = icon;
        // The label is removed one second after it appears.
        Destroy(eatOne, 1f);
    }
    public void RegisterTreeGrow(Vector3 target)
    {
        // This method does not destroy the growth effect.
        Instantiate(TreeGrowPrefabs, target, Quaternion.identity);
    }
}
