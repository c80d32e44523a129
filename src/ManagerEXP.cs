/*
 * Tracks experience and level in PlayerPrefs, drives the experience bar, and shows a level-up
 * panel listing newly unlocked items. ReceiveExp adds experience. When the current threshold is
 * reached, it raises the level, carries over the remainder, sets the next threshold, shows an
 * advert and opens the panel. When the panel opens, ShowLevelUp asks the shop and wild managers to
 * check unlocks, and item icons arrive through RegisterUnlockItem. ButtonConfirm clears those
 * icons, closes the panel, checks house updates and unlocks the camera.
 */
using UnityEngine;
using UnityEngine.UI;

public class ManagerEXP : MonoBehaviour
{
    public static ManagerEXP ins = null;
    int experience
    {
        get
        {
            if (!PlayerPrefs.HasKey("Experience"))
            {
                PlayerPrefs.SetInt("Experience", 0);
            }
            return PlayerPrefs.GetInt("Experience");
        }
        set
        {
            PlayerPrefs.SetInt("Experience", value);
        }
    }
    /// <summary>
    /// Level is stored zero-based, so every display shows level + 1.
    /// </summary>
    int level
    {
        get
        {
            if (!PlayerPrefs.HasKey("Level"))
            {
                PlayerPrefs.SetInt("Level", 0);
            }
            return PlayerPrefs.GetInt("Level");
        }
        set
        {
            PlayerPrefs.SetInt("Level", value);
        }
    }
    /// <summary>
    /// Experience needed for the current level; it is seeded with 30 on first read and replaced on
    /// each level-up.
    /// </summary>
    int maxExpereinceLevel
    {
        get
        {
            if (!PlayerPrefs.HasKey("MaxExpereinceLevel"))
            {
                PlayerPrefs.SetInt("MaxExpereinceLevel", 30);
            }
            return PlayerPrefs.GetInt("MaxExpereinceLevel");
        }
        set
        {
            PlayerPrefs.SetInt("MaxExpereinceLevel", value);
        }
    }
    [SerializeField] Text levelText;
    [SerializeField] Text DecriptionText;
    [SerializeField] Text ExperienceText;
    [SerializeField] Image ContentExperience;
    [SerializeField] Image LevelUpImage;
    [SerializeField] Image ContinuaImage;
    [SerializeField] Transform ContentNewItem;
    [SerializeField] RectTransform rectTransform;
    [SerializeField] GameObject NewItemENG;
    [SerializeField] GameObject NewItemVNS;
    [SerializeField] GameObject Decription;
    [SerializeField] GameObject LevelUp;
    [SerializeField] Sprite[] LevelUpSprite;
    [SerializeField] Sprite[] ContinuaSprite;
    [SerializeField] int[] experienceLevel;
    public Transform pointerExp;
    /// <summary>
    /// Count of icons in the open panel, which is also the next free index in ItemUnlock.
    /// </summary>
    int numberItemUnlock;
    GameObject NewItemPrefabs;
    GameObject[] ItemUnlock;
    private void Awake()
    {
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
        levelText.text = (level + 1).ToString();
        ShowUI();
        // Index 0 of each sprite array is the Vietnamese variant and index 1 serves every other
        // language.
        LevelUpImage.sprite = Application.systemLanguage == SystemLanguage.Vietnamese ? LevelUpSprite[0] : LevelUpSprite[1];
        ContinuaImage.sprite = Application.systemLanguage == SystemLanguage.Vietnamese ? ContinuaSprite[0] : ContinuaSprite[1];
        NewItemPrefabs = Application.systemLanguage == SystemLanguage.Vietnamese ? NewItemVNS : NewItemENG;
    }
    public void ReceiveExp(int value)
    {
        experience += value;
        if (experience < maxExpereinceLevel)
        {
            ShowUI();
        }
        else if (experience >= maxExpereinceLevel)
        {
            // At most one level is gained per call; e.g. at 25 of 30, adding 10 raises the level
            // once and carries 5 over.
            level++;
            levelText.text = (level + 1).ToString();
            experience -= maxExpereinceLevel;
            // Below level 20 the threshold comes from experienceLevel indexed by the new level, so
            // the table needs at least 20 entries; from 20 on it grows by a fifth, truncated, e.g.
            // 100 becomes 120.
            if (level < 20)
            {
                maxExpereinceLevel = experienceLevel[level];
            }
            else if (level >= 20)
            {
                maxExpereinceLevel = (int)(1.2 * maxExpereinceLevel);
            }
            ShowUI();
            // Any exception from the advert is swallowed so the level-up panel still opens.
            try
            {
                MyAdvertisement.ShowFullNormal();
            }
            catch
            {

            }
            ShowLevelUp();
        }
    }
    private void ShowUI()
    {
        ExperienceText.text = experience.ToString() + "/" + maxExpereinceLevel.ToString();
        // Multiplying by 1.0f forces float division, so 15 of 30 fills 0.5 rather than integer 0.
        ContentExperience.fillAmount = 1.0f * experience / maxExpereinceLevel;
    }
    private void ShowLevelUp()
    {
        MainCamera.instance.lockCam();
        // Icons registered through RegisterUnlockItem during these checks raise numberItemUnlock
        // before the test below, which then skips the plain congratulation text.
        ManagerShop.ins.CheckUnLock(level);
        ManagerWild.ins.CheckUnlock(level);
        ManagerAudio.ins.PlayAudio(Audio.OnLvUp);
        if (numberItemUnlock == 0)
        {
            Decription.SetActive(true);
            DecriptionText.text = Application.systemLanguage == SystemLanguage.Vietnamese ?
                "Xin chúc mừng, bạn đã đạt cấp độ" + (level + 1) : "Congratulations, you've reached level " + (level + 1);
        }
        LevelUp.SetActive(true);
    }
    public void RegisterUnlockItem(Sprite spr)
    {
        // Each row of up to five icons adds 140 to the panel height, at items 0, 5, 10 and so on.
        // Past 360 the panel moves down by half the excess; e.g. from 140 the sixth item gives 420
        // and y = -30.
        if (numberItemUnlock % 5 == 0)
        {
            rectTransform.sizeDelta = new Vector2(rectTransform.sizeDelta.x, rectTransform.sizeDelta.y + 140);
            if (rectTransform.sizeDelta.y > 360)
            {
                rectTransform.localPosition = new Vector3(rectTransform.localPosition.x, ((360-rectTransform.sizeDelta.y)/2), rectTransform.localPosition.z);
            }
        }
        GameObject newItem = Instantiate(NewItemPrefabs, ContentNewItem.transform);
        newItem.GetComponent<Image>().sprite = spr;
        // The array grows by one slot before the new icon is stored at index numberItemUnlock.
        AddItemUnlock();
        ItemUnlock[numberItemUnlock] = newItem;
        numberItemUnlock++;
    }
    private void ResetUnlockItem()
    {
        for (int i = 0; i < numberItemUnlock; i++)
        {
            Destroy(ItemUnlock[i]);
        }
        // The description is hidden here only when no icons were listed, since ShowLevelUp shows
        // it only in that case.
        if (numberItemUnlock == 0)
        {
            Decription.SetActive(false);
        }
        numberItemUnlock = 0;
        ItemUnlock = new GameObject[numberItemUnlock];
        // Height 140 and origin position are the base that RegisterUnlockItem grows from.
        rectTransform.sizeDelta = new Vector2(rectTransform.sizeDelta.x, 140);
        rectTransform.localPosition = new Vector3(0,0,0);
    }
    private void AddItemUnlock()
    {
        // Copies into a new array one slot longer; with a null array and a count of 0, the loop
        // does not run.
        GameObject[] oldItem = ItemUnlock;
        ItemUnlock = new GameObject[numberItemUnlock + 1];
        for (int i = 0; i < numberItemUnlock; i++)
        {
            ItemUnlock[i] = oldItem[i];
        }
    }
    public void ButtonConfirm()
    {
        ResetUnlockItem();
        LevelUp.SetActive(false);
        // House updates are checked only after the panel is dismissed.
        ManagerHouse.ins.CheckUpdate(level);
        MainCamera.instance.unlockCam();
    }
}
