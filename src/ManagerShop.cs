/*
 * Runs the in-game market. It keeps a locked or unlocked status for each item of every category
 * and saves it in PlayerPrefs. It switches category tabs. A chosen item becomes either a placement
 * selection or a foods quantity dialog. For a placeable item, ButtonBuy stores the category and
 * index in inforBuy and sets status to 1. RegisterReviewItem then spawns or moves a preview at a
 * world point, and ReviewDone hands inforBuy to the caller. Foods are bought directly through the
 * dialog, which charges quantity times unit price. Most per-item lookups go through switch helpers
 * keyed by the category codes in the comment block below and read ManagerData tables.
 */
using System;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine;

public class ManagerShop : MonoBehaviour
{
    /// <summary>
    /// Set in Awake to the first instance that wakes; it stays null until then.
    /// </summary>
    public static ManagerShop ins = null;

    #region VariableStatic

    /*
     kind = 0: Field
     kind = 1: Cages
     kind = 2: Foods
     kind = 3: Tree
     kind = 4: Decorate
     kind = 5: Seeds
     identification: id from object
     */

    #endregion

    #region VariableSetShop

    private int idKind = 1;
    /// <summary>
    /// Quantity shown in the foods dialog. RegisterBuyFoods resets it to 1, and ButtonMinusFoods
    /// never lets it go below 1.
    /// </summary>
    private int AmountFoods;
    /// <summary>
    /// Guards the guide animator so the "Run" bool is only written when its state actually changes.
    /// </summary>
    private bool blGuide = false;
    /// <summary>
    /// True while a preview object spawned by RegisterReviewItem is held by the shop. ReviewDone
    /// and CanelReview clear it.
    /// </summary>
    private bool blReview = false;
    /// <summary>
    /// Review component of the current preview, cached at spawn so later moves can call Order
    /// without another GetComponent.
    /// </summary>
    private Review review;
    [SerializeField]
    private Sprite sprCar = null;
    [SerializeField]
    private Sprite sprButtonCar = null;
    [SerializeField]
    private Sprite sprBUttonBack = null;

    [SerializeField]
    private Text TitleShopText = null;
    [SerializeField]
    private Image ItemBuyImage = null;
    [SerializeField]
    private Image DeleteButtonImage = null;
    [SerializeField]
    private Animator AniGuide = null;
    [SerializeField]
    private GameObject Shop = null;
    [SerializeField]
    private GameObject ShopButton = null;
    [SerializeField]
    private GameObject[] Kind = null;
    [SerializeField]
    private Image[] KindButtonImage = null;
    [SerializeField]
    private Sprite[] KindButtonSpriteBlack = null;
    [SerializeField]
    private Sprite[] KindButtonSpriteSelect = null;
    /// <summary>
    /// Preview instance in the scene. CanelReview destroys it while blReview is true; after
    /// ReviewDone it is left in place.
    /// </summary>
    private GameObject Review = null;

    #endregion

    #region Progress Data

    [Header("Show View")]
    [SerializeField]
    private DetailProduct[] ProField = null;
    [SerializeField]
    private DetailProduct[] ProCages = null;
    [SerializeField]
    private DetailProduct[] ProFoods = null;
    [SerializeField]
    private DetailProduct[] ProTrees = null;
    [SerializeField]
    private DetailProduct[] ProDCRs = null;
    /// <summary>
    /// Seed entries show their icon through IconSR rather than IconImage and get no price text
    /// here.
    /// </summary>
    [SerializeField]
    private DetailSeeds[] ProSeeds = null;
    
    #endregion

    [Header("Buy Foods")]
    [SerializeField]
    private Text NameFoodsText = null;
    [SerializeField]
    private Text CoinBuyFoodsText = null;
    [SerializeField]
    private Text AmountFoodsBuyText = null;
    [SerializeField]
    private Text ButtonAgreeText = null;
    [SerializeField]
    private Text ButtonDeagreeText = null;
    [SerializeField]
    private Image ItemFoodsImage = null;
    [SerializeField]
    private GameObject BuyFood = null;

    [HideInInspector]
    public int status = 0;

    /// <summary>
    /// Current selection: category code, index within that category, unit price and build time.
    /// Price and time are reloaded whenever ButtonBuy or ButtonDelete changes the selection.
    /// </summary>
    private InforBuy inforBuy;

    /// <summary>
    /// Keeps the first ManagerShop as ins and destroys the whole GameObject of any later one.
    /// </summary>
    private void Awake()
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

