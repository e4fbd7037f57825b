/*
 * The settings panel: it toggles stored sound and music flags and applies them as volume 1 or 0.
 * Each mute icon is shown only while its channel is off. The stored flags are applied 0.5 s after
 * start, and the reset button erases all saved prefs and reloads the main scene.
 */
using UnityEngine;
using System.Collections;

public class UISetting : MonoBehaviour {
    public static UISetting instance;
    //设置界面
    public GameObject panel;
    public GameObject _soundclose;
    public GameObject _musicclose;
    void Awake()
    {
        instance = this;
    }

	// Use this for initialization
	void Start () {
        StartCoroutine(WaitToInitMusicAndSound());
	}
    //初始化音乐和音效
    IEnumerator WaitToInitMusicAndSound()
    {
        // Applies the saved flags after a 0.5 s delay rather than in the same frame as Start.
        yield return new WaitForSeconds(0.5f);
        InitMusic();
        InitSound();
    }

    //显示setting
    public void SettingVisible(bool is_visible)
    {
        if (panel != null)
        {
            panel.SetActive(is_visible);
        }
    }

  

    //点击声音
    public void ButtonSound()
    {
        AudioManager.PlayButtonClick();
        // Writes the inverted flag first; InitSound then reads it back, so the stored value and
        // the UI stay in step.
        GamePrefsKey.SaveIsSound(!GamePrefsKey.GetIsSound());
        InitSound();
    }

    void InitSound()
    {
         if (GamePrefsKey.GetIsSound())
         {
             AudioManager.SetSFXVolume(1);  
             _soundclose.SetActive(false);
         }
         else
         {
             AudioManager.SetSFXVolume(0);  
             _soundclose.SetActive(true);
         }
       
    }


    //点击音乐
    public void ButtonMusic()
    {
        AudioManager.PlayButtonClick();
        GamePrefsKey.SaveIsMusic(!GamePrefsKey.GetIsMusic());
        InitMusic();
     
    }
    void InitMusic()
    {
        if (GamePrefsKey.GetIsMusic())
        {
            AudioManager.SetMusicVolume(1);
            _musicclose.SetActive(false);
        }
        else
        {
            AudioManager.SetMusicVolume(0);
            _musicclose.SetActive(true);
        }
        
    }

    //清除存档，重新载入主场景
    public void ButtonResetData()
    {
        // Deletes every PlayerPrefs key, including coins, purchases and the more-games rotation
        // index, before reloading the main scene.
        PlayerPrefs.DeleteAll();
        if (SceneController.instance != null)
        {
            SceneController.instance.LoadingScene("SceneMain");
        }
    }
}
