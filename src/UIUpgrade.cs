/*
 * The level-up panel: it shows the icons of the pets that unlock at the new level and that level's
 * coin reward. It opens with a 0.1-to-1 scale-up and closes by shrinking to 0, then deactivates
 * after the 0.4 s tween.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;

public class UIUpgrade : MonoBehaviour {

    public static UIUpgrade instance;
    public GameObject _panel;
    public UILabel _label_coin;
    public UISprite[] spriteicon;
        /// <summary>
        /// Rebuilt on every InitData call from the names of the pets whose unlock level equals the
        /// current level.
        /// </summary>
        List<string> addsprite=new List<string>();

    void Awake()
    {
        instance = this;
    }

	// Use this for initialization
	void Start () {
	
	}

    void InitData()
    {
        foreach (var data in spriteicon)
        {
            data.gameObject.SetActive(false);
        }
        addsprite.Clear();
        //获取下一个登记的面板
        for (int i = 0; i < 5; i++)
        {
            for (int j = 0; j < 4; j++)
            {
                if (GamePrefsKey.GetPetUnLockLevel(i, j) == GamePrefsKey.GetGameCurrentLevelData())
                {
                    addsprite.Add(GamePrefsKey.GetPetName(i,j));
                }
            }
        }
        // Icons beyond the number of new pets stay hidden. Extra pets beyond the number of icons
        // are not shown.
        for (int i = 0; i < spriteicon.Length; i++)
        {
            if (i < addsprite.Count)
            {
                spriteicon[i].spriteName = addsprite[i];
                spriteicon[i].gameObject.SetActive(true);
            }
        }

        // The reward shown is the Level_Reward entry at the current level index.
        _label_coin.text = GamePrefsKey.Level_Reward[GamePrefsKey.GetGameCurrentLevelData()] + "";
    }

    //显示界面
    public void ShowUIUpgrade()
    {
        _panel.SetActive(true);
        InitData();
        // The panel is filled before the tween starts, so the icons are already correct while it
        // grows.
        _panel.transform.FindChild("BG").localScale = new Vector3(0.1f, 0.1f, 0.1f);
        _panel.transform.FindChild("BG").DOScale(1, 0.4f);
    }

    public void HideUIUpgrade()
    {
        _panel.transform.FindChild("BG").DOScale(0, 0.4f);
        StartCoroutine(WaitToPanelHide());

    }
    System.Collections.IEnumerator WaitToPanelHide()
    {
        yield return new WaitForSeconds(0.4f);
        _panel.SetActive(false);
    }

    public void ButtonBack()
    {
        AudioManager.PlayButtonClick();
        HideUIUpgrade();
    }
}