    private void Start()
    {
        // These labels use Vietnamese when the system language is Vietnamese and English
        // otherwise; they are set once here.
        TitleShopText.text = Application.systemLanguage == SystemLanguage.Vietnamese ? "Chợ" : "Market";
        ButtonAgreeText.text = Application.systemLanguage == SystemLanguage.Vietnamese ? "ĐỒNG Ý" : "AGREE";
        ButtonDeagreeText.text = Application.systemLanguage == SystemLanguage.Vietnamese ? "TRỞ VỀ" : "BACK";
        // InitData must run before any button calls StatusProduct, because the Pro statuses are
        // only filled there from PlayerPrefs or levelOpen.
        InitData();
        // Loads price and build time for whatever selection inforBuy holds at start, so
        // RegisterReviewItem has a price to check even before ButtonBuy runs.
        inforBuy.coin = CoinItem(inforBuy.idKind, inforBuy.idIdentification);
        inforBuy.timeBuild = TimeBuildProduct(inforBuy.idKind, inforBuy.idIdentification);
    }


    /// <summary>
    /// Toggles only the panel, without the sound, camera and shop-button changes that
    /// ButtonOpenShop and ButtonCloseShop make.
    /// </summary>
    public void OpenShop()
    {
        Shop.SetActive(true);
    }
    public void CloseShop()
    {
        Shop.SetActive(false);
    }
    /// <summary>
    /// Locks the camera, turns off tools and drops any unplaced preview before showing the shop, so
    /// no preview lingers behind the panel.
    /// </summary>
    public void ButtonOpenShop()
    {
        ManagerAudio.ins.PlayAudio(Audio.Click);
        MainCamera.instance.lockCam();
        ManagerTool.ins.DisableTool();
        CanelReview();
        // The shop button stays hidden while the panel is open; ButtonCloseShop shows it again.
        ShopButton.SetActive(false);
        Shop.SetActive(true);
    }
    public void ButtonCloseShop()
    {
        ManagerAudio.ins.PlayAudio(Audio.Click);
        MainCamera.instance.unlockCam();
        Shop.SetActive(false);
        ShopButton.SetActive(true);
    }
    /// <summary>
    /// Switches the visible category tab. id uses the category codes and indexes the tab arrays at
    /// id - 1, so valid ids start at 1. Example: with idKind 1 and id 3, Kind[0] is hidden and gets
    /// its black sprite, and Kind[2] is shown and gets its selected sprite. Pressing the current
    /// tab only plays the sound.
    /// </summary>
    public void ButtonKind(int id)
    {
        ManagerAudio.ins.PlayAudio(Audio.Select);
        if (idKind != id)
        {
            Kind[idKind - 1].SetActive(false);
            KindButtonImage[idKind - 1].sprite = KindButtonSpriteBlack[idKind - 1];
            idKind = id;
            Kind[idKind - 1].SetActive(true);
            KindButtonImage[idKind - 1].sprite = KindButtonSpriteSelect[idKind - 1];
        }
    }


    /// <summary>
    /// Shows the preview for the current inforBuy at a world point with z set to 0, but only if
    /// CheckCoin passes for inforBuy.coin. The first call instantiates the preview prefab and
    /// caches its Review; later calls only move it. Both paths call Order. Without enough coins a
    /// localized notice appears and nothing is spawned or moved.
    /// </summary>
    public void RegisterReviewItem(Vector2 target)
    {
        if (ManagerCoin.ins.CheckCoin(inforBuy.coin))
        {
            if (!blReview)
            {
                blReview = true;
                Review = Instantiate(ItemReviewSell(inforBuy.idKind, inforBuy.idIdentification), new Vector3(target.x, target.y, 0), Quaternion.identity);
                review = Review.GetComponent<Review>();
                review.Order();
            }
            else if (blReview == true)
            {
                Review.transform.position = new Vector3(target.x, target.y, 0);
                review.Order();
            }
        }
        else if (!ManagerCoin.ins.CheckCoin(inforBuy.coin))
        {
            string t = Application.systemLanguage == SystemLanguage.Vietnamese ? "Bạn không đủ coin!" : "You don't enough coin!";
            Notification.ins.Below(t);
        }

    }

    /// <summary>
    /// Ends the preview session and returns the selection. Once blReview is false, CanelReview no
    /// longer destroys the preview, so it stays in the scene. No coins are deducted here.
    /// </summary>
    public InforBuy ReviewDone()
    {
        blReview = false;
        return inforBuy;
    }
    /// <summary>
    /// Destroys the preview only while one is active, so repeated calls, or calls with no preview,
    /// do nothing.
    /// </summary>
    public void CanelReview()
    {
        if (blReview)
        {
            blReview = false;
            Destroy(Review);
        }
    }

