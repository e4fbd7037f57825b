/*
 * The on-screen controls for the visit scene: coin and name labels, a walk/run toggle, jump,
 * switching characters and returning to the main scene. Every action is forwarded to the visit
 * manager when it exists. The switch-character button is shown or hidden 0.8 s after start, based
 * on how many characters that manager holds.
 */
using UnityEngine;

public class UIPlayerMove : MonoBehaviour {

    public static UIPlayerMove instance;
    //金币
    public UILabel _label_name;
    public UILabel _label_coin;
    
    //换角色按钮
    public GameObject buttonexchange;

    public GameObject minimap;
    //切换按钮
    public UIButton _changebutton;
    /// <summary>
    /// Starts false, so the first click on the toggle switches to running.
    /// </summary>
    bool is_run;
    string sceneback = "SceneMain";


    void Awake()
    {
        instance = this;
    }

	// Use this for initialization
	void Start () {
        Invoke("WaitToButtonExchangeVisible", 0.8f);
	}

    void WaitToButtonExchangeVisible()
    {
        // If the visit manager is absent, the button keeps the visibility set in the scene. It is
        // hidden when there is one character or fewer.
        if (PlayerSceneVisitManager.instance)
        {
            if (PlayerSceneVisitManager.instance.GetPlayerLength() <= 1)
            {
                buttonexchange.SetActive(false);
            }
            else
            {
                buttonexchange.SetActive(true);
            }
        }
    }
    //更改玩家名
    public void ChangePlayerName()
    {
        if (_label_name != null)
        {
            _label_name.text = PlayerSceneVisitManager.instance.GetCurrentPlayerName();
        }
    }

    //更改金币数
    public void ChangeCoinNum()
    {
        if (_label_coin != null)
        {
            _label_coin.text = GamePrefsKey.GetGameCoins() + "";
        }
    }

    //回到场景一
    public void ButtonBack()
    {
        AudioManager.PlayButtonClick();
        minimap.SetActive(false);
        // Shows the ad, starts the main-scene load and then calls the ads panel's OnDestroy, with
        // the minimap already hidden.
        if (UIPanelTopAds.instance)
        {
            UIPanelTopAds.instance.ShowInitInterstitalOrAdsVedio();
        }
        if (SceneController.instance != null)
        {
            SceneController.instance.LoadingScene(sceneback);
        }
        if (UIPanelTopAds.instance)
        {
            UIPanelTopAds.instance.OnDestroy();
        }
        
    }

    //点击走或者是跑
    public void ButtonChangeRun()
    {
        AudioManager.PlayButtonClick();
        // Flips the mode, then ChangeRunOrWalk updates the sprite and the character together so
        // they cannot disagree.
        if (is_run)
        {
            is_run = false;

        }
        else
        {
            is_run = true;

        }
        ChangeRunOrWalk();
    }
    //跑或者走
    public void ChangeRunOrWalk()
    {
        //移动速度
        if (is_run)
        {
            _changebutton.normalSprite = "RunPress";
        }
        else
        {
            _changebutton.normalSprite = "Run";

        }
        // The size is set again after the sprite is swapped, keeping the button at 84×84.
        _changebutton.GetComponent<UISprite>().width = 84;
        _changebutton.GetComponent<UISprite>().height = 84;

        if (PlayerSceneVisitManager.instance)
        {
            PlayerSceneVisitManager.instance.ChangeCurrentPlayerRunOrWalk(is_run);
        }
    }

    //换角色
    public void ButtonChangePlayer()
    {
        AudioManager.PlayButtonClick();
        if (PlayerSceneVisitManager.instance)
        {
            PlayerSceneVisitManager.instance.ChangeCurrentPlayer();
        }
    }

    //跳跃
    public void ButtonChangeJump()
    {
        AudioManager.PlayButtonClick();
        if (PlayerSceneVisitManager.instance)
        {
            PlayerSceneVisitManager.instance.ChangeCurrentPlayerJump();
        }
    }
}
