/*
 * Drives the game the way a player would and asserts on scene objects, saved PlayerPrefs values
 * and the Engine log. Each test calls ToGame first, and every scene lookup below assumes it has
 * run. Input helpers turn coordinate lists into press, move and release sequences. Wait helpers
 * step frames until a build finishes or a sprite ripens. Save and resume is simulated by rewriting
 * saved "TimeLast" timestamps before Restart and ToGame, so those edits must come before the
 * restart to take effect.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Crops, trees, pens and animals, the reward video, save and resume, and Vietnamese texts, as
    /// the player drives them. A field is built on an idle tile; its seed tool shows seed i at
    /// field + ((i % 4 - 1.5) * 0.8, 1 + (i / 4) * 0.8). A pen at (0, 0) opens its food icon at
    /// (-2.3, 1), its harvest icon at (-1.5, 1) and its animal icon at (1, 1); its first two animals
    /// stand at (-0.22, 0.2) and (0.22, 0.2).
    /// </summary>
    public class GrowTests : World
    {
        [Fact]
        public void J13_SeedDraggedOverTwoFieldsPlantsBothTheyGrowInStagesAndARipeOnePaysOnTap()
        {
            ToGame();
            BuildField(0, 0);
            BuildField(1, 0);
            Tap(0, 0);
            Assert.True(Find("ToolCrops").activeSelf);
            // Seed i sits at x = (i % 4 - 1.5) * 0.8: seed 0 is at (-1.2, 1) and the locked seed 2
            // is at (0.4, 1). That is why the drag that follows from (0.4, 1) plants nothing.
            Assert.Equal("Wheat seed", Find("Seed 0").GetComponent<SpriteRenderer>().sprite.name);
            Assert.Equal("Seed locked", Find("Seed 2").GetComponent<SpriteRenderer>().sprite.name);
            Drag(0.4f, 1, 0, 0);
            Assert.Null(Renderer("Crop", 0, 0).sprite);

            // One press on seed 0 moves across both fields before release, so a single drag plants
            // two fields, each showing a "-1" popup and a Plant sound.
            Drag(-1.2f, 1, 0, 0, 1, 0);
            Assert.Equal("156", Coins());
            Assert.Equal("Wheat crop1", Renderer("Crop", 0, 0).sprite.name);
            Assert.Equal("Wheat crop1", Renderer("Crop", 1, 0).sprite.name);
            Assert.Equal(2, Engine.Objects.Count(go => go.name == "EatOne(Clone)" && go.GetComponent<Text>().text == "-1"));
            Assert.Equal(2, Engine.Log.Count(line => line == "sound: Plant"));
            Assert.False(Find("ToolCrops").activeSelf);

            Tap(0, 0);
            Assert.Equal("Wheat", Txt("Clock/NameClock"));
            Assert.Equal("15 sec", Txt("Clock/TimeLive"));
            // For a 15 s wheat crop, the stage flips once the time left is at most 3/4 (11.25 s)
            // and then 1/4 (3.75 s). So "12 sec" still shows crop1, "11 sec" shows crop2, "3 sec"
            // shows crop3 and "0 sec" shows crop4.
            Dictionary<string, string> seen = Stages(Renderer("Crop", 0, 0), "Wheat crop4");
            Assert.Equal("Wheat crop1", seen["12 sec"]);
            Assert.Equal("Wheat crop2", seen["11 sec"]);
            Assert.Equal("Wheat crop2", seen["4 sec"]);
            Assert.Equal("Wheat crop3", seen["3 sec"]);
            Assert.Equal("Wheat crop4", seen["0 sec"]);
            // The clock bar is full once the crop is ripe; the last argument compares to three
            // decimal places.
            Assert.Equal(1, Find("FillTime").GetComponent<Image>().fillAmount, 3);
            Assert.Equal("Sparkle", Renderer("TreeGrow(Clone)", 0, 0).sprite.name);
            // Both fields were planted in the same drag; the short wait lets the second one reach
            // ripeness too. Six Magic sounds match three stage changes on each of the two fields.
            Engine.Wait(0.2f);
            Assert.Equal("Wheat crop4", Renderer("Crop", 1, 0).sprite.name);
            Assert.Equal(6, Engine.Log.Count(line => line == "sound: Magic"));

            // A tap on a ripe field harvests it: the sprite clears, coins go from 156 to 162, and
            // experience reads 5/30.
            Tap(0, 0);
            Assert.Contains("sound: Harvest", Engine.Log);
            Assert.Null(Renderer("Crop", 0, 0).sprite);
            Assert.Equal("162", Coins());
            Assert.Equal("5/30", Txt("ManagerEXP/ExperienceText"));
        }

        [Fact]
        public void J14_TreeGrowsInThirdsPaysThreeTimesWhenRipeAndRegrowsInHalves()
        {
            ToGame();
            // Shop tab 3, item 0 places an apple tree at (2, 1); it starts at crop1.
            PlaceBuilt(3, 0, 2, 1);
            Assert.Equal("160", Coins());
            SpriteRenderer tree = Renderer("Apple tree(Clone)", 2, 1);
            Assert.Equal("Apple tree crop1", tree.sprite.name);
            Tap(2, 1);
            Assert.Equal("Apple tree", Txt("Clock/NameClock"));
            // The tree's countdown is 20 s, split in thirds: at most 13.33 s left gives crop2
            // (first seen at "13 sec"), and at most 6.67 s gives crop3 (first seen at "6 sec").
            Dictionary<string, string> seen = Stages(tree, "Apple tree crop4");
            Assert.Equal("Apple tree crop1", seen["14 sec"]);
            Assert.Equal("Apple tree crop2", seen["13 sec"]);
            Assert.Equal("Apple tree crop2", seen["7 sec"]);
            Assert.Equal("Apple tree crop3", seen["6 sec"]);
            Assert.Equal("Apple tree crop4", seen["0 sec"]);

            // Harvesting at once shows crop5 and raises coins from 160 to 164. The further payment
            // lands within the half-second wait, bringing coins to 172.
            Tap(2, 1);
            Assert.Equal("Apple tree crop5", tree.sprite.name);
            Assert.Equal("164", Coins());
            Engine.Wait(0.5f);
            Assert.Equal("172", Coins());
            Assert.Equal("6/30", Txt("ManagerEXP/ExperienceText"));

            // Regrowth runs 20 s again but changes stage at half: crop5 down to 11 s, crop6 from
            // 10 s, and back to ripe crop4 at 0.
            Tap(2, 1);
            Assert.Equal("20 sec", Txt("Clock/TimeLive"));
            seen = Stages(tree, "Apple tree crop4");
            Assert.Equal("Apple tree crop5", seen["11 sec"]);
            Assert.Equal("Apple tree crop6", seen["10 sec"]);
            Assert.Equal("Apple tree crop4", seen["0 sec"]);
        }

        [Fact]
        public void J15_PenSellsAnimalsTillFullFoodFeedsOneThatGetsReadyAndTheHarvestToolPays()
        {
            ToGame();
            // Shop tab 1, item 0 places a pen at (0, 0); BuyFood(2) then orders two units of food
            // 0.
            PlaceBuilt(1, 0, 0, 0);
            BuyFood(2);
            Assert.Equal("136", Coins());
            Tap(0, 0);
            Assert.True(Find("ToolCage 0").activeSelf);
            Assert.True(Find("ToolAnimal 0").activeSelf);
            Assert.Equal("2", Txt("Food 0/Quantity"));

            // Dragging the animal icon at (1, 1) onto the pen shows the chicken during the drag,
            // but the 15 coins (136 to 121) are only taken on release.
            Engine.Press(new Vector2(1, 1));
            Engine.Move(new Vector2(0, 0));
            Assert.True(Find("Chicken 0").activeSelf);
            Assert.Equal("136", Coins());
            Engine.Release();
            Assert.Equal("121", Coins());
            // Three more chickens at 15 each take coins from 121 to 76. With four animals the pen
            // is full, and the animal icon stays hidden even when the pen is tapped again.
            for (int i = 1; i < 4; i++)
            {
                Drag(1, 1, 0, 0);
            }
            Assert.Equal("76", Coins());
            Assert.True(Find("Chicken 3").activeSelf);
            Assert.False(Find("ToolAnimal 0").activeSelf);
            Tap(0, 0);
            Assert.True(Find("ToolCage 0").activeSelf);
            Assert.False(Find("ToolAnimal 0").activeSelf);

            // The food icon dropped at (-0.4, 0.45) feeds Chicken 0 only. Chicken 1 keeps its
            // "doi" animation, and the stock drops from 2 to 1.
            Drag(-2.3f, 1, -0.4f, 0.45f);
            Assert.Equal("an", Anim("Chicken 0"));
            Assert.Equal("doi", Anim("Chicken 1"));
            Assert.Equal("1", Txt("Food 0/Quantity"));
            // (-0.22, 0.2) is where the first animal stands; tapping it shows its 20 s countdown.
            Tap(-0.22f, 0.2f);
            Assert.Equal("Chicken", Txt("Clock/NameClock"));
            Assert.Equal("20 sec", Txt("Clock/TimeLive"));
            Engine.Wait(20);
            Assert.Equal("lo", Anim("Chicken 0"));
            Assert.Equal("Done", Txt("Clock/TimeLive"));

            // The harvest icon dropped on the ready chicken pays 12 (76 to 88) and returns it to
            // "doi".
            Drag(-1.5f, 1, -0.4f, 0.45f);
            Assert.Equal("doi", Anim("Chicken 0"));
            Assert.Equal("88", Coins());
            Assert.Equal("4/30", Txt("ManagerEXP/ExperienceText"));
        }

        [Fact]
        public void J18_VideoIsAskedPlayedAndConfirmedForTwoHundredCoins()
        {
            ToGame();
            RewardVideoAd reward = Live<RewardVideoAd>();
            // ButtonVideo only opens the Question panel; ButtonBack closes it without showing an
            // ad.
            reward.ButtonVideo();
            Assert.Equal("Do you agree watch video for gift?", Txt("Question/Describe"));
            reward.ButtonBack();
            Assert.False(Find("Question").activeSelf);

            reward.ButtonVideo();
            // After an ad that grants its reward, the coin text reads 200 and then 400 after
            // ButtonConfirm, and the last logged sound is Seccess.
            reward.ButtonAgree();
            Assert.False(Find("Question").activeSelf);
            Assert.Contains("ad: rewarded video shown", Engine.Log);
            Assert.Equal("sound: Seccess", Engine.Log.Last());
            Assert.Equal("Congratulations!", Txt("Congretulate/Title"));
            Assert.Equal("200", Coins());
            reward.ButtonConfirm();
            Assert.False(Find("Congretulate").activeSelf);
            Assert.Equal("400", Coins());

            // With AdsReward false, the ad is still shown and logged, but the Fail panel opens and
            // coins stay at 400.
            Engine.AdsReward = false;
            reward.ButtonVideo();
            reward.ButtonAgree();
            Assert.Equal(2, Engine.Log.Count(line => line == "ad: rewarded video shown"));
            Assert.True(Get("RewardVideoAd/Fail").activeSelf);
            Assert.Equal("Fail!", Txt("Fail/Title"));
            reward.ButtonFail();
            Assert.False(Get("RewardVideoAd/Fail").activeSelf);
            Assert.Equal("400", Coins());
            // The daily counter reads 8 after two shown videos, the unrewarded one included.
            Assert.Equal(8, MobileRewardVideoAd.ins.totalWatchDay);
        }

        [Fact]
        public void J22_FarmComesBackAfterARestartWithItsCountdownsShortenedByTheClosedTime()
        {
            ToGame();
            PlaceBuilt(1, 0, 0, 0);
            BuyFood(3);
            Tap(0, 0);
            Drag(1, 1, 0, 0);
            Drag(1, 1, 0, 0);
            // The second food drop at (0.4, 0.45) feeds the second chicken, so of the three units
            // bought, one is left.
            Drag(-2.3f, 1, -0.4f, 0.45f);
            Drag(-2.3f, 1, 0.4f, 0.45f);
            PlaceBuilt(3, 0, 3, 2);
            BuildField(3, 0);
            Tap(3, 0);
            Drag(1.8f, 1, 3, 0);
            string coins = Coins();
            // These are the countdown totals saved by the game, read before closing; later they
            // are compared with what is left after restart.
            int field = PlayerPrefs.GetInt("TimeLiveField00");
            int tree = PlayerPrefs.GetInt("TimeLiveTree00");
            int animal = PlayerPrefs.GetInt("TimeLiveAnimal0-0-0");
            // Each save is made 6 s older. The second chicken's save is made 30 s older, longer
            // than its 20 s countdown, so it comes back ready ("lo").
            Close("Field00", 6);
            Close("Tree00", 6);
            Close("Animal0-0-0", 6);
            Close("Animal0-0-1", 30);

            Restart();
            ToGame();
            Assert.Equal(coins, Coins());
            Assert.StartsWith("Wheat crop", Renderer("Crop", 3, 0).sprite.name);
            Assert.StartsWith("Apple tree crop", Renderer("Apple tree(Clone)", 3, 2).sprite.name);
            // Six closed seconds plus up to one more that may tick during restart give a
            // difference of 6 or 7.
            Assert.InRange(field - Left(3, 0), 6, 7);
            Assert.InRange(tree - Left(3, 2), 6, 7);
            Assert.InRange(animal - Left(-0.22f, 0.2f), 6, 7);
            Assert.Equal("an", Anim("Chicken 0"));
            Assert.Equal("lo", Anim("Chicken 1"));
            Assert.False(Find("Chicken 2").activeSelf);
            Assert.Equal("1", Txt("Food 0/Quantity"));
        }

        [Fact]
        public void J24_GameTextsAreVietnameseOnAVietnameseSystem()
        {
            // The culture is set before Engine.Reset and scene start, so the game reads it when it
            // starts; Engine output is sent to TextWriter.Null.
            CultureInfo.CurrentUICulture = new CultureInfo("vi-VN");
            Engine.Reset();
            Engine.Output = TextWriter.Null;
            Play.Scenes.Start();
            ToGame();
            ManagerShop shop = Live<ManagerShop>();
            shop.ButtonOpenShop();
            Assert.Equal("Chợ", Txt("Shop/Title"));
            Assert.Equal("Khóa", Txt("Cage 1/Coin"));
            shop.ButtonKind(2);
            // Buying item 1 of the food tab is refused below level 2 with a notice.
            shop.ButtonBuy(1);
            Assert.Equal("Thức ăn cho vịt mở khi đạt cấp độ 2", Notice());
            shop.ButtonBuy(0);
            Assert.Equal("Thức ăn cho gà", Txt("BuyFood/NameFoods"));
            Assert.Equal("ĐỒNG Ý", Txt("BuyFood/ButtonAgree"));
            // A food order opens at its minimum amount, so pressing minus at once gives the
            // minimum notice.
            shop.ButtonMinusFoods();
            Assert.Equal("Bạn đã đạt số lượng mua tối thiểu!", Notice());
            shop.ButtonDisAgreeBuyFoods();
            shop.ButtonCloseShop();
            Assert.Equal("Level up VN", Find("LevelUpImage").GetComponent<Image>().sprite.name);

            BuildField(0, 0);
            Tap(0, 0);
            Drag(-1.2f, 1, 0, 0);
            Tap(0, 0);
            Assert.Equal("Lúa mì", Txt("Clock/NameClock"));
            Assert.Equal("15 giây", Txt("Clock/TimeLive"));
            // (4, -3) holds a forest tree; tapping it in normal mode only shows a notice.
            Tap(4, -3);
            Assert.Equal("Chuyển sang chế độ xe dọn để loại bỏ cây rừng!", Notice());
            RewardVideoAd reward = Live<RewardVideoAd>();
            reward.ButtonVideo();
            Assert.Equal("Bạn đồng ý xem video để nhận quà?", Txt("Question/Describe"));
            reward.ButtonAgree();
            Assert.Equal("Chúc mừng!", Txt("Congretulate/Title"));
        }

        /// <summary>
        /// The stage a field or tree comes back with follows the time left once the closed time is
        /// taken off (crop 3/4 and 1/4, tree thirds, regrowth half), and one whose time ran out
        /// comes back ripe and pays.
        /// </summary>
        [Fact]
        public void CatchUp_RestoresTheStageForTheTimeLeftAndRipensWhatTheClosedTimeFinished()
        {
            ToGame();
            PlaceBuilt(3, 0, 2, 1);
            BuildField(0, 0);
            Tap(0, 0);
            Drag(-1.2f, 1, 0, 0);
            // The field totals 15 s and the tree 20 s. 11 s left is at most 11.25, giving wheat
            // crop2; 13 s left is at most 13.33, giving tree crop2.
            Reopen(("Field00", 11), ("Tree00", 13));
            Assert.Equal("Wheat crop2", Renderer("Crop", 0, 0).sprite.name);
            Assert.Equal("Apple tree crop2", Renderer("Apple tree(Clone)", 2, 1).sprite.name);
            // 3 s left is at most 3.75, giving wheat crop3; 6 s left is at most 6.67, giving tree
            // crop3.
            Reopen(("Field00", 3), ("Tree00", 6));
            Assert.Equal("Wheat crop3", Renderer("Crop", 0, 0).sprite.name);
            Assert.Equal("Apple tree crop3", Renderer("Apple tree(Clone)", 2, 1).sprite.name);
            // A negative time left dates the save past the end of the countdown, so both come back
            // ripe and can be harvested.
            Reopen(("Field00", -5), ("Tree00", -5));
            Assert.Equal("Wheat crop4", Renderer("Crop", 0, 0).sprite.name);
            Assert.Equal("Apple tree crop4", Renderer("Apple tree(Clone)", 2, 1).sprite.name);

            Tap(0, 0);
            Tap(2, 1);
            Engine.Wait(0.5f);
            Assert.Equal("156", Coins());
            Assert.Null(Renderer("Crop", 0, 0).sprite);
            // Regrowth of 20 s switches at half: 12 s left still shows crop5, 10 s left shows
            // crop6.
            Reopen(("Tree00", 12));
            Assert.Equal("Apple tree crop5", Renderer("Apple tree(Clone)", 2, 1).sprite.name);
            Reopen(("Tree00", 10));
            Assert.Equal("Apple tree crop6", Renderer("Apple tree(Clone)", 2, 1).sprite.name);
        }

        [Fact]
        public void Refusals_SeedAndAnimalNeedTheirPriceAndFeedingNeedsStock()
        {
            // The coin total is written before ToGame so the game loads it. Buying one chicken and
            // building a field then leave exactly 1 coin.
            PlayerPrefs.SetInt("Coin", 96);
            ToGame();
            PlaceBuilt(1, 0, 0, 0);
            Tap(0, 0);
            Drag(1, 1, 0, 0);
            BuildField(3, 0);
            Assert.Equal("1", Coins());

            Tap(0, 0);
            // Feeding with zero stock is refused with a notice; the chicken stays "doi" and the
            // stock stays 0.
            Drag(-2.3f, 1, -0.4f, 0.45f);
            Assert.Equal("Not enough food, you can buy more from the market!", Notice());
            Assert.Equal("doi", Anim("Chicken 0"));
            Assert.Equal("0", Txt("Food 0/Quantity"));
            Drag(1, 1, 0, 0);
            Assert.Equal("You don't enough coin!", Notice());
            Assert.False(Get("Chicken 1").activeSelf);
            Tap(3, 0);
            // The seed drag is refused for lack of coins, so the field stays empty and coins stay
            // at 1.
            Drag(1.8f, 1, 3, 0);
            Assert.Equal("You dont enough coin to buy seed", Notice());
            Assert.Null(Renderer("Crop", 3, 0).sprite);
            Assert.Equal("1", Coins());
        }

        [Fact]
        public void RewardVideo_TenViewsADayThenNoneLeftTellsSoTillANewDay()
        {
            ToGame();
            RewardVideoAd reward = Live<RewardVideoAd>();
            // Ten full ask, play and confirm rounds take coins to 2200.
            for (int i = 0; i < 10; i++)
            {
                reward.ButtonVideo();
                reward.ButtonAgree();
                reward.ButtonConfirm();
            }
            Assert.Equal("2200", Coins());
            // An eleventh request shows the "missed" notice without playing an ad, so the log
            // still holds ten.
            reward.ButtonVideo();
            reward.ButtonAgree();
            Assert.Equal("You have missed your gift of the day", Notice());
            Assert.Equal(10, Engine.Log.Count(line => line == "ad: rewarded video shown"));

            Restart();
            ToGame();
            // After a restart the daily limit still holds, so it must be saved; ButtonAgree is
            // called without ButtonVideo.
            Live<RewardVideoAd>().ButtonAgree();
            Assert.Equal("You have missed your gift of the day", Notice());

            // DateTime.Now.Day % 28 + 1 is always a day other than today. Day 5 gives 6, day 28
            // gives 1, and day 31 gives 4. So the saved day no longer matches, and a video plays
            // again.
            PlayerPrefs.SetInt("rerwardDayNow", DateTime.Now.Day % 28 + 1);
            Restart();
            ToGame();
            Live<RewardVideoAd>().ButtonAgree();
            Assert.Contains("ad: rewarded video shown", Engine.Log);
            Assert.True(Find("Congretulate").activeSelf);
        }

        [Fact]
        public void RewardVideo_WithNoAdReadyTellsAboutTheConnection()
        {
            // With Online false the agree press only shows the connection notice.
            Engine.Online = false;
            ToGame();
            RewardVideoAd reward = Live<RewardVideoAd>();
            reward.ButtonVideo();
            reward.ButtonAgree();
            Assert.Equal("You neet turn on connected to the internet!", Notice());
            Engine.Online = true;
            // Online but with no ad filled, a different notice appears, the Question panel stays
            // open, no ad is logged, and coins stay at 200.
            Engine.AdsFill = false;
            Restart();
            ToGame();
            reward = Live<RewardVideoAd>();
            reward.ButtonVideo();
            reward.ButtonAgree();
            Assert.Equal("Your internet connection is not stable!", Notice());
            Assert.True(Find("Question").activeSelf);
            Assert.DoesNotContain("ad: rewarded video shown", Engine.Log);
            Assert.Equal("200", Coins());
        }

        /// <summary>
        /// Presses at the first point, drags through the others and lets go.
        /// </summary>
        static void Drag(params float[] xy)
        {
            // Values are read as x, y pairs. The first pair is pressed, each later full pair is a
            // move, and a trailing odd value is ignored. Two values alone give a press and release
            // in place.
            Engine.Press(new Vector2(xy[0], xy[1]));
            for (int i = 2; i + 1 < xy.Length; i += 2)
            {
                Engine.Move(new Vector2(xy[i], xy[i + 1]));
            }
            Engine.Release();
        }

        /// <summary>
        /// An idle tap on a tile shows the field preview; a tap on it builds the field.
        /// </summary>
        static void BuildField(float x, float y)
        {
            Tap(x, y);
            // The second tap on the same tile builds the field; Built then waits for the build
            // timer to end.
            Tap(x, y);
            Built();
        }

        /// <summary>
        /// Places shop item `item` of tab `kind` on the tile and waits for the build.
        /// </summary>
        static void PlaceBuilt(int kind, int item, float x, float y)
        {
            Place(kind, item, x, y);
            Built();
        }

        static void Built()
        {
            // Frames are stepped while a TimeWait(Clone) object exists, capped at 1000 so a build
            // that never ends cannot hang the test, and then one frame more.
            for (int i = 0; i < 1000 && Find("TimeWait(Clone)") != null; i++)
            {
                Engine.Frame();
            }
            Engine.Frame();
        }

        static void BuyFood(int amount)
        {
            ManagerShop shop = Live<ManagerShop>();
            shop.ButtonOpenShop();
            shop.ButtonKind(2);
            shop.ButtonBuy(0);
            // ButtonBuy opens the order at one unit, so amount - 1 presses of plus give the
            // amount. An amount of 1 or less orders a single unit.
            for (int i = 1; i < amount; i++)
            {
                shop.ButtonAddFoods();
            }
            shop.ButtonAgreeBuyFoods();
            shop.ButtonCloseShop();
        }

        /// <summary>
        /// Lets the clock run until the sprite is ripe, noting the sprite shown with each clock
        /// text.
        /// </summary>
        static Dictionary<string, string> Stages(SpriteRenderer crop, string ripe)
        {
            Dictionary<string, string> seen = new Dictionary<string, string>();
            Text clock = Get("Clock/TimeLive").GetComponent<Text>();
            // The sprite is recorded after each frame, before the ripe check, so the ripe sprite's
            // frame is included. Later frames with the same clock text overwrite earlier ones, so
            // each text maps to the last sprite shown with it. The loop stops after 2000 frames at
            // most.
            for (int i = 0; i < 2000 && crop.sprite.name != ripe; i++)
            {
                Engine.Frame();
                seen[clock.text] = crop.sprite.name;
            }
            return seen;
        }

        /// <summary>
        /// Makes the last save of a countdown (key suffix `id`) the given seconds older.
        /// </summary>
        static void Close(string id, int seconds)
        {
            // Subtracting makes the saved time earlier, so on restart the game counts these
            // seconds as having passed while closed.
            PlayerPrefs.SetInt("TimeLast" + id, PlayerPrefs.GetInt("TimeLast" + id) - seconds);
        }

        /// <summary>
        /// Dates each countdown's save back so far that it has the given seconds left now, then
        /// plays again.
        /// </summary>
        static void Reopen(params (string id, int left)[] countdowns)
        {
            foreach ((string id, int left) in countdowns)
            {
                // Gone is the countdown total minus the wanted time left. For example, 15 total
                // and 11 left give 4, and the save is stamped 4 s before the game's RealTime. A
                // negative left makes gone exceed the total.
                int gone = PlayerPrefs.GetInt("TimeLive" + id) - left;
                PlayerPrefs.SetInt("TimeLast" + id, ManagerGame.ins.RealTime() - gone);
            }
            Restart();
            ToGame();
        }

        /// <summary>
        /// Taps a field, tree or animal and reads the seconds its clock shows.
        /// </summary>
        static int Left(float x, float y)
        {
            Tap(x, y);
            // Reads the number before the first space, as in "15 sec". It needs a running clock,
            // not "Done".
            return int.Parse(Txt("Clock/TimeLive").Split(' ')[0]);
        }

        /// <summary>
        /// The live object whose path of names ends with `path`.
        /// </summary>
        static GameObject Get(string path)
        {
            foreach (GameObject go in Engine.Objects)
            {
                string full = go.name;
                // The full name path is built from the object up to its root by prepending each
                // parent's name.
                for (Transform t = go.transform.parent; t != null; t = t.parent)
                {
                    full = t.gameObject.name + "/" + full;
                }
                // The leading "/" makes the match cover whole name segments, so "Clock/TimeLive"
                // does not match "XClock/TimeLive". The first match in Engine.Objects order is
                // returned, or null if none.
                if (("/" + full).EndsWith("/" + path))
                {
                    return go;
                }
            }
            return null;
        }

        static SpriteRenderer Renderer(string name, float x, float y)
        {
            // Picks the first object with this name within 0.01 of the point. First throws if none
            // matches, which fails the test.
            return Engine.Objects.First(go => go.name == name
                && Vector2.Distance(go.transform.position, new Vector2(x, y)) < 0.01f).GetComponent<SpriteRenderer>();
        }

        static string Txt(string path) => Get(path).GetComponent<Text>().text;

        static string Anim(string name) => Find(name).GetComponent<SkeletonAnimation>().AnimationName;

        /// <summary>
        /// Coins are compared as display text, not as numbers.
        /// </summary>
        static string Coins() => Txt("ManagerCoin/CoinText");

        static string Notice() => Txt("NotificationBelow/Text");
    }
}