    /// <summary>
    /// Cycles the delete button through status. From 0 it goes to 2, drops any preview and shows
    /// the car sprite. From 1 it abandons the chosen item: the selection is reset, its price, time
    /// and icon are reloaded, the guide animation stops and the shop button returns. From 2 it goes
    /// back to 0 and restores the icon of the current selection.
    /// </summary>
    public void ButtonDelete()
    {
        ManagerAudio.ins.PlayAudio(Audio.Click);

        if (status == 0)
        {
            status = 2;
            CanelReview();
            ManagerTool.ins.DisableTool();
            ItemBuyImage.sprite = sprCar;
            DeleteButtonImage.sprite = sprBUttonBack;
            ShopButton.SetActive(false);
        }
        else if (status == 1)
        {
            status = 0;
            // Category 0, index 0 is the first field entry, so price, time and icon become that
            // entry's values rather than zero or null.
            inforBuy.idKind = 0;
            inforBuy.idIdentification = 0;
            inforBuy.coin = CoinItem(inforBuy.idKind, inforBuy.idIdentification);
            inforBuy.timeBuild = TimeBuildProduct(inforBuy.idKind, inforBuy.idIdentification);
            DeleteButtonImage.sprite = sprButtonCar;
            GuideDone();
            CanelReview();
            ItemBuyImage.sprite = IconItemBuy(inforBuy.idKind, inforBuy.idIdentification);
            ShopButton.SetActive(true);
        }
        else if (status == 2)
        {
            status = 0;
            DeleteButtonImage.sprite = sprButtonCar;
            ItemBuyImage.sprite = IconItemBuy(inforBuy.idKind, inforBuy.idIdentification);
            ShopButton.SetActive(true);
        }
    }

    /// <summary>
    /// Handles a tap on item idItem in the current tab. A locked item shows the level it needs; an
    /// unlocked item is checked against its unit price. A status other than 0 or 1 does nothing.
    /// </summary>
    public void ButtonBuy(int idItem)
    {
        ManagerAudio.ins.PlayAudio(Audio.Select);
        if (StatusProduct(idKind, idItem) == 0)
        {
            int levelNeed = LevelOpenProduct(idKind, idItem);
            string nameIT = NameProduct(idKind, idItem);
            // levelOpen is shown plus one, so an item with levelOpen 4 reads as unlocking at level
            // 5.
            string t = Application.systemLanguage == SystemLanguage.Vietnamese ? nameIT + " mở khi đạt cấp độ " + (levelNeed+1) : nameIT + " unlock when you reach level " + (levelNeed+1);
            Notification.ins.Below(t);
        }
        else if (StatusProduct(idKind, idItem) == 1)
        {
            if (!ManagerCoin.ins.CheckCoin(CoinItem(idKind, idItem)))
            {
                string t = Application.systemLanguage == SystemLanguage.Vietnamese ? "Bạn không đủ coin!" : "You don't enough coin!";
                Notification.ins.Below(t);
            }
            else if (ManagerCoin.ins.CheckCoin(CoinItem(idKind, idItem)))
            {
                // Non-food items move to status 1, close the shop and unlock the camera, so the
                // placement step works from inforBuy. Coins are not spent at this point.
                if (idKind != 2)
                {
                    status = 1;
                    inforBuy.idKind = idKind;
                    inforBuy.idIdentification = idItem;
                    inforBuy.coin = CoinItem(inforBuy.idKind, inforBuy.idIdentification);
                    inforBuy.timeBuild = TimeBuildProduct(inforBuy.idKind, inforBuy.idIdentification);
                    DeleteButtonImage.sprite = sprBUttonBack;
                    ItemBuyImage.sprite = IconItemBuy(inforBuy.idKind, inforBuy.idIdentification);
                    ShopButton.SetActive(false);
                    Shop.SetActive(false);
                    MainCamera.instance.unlockCam();
                }
                else if (idKind == 2)
                {
                    // Foods only store category and index here. Their total is computed in the
                    // dialog from AmountFoods instead of being stored in inforBuy.
                    inforBuy.idKind = idKind;
                    inforBuy.idIdentification = idItem;
                    RegisterBuyFoods();
                }
            }
                        
        }
    }

    /// <summary>
    /// Opens the quantity dialog for the food in inforBuy, starting at one unit, with its name
    /// chosen by system language. The shop panel is hidden while the dialog is open.
    /// </summary>
    private void RegisterBuyFoods()
    {
        NameFoodsText.text = Application.systemLanguage == SystemLanguage.Vietnamese ? ManagerData.ins.foods.Data[inforBuy.idIdentification].nameVNS : ManagerData.ins.foods.Data[inforBuy.idIdentification].nameENG;
        ItemFoodsImage.sprite = IconItemBuy(inforBuy.idKind, inforBuy.idIdentification);
        AmountFoods = 1;
        ShowCoinBuyFoods();
        Shop.SetActive(false);
        BuyFood.SetActive(true);
    }

