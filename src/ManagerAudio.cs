/*
 * Plays sounds by enum value and switches all music and sound volume between 0 and 1. The muted
 * state is saved in PlayerPrefs under "StatusAudio", where 1 means muted and 0 means audible. One
 * instance is kept through the static ins and survives scene loads, and Start restores the saved
 * state before any toggle.
 */
using UnityEngine;

public enum Audio { 
    Click = 0,
    Buy = 1,
    Colect = 2,
    Plant = 3,
    Plow = 4,
    Swap = 5,
    Harvest = 6,
    GetGem = 7,
    KickAqua = 8,
    Oke = 9,
    OnLvUp = 10,
    SkipY = 11,
    StartGame = 12,
    Select = 13,
    Tap = 14,
    Fail = 15,
    Seccess = 16,
    Magic = 17
}

public class ManagerAudio : MonoBehaviour
{
    public static ManagerAudio ins = null;

    [Header("source music")]
    [SerializeField] AudioSource Music;
    [SerializeField] AudioSource[] Sound;
    [SerializeField] AudioClip[] AudoClipBG;

    int SourceMusic;

    bool live;
    bool blSilent;

    private void Awake()
    {
        if (ins == null) ins = this;
        else if (ins != this) Destroy(gameObject);

        DontDestroyOnLoad(gameObject);
    }
    void Start()
    {
        InitData();
    }

    public void PlayAudio(Audio audio) 
    {
        // The enum value is used directly as the index, so Sound must hold one source per Audio
        // member in the same order; e.g. Audio.Harvest plays Sound[6].
        Sound[(int)audio].Play();
    }

    public void ChangeAudio() 
    {
        if (!blSilent)
        {
            blSilent = true;
            PlayerPrefs.SetInt("StatusAudio", 1);
            Music.volume = 0;
            for (int i = 0; i < Sound.Length; i++)
            {
                Sound[i].volume = 0;
            }
        }
        else if (blSilent)
        {
            blSilent = false;
            PlayerPrefs.SetInt("StatusAudio", 0);

            Music.volume = 1;
            for (int i = 0; i < Sound.Length; i++)
            {
                Sound[i].volume = 1;
            }
        }
    }

    public bool CheckAudio()
    {
        return blSilent;
    }

    void InitData() 
    {
        if (!PlayerPrefs.HasKey("StatusAudio")) PlayerPrefs.SetInt("StatusAudio", 0);
        // Only a stored 1 changes anything here; when audible, volumes keep their scene values
        // until the first toggle sets them to 1.
        if (PlayerPrefs.HasKey("StatusAudio") && PlayerPrefs.GetInt("StatusAudio") == 1)
        {
            blSilent = true;
            Music.volume = 0;
            for (int i = 0; i < Sound.Length; i++)
            {
                Sound[i].volume = 0;
            }
        }
    }
}
