using System;
using UnityEngine;
using UnityEngine.UI;

namespace Play
{
    /// <summary>
    /// The Loading and Home scenes, built as their scene files would load them.
    /// </summary>
    public static class HomeScenes
    {
        public static void Loading()
        {
            GameObject loading = Build.Obj("Loading");
            Build.Add<Loading>(loading,
                "loadingTime", 3f,
                "loadingText", Build.Txt("Text", loading.transform),
                "contentImage", Build.Img("Bar", loading.transform, "Bar"),
                "Loaded", Build.Obj("Loaded", loading.transform),
                "ButtonUI", Build.Obj("ButtonUI", loading.transform));

            // One source for the music and one for each sound, in the Audio enum's order; a
            // source is named after its sound, so the log reads "sound: Click".
            GameObject audio = Build.Obj("ManagerAudio");
            AudioSource music = Build.Obj("Music", audio.transform).AddComponent<AudioSource>();
            music.volume = 1;
            Array sounds = Enum.GetValues(typeof(Audio));
            AudioSource[] sound = new AudioSource[sounds.Length];
            for (int i = 0; i < sound.Length; i++)
            {
                sound[i] = Build.Obj(sounds.GetValue(i).ToString(), audio.transform).AddComponent<AudioSource>();
                sound[i].volume = 1;
            }
            Build.Add<ManagerAudio>(audio, "Music", music, "Sound", sound, "AudoClipBG", new AudioClip[0]);

            Build.Add<MobileRewardVideoAd>(Build.Obj("MobileRewardVideoAd"));
        }

        public static void Home()
        {
            GameObject home = Build.Obj("Home");
            Build.Add<Home>(home,
                "TurnOnAudio", Build.Spr("TurnOnAudio"),
                "TurnOffAudio", Build.Spr("TurnOffAudio"),
                "ButtonAudioImage", Build.Img("ButtonAudio", home.transform),
                "new1", Build.Txt("New1", home.transform),
                "new2", Build.Txt("New2", home.transform),
                "new3", Build.Txt("New3", home.transform),
                "new4", Build.Txt("New4", home.transform));

            GameObject exitGame = Build.Obj("ExitGame");
            GameObject exit = Build.Img("Exit", exitGame.transform).gameObject;
            GameObject thankYou = Build.Img("ThankYou", exitGame.transform).gameObject;
            GameObject ad = Build.Img("AD", exitGame.transform).gameObject;
            Build.Add<ExitGame>(exitGame,
                "confirmText", Build.Txt("Confirm", exit.transform),
                "introductionText", Build.Txt("Introduction", exit.transform),
                "ButtonYesText", Build.Txt("Yes", exit.transform),
                "ButtonNoText", Build.Txt("No", exit.transform),
                "Exit", exit,
                "ThankYou", thankYou,
                "AD", ad);
            exit.SetActive(false);
            thankYou.SetActive(false);
        }
    }
}