    public void ButtonAddFoods()
    {
        ManagerAudio.ins.PlayAudio(Audio.Tap);
        // Tests the price of the quantity after adding one. With a unit price of 15 and
        // AmountFoods at 2, it checks 45 coins and only increments if that is affordable.
        int coinView = (AmountFoods + 1) * CoinItem(inforBuy.idKind, inforBuy.idIdentification);
        if (ManagerCoin.ins.CheckCoin(coinView))
        {
            AmountFoods++;
            ShowCoinBuyFoods();
        }
        else if (!ManagerCoin.ins.CheckCoin(coinView))
        {
            string t = Application.systemLanguage == SystemLanguage.Vietnamese ? "Bạn không đủ coin để mua thêm!" : "You don't have enough coins to buy more!";
            Notification.ins.Below(t);
        }
    }
    public void ButtonMinusFoods()
    {
        ManagerAudio.ins.PlayAudio(Audio.Tap);
        // Stops at 1, so the dialog never offers zero or a negative quantity.
        if(AmountFoods > 1)
        {
            AmountFoods--;
            ShowCoinBuyFoods();
        }
        else if(AmountFoods <= 1)
        {
            string t = Application.systemLanguage == SystemLanguage.Vietnamese ? "Bạn đã đạt số lượng mua tối thiểu!" : "You have reached the minimum purchase amount!";
            Notification.ins.Below(t);
        }
    }
    /// <summary>
    /// Gives AmountFoods units to ManagerFoods, then charges AmountFoods times the unit price; 3
    /// units at 15 cost 45. The selection category and index are then cleared to 0 and the shop
    /// reopens.
    /// </summary>
    public void ButtonAgreeBuyFoods()
    {
        ManagerAudio.ins.PlayAudio(Audio.Select);
        ManagerFoods.ins.RecieveFoods(inforBuy.idIdentification, AmountFoods);
        ManagerCoin.ins.MinusCoin(AmountFoods * CoinItem(inforBuy.idKind, inforBuy.idIdentification));
        status = 0;
        inforBuy.idKind = 0;
        inforBuy.idIdentification = 0;
        BuyFood.SetActive(false);
        Shop.SetActive(true);
    }
    /// <summary>
    /// Closes the dialog without giving foods or spending coins, and clears category and index the
    /// same way a purchase does.
    /// </summary>
    public void ButtonDisAgreeBuyFoods()
    {
        ManagerAudio.ins.PlayAudio(Audio.Select);
        status = 0;
        inforBuy.idKind = 0;
        inforBuy.idIdentification = 0;
        BuyFood.SetActive(false);
        Shop.SetActive(true);
    }
    /// <summary>
    /// Refreshes both dialog labels. The total is recomputed from the unit price on every change
    /// rather than kept in a field.
    /// </summary>
    private void ShowCoinBuyFoods()
    {
        AmountFoodsBuyText.text = AmountFoods.ToString();
        CoinBuyFoodsText.text = (AmountFoods * CoinItem(inforBuy.idKind, inforBuy.idIdentification)).ToString();
    }

    /// <summary>
    /// Starts the guide animation once. GuideDone stops it, and the flag keeps repeated calls from
    /// rewriting the animator.
    /// </summary>
    public void GuideBack()
    {
        if (!blGuide)
        {
            blGuide = true;
            AniGuide.SetBool("Run", true);
        }
    }
    private void GuideDone()
    {
        if (blGuide)
        {
            blGuide = false;
            AniGuide.SetBool("Run", false);
        }
    }


