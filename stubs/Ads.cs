// Stand-ins for the ad plug-ins (AdMob banner and interstitial, cross-market ads): no ad service is
// reached; each call logs what would be shown or hidden.
using UnityEngine;

public static class AdmobVNTIS
{
    public static void _showBanner() => Debug.Log("[ad] banner shown");
    public static void _hideBanner() => Debug.Log("[ad] banner hidden");
}

public static class AdmobVNTIS_Interstitial
{
    public static void _showInterstitial() => Debug.Log("[ad] interstitial shown when loaded");
    public static void _showInterstitialImmediately() => Debug.Log("[ad] interstitial shown");
}

public class CrossMarket
{
    public static CrossMarket Instance { get; } = new CrossMarket();
    public static void Hide() => Debug.Log("[ad] cross-market hidden");
    public void ShowAd() => Debug.Log("[ad] cross-market shown");
}
