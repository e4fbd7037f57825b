using UnityEngine;

/// <summary>
/// The banner at the top of a scene and the interstitials shown between scenes.
/// </summary>
public class UIPanelTopAds : MonoBehaviour {

    public static UIPanelTopAds instance;

    void Awake()
    {
        instance = this;
    }

    void Start () {
        GoogleMobileAd.ShowBanner();
        GoogleMobileAd.LoadInterstitialAd();
    }

    public void HideBanner()
    {
        GoogleMobileAd.HideBanner();
    }

    public void ShowBanner()
    {
        GoogleMobileAd.ShowBanner();
    }

    //显示插屏广告，并加载下一个
    public void ShowInitInterstitalOrAdsVedio()
    {
        if (GoogleMobileAd.IsInterstitialReady)
        {
            GoogleMobileAd.ShowInterstitialAd();
        }
        GoogleMobileAd.LoadInterstitialAd();
    }

    // Public so that scripts leaving the scene can remove the banner first; the engine calls it too
    // when the object goes.
    public void OnDestroy()
    {
        GoogleMobileAd.RemoveBanner();
    }
}
