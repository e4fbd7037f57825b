/*
 * Chooses which bought pet of the selected house the visit scene shows, and drives that pet's
 * animator. Start builds the list of slots, and ShowCurrentPlayer hides every model and then shows
 * the current one. Each change calls UIPlayerMove to refresh the name, coins or run state, so
 * UIPlayerMove.instance must already be set when Start runs.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The visit scene's pets: the bought pets of the selected house, and the selected pet, which the
/// scene starts on. Only the current one shows. The models are stored flat at index house*4+slot.
/// </summary>
public class PlayerSceneVisitManager : MonoBehaviour {

    public static PlayerSceneVisitManager instance;
    public GameObject[] _allplayer;
    /// <summary>
    /// This holds slot numbers 0 to 3 in ascending order. The current field is an index into this
    /// list, not a slot number.
    /// </summary>
    List<int> players = new List<int>();
    int current;

    void Awake()
    {
        instance = this;
    }

    void Start () {
        for (int j = 0; j < 4; j++)
        {
            // The selected slot is added even when it has not been bought, so the list is never
            // empty and IndexOf finds it. For example, bought slots 0 and 3 with slot 2 selected
            // give [0, 2, 3] and current = 1.
            if (GamePrefsKey.getPlayerIsBuy(GamePrefsKey.CurrentSelectPlayerTag, j) || j == GamePrefsKey.CurrentSelectPlayerSmallTag)
            {
                players.Add(j);
            }
        }
        current = players.IndexOf(GamePrefsKey.CurrentSelectPlayerSmallTag);
        ShowCurrentPlayer();
        UIPlayerMove.instance.ChangePlayerName();
        UIPlayerMove.instance.ChangeCoinNum();
    }

    void ShowCurrentPlayer()
    {
        foreach (GameObject _player in _allplayer)
        {
            _player.SetActive(false);
        }
        CurrentPlayer().SetActive(true);
    }

    GameObject CurrentPlayer()
    {
        return _allplayer[GamePrefsKey.CurrentSelectPlayerTag * 4 + players[current]];
    }

    public int GetPlayerLength()
    {
        return players.Count;
    }

    public string GetCurrentPlayerName()
    {
        return GamePrefsKey.GetPetName(GamePrefsKey.CurrentSelectPlayerTag, players[current]);
    }

    //换下一个角色，跑或走跟随按钮
    public void ChangeCurrentPlayer()
    {
        // The index wraps around: with three entries, an index of 2 goes back to 0.
        current = (current + 1) % players.Count;
        ShowCurrentPlayer();
        UIPlayerMove.instance.ChangePlayerName();
        UIPlayerMove.instance.ChangeRunOrWalk();
    }

    public void ChangeCurrentPlayerRunOrWalk(bool is_run)
    {
        CurrentPlayer().GetComponent<Animator>().SetBool("Run", is_run);
    }

    public void ChangeCurrentPlayerJump()
    {
        CurrentPlayer().GetComponent<Animator>().SetTrigger("Jump");
    }
}