    /// <summary>
    /// Returns the preview prefab for a category and index. Foods, and any code without a case such
    /// as seeds, give null.
    /// </summary>
    private GameObject ItemReviewSell(int kind, int identification)
    {
        GameObject go = null;
        switch (kind)
        {
            case 0:
                go = ManagerData.ins.fields.Data[identification].fieldRewiew;
                break;
            case 1:
                go = ManagerData.ins.cages.Data[identification].inforCage.cagePreview;
                break;
            case 2:
                break;
            case 3:
                go = ManagerData.ins.trees.Data[identification].inforTrees.treePreview;
                break;
            case 4:
                go = ManagerData.ins.decorates.Data[identification].decoratePreview;
                break;
        }
        return go;
    }
    /// <summary>
    /// Store icon for categories 0 to 5. Seeds read inforItems.Icon, and other codes give null.
    /// </summary>
    private Sprite IconItemBuy(int kind, int identification)
    {
        Sprite sr = null;
        switch (kind)
        {
            case 0:
                sr = ManagerData.ins.fields.Data[identification].iconStore;
                break;
            case 1:
                sr = ManagerData.ins.cages.Data[identification].inforCage.iconStore;
                break;
            case 2:
                sr = ManagerData.ins.foods.Data[identification].iconStore;
                break;
            case 3:
                sr = ManagerData.ins.trees.Data[identification].inforTrees.iconStore;
                break;
            case 4:
                sr = ManagerData.ins.decorates.Data[identification].iconStore;
                break;
            case 5:
                sr = ManagerData.ins.seeds.Data[identification].inforItems.Icon;
                break;
        }
        return sr;
    }
    /// <summary>
    /// Unit price for categories 0 to 5, read from ManagerData. A code without a case gives 0.
    /// </summary>
    private int CoinItem(int kind, int identification)
    {
        int coin = 0;
        switch (kind)
        {
            case 0:
                coin = ManagerData.ins.fields.Data[identification].purchase;
                break;
            case 1:
                coin = ManagerData.ins.cages.Data[identification].inforCage.purchase;
                break;
            case 2:
                coin = ManagerData.ins.foods.Data[identification].purchase;
                break;
            case 3:
                coin = ManagerData.ins.trees.Data[identification].inforTrees.purchase;
                break;
            case 4:
                coin = ManagerData.ins.decorates.Data[identification].purchase;
                break;
            case 5:
                coin = ManagerData.ins.seeds.Data[identification].inforSeeds.purchase;
                break;
        }
        return coin;
    }
    /// <summary>
    /// Reads an entry's status from the Pro arrays that InitData and CheckUnLock fill, not from
    /// ManagerData. Codes without a case return 0, the locked value. The local status hides the
    /// class field of the same name.
    /// </summary>
    public int StatusProduct(int kind, int identification)
    {
        int status = 0;
        switch (kind)
        {
            case 0:
                status = ProField[identification].status;
                break;
            case 1:
                status = ProCages[identification].status;
                break;
            case 2:
                status = ProFoods[identification].status;
                break;
            case 3:
                status = ProTrees[identification].status;
                break;
            case 4:
                status = ProDCRs[identification].status;
                break;
            case 5:
                status = ProSeeds[identification].status;
                break;
        }
        return status;
    }
    /// <summary>
    /// Localized item name: Vietnamese when the system language is Vietnamese, English otherwise.
    /// Codes without a case give null.
    /// </summary>
    private string NameProduct(int kind, int identification)
    {
        string nameIT = null;
        switch (kind)
        {
            case 0:
                nameIT = Application.systemLanguage == SystemLanguage.Vietnamese ? ManagerData.ins.fields.Data[identification].nameVNS : ManagerData.ins.fields.Data[identification].nameENG;
                break;
            case 1:
                nameIT = Application.systemLanguage == SystemLanguage.Vietnamese ? ManagerData.ins.cages.Data[identification].inforCage.nameVNS : ManagerData.ins.cages.Data[identification].inforCage.nameENG;
                break;
            case 2:
                nameIT = Application.systemLanguage == SystemLanguage.Vietnamese ? ManagerData.ins.foods.Data[identification].nameVNS : ManagerData.ins.foods.Data[identification].nameENG;
                break;
            case 3:
                nameIT = Application.systemLanguage == SystemLanguage.Vietnamese ? ManagerData.ins.trees.Data[identification].inforTrees.nameVNS : ManagerData.ins.trees.Data[identification].inforTrees.nameENG;
                break;
            case 4:
                nameIT = Application.systemLanguage == SystemLanguage.Vietnamese ? ManagerData.ins.decorates.Data[identification].nameVNS : ManagerData.ins.decorates.Data[identification].nameENG;
                break;
            case 5:
                nameIT = Application.systemLanguage == SystemLanguage.Vietnamese ? ManagerData.ins.seeds.Data[identification].inforSeeds.nameVNS : ManagerData.ins.seeds.Data[identification].inforSeeds.nameENG;
                break;
        }
        return nameIT;
    }
    /// <summary>
    /// Level at which an item unlocks. Foods (code 2) read the cage entry at the same index, the
    /// same test InitData and CheckUnLock use for foods. Codes without a case give 0.
    /// </summary>
    private int LevelOpenProduct(int kind, int identification)
    {
        int levelNeed = 0;
        switch (kind)
        {
            case 0:
                levelNeed = ManagerData.ins.fields.Data[identification].levelOpen;
                break;
            case 1:
                levelNeed = ManagerData.ins.cages.Data[identification].inforCage.levelOpen;
                break;
            case 2:
                levelNeed = ManagerData.ins.cages.Data[identification].inforCage.levelOpen;
                break;
            case 3:
                levelNeed = ManagerData.ins.trees.Data[identification].inforTrees.levelOpen;
                break;
            case 4:
                levelNeed = ManagerData.ins.decorates.Data[identification].levelOpen;
                break;
            case 5:
                levelNeed = ManagerData.ins.seeds.Data[identification].inforSeeds.levelOpen;
                break;
        }
        return levelNeed;
    }
    /// <summary>
    /// Build time per category. Foods read the cage entry at the same index. Seeds and codes
    /// without a case give 0.
    /// </summary>
    private int TimeBuildProduct(int kind, int identification)
    {
        int time = 0;
        switch (kind)
        {
            case 0:
                time = ManagerData.ins.fields.Data[identification].timeBuild;
                break;
            case 1:
                time = ManagerData.ins.cages.Data[identification].inforCage.timeBuild;
                break;
            case 2:
                time = ManagerData.ins.cages.Data[identification].inforCage.timeBuild;
                break;
            case 3:
                time = ManagerData.ins.trees.Data[identification].inforTrees.timeBuild;
                break;
            case 4:
                time = ManagerData.ins.decorates.Data[identification].timeBuild;
                break;
        }
        return time;
    }

