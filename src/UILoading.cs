/*
 * The loading screen: it starts the ad plugin and an analytics session, then loads the main scene
 * asynchronously with activation held back. The progress bar moves 0.01 per frame toward the real
 * progress and shows an interstitial once one is ready. When the bar reaches 1, it lets the scene
 * activate.
 */
using UnityEngine;
using System.Collections;
using System.Timers;

using Analytics;

public class UILoading : MonoBehaviour {

    //滑动条
    public UISlider loadingSlider;
    /// <summary>
    /// Kept as a field so TapToPlay can release activation on the same load operation.
    /// </summary>
    AsyncOperation op;
    /// <summary>
    /// Ensures the interstitial is shown at most once per loading screen.
    /// </summary>
    bool ads_is_show;

    [Header("Flurry Settings")]
    [SerializeField]
    string _iosApiKey = string.Empty;
    [SerializeField]
    string _androidApiKey = string.Empty;

    void Awake()
    {
        GoogleMobileAd.Init();
        IAnalytics flurry = MonoSingleton<Flurry>.Instance;
        flurry.SetLogLevel(LogLevel.All);
        flurry.StartSession(_iosApiKey, _androidApiKey);
        ads_is_show = false;
    }

    // Use this for initialization
    void Start () {
        GoogleMobileAd.StartInterstitialAd();
        GoogleMobileAd.LoadInterstitialAd();//加载广告

        LoadGame("SceneMain");
	}

   



public void LoadGame(string scene_name)
    {
        StartCoroutine(StartLoading(scene_name));
    }
    IEnumerator StartLoading(string scene)
    {
        //这个方法会返回一个 AsyncOperation 对象 ， 这个对象包含异步操作的加载进度。
        op = UnityEngine.SceneManagement.SceneManager.LoadSceneAsync(scene);
        float displayProgress = 0.0f;
        float toProgress = 0.0f;
        // While activation is held back, Unity stops the reported progress at 0.9. That is why the
        // first loop waits for 0.9 and the second loop fills the rest.
        op.allowSceneActivation = false;
        while (op.progress < 0.9f)
        {
            toProgress = op.progress;
            while (displayProgress < toProgress)
            {  //赋值进度值，屏幕上的进度条反映进度
                // The bar climbs 0.01 per frame, so reaching 0.9 takes about 90 frames, however
                // fast the load itself is.
                displayProgress += 0.01f;
                SetLoadingPercentage(displayProgress);
                yield return new WaitForEndOfFrame();
            }

            if (!ads_is_show)
            {
                ShowAdmob();
            }
            // A frame passes on every pass, so the load goes on while the bar has caught up with it.
            yield return new WaitForEndOfFrame();
        }
        // The last stretch from 0.9 to 1.0 takes about ten more frames before activation.
        toProgress = 1.0f;
        while (displayProgress < toProgress)
        {
            displayProgress += 0.01f;
            SetLoadingPercentage(displayProgress);
            yield return new WaitForEndOfFrame();
        }
        TapToPlay();
    }
    public void TapToPlay()
    {
        op.allowSceneActivation = true;
    }

    void ShowAdmob()
    {
        if (GoogleMobileAd.IsInterstitialReady)
        {
            ads_is_show = true;
            GoogleMobileAd.ShowInterstitialAd();
            GamePrefsKey.IsFirstLoad = true;
        }
    }


    private void SetLoadingPercentage(float slider_num)
    {
        loadingSlider.value = slider_num;
    }
}
