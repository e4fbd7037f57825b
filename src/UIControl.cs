/*
 * The main-scene interface: it shows coins, town name and level progress, and opens the settings,
 * shop, more-apps, rate/share and house-info panels. Start clears task mode and refreshes the
 * labels. Two seconds later it pays out any pending task reward and rebuilds the task list. The
 * task list scans the 5×4 pet grid for pets that are unlocked but not yet bought, and shows up to
 * four of them as buttons named by their index. ButtonTask and ButtonTaskStart read that name back
 * through parallel lists to choose a pet, then load the runner scene in task mode.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
public class UIControl : MonoBehaviour {

    /// <summary>
    /// Set in Awake so other scripts can reach the scene's instance, for example to call
    /// ChangeGameInfo after coins or experience change.
    /// </summary>
    public static UIControl instance;

    //金币
    public UILabel _coin_label;
    //镇子名
    public UILabel _townname_label;
    public UILabel _currentlevel_label;
    public UISlider _currentlevel_slider;
    //设置界面
    public GameObject setting;
    //更多
    public GameObject MoreAppPanel;
    public GameObject RatePanel;
    public GameObject MoreAppPanelList;

    /// <summary>
    /// Static, so it keeps its value across scene loads. After ShowMoreAppList has opened the list
    /// once, it stays false and later calls do not open the list again.
    /// </summary>
    public static bool IsShowMoreApp=true;//标识广告是不是可以显示
    //显示房子详情
    public GameObject panelhouseinfo;
    /// <summary>
    /// Order matters: a pet's position in this array is its small tag for the currently selected
    /// house. InitHouseInfo and SetPlayerSmallTag both rely on that order.
    /// </summary>
    public Transform[] pet;

    //任务
    public GameObject task;
    public GameObject taskzero;

    public GameObject paneltask;


    public string scene1 = "LittleGameSelector";
    /// <summary>
    /// Indexed by the numeric name of the clicked button in ClickMoreApp, so a button named "3"
    /// opens the fourth entry. A name that is not a number, or that falls outside 0–16, throws.
    /// </summary>
    string[] moreApp = new string[]{"market://details?id=com.example.dragonpark", "market://details?id=com.example.doghome",
        "market://details?id=com.example.horsehome","market://details?id=com.example.horse.run","market://details?id=com.example.talking.husky",
            "market://details?id=com.example.talking.koala","market://details?id=com.example.talking.monkey","market://details?id=com.example.talking.bear",
        "market://details?id=com.example.go","market://details?id=com.example.puzzle","market://details?id=com.example.legend",
        "market://details?id=com.example.dragongo","market://details?id=com.example.dogrun","market://details?id=com.example.candy","market://details?id=com.example.Unicornrun",
        "market://details?id=com.example.talking.dragon","market://details?id=com.example.dragonrun"};


    void Awake()
    {
        instance = this;
    }
    
    
    
    // Use this for initialization
    void Start () {
        // Reset each time the main scene starts, so the next runner scene starts in free mode
        // unless ButtonTaskStart sets it again.
        GamePrefsKey.IsTaskModel = false;
        ChangeGameInfo();
        StartCoroutine(WaitToTaskVisible());
    }
    /// <summary>
    /// Uses the pending-reward flag left by task mode. It marks the task's pet as bought, refreshes
    /// the visible houses and clears the flag before adding the experience.
    /// </summary>
    IEnumerator WaitToTaskVisible()
    {
        yield return new WaitForSeconds(2f);
        if (GamePrefsKey.IsTaskModelCanAddExp)
        {
            GamePrefsKey.SavePlayerIsBuy(GamePrefsKey.CurrentSelectPlayerTag, GamePrefsKey.CurrentSelectPlayerSmallTag, true);
            if (PlayerSceneMainManager.instance != null)
            {
                PlayerSceneMainManager.instance.InitPlayerVisible();
            }
            GamePrefsKey.IsTaskModelCanAddExp = false;
            GamePrefsKey.ChangeCurrentExp(GamePrefsKey.TaskModelAddExp);
        }
        // Rebuilt again here because Start already built the list, and a pet bought above must now
        // drop out of it.
        InitTaskList();
    }

    /// <summary>
    /// Public so other scripts can refresh every header value and the task list in one call.
    /// </summary>
    public void ChangeGameInfo()
    {
        ChangeCurrentCoin();
        ChangeCurrentTownName();
        ChangeCurrentLevel();
        InitTaskList();
    }

    //点击金币
    public void ButtonCoin()
    {
        AudioManager.PlayButtonClick();
    }
    //点击商店
    public void ButtonShop()
    {
        AudioManager.PlayButtonClick();
        if (UIShop.instance != null)
        {
            UIShop.instance.ButtonShop();
        }
        
    }
    //点击设置
    public void ButtonSetting()
    {
        AudioManager.PlayButtonClick();
        if (setting != null)
        {
            // Toggles the panel and passes the new state to UISetting, so its inner panel follows
            // the same visibility.
            setting.SetActive(!setting.activeSelf);
            if (UISetting.instance != null)
            {
                UISetting.instance.SettingVisible(setting.activeSelf);
            }
        }
    }
    //点击街机游戏
    public void ButtonLittleGame()
    {
        AudioManager.PlayButtonClick();

        // Shows the interstitial or video ad first, then calls the ads panel's OnDestroy, and only
        // then starts loading the arcade scene.
        if (UIPanelTopAds.instance)
        {
            UIPanelTopAds.instance.ShowInitInterstitalOrAdsVedio();
        }
        //隐藏广告
        if (UIPanelTopAds.instance)
        {
            UIPanelTopAds.instance.OnDestroy();
        }
        if (SceneController.instance != null)
        {
            SceneController.instance.LoadingScene(scene1);
        }
    }

    public void ChangeCurrentCoin()
    {
        if (_coin_label != null)
        {
            _coin_label.text = GamePrefsKey.GetGameCoins()+"";
        }
    }

    void ChangeCurrentTownName()
    {
        if (_townname_label)
        {
            _townname_label.text = GamePrefsKey.GetTownName();
        }
    }

    void ChangeCurrentLevel()
    {
        if (_currentlevel_label)
        {
            _currentlevel_label.text =  GamePrefsKey.GetGameCurrentLevelData()+"";
        }
        if (_currentlevel_slider)
        {
            // The fill is the current experience divided by the Level_Exp entry at the current
            // level index.
            _currentlevel_slider.value = GamePrefsKey.GetGameCurrentExpData() / GamePrefsKey.Level_Exp[GamePrefsKey.GetGameCurrentLevelData()];
        }
    }

    //点击显示更多
    public void ShowMoreApp()
    {
        AudioManager.PlayButtonClick();
        MoreAppPanel.SetActive(true);
    }
    //关闭
    public void CloseMoreApp()
    {
        AudioManager.PlayButtonClick();
        // Hiding runs 0.5 s later through Invoke by method name. If WaitToCloseMoreApp is renamed,
        // the panel silently stops closing.
        Invoke("WaitToCloseMoreApp", 0.5f);
        
    }
    void WaitToCloseMoreApp()
    {
        MoreAppPanel.SetActive(false);
    }
    //点击了列表
    //点击下载连接
    public void ClickMoreApp(string ButtonName)
    {
        AudioManager.PlayButtonClick();
        Application.OpenURL(moreApp[int.Parse(ButtonName)]);

    }
    //更多面板标题
    public void ShowRatePanel()
    {
        AudioManager.PlayButtonClick();
        RatePanel.SetActive(true);
    }
    public void CloseRatePanel()
    {
        AudioManager.PlayButtonClick();
        Invoke("WaitToCloseRatePanel", 0.5f);

    }
    void WaitToCloseRatePanel()
    {
        RatePanel.SetActive(false);
    }
    //分享分数
    public void Share()
    {
        AudioManager.PlayButtonClick();
        // The rate panel is scheduled to close before the app hands off to the share sheet or the
        // store.
        this.CloseRatePanel();
        // The shared text carries a store link built from the running app's own identifier.
        UM_ShareUtility.ShareMedia("Share to Friends", "I find a cool Talking Game, the link is market://details?id=" + Application.identifier + " . Wish play with you.Come join me! ");
    }
    public void Rate()
    {       
        AudioManager.PlayButtonClick();
        this.CloseRatePanel();
        Application.OpenURL("market://details?id=" + Application.identifier);
        
    }


    //点击更多游戏面板
    public void ShowMoreAppList()
    {
        AudioManager.PlayButtonClick();
        // The list only opens while the static flag is true, and the flag is cleared on that first
        // open.
        if (IsShowMoreApp)
        {
            IsShowMoreApp = false;
            MoreAppPanelList.SetActive(true);
        }
    }
    public void CloseMoreAppList()
    {
        AudioManager.PlayButtonClick();
        Invoke("WaitToCloseMoreAppList", 0.5f);
    }
    void WaitToCloseMoreAppList()
    {
        MoreAppPanelList.SetActive(false);
    }



    //点击角色
    public void ShowHouseInfo()
    {
        panelhouseinfo.SetActive(true);
        InitHouseInfo();

        // The panel starts at 0.1 scale and DOTween grows it to full size over 0.4 s.
        // HideHouseInfo reverses this to 0 and waits the same 0.4 s.
        panelhouseinfo.transform.FindChild("Panel").localScale = new Vector3(0.1f, 0.1f, 0.1f);
        panelhouseinfo.transform.FindChild("Panel").DOScale(1, 0.4f);
    }
    //初始化房子信息
    void InitHouseInfo()
    {
        // Each pet slot shows its lock only while that pet is not bought. Both the sprite and the
        // label text come from the pet's name.
        for (int i = 0; i < pet.Length; i++)
        {
            if (GamePrefsKey.getPlayerIsBuy(GamePrefsKey.CurrentSelectPlayerTag, i))
            {
                pet[i].FindChild("Lock").gameObject.SetActive(false);
            }
            else
            {
                pet[i].FindChild("Lock").gameObject.SetActive(true);
            }
            pet[i].GetComponent<UISprite>().spriteName = GamePrefsKey.GetPetName(GamePrefsKey.CurrentSelectPlayerTag, i);
            pet[i].FindChild("Label").GetComponent<UILabel>().text = GamePrefsKey.GetPetName(GamePrefsKey.CurrentSelectPlayerTag, i);

        }
        panelhouseinfo.transform.FindChild("Panel").FindChild("Title").GetComponent<UILabel>().text = GamePrefsKey.GetPetBigName(GamePrefsKey.CurrentSelectPlayerTag);

    }
    //房子面板隐藏
    public void HideHouseInfo()
    {
        panelhouseinfo.transform.FindChild("Panel").DOScale(0, 0.4f);
        StartCoroutine(WaitToHouseInfoHide());
       
    }
    IEnumerator WaitToHouseInfoHide()
    {
        // The wait matches the 0.4 s shrink tween, so the panel is not deactivated until the tween
        // has finished.
        yield return new WaitForSeconds(0.4f);
        panelhouseinfo.SetActive(false);
    }

    string scene_visit = "SceneVisit";
    string scene_run = "SceneRunner";

    //点击参观小矮人
    public void ButtonHouseInfoVisit(GameObject _obj)
    {
        SetPlayerSmallTag(_obj);
        if (SceneController.instance)
        {
            SceneController.instance.LoadingScene(scene_visit);
        }


        
    }
    //点击与小矮人一起跑
    public void ButtonHouseInfoRun(GameObject _obj)
    {
        SetPlayerSmallTag(_obj);
        if (SceneController.instance)
        {
            SceneController.instance.LoadingScene(scene_run);
        }
    }


    //设置角色的小标签
    void SetPlayerSmallTag(GameObject _obj)
    {
        // Finds the position of the clicked object in pet; if it is pet[2], the small tag becomes
        // 2. If it is not found, the loop ends with index equal to pet.Length.
        int index = 0;
        foreach (Transform _child in pet)
        {
            if (_obj == _child.gameObject)
            {
                break;
            }
            index++;
        }
        GamePrefsKey.CurrentSelectPlayerSmallTag = index;

    }


    //任务列表
    public void InitTaskList()
    {
        // The template stays hidden; only its clones are shown. Destroy removes the old clones at
        // the end of the frame, and all four lists start empty again.
        task.SetActive(false);
        foreach (GameObject _child in tasklist)
        {
            Destroy(_child.gameObject);
        }
        tasklist.Clear();
        tasknamelist.Clear();
        playerbiglist.Clear();
        playersmalllist.Clear();
        // Walks 5 house tags × 4 pet tags. A pet qualifies when its unlock level is at most the
        // current level and it is not yet bought.
        for (int i = 0; i < 5; i++)
        {
            for (int j = 0; j < 4; j++)
            {
                if (GamePrefsKey.GetPetUnLockLevel(i, j) <= GamePrefsKey.GetGameCurrentLevelData())
                {
                    if (!GamePrefsKey.getPlayerIsBuy(i, j))
                    {
                        // A clone is made only while fewer than four exist, so at most four
                        // buttons appear. The name and tag lists keep growing for every pet that
                        // qualifies, and the first entries line up with the buttons.
                        if (tasklist.Count <= 3)
                        {
                            GameObject _taskobj = Instantiate(task);
                            _taskobj.SetActive(true);
                            _taskobj.transform.parent = task.transform.parent;
                            tasklist.Add(_taskobj);
                        }
                        tasknamelist.Add(GamePrefsKey.GetPetName(i, j));
                        playerbiglist.Add(i);
                        playersmalllist.Add(j);
                    }
                }

            }
        }
        for (int i = 0; i < tasklist.Count; i++)
        {
            // The button's name is its index, which ButtonTask parses. Each slot sits 75 units
            // below the previous one from taskzero, so slot 2 is at taskzero.y − 150.
            tasklist[i].name = i + "";
            tasklist[i].transform.localPosition = new Vector3(taskzero.transform.localPosition.x, taskzero.transform.localPosition.y - i * 75, taskzero.transform.localPosition.z);
            tasklist[i].transform.localScale = new Vector3(1, 1, 1);
            // The button shows the pet's sprite, found by its name, at a fixed 71×72 size.
            tasklist[i].GetComponent<UIButton>().normalSprite = tasknamelist[i];
            tasklist[i].GetComponent<UISprite>().width = 71;
            tasklist[i].GetComponent<UISprite>().height = 72;
        }

    }
    //点击任务
    public void ButtonTask(GameObject _obj)
    {
        // The index comes from the button name set in InitTaskList. Clicking while the panel is
        // open closes it, whichever task was clicked.
        currenttasktag = int.Parse(_obj.name);
        if (paneltask.activeSelf)
        {
            paneltask.SetActive(false);
        }
        else
        {
            paneltask.SetActive(true);
            paneltask.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
            paneltask.transform.DOScale(1, 0.4f);
            paneltask.transform.FindChild("ContextPlayerName").GetComponent<UILabel>().text = tasknamelist[currenttasktag];
            paneltask.transform.FindChild("PlayerTitle").GetComponent<UISprite>().spriteName = tasknamelist[currenttasktag];

        }
    }

    



    /// <summary>
    /// Parallel lists: entry k of the name, house-tag and pet-tag lists describe the same pet, and
    /// tasklist[k] is its button.
    /// </summary>
    List<GameObject> tasklist = new List<GameObject>();
    List<string> tasknamelist = new List<string>();
    List<int> playerbiglist = new List<int>();
    List<int> playersmalllist = new List<int>();
    /// <summary>
    /// Written by ButtonTask and read by ButtonTaskStart, so the panel has to be opened for a task
    /// before starting it.
    /// </summary>
    int currenttasktag = 0;
    public void ButtonTaskStart()
    {
        // Selects the task's pet and turns on task mode before loading the runner scene, where the
        // flag is read.
        GamePrefsKey.CurrentSelectPlayerTag = playerbiglist[currenttasktag];
        GamePrefsKey.CurrentSelectPlayerSmallTag = playersmalllist[currenttasktag];
        GamePrefsKey.IsTaskModel = true;
        if (SceneController.instance)
        {
            SceneController.instance.LoadingScene(scene_run);
        }        
    }
}
