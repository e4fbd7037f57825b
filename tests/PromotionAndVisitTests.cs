/*
 * Checks the promotion panel that the boot opens and the pet visit scene. The index stored under
 * MoreGameLink and the list of installed packages decide which promotion shows; taps and timed
 * frames then drive the visit.
 */
using UnityEngine;
using Xunit;

public class PromotionAndVisitTests : GameTest
{
    [Fact]
    public void PromotionAfterTheLoadingAdShowsTheNextGameDownloadsAndCloses()
    {
        // After the boot, Game0 is shown and the stored index has advanced to 1.
        Assert.True(Active("UI Root/MoreGames/Game0"));
        Assert.True(Active("UI Root/MoreGames/Download"));
        Assert.Equal(1, PlayerPrefs.GetInt("MoreGameLink"));
        Assert.Contains("open URL: market://details?id=com.example.horse.run", Tap("UIMoreGames.ClickDownLoad"));
        Assert.Contains("banner shown", Tap("UIMoreGames.CloseMore"));
        Assert.False(Active("UI Root/MoreGames"));
    }

    [Fact]
    public void PromotionIndexWrapsAndAnInstalledGameShowsNoPanel()
    {
        // Index 5 wraps to 0 during this boot. With the package listed as installed, neither a
        // game nor its close button is shown.
        PlayerPrefs.SetInt("MoreGameLink", 5);
        AndroidNativeUtility.InstalledPackages.Add("com.example.talking.pet");
        Scenes.Boot();
        Assert.False(Active("UI Root/MoreGames/Game5"));
        Assert.False(Active("UI Root/MoreGames/Close"));
        Assert.Equal(0, PlayerPrefs.GetInt("MoreGameLink"));
    }

    [Fact]
    public void VisitShowsTheTappedPetSwitchesWalksRunsJumpsAndGoesBack()
    {
        // Owning pet (0, 2) gives the switch button a second pet in house Town/1. Visiting from
        // Pet0 shows Puppy with the saved 500 coins.
        GamePrefsKey.SavePlayerIsBuy(0, 2, true);
        Tap("PlayerSceneMainManager.ButtonHouse", "Town/1");
        Tap("UIControl.ButtonHouseInfoVisit", "UI Root/HouseInfo/Panel/Pet0");
        Engine.Run(0.8f);
        Assert.Equal("Puppy", Text("UI Root/Name"));
        Assert.Equal("500", Text("UI Root/Coin"));
        Assert.True(Active("UI Root/Exchange"));

        Tap("UIPlayerMove.ButtonChangeRun");
        Assert.Equal("RunPress", GameObject.Find("UI Root/Run").GetComponent<UISprite>().spriteName);
        // Switching hides Puppy and shows Poodle, which keeps running because run mode was chosen
        // before the switch.
        Tap("UIPlayerMove.ButtonChangePlayer");
        Assert.Equal("Poodle", Text("UI Root/Name"));
        Assert.False(Active("Pets/Puppy"));
        Animator poodle = GameObject.Find("Pets/Poodle").GetComponent<Animator>();
        Assert.True(poodle.GetBool("Run"));
        Tap("UIPlayerMove.ButtonChangeJump");
        Assert.True(poodle.GetBool("Jump"));

        // Going back shows an interstitial and returns to SceneMain.
        string output = Tap("UIPlayerMove.ButtonBack");
        Assert.Contains("interstitial shown", output);
        Assert.Equal("SceneMain", Engine.activeScene);
    }
}
