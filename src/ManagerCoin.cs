/*
 * Keeps the player's coin balance in PlayerPrefs under "Coin" and mirrors it into a UI text. A
 * single instance is published through ins so other scripts can check, add or subtract coins;
 * duplicates are destroyed in Awake.
 */
using UnityEngine;
using UnityEngine.UI;

public class ManagerCoin : MonoBehaviour
{
    public static ManagerCoin ins = null;
    [SerializeField] Text coinText;
    int coin
    {
        get
        {
            // A first read with no saved key seeds the balance with 200 coins.
            if (!PlayerPrefs.HasKey("Coin"))
            {
                PlayerPrefs.SetInt("Coin", 200);
            }
            return PlayerPrefs.GetInt("Coin");
        }
        set
        {
            PlayerPrefs.SetInt("Coin", value);
        }
    }
    public Transform pointerCoin;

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
        coinText.text = coin.ToString();
    }
    public bool CheckCoin(int value)
    {
        if (coin >= value)
        {
            return true;
        }
        return false;
    }
    public void ReceiveCoin(int value)
    {
        coin += value;
        coinText.text = coin.ToString();
    }
    public void MinusCoin(int value)
    {
        coin -= value;
        coinText.text = coin.ToString();
    }
}
