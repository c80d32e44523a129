/*
 * Tests of the start flow: the loading screen, the home screen's sound, play and store buttons,
 * the exit dialog, and texts on a Vietnamese system. Each test gets a fresh game from World's
 * constructor, moves simulated time forward with Engine.Frame or Engine.Wait, and checks results
 * through Find, Live and the lines in Engine.Log. Restart clears the log but keeps PlayerPrefs, so
 * a state that survives it must have been stored there.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    public class StartTests : World
    {
        [Fact]
        public void J1_LoadingCountsToAHundredAsksForAnAdAndOpensHome()
        {
            Text text = Find("Text").GetComponent<Text>();
            Image bar = Find("Bar").GetComponent<Image>();
            List<string> counts = new List<string>();
            int frames = 0;
            // The loop ends when Loading goes away, and the 500-frame cap stops it if Loading
            // never finishes.
            while (Live<Loading>() != null && frames < 500)
            {
                Engine.Frame();
                frames++;
                // A text is recorded only while Loading is still live, so the frame that opens
                // Home adds nothing. The bar must match the count, so the third new text needs a
                // fillAmount of 0.03 to three decimal places.
                if (Live<Loading>() != null && counts.LastOrDefault() != text.text)
                {
                    counts.Add(text.text);
                    Assert.Equal(counts.Count / 100f, bar.fillAmount, 3);
                }
            }
            // The texts must run exactly from "1%" to "100%" in order, with no gap or repeat.
            Assert.Equal(Enumerable.Range(1, 100).Select(i => i + "%"), counts);
            // The simulated time for the whole run must be between 3 and 4.5 seconds.
            Assert.InRange(frames * Time.deltaTime, 3f, 4.5f);
            Assert.Contains("ad: interstitial requested", Engine.Log);
            Assert.NotNull(Live<Home>());
        }

        [Fact]
        public void J2_SoundButtonShowsAndTogglesMuteWhichHoldsAfterARestart()
        {
            ToHome();
            Image button = Find("ButtonAudio").GetComponent<Image>();
            Assert.Equal("TurnOnAudio", button.sprite.name);
            Assert.Equal("New", Find("New4").GetComponent<Text>().text);

            Live<Home>().ButtonAudio();
            Assert.Equal("TurnOffAudio", button.sprite.name);
            // Muting still plays the click that went with the press.
            Assert.Equal("sound: Click", Engine.Log.Last());

            Restart();
            button = Find("ButtonAudio").GetComponent<Image>();
            Assert.Equal("TurnOffAudio", button.sprite.name);
            Live<Home>().ButtonAudio();
            Assert.Equal("TurnOnAudio", button.sprite.name);
            // Restart cleared the log, so this shows that the press made while muted played no
            // click.
            Assert.DoesNotContain("sound: Click", Engine.Log);
            Live<Home>().ButtonAudio();
            Assert.Equal("sound: Click", Engine.Log.Last());
        }

        [Fact]
        public void J3_PlayOpensGameWithItsSoundAndHomeReturns()
        {
            ToHome();
            Live<Home>().ButtonPlay();
            // The short wait lets the scene change take effect before the checks.
            Engine.Wait(0.1f);
            Assert.Null(Live<Home>());
            Assert.NotNull(Live<Game>());
            Assert.Contains("sound: StartGame", Engine.Log);

            Live<Game>().ButtonHome();
            Engine.Wait(0.1f);
            Assert.Null(Live<Game>());
            Assert.Equal("New", Find("New1").GetComponent<Text>().text);
        }

        [Fact]
        public void J4_StoreLinksOpenTheirMarketAddresses()
        {
            ToHome();
            Live<Home>().btnHarvestfarm();
            Live<Home>().btnTopFarmFrenzy();
            Live<Home>().btnFamilyFarmLife();
            Live<Home>().btnFarmLife();
            // Only the url lines are compared, and they must come in the order the buttons were
            // pressed.
            Assert.Equal(new[]
            {
                "url: market://details?id=com.example.gameone",
                "url: market://details?id=com.example.gametwo",
                "url: market://details?id=com.example.gamethree",
                "url: market://details?id=com.example.gamefour"
            }, Engine.Log.Where(line => line.StartsWith("url: ")));
        }

        [Fact]
        public void J5_ExitDialogOpensTogglesClosesAndAgreeQuitsAfterThreeSeconds()
        {
            ToHome();
            ExitGame exitGame = Live<ExitGame>();
            GameObject exit = Find("Exit");
            Assert.False(exit.activeSelf);
            exitGame.ButtonExitGame();
            Assert.True(exit.activeSelf);
            Assert.Equal("Do you want to exit game?", Find("Introduction").GetComponent<Text>().text);
            // Escape toggles the dialog: the first press closes it and the second opens it again.
            Engine.Key(KeyCode.Escape);
            Assert.False(exit.activeSelf);
            Engine.Key(KeyCode.Escape);
            Assert.True(exit.activeSelf);
            exitGame.ButtonNo();
            Assert.False(exit.activeSelf);

            // The dialog is opened again before Yes, and the ad requests are counted first, so Yes
            // must add exactly one.
            Engine.Key(KeyCode.Escape);
            int ads = Engine.Log.Count(line => line == "ad: interstitial requested");
            exitGame.ButtonYes();
            Assert.False(exit.activeSelf);
            Assert.False(Find("AD").activeSelf);
            Assert.True(Find("ThankYou").activeSelf);
            Assert.Equal(ads + 1, Engine.Log.Count(line => line == "ad: interstitial requested"));
            // After Yes, Escape no longer opens the dialog.
            Engine.Key(KeyCode.Escape);
            Assert.False(exit.activeSelf);
            // The game is not quitting at 2.8 s after Yes but is at 3.1 s, so the quit delay falls
            // between them.
            Engine.Wait(2.8f);
            Assert.False(Engine.Quitting);
            Engine.Wait(0.3f);
            Assert.True(Engine.Quitting);
            Assert.Contains("quit", Engine.Log);
        }

        [Fact]
        public void J24_HomeAndExitTextsAreVietnameseOnAVietnameseSystem()
        {
            CultureInfo culture = CultureInfo.CurrentUICulture;
            try
            {
                // The culture is set before ToHome, so the Home scene, which opens during the
                // wait, is built under vi-VN.
                CultureInfo.CurrentUICulture = new CultureInfo("vi-VN");
                ToHome();
                Assert.Equal("Mới", Find("New2").GetComponent<Text>().text);
                Assert.Equal("Xác Nhận!", Find("Confirm").GetComponent<Text>().text);
                Assert.Equal("Bạn muốn thoát trò chơi?", Find("Introduction").GetComponent<Text>().text);
                Assert.Equal("ĐỒNG Ý", Find("Yes").GetComponent<Text>().text);
                Assert.Equal("TRỞ VỀ", Find("No").GetComponent<Text>().text);
            }
            finally
            {
                // The earlier culture comes back even if an assertion fails.
                CultureInfo.CurrentUICulture = culture;
            }
        }
    }
}
