/*
 * Keeps stock counts for nine foods, saving each change under NumberFoodNow with the index and
 * showing it in the matching Text. Callers check stock with CheckNumberFoods before MinusFoods,
 * which has no lower bound of its own.
 */
using UnityEngine;
using UnityEngine.UI;

public class ManagerFoods : MonoBehaviour
{
    public static ManagerFoods ins = null;
    private int numberFood = 9;
    private int[] numberFoodNow;
    [SerializeField] private Text[] numberFoodText;
    /// <summary>
    /// The food currently chosen; Animal accepts food only when its idBreed equals this value.
    /// </summary>
    [HideInInspector] public int idFoodNow;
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
        numberFoodNow = new int[numberFood];
        InitData();
    }
    public void RecieveFoods(int idFood, int value)
    {
        numberFoodNow[idFood] += value;
        PlayerPrefs.SetInt("NumberFoodNow" + idFood, numberFoodNow[idFood]);
        numberFoodText[idFood].text = numberFoodNow[idFood].ToString();
    }
    public void MinusFoods(int idFood, int value)
    {
        numberFoodNow[idFood] -= value;
        PlayerPrefs.SetInt("NumberFoodNow" + idFood, numberFoodNow[idFood]);
        numberFoodText[idFood].text = numberFoodNow[idFood].ToString();
    }
    public bool CheckNumberFoods(int id, int value)
    {
        bool check = false;
        // True when the stock reaches value: stock 1 with value 1 passes, stock 0 fails.
        if (numberFoodNow[id] >= value)
        {
            check = true;
        }
        return check;
    }
    void InitData()
    {
        // The index-0 key marks saved data; without it the zero counts are saved and displayed.
        if (!PlayerPrefs.HasKey("NumberFoodNow" + 0))
        {
            for (int i = 0; i < numberFoodNow.Length; i++)
            {
                PlayerPrefs.SetInt("NumberFoodNow" + i, numberFoodNow[i]);
                numberFoodText[i].text = numberFoodNow[i].ToString();
            }
        }
        else if (PlayerPrefs.HasKey("NumberFoodNow" + 0))
        {
            for (int i = 0; i < numberFoodNow.Length; i++)
            {
                numberFoodNow[i] = PlayerPrefs.GetInt("NumberFoodNow" + i);
                numberFoodText[i].text = numberFoodNow[i].ToString();
            }
        }
    }
}
