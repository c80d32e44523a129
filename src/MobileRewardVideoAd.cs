/*
 * Loads and shows rewarded video ads with a daily cap of ten views, then reports to
 * RewardVideoAd.ins whether the reward callback fired. Start resets the cap on a new day and
 * preloads an ad. ShowVideo hooks the ad events before showing. Closing the ad unhooks them,
 * spends one view and preloads the next ad while views remain.
 */
using System;
using GoogleMobileAds;
using GoogleMobileAds.Api;
using UnityEngine;

public class MobileRewardVideoAd : MonoBehaviour
{
    public static MobileRewardVideoAd ins = null;

    private string IdRewardedVideoIOs;
    private string IdRewardedVideoAndroid = "ca-app-pub-0000000000000000/0000000000";

    /// <summary>
    /// Reading creates the key with 0 when it is absent, so a fresh install reads 0 until Start
    /// sets the day's allowance.
    /// </summary>
    public int totalWatchDay
    {
        set
        {
            PlayerPrefs.SetInt("totalWatchDay", value);
        }
        get
        {
            if (!PlayerPrefs.HasKey("totalWatchDay")) PlayerPrefs.SetInt("totalWatchDay", 0);
            return PlayerPrefs.GetInt("totalWatchDay");
        }

    }
    /// <summary>
    /// Holds the day number the current allowance belongs to, stored under its own key.
    /// </summary>
    int rewardDayNow
    {
        set
        {
            PlayerPrefs.SetInt("rerwardDayNow", value);
        }
        get
        {
            if (!PlayerPrefs.HasKey("rerwardDayNow")) PlayerPrefs.SetInt("rerwardDayNow", 0);
            return PlayerPrefs.GetInt("rerwardDayNow");
        }
    }

    public GoogleMobileAds.Api.RewardBasedVideoAd rewardBasedVideoAd;

    bool blReward;

    private void Awake()
    {
        rewardBasedVideoAd = RewardBasedVideoAd.Instance;

        if (ins == null) ins = this;
        else if (ins != this) Destroy(gameObject);

        DontDestroyOnLoad(gameObject);
    }

    /// <summary>
    /// The stored value is the date as a count of days, so any other day resets the allowance
    /// to 10.
    /// </summary>
    void Start()
    {
        int today = (DateTime.Today - DateTime.MinValue).Days;
        if (rewardDayNow != today)
        {
            totalWatchDay = 10;
            rewardDayNow = today;
            RequestRewardedVideo();
        }
        else if (rewardDayNow == today && totalWatchDay > 0) RequestRewardedVideo();
    }

    private void RequestRewardedVideo()
    {
        string adUnitId = IdRewardedVideoAndroid;
        AdRequest request = new AdRequest.Builder().Build();

        rewardBasedVideoAd.LoadAd(request, adUnitId);
    }

    public void ShowVideo() 
    {
        // Called when an ad is shown.
        this.rewardBasedVideoAd.OnAdStarted += this.OnAdStart;
        // Called when the ad is closed.
        this.rewardBasedVideoAd.OnAdClosed += this.OnAdClose;
        // Called when the user should be rewarded for watching a video.
        this.rewardBasedVideoAd.OnAdRewarded += this.OnAdReward;

        // Handlers are attached just before showing and removed in OnAdClose, so each show has one
        // set attached.
        this.rewardBasedVideoAd.Show();

    }

    private void OnAdStart(object sender, EventArgs eventArgs) 
    {
    
    }

    private void OnAdClose(object sender, EventArgs eventArgs) 
    {
        this.rewardBasedVideoAd.OnAdStarted -= this.OnAdStart;
        this.rewardBasedVideoAd.OnAdClosed -= this.OnAdClose;
        this.rewardBasedVideoAd.OnAdRewarded -= this.OnAdReward;
        // The view is spent on close whether or not a reward was earned.
        totalWatchDay -= 1;
        if (totalWatchDay > 0) RequestRewardedVideo();
        // blReward is set by OnAdReward during the ad. Reporting false when it never fired, and
        // clearing it after reporting true, keeps one show's reward from carrying into the next.
        if(!blReward) RewardVideoAd.ins.Reward(false);
        else if (blReward) 
        {
            blReward = false;
            RewardVideoAd.ins.Reward(true);
        }
    }

    private void OnAdReward(object sender, EventArgs eventArgs) 
    {
        blReward = true;
    }
}
