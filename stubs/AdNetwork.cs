// Stand-in for the ad network plug-in (AdNetwork): shows no ads and logs each call.
using UnityEngine;

public static class AdNetwork
{
    public static bool _is_AlternateAd_counter_home;

    public static void IronSource_Rewarded_Admob_Inter() { Debug.Log("AdNetwork: IronSource_Rewarded_Admob_Inter"); }
    public static void Game_Over_Pause_Ads() { Debug.Log("AdNetwork: Game_Over_Pause_Ads"); }
    public static void PreLoad_AdMobInterstitial() { Debug.Log("AdNetwork: PreLoad_AdMobInterstitial"); }
    public static void showAdMobInterstitial() { Debug.Log("AdNetwork: showAdMobInterstitial"); }
    public static void hideAdmob() { Debug.Log("AdNetwork: hideAdmob"); }

    /// <summary>The store page of the game, from the bundle identifier of the player settings.</summary>
    public static string rateUsLink() { return "https://play.google.com/store/apps/details?id=" + Application.identifier; }
}
