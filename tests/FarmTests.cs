using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Jobs J6-J12, J16, J17, J19-J21, J23 and J25 played in the Game scene, and the rules they
    /// rest on. Tiles lie at whole x, y; plots at (-5..-2, -3); forest trees at (3..5, -3); Change
    /// at (5, 2); the seed tool puts wheat 1.2 left of and 1 above the tapped field.
    /// </summary>
    public class FarmTests : World
    {
        /// <summary>
        /// The x of the six field tiles along y = 0, from left to right; Farm, Crop and J7 walk
        /// them in this order.
        /// </summary>
        static readonly int[] Row = { -2, -1, 0, 1, 2, 3 };

        [Fact]
        public void J6_CoinsStartAt200AndEverySpendAndGainShowsAndSaves()
        {
            ToGame();
            Assert.Equal("200", Coins());
            Assert.Equal(200, PlayerPrefs.GetInt("Coin"));
            // The first tap on an empty tile puts down a field preview and the second builds it
            // for 20 coins, 200 to 180.
            Tap(0, 0);
            Tap(0, 0);
            Assert.Equal("180", Coins());
            Assert.Equal(180, PlayerPrefs.GetInt("Coin"));
            // 4.5 s outlasts the roughly 4 s build seen in J10; then a tap opens the seed tool,
            // and dragging the wheat onto the field plants it for 2 coins, 180 to 178.
            Engine.Wait(4.5f);
            Tap(0, 0);
            Drag(V(-1.2f, 1), V(0, 0));
            Assert.Equal("178", Coins());
            // After 15.5 s the wheat is ripe, and the harvest tap pays 6, 178 to 184, which is
            // saved at once.
            Engine.Wait(15.5f);
            Tap(0, 0);
            Assert.Equal("184", Coins());
            Assert.Equal(184, PlayerPrefs.GetInt("Coin"));

            // Restart then ToGame is a fresh run over the same PlayerPrefs, so the saved 184 comes
            // back.
            Restart();
            ToGame();
            Assert.Equal("184", Coins());
        }

        [Fact]
        public void J7_HarvestsFillTheBarLevelUpsListTheUnlocksAndConfirmUpgradesTheHouse()
        {
            ToGame();
            // Six fields cost 120, leaving 80; one drag from the wheat across the row plants all
            // six for 12, and 15.5 s ripens them.
            Farm();
            Tap(-2, 0);
            Drag(V(-3.2f, 1), V(-2, 0), V(3, 0));
            Engine.Wait(15.5f);
            Assert.Equal("0/30", Exp());
            // Each harvest gives 5 experience: five harvests make 25 of the 30 needed at level 1,
            // not yet a level-up.
            for (int i = 0; i < 5; i++)
            {
                Tap(Row[i], 0);
            }
            Assert.Equal("25/30", Exp());
            Assert.Equal(25f / 30, Find("ContentExperience").GetComponent<Image>().fillAmount, 3);
            Assert.False(Shown("LevelUp"));

            // The sixth harvest reaches 30: level 2 starts at 0 of 45, the bar empties, a sound
            // plays and the panel lists these twelve unlocks in this order.
            Tap(3, 0);
            Assert.Equal("2", Say("ManagerEXP", "LevelText"));
            Assert.Equal("0/45", Exp());
            Assert.Equal(0f, Find("ContentExperience").GetComponent<Image>().fillAmount);
            Assert.True(Shown("LevelUp"));
            Assert.False(Under("LevelUp", "Decription").activeSelf);
            Assert.Equal(new[]
            {
                "Duck pen", "Rabbit hutch", "Duck feed", "Rabbit feed", "Banana tree", "Mango tree",
                "Bench", "Scarecrow", "Haystack", "Carrot seed", "Unlock land", "Unlock land"
            }, NewItems());
            Assert.Contains("sound: OnLvUp", Engine.Log);
            Live<ManagerEXP>().ButtonConfirm();
            Engine.Frame();
            Assert.False(Shown("LevelUp"));
            Assert.Empty(NewItems());
            Assert.Equal("House 1", Sprite("House"));

            // Two more crops give 60 experience: 45 of it takes level 2 to 3 and 15 of 60 remain.
            Crop();
            Crop();
            Assert.Equal("3", Say("ManagerEXP", "LevelText"));
            Assert.Equal("15/60", Exp());
            Assert.Equal(new[]
            {
                "Pigsty", "Goat pen", "Pig feed", "Goat feed", "Lemon tree", "Peach tree",
                "Mailbox", "Well", "Sunflowers", "Tomato seed", "Unlock land"
            }, NewItems());
            Live<ManagerEXP>().ButtonConfirm();
            Assert.Equal("House 2", Sprite("House"));
        }

        [Fact]
        public void J8_ShopLocksTheCameraSwitchesTabsTellsLockedLevelsAndBuyingEntersPlacement()
        {
            ToGame();
            ManagerShop shop = Live<ManagerShop>();
            Transform cam = Camera.main.transform;
            shop.ButtonOpenShop();
            Assert.True(Shown("Shop"));
            Assert.False(Shown("ShopButton"));
            // With the shop open a drag leaves the camera where it is.
            Drag(V(0, 0), V(2, 0));
            Assert.Equal(0f, cam.position.x);
            shop.ButtonCloseShop();
            Assert.False(Shown("Shop"));
            Assert.True(Shown("ShopButton"));

            shop.ButtonOpenShop();
            Assert.True(Shown("Kind 1"));
            // ButtonKind(3) swaps the visible list and marks its tab sprite selected; item 2 shows
            // Lock, and buying it only raises a notice while the shop stays open.
            shop.ButtonKind(3);
            Assert.False(Shown("Kind 1"));
            Assert.True(Shown("Kind 3"));
            Assert.Equal("Tab Cages", Sprite("Tab 1"));
            Assert.Equal("Tab Trees selected", Sprite("Tab 3"));
            Assert.Equal("40", Say("Tree 0", "Coin"));
            Assert.Equal("Lock", Say("Tree 2", "Coin"));
            shop.ButtonBuy(2);
            Assert.Equal("Banana tree unlock when you reach level 2", Notice());
            Assert.True(Shown("Shop"));

            // Buying an unlocked item closes the shop and its button and enters placement, where
            // the delete button becomes a back button.
            shop.ButtonBuy(0);
            Assert.False(Shown("Shop"));
            Assert.False(Shown("ShopButton"));
            Assert.Equal("Apple tree", Sprite("ItemBuy"));
            Assert.Equal("Button back", Sprite("ButtonDelete"));
            // A drag on the empty map pans the camera opposite to the pointer, to x = -1, yet the
            // next tap still drops the preview at world (0, 0).
            Drag(V(0, 0), V(1, 0));
            Assert.Equal(-1f, cam.position.x, 3);
            Tap(0, 0);
            Assert.NotNull(Item("Apple tree preview", 0, 0));
        }

        [Fact]
        public void J9_FoodDialogCountsFromOneAgreeStocksAndChargesAndBackChangesNothing()
        {
            ToGame();
            ManagerShop shop = Live<ManagerShop>();
            shop.ButtonOpenShop();
            shop.ButtonKind(2);
            shop.ButtonBuy(0);
            Assert.True(Shown("BuyFood"));
            Assert.False(Shown("Shop"));
            Assert.Equal("Chicken feed", Say("BuyFood", "NameFoods"));
            // The dialog opens at one unit for 2 coins; minus at one only raises a notice and
            // changes nothing.
            Assert.Equal(("1", "2"), Food());
            shop.ButtonMinusFoods();
            Assert.Equal("You have reached the minimum purchase amount!", Notice());
            Assert.Equal(("1", "2"), Food());
            shop.ButtonAddFoods();
            shop.ButtonAddFoods();
            Assert.Equal(("3", "6"), Food());
            shop.ButtonMinusFoods();
            Assert.Equal(("2", "4"), Food());

            // Declining returns to the shop with no charge and no stock.
            shop.ButtonDisAgreeBuyFoods();
            Assert.False(Shown("BuyFood"));
            Assert.True(Shown("Shop"));
            Assert.Equal("200", Coins());
            Assert.Equal("0", Say("Food 0", "Quantity"));

            // Reopening starts again at one unit; two units then cost 4, 200 to 196, and the stock
            // reads 2.
            shop.ButtonBuy(0);
            Assert.Equal(("1", "2"), Food());
            shop.ButtonAddFoods();
            shop.ButtonAgreeBuyFoods();
            Assert.False(Shown("BuyFood"));
            Assert.True(Shown("Shop"));
            Assert.Equal("196", Coins());
            Assert.Equal("2", Say("Food 0", "Quantity"));
        }

        [Fact]
        public void J10_PreviewsMoveTileToTileAndBuildOnFreeTilesOnly()
        {
            ToGame();
            Tap(0, 0);
            Assert.NotNull(Item("Field preview", 0, 0));
            // Dragging a preview moves it in whole tiles to the tile under the end point.
            Drag(V(0, 0), V(1, 1));
            Assert.NotNull(Item("Field preview", 1, 1));
            // The 20 coins go at once; the TimeWait bar about half full at 2 s shows a build of
            // about 4 s, and only after it is the field there, with bar and preview gone.
            Tap(1, 1);
            Assert.Equal("180", Coins());
            Image bar = Item("TimeWait", 1, 1).transform.GetChild(1).GetComponent<Image>();
            Engine.Wait(2);
            Assert.InRange(bar.fillAmount, 0.4f, 0.6f);
            Assert.Null(Item("Field", 1, 1));
            Engine.Wait(2.1f);
            Assert.Null(Item("TimeWait", 1, 1));
            Assert.Null(Item("Field preview", 1, 1));
            Assert.Equal(0, Item("Field", 1, 1).GetComponent<Field>().idSeri);

            ManagerShop shop = Live<ManagerShop>();
            shop.ButtonOpenShop();
            shop.ButtonBuy(0);
            Tap(-1, 1);
            Assert.NotNull(Item("Chicken coop preview", -1, 1));
            // 1.47 is within half a tile of x = 1, so the coop preview snaps onto the field's
            // tile, and building there is refused without charge.
            Drag(V(-1, 1), V(1.47f, 1));
            Assert.NotNull(Item("Chicken coop preview", 1, 1));
            Tap(1, 1);
            Assert.Equal("Not enought slot!", Notice());
            Assert.Equal("180", Coins());
            // On the free tile the coop is built for 60, 180 to 120; ButtonDelete ends placement,
            // then Place builds an apple tree for 40 and a flower pot for 10, down to 70.
            Drag(V(1, 1), V(-1, 1));
            Tap(-1, 1);
            Assert.Equal("120", Coins());
            shop.ButtonDelete();
            Place(3, 0, -1, -1);
            Place(4, 0, 2, -1);
            Assert.Equal("70", Coins());
            // 6.5 s covers every build here; each kind numbers its own items, so each first one
            // holds serial 0, a coop's on its child 0.
            Engine.Wait(6.5f);
            Assert.Equal(0, Item("Chicken coop", -1, 1).transform.GetChild(0).GetComponent<Breed>().idSeri);
            Assert.Equal(0, Item("Apple tree", -1, -1).GetComponent<Tree>().idSeri);
            Assert.Equal(0, Item("Flower pot", 2, -1).GetComponent<Decorate>().idSeri);
        }

        [Fact]
        public void J11_RemoveModeTakesEveryKindAwayFreesItsSerialAndBackCancelsAPendingItem()
        {
            ToGame();
            ManagerShop shop = Live<ManagerShop>();
            shop.ButtonOpenShop();
            shop.ButtonKind(4);
            shop.ButtonBuy(0);
            Tap(1, 1);
            Assert.NotNull(Item("Flower pot preview", 1, 1));
            // During placement ButtonDelete cancels the pending item; one frame later its preview
            // is gone and a tap on that tile gives an ordinary field preview.
            shop.ButtonDelete();
            Engine.Frame();
            Assert.Null(Item("Flower pot preview", 1, 1));
            Tap(1, 1);
            Assert.NotNull(Item("Field preview", 1, 1));

            Tap(0, 0);
            Tap(0, 0);
            Place(1, 0, -1, 1);
            Place(3, 0, -1, -1);
            Place(4, 0, 2, -1);
            Engine.Wait(6.5f);
            // Outside placement ButtonDelete enters car mode: the buy image shows the car, the
            // button shows back and the shop button hides.
            shop.ButtonDelete();
            Assert.Equal("Car", Sprite("ItemBuy"));
            Assert.Equal("Button back", Sprite("ButtonDelete"));
            Assert.False(Shown("ShopButton"));
            // In car mode each tap removes what stands on the tile, forest tree included, and
            // refunds nothing, so coins stay at 70.
            Tap(0, 0);
            Tap(-1, 1);
            Tap(-1, -1);
            Tap(2, -1);
            Tap(3, -3);
            Tap(1, 2);
            Assert.Null(Item("Field", 0, 0));
            Assert.Null(Item("Chicken coop", -1, 1));
            Assert.Null(Item("Apple tree", -1, -1));
            Assert.Null(Item("Flower pot", 2, -1));
            Assert.Null(Find("ForsestTree 0"));
            Assert.Null(Find("Field preview(Clone)"));
            Assert.Equal("70", Coins());

            // A second ButtonDelete leaves car mode; a new coop and flower pot get serial 0 again,
            // freed by the removals, and use up the last 70 (60 plus 10).
            shop.ButtonDelete();
            Assert.Equal("Field", Sprite("ItemBuy"));
            Assert.Equal("Button car", Sprite("ButtonDelete"));
            Assert.True(Shown("ShopButton"));
            Place(1, 0, 0, 1);
            Place(4, 0, 1, 1);
            Engine.Wait(6.5f);
            Assert.Equal(0, Item("Chicken coop", 0, 1).transform.GetChild(0).GetComponent<Breed>().idSeri);
            Assert.Equal(0, Item("Flower pot", 1, 1).GetComponent<Decorate>().idSeri);
            Assert.Equal("0", Coins());
        }

        [Fact]
        public void J12_HeldItemsDragToFreeTilesAndKeepThemButGoBackFromAnOccupiedOne()
        {
            ToGame();
            Tap(0, 0);
            Tap(0, 0);
            Place(1, 0, -2, 1);
            Place(3, 0, -2, -1);
            Place(4, 0, 2, -1);
            Engine.Wait(6.5f);

            // Holding a built item shows the TimeMove bar by 0.3 s and hides it by 0.7 s, once the
            // item has lifted.
            Engine.Press(V(0, 0));
            Engine.Wait(0.3f);
            Assert.True(Shown("TimeMove"));
            Engine.Wait(0.4f);
            Assert.False(Shown("TimeMove"));
            Engine.Release();

            string[] names = { "Field", "Chicken coop", "Apple tree", "Flower pot" };
            Vector2[] from = { V(0, 0), V(-2, 1), V(-2, -1), V(2, -1) };
            Vector2[] to = { V(0, 2), V(-3, 1), V(-3, -1), V(2, -2) };
            // Each item is moved to a free tile and stays there.
            for (int i = 0; i < names.Length; i++)
            {
                Hold(from[i], to[i]);
                Assert.NotNull(Item(names[i], to[i].x, to[i].y));
            }
            // Each item is then dropped 0.47 off the next item's tile, which snaps onto that
            // occupied tile; it goes back to its own tile with the same sorting order. The index
            // wraps, so the last item targets the first.
            for (int i = 0; i < names.Length; i++)
            {
                Vector2 other = to[(i + 1) % names.Length];
                int depth = Depth(Item(names[i], to[i].x, to[i].y));
                Hold(to[i], V(other.x + 0.47f, other.y));
                Assert.NotNull(Item(names[i], to[i].x, to[i].y));
                Assert.Equal(depth, Depth(Item(names[i], to[i].x, to[i].y)));
            }

            // The moved positions survive a restart.
            Restart();
            ToGame();
            for (int i = 0; i < names.Length; i++)
            {
                Assert.NotNull(Item(names[i], to[i].x, to[i].y));
            }

            // With the pointer released at x = 9 the apple tree ends at x = 8, and no error line
            // is logged.
            Hold(to[2], V(9, -1));
            Assert.NotNull(Item("Apple tree", 8, -1));
            Assert.DoesNotContain(Engine.Log, line => line.StartsWith("error"));
        }

        [Fact]
        public void J16_PlotsTellTheirLevelThenSellAtTheirPriceOnceAndForGood()
        {
            ToGame();
            ManagerWild wild = Live<ManagerWild>();
            // At level 1 the plot at (-3, -3) only shows a note that expanding opens at level 2.
            Tap(-3, -3);
            Assert.True(Shown("Note"));
            Assert.Equal("Expanding land feature will be unlocked when you reach level 2", Say("Note", "Information"));
            wild.ButtonConfirmNote();
            Assert.False(Shown("Note"));

            // Farm and one crop reach level 2 with 200 - 120 - 12 + 36 = 104 coins; the same plot
            // now names level 3.
            Farm();
            Crop();
            Live<ManagerEXP>().ButtonConfirm();
            Assert.Equal("104", Coins());
            Tap(-3, -3);
            Assert.Equal("You will able to open a new land slot when reach level: 3", Say("Note", "Information"));
            wild.ButtonConfirmNote();
            // Plot 0 at (-5, -3) asks 100; back keeps it, while agree removes it after a frame and
            // leaves 4 coins.
            Tap(-5, -3);
            Assert.True(Shown("Comfirm"));
            Assert.Equal("100", Say("Comfirm", "CoinBuyPlot"));
            wild.ButtonBack();
            Assert.False(Shown("Comfirm"));
            Assert.NotNull(Find("Plot 0"));
            Tap(-5, -3);
            wild.ButtonAgree();
            Engine.Frame();
            Assert.Null(Find("Plot 0"));
            Assert.Equal("4", Coins());
            // Plot 1 asks 150, more than the 4 left, so agree only raises a notice and closes the
            // dialog.
            Tap(-4, -3);
            Assert.Equal("150", Say("Comfirm", "CoinBuyPlot"));
            wild.ButtonAgree();
            Engine.Frame();
            Assert.Equal("You don't have enough coins to buy more!", Notice());
            Assert.False(Shown("Comfirm"));
            Assert.NotNull(Find("Plot 1"));
            Assert.Equal("4", Coins());

            // A bought plot stays gone after a restart, and the unbought one is still there.
            Restart();
            ToGame();
            Assert.Null(Find("Plot 0"));
            Assert.NotNull(Find("Plot 1"));
        }

        [Fact]
        public void J17_ForestTreesAskForCarModeAndGoForGoodInIt()
        {
            ToGame();
            Tap(3, -3);
            Assert.Equal("Switch to car mode to remove the trees!", Notice());
            Assert.NotNull(Find("ForsestTree 0"));
            // Only car mode removes a forest tree; ForsestTree 0 stays gone after a restart, while
            // ForsestTree 1 is untouched.
            Live<ManagerShop>().ButtonDelete();
            Tap(3, -3);
            Assert.Null(Find("ForsestTree 0"));

            Restart();
            ToGame();
            Assert.Null(Find("ForsestTree 0"));
            Assert.NotNull(Find("ForsestTree 1"));
        }

        [Fact]
        public void J19_ACloudComesEveryThreeSecondsFromEitherSideAndGoesPastTheFarEdge()
        {
            ToGame();
            // ToGame leaves exactly one cloud; after 1 s it has moved 2 units toward the middle,
            // rightward if it began at negative x.
            GameObject first = Clouds().Single();
            Vector3 start = first.transform.position;
            float born = Time.time;
            Engine.Wait(1);
            Assert.Equal(start.x < 0 ? start.x + 2 : start.x - 2, first.transform.position.x, 3);

            HashSet<GameObject> seen = new HashSet<GameObject> { first };
            // Rounded so that it matches the exact -40 and 41 starts checked below; later clouds
            // are read on the frame they first appear.
            List<Vector2> starts = new List<Vector2> { V((float)System.Math.Round(start.x), start.y) };
            float gone = 0;
            while (gone == 0 && Time.time < born + 45)
            {
                Engine.Frame();
                // Destroyed objects compare equal to null, so this becomes the cloud's lifetime on
                // the frame it is destroyed.
                gone = first == null ? Time.time - born : 0;
                // HashSet.Add is true only for a cloud not yet seen, so each start is recorded
                // once.
                foreach (GameObject cloud in Clouds().Where(seen.Add))
                {
                    starts.Add(cloud.transform.position);
                }
            }
            // From x = -40 or 41 a cloud crosses 81 units at 2 a second in 40.5 s; one cloud at
            // start plus one every 3 s over that span gives 1 + 13 = 14.
            Assert.InRange(gone, 40.4f, 40.6f);
            Assert.Equal(14, starts.Count);
            Assert.Equal(new[] { -40f, 41f }, starts.Select(s => s.x).Distinct().OrderBy(x => x));
            Assert.All(starts, s => Assert.InRange(s.y, -24, 42));
            Assert.Equal(starts.Count, starts.Select(s => s.y).Distinct().Count());
        }

        [Fact]
        public void J20_ChangeShowsTheNextLookAndWraps()
        {
            // Tapping Change at (5, 2) shows Look 1, then 2, then 0 again, with exactly one of the
            // three active each time.
            ToGame();
            foreach (int look in new[] { 1, 2, 0 })
            {
                Tap(5, 2);
                for (int i = 0; i < 3; i++)
                {
                    Assert.Equal(i == look, Find("Look " + i).activeSelf);
                }
            }
        }

        [Fact]
        public void J21_DraggingTheMapPansUnlessTheShopADialogOrAnItemDragLocksIt()
        {
            ToGame();
            Transform cam = Camera.main.transform;
            // The camera moves by the drag's amount in the opposite direction, and the drag is not
            // taken as a tap, so no field preview appears.
            Drag(V(0, 0), V(1, 0.5f));
            Assert.Equal(-1f, cam.position.x, 3);
            Assert.Equal(-0.5f, cam.position.y, 3);
            Assert.Null(Find("Field preview(Clone)"));

            ManagerShop shop = Live<ManagerShop>();
            // With the shop open, and then with the plot note open, drags leave the camera at x =
            // -1.
            shop.ButtonOpenShop();
            Drag(V(0, 0), V(1, 0));
            Assert.Equal(-1f, cam.position.x, 3);
            shop.ButtonCloseShop();

            Tap(-3, -3);
            Drag(V(0, 0), V(1, 0));
            Assert.Equal(-1f, cam.position.x, 3);
            Live<ManagerWild>().ButtonConfirmNote();

            // A drag starting on a preview moves the preview to (2, 0) instead of the camera; a
            // later drag from the now empty (0, 0) pans again, to -2.
            Tap(0, 0);
            Drag(V(0, 0), V(2, 0));
            Assert.Equal(-1f, cam.position.x, 3);
            Assert.NotNull(Item("Field preview", 2, 0));

            Drag(V(0, 0), V(1, 0));
            Assert.Equal(-2f, cam.position.x, 3);
        }

        [Fact]
        public void Rule_APanStartingOnAnItemIsNoTap()
        {
            ToGame();
            Tap(0, 0);
            Tap(0, 0);
            Engine.Wait(4.5f);
            // A slow drag that starts on the built field pans by 1 and opens no seed tool; one
            // from an empty tile pans further and places no preview.
            SlowDrag(V(0, 0), 1);
            Assert.Equal(-1f, Camera.main.transform.position.x, 3);
            Assert.False(Find("ToolCrops").activeSelf);
            SlowDrag(V(1, 1), 1);
            Assert.Equal(-2f, Camera.main.transform.position.x, 3);
            Assert.Null(Find("Field preview(Clone)"));
            // In car mode a plain drag pans to -3 and a slow drag from the field pans to -4, both
            // leaving the field; only the last tap removes it.
            Live<ManagerShop>().ButtonDelete();
            Drag(V(0, 0), V(1, 0));
            SlowDrag(V(0, 0), 1);
            Assert.Equal(-4f, Camera.main.transform.position.x, 3);
            Assert.NotNull(Find("Field(Clone)"));
            Tap(0, 0);
            Assert.Null(Find("Field(Clone)"));
        }

        [Fact]
        public void J23_NoticesShowForOneAndAHalfSecondsAndANewOneRestartsTheTime()
        {
            ToGame();
            // The forest-tree notice is still up after 1 s; a new notice replaces it and restarts
            // its 1.5 s, so it shows at 1.4 s and is gone by 1.6 s.
            Tap(3, -3);
            Engine.Wait(1);
            Assert.NotNull(Notice());
            Live<ManagerShop>().ButtonOpenShop();
            Live<ManagerShop>().ButtonBuy(1);
            Assert.Equal("Duck pen unlock when you reach level 2", Notice());
            Engine.Wait(1.4f);
            Assert.NotNull(Notice());
            Engine.Wait(0.2f);
            Assert.Null(Notice());

            // Notification.Between keeps the same timing: a second message sent at 1 s stays a
            // full 1.5 s from then.
            Notification notification = Live<Notification>();
            notification.Between("One");
            Engine.Wait(1);
            notification.Between("Two");
            Assert.Equal("Two", Say("NotificationBetween", "Text"));
            Engine.Wait(1.4f);
            Assert.True(Shown("NotificationBetween"));
            Engine.Wait(0.2f);
            Assert.False(Shown("NotificationBetween"));
        }

        [Fact]
        public void J25_ToolPanelsScaleWithTheCameraSize()
        {
            ToGame();
            Tap(0, 0);
            Tap(0, 0);
            Engine.Wait(4.5f);
            GameObject tool = Find("ToolCrops");
            // At the starting camera size the opened seed tool has scale 1; a tap on another tile
            // hides it.
            Tap(0, 0);
            Assert.True(tool.activeSelf);
            Assert.Equal(Vector3.one, tool.transform.localScale);
            Tap(2, 2);
            Assert.False(tool.activeSelf);

            // After five wheel notches down the reopened tool has scale 2, and Seed 1 lies 1.6
            // world units right of Seed 0.
            Engine.Scroll(-5);
            Tap(0, 0);
            Assert.True(tool.activeSelf);
            Assert.Equal(new Vector3(2, 2, 2), tool.transform.localScale);
            Assert.Equal(1.6f, Find("Seed 1").transform.position.x - Find("Seed 0").transform.position.x, 3);

            // The wheel still zooms while the shop is open; the two sizes read here differ by
            // 0.96, one notch.
            Live<ManagerShop>().ButtonOpenShop();
            Engine.Scroll(1);
            Assert.Equal(7.68f, Camera.main.orthographicSize, 3);
            Live<ManagerShop>().ButtonCloseShop();
            Engine.Scroll(1);
            Assert.Equal(6.72f, Camera.main.orthographicSize, 3);
        }

        [Fact]
        public void Rule_FreedSerialsComeBackLastFirstAndSurviveARestart()
        {
            ToGame();
            // Fields at (0, 0) and (1, 0) get serials 0 and 1 and the apple tree 0; field 0 is
            // removed before field 1, so 0 is freed first.
            Tap(0, 0);
            Tap(0, 0);
            Tap(1, 0);
            Tap(1, 0);
            Place(3, 0, -1, -1);
            Engine.Wait(4.5f);
            Live<ManagerShop>().ButtonDelete();
            Tap(0, 0);
            Tap(1, 0);
            Tap(-1, -1);

            // After a restart nothing remains, and new fields at x = 0, 1, 2 get 1, 0, 2: the last
            // serial freed comes back first, then a new one. Coins: 200 - 80 = 120, then 120 - 60
            // - 40 = 20.
            Restart();
            ToGame();
            Assert.DoesNotContain(Engine.Objects, go => go.GetComponent<Field>() != null || go.GetComponent<Tree>() != null);
            foreach (int x in new[] { 0, 1, 2 })
            {
                Tap(x, 0);
                Tap(x, 0);
            }
            Place(3, 0, -1, -1);
            Engine.Wait(4.5f);
            Assert.Equal(new[] { 1, 0, 2 }, new[] { 0, 1, 2 }.Select(x => Item("Field", x, 0).GetComponent<Field>().idSeri));
            Assert.Equal(0, Item("Apple tree", -1, -1).GetComponent<Tree>().idSeri);
            Assert.Equal("20", Coins());

            // As if twelve fences and two swings had been built: the next fence (kind 1, serial 12)
            // and swing (kind 11, serial 2) keep their own spots.
            PlayerPrefs.SetInt("NumberDCRNow1", 12);
            PlayerPrefs.SetInt("NumberDCRNow11", 2);
            PlayerPrefs.SetInt("StatusProDCR11", 1);
            PlayerPrefs.SetInt("Coin", 53);
            // Both are built, then looked up by name and tile after another restart.
            Restart();
            ToGame();
            Place(4, 1, 2, -2);
            Place(4, 11, -2, -2);
            Engine.Wait(4.5f);
            Restart();
            ToGame();
            Assert.NotNull(Item("Wooden fence", 2, -2));
            Assert.NotNull(Item("Swing", -2, -2));
        }

        [Fact]
        public void Rule_AnOccupiedTileRefusesEveryEntryAndARunningBuildOccupiesItsTile()
        {
            ToGame();
            // The field at (0, 0) is still building while the preview from (1, 0) is dropped at
            // 0.47, which snaps onto (0, 0); the tap there is refused twice without charge.
            Tap(0, 0);
            Tap(0, 0);
            Tap(1, 0);
            for (int i = 0; i < 2; i++)
            {
                Drag(V(1, 0), V(0.47f, 0));
                Tap(0, 0);
                Assert.Equal("Not enought slot!", Notice());
                Assert.Equal("180", Coins());
                Drag(V(0, 0), V(1, 0));
            }
            Tap(1, 0);
            Assert.Equal("160", Coins());
            Engine.Wait(4.5f);

            // Once built, a field held and dropped onto the occupied tile goes back to (1, 0) both
            // times; dropped on the free (1, 1) it moves, and the field at (0, 0) stays.
            for (int i = 0; i < 2; i++)
            {
                Hold(V(1, 0), V(0.47f, 0));
                Assert.NotNull(Item("Field", 1, 0));
            }
            Hold(V(1, 0), V(1, 1));
            Assert.NotNull(Item("Field", 1, 1));
            Assert.NotNull(Item("Field", 0, 0));
        }

        [Fact]
        public void Rule_CoinChecksAllowTheWholeBalanceAndNotOneCoinMore()
        {
            ToGame();
            ManagerShop shop = Live<ManagerShop>();
            shop.ButtonOpenShop();
            shop.ButtonKind(2);
            shop.ButtonBuy(0);
            // Feed is 2 a unit: 100 units cost the whole 200 with no notice, while a 101st is
            // refused and the count stays at 100.
            for (int i = 0; i < 99; i++)
            {
                shop.ButtonAddFoods();
            }
            Assert.Equal(("100", "200"), Food());
            Assert.Null(Notice());
            shop.ButtonAddFoods();
            Assert.Equal("You don't have enough coins to buy more!", Notice());
            Assert.Equal(("100", "200"), Food());
            // 70 units cost 140, leaving 60, exactly the coop's price, so building it leaves 0.
            for (int i = 0; i < 30; i++)
            {
                shop.ButtonMinusFoods();
            }
            shop.ButtonAgreeBuyFoods();
            Assert.Equal("60", Coins());

            shop.ButtonKind(1);
            shop.ButtonBuy(0);
            Tap(0, 0);
            Tap(0, 0);
            Assert.Equal("0", Coins());
            // Still placing but with 0 coins, a tap refuses a second coop and puts down no
            // preview.
            Tap(1, 1);
            Assert.Equal("You don't enough coin!", Notice());
            Assert.Null(Item("Chicken coop preview", 1, 1));

            shop.ButtonDelete();
            shop.ButtonOpenShop();
            shop.ButtonKind(4);
            // Each 1.6 s wait outlasts the 1.5 s notice, so the notice read next is a new one; the
            // pot and the feed are refused, the shop stays and no food dialog opens.
            Engine.Wait(1.6f);
            shop.ButtonBuy(1);
            Assert.Equal("You don't enough coin!", Notice());
            Assert.True(Shown("Shop"));
            Assert.Equal("Field", Sprite("ItemBuy"));
            shop.ButtonKind(2);
            Engine.Wait(1.6f);
            shop.ButtonBuy(0);
            Assert.Equal("You don't enough coin!", Notice());
            Assert.False(Shown("BuyFood"));
            Assert.Equal("0", Coins());
        }

        // Six fields in a row at y = 0, built.
        static void Farm()
        {
            // Six tap pairs cost 120 coins; 4.5 s covers the roughly 4 s builds.
            foreach (int x in Row)
            {
                Tap(x, 0);
                Tap(x, 0);
            }
            Engine.Wait(4.5f);
        }

        // Wheat over the six fields, ripe and harvested: 30 experience, 36 coins for 12.
        static void Crop()
        {
            Tap(-2, 0);
            // The drag from the wheat passes the first field and runs along the row to x = 3;
            // after 15.5 s each field is tapped to harvest.
            Drag(V(-3.2f, 1), V(-2, 0), V(3, 0));
            Engine.Wait(15.5f);
            foreach (int x in Row)
            {
                Tap(x, 0);
            }
        }

        static void Drag(params Vector2[] path)
        {
            // No waits between the moves; only the first point is pressed and only the last
            // released.
            Engine.Press(path[0]);
            foreach (Vector2 point in path.Skip(1))
            {
                Engine.Move(point);
            }
            Engine.Release();
        }

        // Presses and moves the pointer dx units right on screen in twenty frames, each step under
        // the game's tap tests.
        static void SlowDrag(Vector2 from, float dx)
        {
            Engine.Press(from);
            Vector2 start = Camera.main.transform.position;
            for (int i = 1; i <= 20; i++)
            {
                // Adding how far the camera has moved since the press keeps the pointer moving dx
                // on screen while the pan shifts the world under it.
                Engine.Move(from + V(dx * i / 20f, 0) + ((Vector2)Camera.main.transform.position - start));
            }
            Engine.Release();
        }

        // Holds a placed item until it lifts, then drags it.
        static void Hold(Vector2 from, Vector2 to)
        {
            Engine.Press(from);
            // 0.7 s is past the point by which J12 finds the TimeMove bar done, so the item is
            // lifted before it moves.
            Engine.Wait(0.7f);
            Engine.Move(to);
            Engine.Release();
        }

        static GameObject Item(string name, float x, float y)
        {
            // Placed items are clones named with (Clone); this gives the first within 0.01 units
            // of the tile, or null.
            return Engine.Objects.FirstOrDefault(go => go.name == name + "(Clone)"
                && Vector2.Distance(go.transform.position, V(x, y)) < 0.01f);
        }

        /// <summary>
        /// The sorting order of an item's sprite, or of a pen's house on its child 0.
        /// </summary>
        static int Depth(GameObject item)
        {
            return (item.GetComponent<SpriteRenderer>() ?? item.transform.GetChild(0).GetComponent<SpriteRenderer>()).sortingOrder;
        }

        static List<GameObject> Clouds()
        {
            return Engine.Objects.Where(go => go.GetComponent<Cloud>() != null).ToList();
        }

        static List<string> NewItems()
        {
            return Engine.Objects.Where(go => go.name == "NewItemENG(Clone)").Select(go => go.GetComponent<Image>().sprite.name).ToList();
        }

        static GameObject Under(string parent, string name)
        {
            // First throws InvalidOperationException when no object matches both names.
            return Engine.Objects.First(go => go.name == name && go.transform.parent?.name == parent);
        }

        static string Say(string parent, string name)
        {
            return Under(parent, name).GetComponent<Text>().text;
        }

        static string Sprite(string name)
        {
            GameObject go = Find(name);
            // UI objects carry an Image; objects on the map fall back to their SpriteRenderer.
            return go.GetComponent<Image>()?.sprite.name ?? go.GetComponent<SpriteRenderer>().sprite.name;
        }

        static bool Shown(string name)
        {
            // activeSelf only: an object switched on under a hidden parent still counts as shown.
            return Find(name).activeSelf;
        }

        static Vector2 V(float x, float y)
        {
            return new Vector2(x, y);
        }

        static string Exp()
        {
            return Say("ManagerEXP", "ExperienceText");
        }

        static string Coins()
        {
            return Say("ManagerCoin", "CoinText");
        }

        static string Notice()
        {
            // null while the bottom notification is hidden, so a test can assert that no notice is
            // up.
            return Shown("NotificationBelow") ? Say("NotificationBelow", "Text") : null;
        }

        static (string, string) Food()
        {
            return (Say("BuyFood", "AmountFoods"), Say("BuyFood", "CoinBuyFoods"));
        }
    }
}