    /// <summary>
    /// Unlocks locked entries whose levelOpen equals level exactly, for cages, foods, trees,
    /// decorations and seeds. Each one gets status 1, saved under the key InitData reads, has its
    /// price and icon shown, and has its icon passed to ManagerEXP. Entries already at status 1 are
    /// skipped, so a repeated call for the same level registers nothing twice.
    /// </summary>
    public void CheckUnLock(int level)
    {
        for (int i = 0; i < ProCages.Length; i++)
        {
            if(ProCages[i].status == 0 && ManagerData.ins.cages.Data[i].inforCage.levelOpen == level)
            {
                ProCages[i].status = 1;
                PlayerPrefs.SetInt("StatusProCage" + i, ProCages[i].status);
                ProCages[i].CoinText.text = ManagerData.ins.cages.Data[i].inforCage.purchase.ToString();
                ProCages[i].IconImage.sprite = ManagerData.ins.cages.Data[i].inforCage.iconStore;
                ManagerEXP.ins.RegisterUnlockItem(ManagerData.ins.cages.Data[i].inforCage.iconStore);
            }
        }
        for (int i = 0; i < ProFoods.Length; i++)
        {
            // As in InitData, food i is gated by the levelOpen of cage i.
            if (ProFoods[i].status == 0 && ManagerData.ins.cages.Data[i].inforCage.levelOpen == level)
            {
                ProFoods[i].status = 1;
                PlayerPrefs.SetInt("StatusProFood" + i, ProFoods[i].status);
                ProFoods[i].CoinText.text = ManagerData.ins.foods.Data[i].purchase.ToString();
                ProFoods[i].IconImage.sprite = ManagerData.ins.foods.Data[i].iconStore;
                ManagerEXP.ins.RegisterUnlockItem(ManagerData.ins.foods.Data[i].iconStore);
            }
        }
        for (int i = 0; i < ProTrees.Length; i++)
        {
            if (ProTrees[i].status == 0 && ManagerData.ins.trees.Data[i].inforTrees.levelOpen == level)
            {
                ProTrees[i].status = 1;
                PlayerPrefs.SetInt("StatusProTree" + i, ProTrees[i].status);
                ProTrees[i].CoinText.text = ManagerData.ins.trees.Data[i].inforTrees.purchase.ToString();
                ProTrees[i].IconImage.sprite = ManagerData.ins.trees.Data[i].inforTrees.iconStore;
                ManagerEXP.ins.RegisterUnlockItem(ManagerData.ins.trees.Data[i].inforTrees.iconStore);
            }
        }
        for (int i = 0; i < ProDCRs.Length; i++)
        {
            if (ProDCRs[i].status == 0 && ManagerData.ins.decorates.Data[i].levelOpen == level)
            {
                ProDCRs[i].status = 1;
                PlayerPrefs.SetInt("StatusProDCR" + i, ProDCRs[i].status);
                ProDCRs[i].CoinText.text = ManagerData.ins.decorates.Data[i].purchase.ToString();
                ProDCRs[i].IconImage.sprite = ManagerData.ins.decorates.Data[i].iconStore;
                ManagerEXP.ins.RegisterUnlockItem(ManagerData.ins.decorates.Data[i].iconStore);
            }
        }
        for (int i = 0; i < ProSeeds.Length; i++)
        {
            if (ProSeeds[i].status == 0 && ManagerData.ins.seeds.Data[i].inforSeeds.levelOpen == level)
            {
                ProSeeds[i].status = 1;
                PlayerPrefs.SetInt("StatusProSeed" + i, ProSeeds[i].status);
                // Seeds only get their icon here; they have no price label.
                ProSeeds[i].IconSR.sprite = ManagerData.ins.seeds.Data[i].inforSeeds.iconStore;
                ManagerEXP.ins.RegisterUnlockItem(ManagerData.ins.seeds.Data[i].inforSeeds.iconStore);
            }
        }
    }
    /// <summary>
    /// Loads or creates each entry's status. On the first run an entry has no PlayerPrefs key, so
    /// it is unlocked when levelOpen is 0, locked otherwise, and that status is saved. Later runs
    /// read the saved value and refresh the labels from it. Keys are a category prefix plus the
    /// index, such as StatusProTree2.
    /// </summary>
    private void InitData()
    {
        //Field
        for (int i = 0; i < ProField.Length; i++)
        {
            // Fields only get a status here; no text or icon is set for them.
            if (!PlayerPrefs.HasKey("StatusProField" + i))
            {
                if (ManagerData.ins.fields.Data[i].levelOpen == 0)
                {
                    ProField[i].status = 1;
                    PlayerPrefs.SetInt("StatusProField" + i, ProField[i].status);
                }
                else if (ManagerData.ins.fields.Data[i].levelOpen != 0)
                {    
                    ProField[i].status = 0;
                    PlayerPrefs.SetInt("StatusProField" + i, ProField[i].status);
                }
            }
            else if (PlayerPrefs.HasKey("StatusProField" + i))
            {
                ProField[i].status = PlayerPrefs.GetInt("StatusProField" + i);
            }

        }
        //Cages
        for (int i = 0; i < ProCages.Length; i++)
        {
            if (!PlayerPrefs.HasKey("StatusProCage" + i))
            {
                if (ManagerData.ins.cages.Data[i].inforCage.levelOpen == 0)
                {
                    ProCages[i].status = 1;
                    PlayerPrefs.SetInt("StatusProCage" + i, ProCages[i].status);
                    ProCages[i].CoinText.text = ManagerData.ins.cages.Data[i].inforCage.purchase.ToString();
                    ProCages[i].IconImage.sprite = ManagerData.ins.cages.Data[i].inforCage.iconStore;
                }
                else if (ManagerData.ins.cages.Data[i].inforCage.levelOpen > 0)
                {
                    ProCages[i].status = 0;
                    PlayerPrefs.SetInt("StatusProCage" + i, ProCages[i].status);
                    // A locked cage on first run shows the localized lock word instead of a price
                    // and keeps its current icon.
                    ProCages[i].CoinText.text = Application.systemLanguage == SystemLanguage.Vietnamese ? "Khóa" : "Lock";
                }
            }
            else if(PlayerPrefs.HasKey("StatusProCage" + i))
            {
                ProCages[i].status = PlayerPrefs.GetInt("StatusProCage" + i);
                // Saved values other than 0 and 1 leave the label and icon as they were.
                if(ProCages[i].status == 1)
                {
                    ProCages[i].CoinText.text = ManagerData.ins.cages.Data[i].inforCage.purchase.ToString();
                    ProCages[i].IconImage.sprite = ManagerData.ins.cages.Data[i].inforCage.iconStore;
                }
                else if (ProCages[i].status == 0)
                {
                    ProCages[i].CoinText.text = Application.systemLanguage == SystemLanguage.Vietnamese ? "Khóa" : "Lock";
                }
            }
        }
        //Foods
        for (int i = 0; i < ProFoods.Length; i++)
        {
            if (!PlayerPrefs.HasKey("StatusProFood" + i))
            {
                // Food i uses cage i's levelOpen to choose its first status.
                if (ManagerData.ins.cages.Data[i].inforCage.levelOpen == 0)
                {
                    ProFoods[i].status = 1;
                    PlayerPrefs.SetInt("StatusProFood" + i, ProFoods[i].status);
                    ProFoods[i].CoinText.text = ManagerData.ins.foods.Data[i].purchase.ToString();
                    ProFoods[i].IconImage.sprite = ManagerData.ins.foods.Data[i].iconStore;
                }
                else if (ManagerData.ins.cages.Data[i].inforCage.levelOpen > 0)
                {
                    ProFoods[i].status = 0;
                    PlayerPrefs.SetInt("StatusProFood" + i, ProFoods[i].status);
                    ProFoods[i].CoinText.text = Application.systemLanguage == SystemLanguage.Vietnamese ? "Khóa" : "Lock";
                }
            }
            else if (PlayerPrefs.HasKey("StatusProFood" + i))
            {
                ProFoods[i].status = PlayerPrefs.GetInt("StatusProFood" + i);
                if (ProFoods[i].status == 1)
                {
                    ProFoods[i].CoinText.text = ManagerData.ins.foods.Data[i].purchase.ToString();
                    ProFoods[i].IconImage.sprite = ManagerData.ins.foods.Data[i].iconStore;
                }
                else if (ProFoods[i].status == 0)
                {
                    ProFoods[i].CoinText.text = Application.systemLanguage == SystemLanguage.Vietnamese ? "Khóa" : "Lock";
                }
            }
        }
        //Trees
        for (int i = 0; i < ProTrees.Length; i++)
        {
            if (!PlayerPrefs.HasKey("StatusProTree" + i))
            {
                // Example: a tree with levelOpen 3 on first launch gets status 0, saved as 0 under
                // StatusProTree plus its index. It shows the lock text until CheckUnLock(3)
                // unlocks it.
                if (ManagerData.ins.trees.Data[i].inforTrees.levelOpen == 0)
                {
                    ProTrees[i].status = 1;
                    PlayerPrefs.SetInt("StatusProTree" + i, ProTrees[i].status);
                    ProTrees[i].CoinText.text = ManagerData.ins.trees.Data[i].inforTrees.purchase.ToString();
                    ProTrees[i].IconImage.sprite = ManagerData.ins.trees.Data[i].inforTrees.iconStore;
                }
                else if (ManagerData.ins.trees.Data[i].inforTrees.levelOpen > 0)
                {
                    ProTrees[i].status = 0;
                    PlayerPrefs.SetInt("StatusProTree" + i, ProTrees[i].status);
                    ProTrees[i].CoinText.text = Application.systemLanguage == SystemLanguage.Vietnamese ? "Khóa" : "Lock";
                }
            }
            else if (PlayerPrefs.HasKey("StatusProTree" + i))
            {
                ProTrees[i].status = PlayerPrefs.GetInt("StatusProTree" + i);
                if (ProTrees[i].status == 1)
                {
                    ProTrees[i].CoinText.text = ManagerData.ins.trees.Data[i].inforTrees.purchase.ToString();
                    ProTrees[i].IconImage.sprite = ManagerData.ins.trees.Data[i].inforTrees.iconStore;
                }
                else if (ProTrees[i].status == 0)
                {
                    ProTrees[i].CoinText.text = Application.systemLanguage == SystemLanguage.Vietnamese ? "Khóa" : "Lock";
                }
            }
        }
        //Decorates
        for (int i = 0; i < ProDCRs.Length; i++)
        {
            if (!PlayerPrefs.HasKey("StatusProDCR" + i))
            {
                if (ManagerData.ins.decorates.Data[i].levelOpen == 0)
                {
                    ProDCRs[i].status = 1;
                    PlayerPrefs.SetInt("StatusProDCR" + i, ProDCRs[i].status);
                    ProDCRs[i].CoinText.text = ManagerData.ins.decorates.Data[i].purchase.ToString();
                    ProDCRs[i].IconImage.sprite = ManagerData.ins.decorates.Data[i].iconStore;
                }
                else if (ManagerData.ins.decorates.Data[i].levelOpen > 0)
                {
                    ProDCRs[i].status = 0;
                    PlayerPrefs.SetInt("StatusProDCR" + i, ProDCRs[i].status);
                    ProDCRs[i].CoinText.text = Application.systemLanguage == SystemLanguage.Vietnamese ? "Khóa" : "Lock";
                }
            }
            else if (PlayerPrefs.HasKey("StatusProDCR" + i))
            {
                ProDCRs[i].status = PlayerPrefs.GetInt("StatusProDCR" + i);
                if (ProDCRs[i].status == 1)
                {
                    ProDCRs[i].CoinText.text = ManagerData.ins.decorates.Data[i].purchase.ToString();
                    ProDCRs[i].IconImage.sprite = ManagerData.ins.decorates.Data[i].iconStore;
                }
                else if (ProDCRs[i].status == 0)
                {
                    ProDCRs[i].CoinText.text = Application.systemLanguage == SystemLanguage.Vietnamese ? "Khóa" : "Lock";
                }
            }
        }
        //Seed
        for (int i = 0; i < ProSeeds.Length; i++)
        {
            // Seeds only show an icon when unlocked; locked seeds keep whatever IconSR already
            // showed.
            if (!PlayerPrefs.HasKey("StatusProSeed" + i))
            {
                if (ManagerData.ins.seeds.Data[i].inforSeeds.levelOpen == 0)
                {
                    ProSeeds[i].status = 1;
                    PlayerPrefs.SetInt("StatusProSeed" + i, ProSeeds[i].status);
                    ProSeeds[i].IconSR.sprite = ManagerData.ins.seeds.Data[i].inforSeeds.iconStore;
                }
                else if (ManagerData.ins.seeds.Data[i].inforSeeds.levelOpen != 0)
                {
                    ProSeeds[i].status = 0;
                    PlayerPrefs.SetInt("StatusProSeed" + i, ProSeeds[i].status);
                }
            }
            else if (PlayerPrefs.HasKey("StatusProSeed" + i))
            {
                ProSeeds[i].status = PlayerPrefs.GetInt("StatusProSeed" + i);
                if (ProSeeds[i].status == 1)
                {
                    ProSeeds[i].IconSR.sprite = ManagerData.ins.seeds.Data[i].inforSeeds.iconStore;
                }
            }
        }
    }
}
