using PeldaDor;
using UnityEngine;
using UnityEngine.UI;
using static Play.Build;

namespace Play
{
    /// <summary>
    /// The Game scene, built in code. World positions (the camera starts at (0, 0, -10) with
    /// orthographicSize 3.84, so the view shows y -3.84..3.84 around the origin):
    /// - map tiles "Map x y": x = -8..8, y = -6..6, one every unit (17 x 13), z = 1, tag "Maps",
    ///   1 x 1 collider; everything placed stands on a tile's centre at z = 0.
    /// - land plots "Plot 0..3" at (-5, -3), (-4, -3), (-3, -3), (-2, -3): LevelUnlock 1, 1, 2, 3,
    ///   price 100, 150, 200, 300.
    /// - forest trees "ForsestTree 0..2" at (3, -3), (4, -3), (5, -3), idWild 0..2.
    /// - "Change" at (5, 2); the house (no collider) at (-5, 2).
    /// - free tiles for fields, pens, trees and decorations: the rest, e.g. (0, 0), (-2, 1), (2, 1).
    /// - tool panels (children of "ManagerTool") start at z = -1 and their icons sit at local
    ///   z = -1: the game moves a panel with a Vector2 (z = 0), so the icons stay at z = -1, in
    ///   front of items (z = 0) and tiles (z = 1).
    ///   Seed tool (opens on the tapped field): seed i at ((i % 4 - 1.5) * 0.8, 1 + (i / 4) * 0.8).
    ///   Food tool of breed b (opens at pen + (-1.5, 1)): food icon at (-0.8, 0), its Quantity label
    ///   0.5 above it, harvest icon at (0, 0). Animal tool of breed b (opens at pen + (1, 1)): icon
    ///   at (0, 0).
    /// UI (no colliders, driven by `click Type.Method`) hangs under "Canvas".
    /// </summary>
    public static class GameScene
    {
        public static void Build()
        {
            Prefabs.Build();

            // Camera; the coin and experience pointers follow it at z = 0.
            GameObject cam = Obj("Main Camera");
            cam.transform.position = new Vector3(0, 0, -10);
            cam.tag = "MainCamera";
            cam.AddComponent<Camera>().orthographicSize = 3.84f;
            cam.AddComponent<MainCamera>();
            Transform pointerCoin = At(Obj("PointerCoin", cam.transform), -4, 3.4f, 10).transform;
            Transform pointerExp = At(Obj("PointerExp", cam.transform), -1, 3.4f, 10).transform;

            Obj("Game").AddComponent<Game>();
            Add<ManagerGame>(Obj("ManagerGame"), "CloudLeft", Prefabs.CloudLeft, "CloudRight", Prefabs.CloudRight);
            Add<ManagerData>(Obj("ManagerData"), "seeds", Prefabs.Seeds, "fields", Prefabs.Fields, "trees", Prefabs.Trees,
                "cages", Prefabs.Cages, "foods", Prefabs.Foods, "decorates", Prefabs.Decorates);
            Transform ui = Obj("Canvas").transform;

            // Tools: seed tool, per breed a food/harvest tool and an animal tool, clock, hold mark.
            GameObject tool = Obj("ManagerTool");
            GameObject toolCrops = Panel("ToolCrops", tool.transform, false);
            toolCrops.AddComponent<ManagerScale>();
            int numberSeed = Prefabs.Seeds.Data.Length;
            GameObject[] seedIcons = new GameObject[numberSeed];
            DetailSeeds[] proSeeds = new DetailSeeds[numberSeed];
            for (int i = 0; i < numberSeed; i++)
            {
                seedIcons[i] = At(Obj("Seed " + i, toolCrops.transform), (i % 4 - 1.5f) * 0.8f, 1 + (i / 4) * 0.8f, -1);
                proSeeds[i] = new DetailSeeds();
                proSeeds[i].IconSR = Sr(seedIcons[i], Spr("Seed locked"));
                Box(seedIcons[i], 0.6f, 0.6f);
                Kinematic(seedIcons[i]);
                Add<ToolCrops>(seedIcons[i], "idSeed", i);
            }
            int numberBreed = Prefabs.Cages.Data.Length;
            GameObject[] toolCage = new GameObject[numberBreed];
            GameObject[] toolAnimal = new GameObject[numberBreed];
            Text[] numberFoodText = new Text[numberBreed];
            for (int b = 0; b < numberBreed; b++)
            {
                toolCage[b] = Panel("ToolCage " + b, tool.transform, false);
                toolCage[b].AddComponent<ManagerScale>();
                GameObject food = At(Obj("Food " + b, toolCage[b].transform), -0.8f, 0, -1);
                food.tag = "Foods";
                Sr(food, Prefabs.Foods.Data[b].iconStore);
                Box(food, 0.6f, 0.6f);
                Kinematic(food);
                GameObject quantity = Obj("Quantity", food.transform, 0, 0.5f);
                numberFoodText[b] = quantity.AddComponent<Text>();
                Add<ToolCage>(food, "idTool", b, "Quantity", quantity);
                GameObject harvest = At(Obj("Harvest " + b, toolCage[b].transform), 0, 0, -1);
                harvest.tag = "ToolHarvestBreed";
                Sr(harvest, Spr("Harvest tool"));
                Box(harvest, 0.6f, 0.6f);
                Kinematic(harvest);
                Add<ToolHarvestBreed>(harvest, "idTool", b);

                toolAnimal[b] = Panel("ToolAnimal " + b, tool.transform, false);
                toolAnimal[b].AddComponent<ManagerScale>();
                GameObject animal = At(Obj("Animal " + b, toolAnimal[b].transform), 0, 0, -1);
                SpriteRenderer animalSR = Sr(animal, Spr(Prefabs.Cages.Data[b].inforAnimal.engName + " icon"));
                Box(animal, 0.6f, 0.6f);
                Add<ToolAnimal>(animal, "idAnimal", b, "sprRenderer", animalSR, "AnimalPrefabs", Prefabs.AnimalCopy[b]);
            }
            GameObject clock = Panel("Clock", tool.transform, false);
            clock.AddComponent<ManagerScale>();
            ManagerClock managerClock = Add<ManagerClock>(clock, "timeLive", Txt("TimeLive", clock.transform),
                "fillTime", Img("FillTime", clock.transform, "Clock fill"));
            Text nameClockText = Txt("NameClock", clock.transform);
            GameObject timeMove = Panel("TimeMove", tool.transform, false);
            Sr(timeMove, Spr("Hold"));
            Add<ManagerTool>(tool, "ToolCrops", toolCrops, "SeedIcons", seedIcons, "ToolCage", toolCage, "ToolAnimal", toolAnimal,
                "Clock", clock, "managerClock", managerClock, "NameClockText", nameClockText, "TimeMove", timeMove,
                "TimeWaitPrefabs", Prefabs.TimeWait, "SeedsPrefabs", Prefabs.SeedCopy, "EatOnePrefabs", Prefabs.EatOne,
                "CoinPrefabs", Prefabs.CoinFly, "ExpPrefabs", Prefabs.ExpFly, "TreeGrowPrefabs", Prefabs.TreeGrow,
                "timeFly", 0.5f, "detailClock", new DetailClock());

            // Coins and experience.
            GameObject coin = Obj("ManagerCoin", ui);
            Add<ManagerCoin>(coin, "coinText", Txt("CoinText", coin.transform), "pointerCoin", pointerCoin);
            GameObject exp = Obj("ManagerEXP", ui);
            int[] experienceLevel = new int[20];
            for (int i = 0; i < experienceLevel.Length; i++)
            {
                experienceLevel[i] = 30 + 15 * i;
            }
            GameObject levelUp = Panel("LevelUp", exp.transform, false);
            GameObject decription = Panel("Decription", levelUp.transform, false);
            GameObject content = Obj("ContentNewItem", levelUp.transform);
            RectTransform rect = content.AddComponent<RectTransform>();
            rect.sizeDelta = new Vector2(700, 140);
            Add<ManagerEXP>(exp, "levelText", Txt("LevelText", exp.transform), "ExperienceText", Txt("ExperienceText", exp.transform),
                "ContentExperience", Img("ContentExperience", exp.transform, "Experience bar"),
                "LevelUpImage", Img("LevelUpImage", levelUp.transform), "ContinuaImage", Img("ContinuaImage", levelUp.transform),
                "Decription", decription, "DecriptionText", Txt("DecriptionText", decription.transform),
                "ContentNewItem", content.transform, "rectTransform", rect, "NewItemENG", Prefabs.NewItemENG, "NewItemVNS", Prefabs.NewItemVNS,
                "LevelUp", levelUp, "LevelUpSprite", new Sprite[] { Spr("Level up VN"), Spr("Level up EN") },
                "ContinuaSprite", new Sprite[] { Spr("Continue VN"), Spr("Continue EN") },
                "experienceLevel", experienceLevel, "pointerExp", pointerExp);

            // Shop: tabs 1..4 hold cages, foods, trees and decorations (ButtonKind(id) shows Kind[id - 1]
            // and buys kind id); the field row has no tab, an idle tap on a tile buys a field.
            GameObject shopGo = Obj("ManagerShop", ui);
            GameObject shop = Panel("Shop", shopGo.transform, false);
            GameObject shopButton = Img("ShopButton", shopGo.transform, "Shop button").gameObject;
            string[] kindNames = { "Cages", "Foods", "Trees", "Decorates" };
            GameObject[] kind = new GameObject[4];
            Image[] kindButtonImage = new Image[4];
            Sprite[] spriteBlack = new Sprite[4];
            Sprite[] spriteSelect = new Sprite[4];
            for (int i = 0; i < 4; i++)
            {
                spriteBlack[i] = Spr("Tab " + kindNames[i]);
                spriteSelect[i] = Spr("Tab " + kindNames[i] + " selected");
                kindButtonImage[i] = Img("Tab " + (i + 1), shop.transform);
                kindButtonImage[i].sprite = i == 0 ? spriteSelect[i] : spriteBlack[i];
                kind[i] = Panel("Kind " + (i + 1), shop.transform, i == 0);
            }
            DetailProduct[] proField = Rows("Field", Prefabs.Fields.Data.Length, shop.transform);
            for (int i = 0; i < proField.Length; i++)
            {
                proField[i].CoinText.text = Prefabs.Fields.Data[i].purchase.ToString();
                proField[i].IconImage.sprite = Prefabs.Fields.Data[i].iconStore;
            }
            GameObject buyFood = Panel("BuyFood", shopGo.transform, false);
            Image itemBuyImage = Img("ItemBuy", shopGo.transform);
            itemBuyImage.sprite = Prefabs.Fields.Data[0].iconStore;
            Add<ManagerShop>(shopGo, "sprCar", Spr("Car"), "sprButtonCar", Spr("Button car"), "sprBUttonBack", Spr("Button back"),
                "TitleShopText", Txt("Title", shop.transform), "ItemBuyImage", itemBuyImage,
                "DeleteButtonImage", Img("ButtonDelete", shopGo.transform, "Button car"),
                "AniGuide", Obj("Guide", shopGo.transform).AddComponent<Animator>(), "Shop", shop, "ShopButton", shopButton,
                "Kind", kind, "KindButtonImage", kindButtonImage, "KindButtonSpriteBlack", spriteBlack, "KindButtonSpriteSelect", spriteSelect,
                "ProField", proField, "ProCages", Rows("Cage", numberBreed, kind[0].transform),
                "ProFoods", Rows("Food", Prefabs.Foods.Data.Length, kind[1].transform),
                "ProTrees", Rows("Tree", Prefabs.Trees.Data.Length, kind[2].transform),
                "ProDCRs", Rows("Decorate", Prefabs.Decorates.Data.Length, kind[3].transform), "ProSeeds", proSeeds,
                "NameFoodsText", Txt("NameFoods", buyFood.transform), "CoinBuyFoodsText", Txt("CoinBuyFoods", buyFood.transform),
                "AmountFoodsBuyText", Txt("AmountFoods", buyFood.transform), "ButtonAgreeText", Txt("ButtonAgree", buyFood.transform),
                "ButtonDeagreeText", Txt("ButtonBack", buyFood.transform), "ItemFoodsImage", Img("ItemFoods", buyFood.transform),
                "BuyFood", buyFood);

            Add<ManagerFoods>(Obj("ManagerFoods"), "numberFoodText", numberFoodText);
            Obj("ManagerCrop").AddComponent<ManagerCrop>();
            GameObject managerTree = Obj("ManagerTree");
            Add<ManagerTree>(managerTree, "parentTree", Parents("Tree", Prefabs.Trees.Data.Length, managerTree.transform));
            GameObject managerBreed = Obj("ManagerBreed");
            Add<ManagerBreed>(managerBreed, "parentBreed", Parents("Breed", numberBreed, managerBreed.transform));
            GameObject managerDecorate = Obj("ManagerDecorate");
            Add<ManagerDecorate>(managerDecorate, "parentDRC", Parents("Decorate", Prefabs.Decorates.Data.Length, managerDecorate.transform));

            // House.
            GameObject house = Obj("House", null, -5, 2);
            SpriteRenderer houseSR = Sr(house, Spr("House 1"));
            Add<ManagerHouse>(house, "spHouse", houseSR, "sprHouse", new Sprite[] { Spr("House 1"), Spr("House 2"), Spr("House 3"), Spr("House 4") },
                "levelHouse", new int[] { 0, 2, 4, 6 }, "orderPro", new OrderPro[] { Order(house, houseSR, 0) });

            // Land plots and their dialogs.
            GameObject wild = Obj("ManagerWild");
            GameObject[] plot = new GameObject[4];
            for (int i = 0; i < plot.Length; i++)
            {
                plot[i] = Obj("Plot " + i, wild.transform, -5 + i, -3);
                Sr(plot[i], Spr("Plot"));
                Box(plot[i], 1, 1);
                Add<Plot>(plot[i], "idPlot", i);
            }
            GameObject comfirm = Panel("Comfirm", ui, false);
            GameObject note = Panel("Note", ui, false);
            Add<ManagerWild>(wild, "IconUnlock", Spr("Unlock land"), "TitleText", Txt("Title", comfirm.transform),
                "DecriptionText", Txt("Decription", comfirm.transform), "CoinBuyPlotText", Txt("CoinBuyPlot", comfirm.transform),
                "ButtonConfirmText", Txt("ButtonConfirm", comfirm.transform), "ButtonBackText", Txt("ButtonBack", comfirm.transform),
                "Comfirm", comfirm, "PurchasePlot", new int[] { 100, 150, 200, 300 }, "LevelUnlock", new int[] { 1, 1, 2, 3 }, "Plot", plot,
                "TitleNoteText", Txt("Title", note.transform), "InformationNoteText", Txt("Information", note.transform),
                "ConfirmNoteText", Txt("ButtonConfirm", note.transform), "Note", note);

            // Notices and the reward video dialog.
            GameObject notification = Obj("Notification", ui);
            GameObject between = Panel("NotificationBetween", notification.transform, false);
            GameObject below = Panel("NotificationBelow", notification.transform, false);
            Add<Notification>(notification, "Betweentext", Txt("Text", between.transform), "Belowtext", Txt("Text", below.transform),
                "NotificationBetween", between, "NotificationBelow", below);
            GameObject reward = Obj("RewardVideoAd", ui);
            GameObject question = Panel("Question", reward.transform, false);
            GameObject congretulate = Panel("Congretulate", reward.transform, false);
            GameObject fail = Panel("Fail", reward.transform, false);
            Add<RewardVideoAd>(reward, "QuestionRewardText", Txt("Title", question.transform), "QuestionDescribeText", Txt("Describe", question.transform),
                "ButtonYesText", Txt("ButtonYes", question.transform), "ButtonBackText", Txt("ButtonBack", question.transform),
                "CongretulateTitleText", Txt("Title", congretulate.transform), "CongretulateDescribeText", Txt("Describe", congretulate.transform),
                "ButtonConfirmText", Txt("ButtonConfirm", congretulate.transform), "FailText", Txt("Title", fail.transform),
                "FailDecribeText", Txt("Describe", fail.transform), "ButtonFailText", Txt("ButtonFail", fail.transform),
                "Question", question, "Congretulate", congretulate, "Fail", fail);

            // Map tiles, forest trees, Change.
            GameObject map = Obj("Map");
            for (int x = -8; x <= 8; x++)
            {
                for (int y = -6; y <= 6; y++)
                {
                    GameObject tile = At(Obj("Map " + x + " " + y, map.transform), x, y, 1);
                    tile.tag = "Maps";
                    Box(tile, 1, 1);
                    tile.AddComponent<Maps>();
                }
            }
            GameObject forest = Obj("Forest");
            for (int i = 0; i < 3; i++)
            {
                GameObject tree = Obj("ForsestTree " + i, forest.transform, 3 + i, -3);
                SpriteRenderer treeSR = Sr(tree, Spr("Forest tree"));
                Box(tree, 1, 1);
                Add<ForsestTree>(tree, "idWild", i, "sprWild", new OrderPro[] { Order(tree, treeSR, 0) });
            }
            GameObject change = Obj("Change", null, 5, 2);
            SpriteRenderer changeSR = Sr(change, Spr("Change"));
            Box(change, 1, 1);
            GameObject[] changeGroup = new GameObject[3];
            for (int i = 0; i < changeGroup.Length; i++)
            {
                changeGroup[i] = Panel("Look " + i, change.transform, i == 0);
                Sr(changeGroup[i], Spr("Change look " + (i + 1)));
            }
            Add<Change>(change, "sprRenderer", changeSR, "ChangeGroup", changeGroup);
        }

