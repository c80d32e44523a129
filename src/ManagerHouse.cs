/*
 * Shows the main house sprite for the saved house level and advances it one step when a matching
 * level is reported. It also sets sprite sorting orders from the object's height.
 */
using UnityEngine;

[System.Serializable]
public class OrderPro 
{
    [SerializeField] GameObject parent;
    public SpriteRenderer[] SprRenderer;
    public int order;
}

public class ManagerHouse : MonoBehaviour
{
    public static ManagerHouse ins;

    int LevelHouseNow;

    [SerializeField] SpriteRenderer spHouse;
    [SerializeField] Sprite[] sprHouse;
    [SerializeField] int[] levelHouse;
    [SerializeField] OrderPro[] orderPro;

    private void Awake()
    {
        if (ins == null) ins = this;
        else if (ins != this) Destroy(gameObject);
    }

    void Start()
    {
        // On first run LevelHouseNow is still 0, so sprite 0 is saved and shown.
        if (!PlayerPrefs.HasKey("LevelHouse")) 
        {
            PlayerPrefs.SetInt("LevelHouse", LevelHouseNow);
            spHouse.sprite = sprHouse[LevelHouseNow];
        }
        else if (PlayerPrefs.HasKey("LevelHouse")) 
        {
            LevelHouseNow = PlayerPrefs.GetInt("LevelHouse");
            spHouse.sprite = sprHouse[LevelHouseNow];
        }

        Order();
    }

    void Order() 
    {
        // Lower objects get a higher base so they draw in front; e.g. y = 2.5 gives -250, and a
        // group order of 3 yields -247.
        int order = (int)(transform.position.y * -100);
        for (int i = 0; i < orderPro.Length; i++)
        {
            for (int j = 0; j < orderPro[i].SprRenderer.Length; j++)
            {
                orderPro[i].SprRenderer[j].sortingOrder = order + orderPro[i].order;
            }
        }
    }

    void UpdateMainHouse() 
    {
        LevelHouseNow++;
        PlayerPrefs.SetInt("LevelHouse", LevelHouseNow);
        spHouse.sprite = sprHouse[LevelHouseNow];
    }

    public void CheckUpdate(int level) 
    {
        // The guard keeps LevelHouseNow + 1 inside levelHouse, and the house advances only when
        // level equals the next threshold exactly.
        if (LevelHouseNow < levelHouse.Length - 1)
        {
            if (levelHouse[LevelHouseNow + 1] == level) UpdateMainHouse();
        }
    }
}
