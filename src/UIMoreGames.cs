/*
 * Shows one panel advertising another game, but only on the first main-scene start after the
 * loading screen showed an interstitial. It checks whether the game at the saved rotation index is
 * installed and shows its panel if it is not. After each check, it moves the index on and saves
 * it, so the next time a different game is tried.
 */
using UnityEngine;
public class UIMoreGames : MonoBehaviour {
    //静态实例，用于全局调用此脚本
    public static UIMoreGames instance;
    //显示的游戏界面
    public GameObject[] MorePanel;
    //隐藏按钮
    public GameObject ClickButton;
    public GameObject CloseButton;


    //标志
    int CurrentIndex;
    /// <summary>
    /// Captured before CurrentIndex advances, so ClickDownLoad opens the game whose panel is
    /// actually on screen.
    /// </summary>
    int ShownIndex;
    //游戏的列表
    string[] GameLink = { "com.example.horse.run", "com.example.cookie", "com.example.animals.bubble", "com.example.pet.bubble", "com.example.animals.home","com.example.talking.pet"};
    void Awake()
    {
        //创建本脚本实例
        instance = this;
    }
    void Start()
    {

        // Set by UILoading when it shows an interstitial and cleared here, so the check runs at
        // most once for each such load.
        if (GamePrefsKey.IsFirstLoad)
        {
            GamePrefsKey.IsFirstLoad = false;
            //获取当前游戏的索引
            CurrentIndex = PlayerPrefs.GetInt("MoreGameLink", 0);
            //设置结果监听
            AndroidNativeUtility.OnPackageCheckResult += OnPackageCheckResult;
            //检查当前游戏是否安装
            SA.Common.Pattern.Singleton<AndroidNativeUtility>.Instance.CheckIsPackageInstalled(GameLink[CurrentIndex]);
        }
    }
    void ResetShow()
    {
        //设置结果监听
        AndroidNativeUtility.OnPackageCheckResult += OnPackageCheckResult;
        //检查当前游戏是否安装
        SA.Common.Pattern.Singleton<AndroidNativeUtility>.Instance.CheckIsPackageInstalled(GameLink[CurrentIndex]);
    }

    //检查结果的回调
    private void OnPackageCheckResult(AN_PackageCheckResult res)
    {
        //销毁监听
        AndroidNativeUtility.OnPackageCheckResult -= OnPackageCheckResult;
        // A successful result means the package is installed, and in that case nothing is shown.
        if (res.IsSucceeded)
        {
            //已安装
        }
        else
        {
            //未安装
            //显示对应的游戏面板
            MorePanel[CurrentIndex].SetActive(true);
            //获取当前的面板
            ShownIndex = CurrentIndex;
            //显示按钮
            ClickButton.SetActive(true);
            CloseButton.SetActive(true);


            //隐藏banner
            if (UIPanelTopAds.instance)
            {
                UIPanelTopAds.instance.HideBanner();
            }
        }


        //下一次显示下一个游戏
        CurrentIndex++;
        // Wraps the rotation around: with six links, index 5 becomes 6, which is reset to 0.
        if (CurrentIndex >= GameLink.Length)
        {
            CurrentIndex = 0;
        }
        //保存索引
        PlayerPrefs.SetInt("MoreGameLink", CurrentIndex);

    }

    //点击下载
    public void ClickDownLoad()
    {
        //链接去谷歌
        Application.OpenURL("market://details?id=" + GameLink[ShownIndex]);
    }
    //关闭
    public void CloseMore()
    {
        //隐藏按钮
        ClickButton.SetActive(false);
        CloseButton.SetActive(false);
        //隐藏自己
        gameObject.SetActive(false);
        //显示banner
        if (UIPanelTopAds.instance)
        {
            UIPanelTopAds.instance.ShowBanner();
        }
    }
}
