// Stand-in for the mobile ads plug-in (GoogleMobileAd): an ad service is not rebuilt here. It shows
// nothing and prints what it would show; an interstitial is ready once loaded and used up when shown.
using System;

public static class GoogleMobileAd
{
    public static bool IsInterstitialReady { get; private set; }

    public static void Init() { Console.WriteLine("ads: init"); }

    public static void StartInterstitialAd() { Console.WriteLine("ads: interstitials started"); }

    public static void LoadInterstitialAd() { IsInterstitialReady = true; }

    public static void ShowInterstitialAd()
    {
        IsInterstitialReady = false;
        Console.WriteLine("ads: interstitial shown");
    }

    public static void ShowBanner() { Console.WriteLine("ads: banner shown"); }

    public static void HideBanner() { Console.WriteLine("ads: banner hidden"); }

    public static void RemoveBanner() { Console.WriteLine("ads: banner removed"); }
}
