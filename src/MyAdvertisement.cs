using GoogleMobileAds.Api;

/// <summary>
/// Full-screen ads: shows the one loaded before, if there is one, and asks for the next.
/// </summary>
public class MyAdvertisement
{
    private static string IdInterstitialAndroid = "ca-app-pub-0000000000000000/0000000000";
    private static InterstitialAd interstitial;

    public static void ShowFullNormal()
    {
        if (interstitial != null && interstitial.IsLoaded())
        {
            interstitial.Show();
        }
        interstitial = new InterstitialAd(IdInterstitialAndroid);
        interstitial.LoadAd(new AdRequest.Builder().Build());
    }
}
