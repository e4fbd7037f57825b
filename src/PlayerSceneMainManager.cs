using UnityEngine;

/// <summary>
/// The main scene's pet models, 5 houses by 4 slots stored flat at index house*4+slot; only the
/// bought ones show.
/// </summary>
public class PlayerSceneMainManager : MonoBehaviour {

    public static PlayerSceneMainManager instance;
    public GameObject[] _allplayer;

    void Awake()
    {
        instance = this;
    }

    void Start () {
        InitPlayerVisible();
    }

    public void InitPlayerVisible()
    {
        for (int i = 0; i < 5; i++)
        {
            for (int j = 0; j < 4; j++)
            {
                _allplayer[(i * 4) + j].SetActive(GamePrefsKey.getPlayerIsBuy(i, j));
            }
        }
    }

    /// <summary>
    /// A tapped house is selected and its info panel opens. Houses are named 1 to 5, as the shop's
    /// entries are named from 1.
    /// </summary>
    public void ButtonHouse(GameObject house)
    {
        GamePrefsKey.CurrentSelectPlayerTag = int.Parse(house.name) - 1;
        UIControl.instance.ShowHouseInfo();
    }
}