        static GameObject At(GameObject go, float x, float y, float z)
        {
            go.transform.localPosition = new Vector3(x, y, z);
            return go;
        }

        static GameObject Panel(string name, Transform parent, bool active)
        {
            GameObject go = Obj(name, parent);
            go.SetActive(active);
            return go;
        }

        static OrderPro Order(GameObject parent, SpriteRenderer sr, int order)
        {
            OrderPro orderPro = new OrderPro();
            Set(orderPro, "parent", parent);
            orderPro.SprRenderer = new SpriteRenderer[] { sr };
            orderPro.order = order;
            return orderPro;
        }

        static DetailProduct[] Rows(string name, int count, Transform parent)
        {
            DetailProduct[] rows = new DetailProduct[count];
            for (int i = 0; i < count; i++)
            {
                Transform row = Obj(name + " " + i, parent).transform;
                rows[i] = new DetailProduct();
                rows[i].CoinText = Txt("Coin", row);
                rows[i].IconImage = Img("Icon", row, "Lock");
            }
            return rows;
        }

        static Transform[] Parents(string name, int count, Transform manager)
        {
            Transform[] parents = new Transform[count];
            for (int i = 0; i < count; i++)
            {
                parents[i] = Obj(name + " " + i, manager).transform;
            }
            return parents;
        }
    }
}
