/*
 * The pet shop: a 5×4 grid of pet entries flattened into one array. Each time the shop is enabled,
 * it sets every entry to locked, buyable with its price, or bought. Buying spends coins, marks the
 * pet as bought, refreshes the main scene's houses, grants experience and refreshes the grid.
 * Opening hides the banner ad, and closing shows it again after 0.3 s.
 */
using UnityEngine;
using System.Collections;

public class UIShop : MonoBehaviour {

    public static UIShop instance;
    /// <summary>
    /// The array is in row order: house i, pet j sits at i*4+j. For example, i=2, j=3 is entry 11.
    /// </summary>
    public GameObject[] _allplayer;

    public GameObject panelshop;
    void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// Refreshes the grid whenever the shop becomes active, so its state follows the current level
    /// and purchases.
    /// </summary>
    void OnEnable()
    {
        InitAllPlayerData();
    }

    void InitAllPlayerData()
    {
        for (int i = 0; i < 5; i++)
        {
            for (int j = 0; j < 4; j++)
            {
                // Pets above the current level show only their lock. Their price is not written,
                // and neither the buy button nor the bought label appears.
                if (GamePrefsKey.GetPetUnLockLevel(i, j) > GamePrefsKey.GetGameCurrentLevelData())
                {
                    _allplayer[(i * 4) + j].transform.FindChild("Lock").gameObject.SetActive(true);
                    _allplayer[(i * 4) + j].transform.FindChild("ButtonBuy").gameObject.SetActive(false);
                    _allplayer[(i * 4) + j].transform.FindChild("UILabelBuy").gameObject.SetActive(false);
                }
                else
                {
                    // The price is always written on an unlocked pet, even when its button is then
                    // hidden because the pet is already bought.
                    _allplayer[(i * 4) + j].transform.FindChild("ButtonBuy").FindChild("Label").GetComponent<UILabel>().text = GamePrefsKey.GetPetPrice(i,j) + "";
                    if (GamePrefsKey.getPlayerIsBuy(i, j))
                    {
                        _allplayer[(i * 4) + j].transform.FindChild("ButtonBuy").gameObject.SetActive(false);
                        _allplayer[(i * 4) + j].transform.FindChild("UILabelBuy").gameObject.SetActive(true);
                    }
                    else
                    {
                        _allplayer[(i * 4) + j].transform.FindChild("ButtonBuy").gameObject.SetActive(true);
                        _allplayer[(i * 4) + j].transform.FindChild("UILabelBuy").gameObject.SetActive(false);
                    }
                    _allplayer[(i * 4) + j].transform.FindChild("Lock").gameObject.SetActive(false);
                }
               }
        }
    }
    //打开商店
    public void ButtonShop()
    {
       
        AudioManager.PlayButtonClick();
        if (panelshop != null)
        {
            panelshop.SetActive(true);
        }

        //隐藏广告
        if (UIPanelTopAds.instance)
        {
            UIPanelTopAds.instance.HideBanner();
        }
        StartCoroutine(WaitToMoveCenter());
    }
    IEnumerator WaitToMoveCenter()
    {
        yield return new WaitForSeconds(0.5f);
        // After a 0.5 s delay, it centers the scroll view on the first pet of the selected house;
        // house tag 2 centers entry 8.
        _allplayer[GamePrefsKey.CurrentSelectPlayerTag].transform.parent.GetComponent<UICenterOnChild>().CenterOn(_allplayer[GamePrefsKey.CurrentSelectPlayerTag*4].transform);
    }

    //点击关闭按钮
    public void ButtonClose()
    {
        AudioManager.PlayButtonClick();
        if (panelshop != null)
        {
            // The panel stays visible 0.3 s after the click before it is deactivated and the
            // banner returns.
            StartCoroutine(WaitToClose(panelshop));
        }
    }
    IEnumerator WaitToClose(GameObject _obj)
    {
        yield return new WaitForSeconds(0.3f);
        _obj.SetActive(false);
        //显示广告
        if (UIPanelTopAds.instance)
        {
            UIPanelTopAds.instance.ShowBanner();
        }
    }

    //购买宠物
    public void ButtonBuy(GameObject tag_obj)
    {
        AudioManager.PlayButtonGetCoin();
        //取出标签
        int gameobjecttag = int.Parse(tag_obj.name) - 1;
        int price=GamePrefsKey.GetPetPrice(gameobjecttag / 4,gameobjecttag%4);
        // If the player has too few coins, nothing is spent, but the grid is still refreshed
        // below.
        if (price <= GamePrefsKey.GetGameCoins())
        {         
            GamePrefsKey.AddGameCoins(-price);
            GamePrefsKey.SavePlayerIsBuy(gameobjecttag / 4, gameobjecttag % 4, true);

            if (PlayerSceneMainManager.instance != null)
            {
                PlayerSceneMainManager.instance.InitPlayerVisible();
            }

            int count = 0;
            for (int i = 0; i < 5; i++)
            {
                for (int j = 0; j < 4; j++)
                {
                    if (GamePrefsKey.GetPetUnLockLevel(i, j) == GamePrefsKey.GetGameCurrentLevelData())
                    {
                        count++;
                    }
                }
            }
            // Each buy is worth that level's experience split over the pets unlocked at it, plus
            // 2; with 120 and 3 pets, 40+2 = 42. If no pet unlocks at this level there is nothing to
            // split, and the buy gives no experience.
            if (count > 0)
            {
                GamePrefsKey.ChangeCurrentExp(GamePrefsKey.Level_Exp[GamePrefsKey.GetGameCurrentLevelData()] / count+2f);
            }
        }
        // Runs whether or not the purchase happened, so the bought pet's button switches to the
        // bought label right away.
        InitAllPlayerData();
    }
}
