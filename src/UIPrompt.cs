/*
 * Plays a 3-second night overlay: it plays a sound, activates the panel and slides the background
 * from the out point to the in point. After 3 s it slides back, and 0.6 s later it deactivates the
 * panel.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

public class UIPrompt : MonoBehaviour {
    public static UIPrompt instance;
    public GameObject _panel;
    public AudioClip _showPrompt;
    public UI2DSprite _spritebg;
    public Transform _out;
    public Transform _in;

    void Awake()
    {
        instance = this;
    }

	// Use this for initialization
	void Start () {
	
	}

    //夜色显示
    public void ShowPaomptBg()
    {
        // A second call while the overlay is active is ignored, so the sequence cannot overlap
        // itself for about 3.6 s.
        if (_panel.activeSelf)
        {
            return;
        }
        if (_showPrompt != null)
        {
            AudioManager.PlaySound(_showPrompt);
        }
        
        _panel.SetActive(true);
        ChangeBgPosition(_out,_in);
        StartCoroutine(WaitToHideBg());
    }

    //显示和隐藏夜色
    IEnumerator WaitToHideBg()
    {
        yield return new WaitForSeconds(3f);
        HideNightBg();
    }
    void HideNightBg()
    {
        StartCoroutine(WaitToHide());
        ChangeBgPosition(_in,_out);
    }
    IEnumerator WaitToHide()
    {
        yield return new WaitForSeconds(0.6f);
        _panel.SetActive(false);
    }

    //移动背景位置
    void ChangeBgPosition(Transform from_a,Transform to_a)
    {
        // Reuses the one TweenPosition on the background. Its ends are reset on every call, so the
        // same tween slides in both directions.
        TweenPosition _tween = _spritebg.GetComponent<TweenPosition>();
        _tween.from = from_a.localPosition;
        _tween.to = to_a.localPosition;
        _tween.ResetToBeginning();
        _tween.PlayForward();
     
    }
    
}
