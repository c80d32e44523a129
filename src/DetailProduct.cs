using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One product row of the shop: 0 locked, 1 unlocked, with its price text and icon.
/// </summary>
[System.Serializable]
public class DetailProduct
{
    public int status;
    public Text CoinText;
    public Image IconImage;
}

/// <summary>
/// One seed of the seed tool: 0 locked, 1 unlocked, with the icon's renderer.
/// </summary>
[System.Serializable]
public class DetailSeeds
{
    public int status;
    public SpriteRenderer IconSR;
}
