// Stand-in for the Google Mobile Ads plugin (GoogleMobileAds.Api; not Google's code): a load succeeds at
// once while Engine.Online and Engine.AdsFill; Show logs "ad: ..." and a rewarded video fires started,
// rewarded (unless Engine.AdsReward is off), closed.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() => new AdRequest();
        }
    }

    public class RewardBasedVideoAd
    {
        static RewardBasedVideoAd instance;
        bool loaded;

        public event EventHandler<EventArgs> OnAdStarted;
        public event EventHandler<EventArgs> OnAdRewarded;
        public event EventHandler<EventArgs> OnAdClosed;

        public static RewardBasedVideoAd Instance => instance = instance ?? new RewardBasedVideoAd();

        internal static void ResetAd() => instance = null;

        public void LoadAd(AdRequest request, string adUnitId) => loaded = Engine.Online && Engine.AdsFill;

        public bool IsLoaded() => loaded;

        public void Show()
        {
            if (!loaded)
            {
                return;
            }
            loaded = false;
            Engine.Write("ad: rewarded video shown");
            OnAdStarted?.Invoke(this, EventArgs.Empty);
            if (Engine.AdsReward)
            {
                OnAdRewarded?.Invoke(this, EventArgs.Empty);
            }
            OnAdClosed?.Invoke(this, EventArgs.Empty);
        }
    }

    public class InterstitialAd
    {
        bool loaded;
        int epoch;

        public InterstitialAd(string adUnitId)
        {
        }

        public void LoadAd(AdRequest request)
        {
            Engine.Write("ad: interstitial requested");
            loaded = Engine.Online && Engine.AdsFill;
            epoch = Engine.adEpoch;
        }

        // An ad loaded before the last Engine.Reset is gone.
        public bool IsLoaded() => loaded && epoch == Engine.adEpoch;

        public void Show()
        {
            if (IsLoaded())
            {
                loaded = false;
                Engine.Write("ad: interstitial shown");
            }
        }
    }
}
