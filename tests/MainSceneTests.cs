/*
 * Drives SceneMain through taps and timed frames, covering the HUD, levelling, tasks, settings,
 * promotion panels, house info and the prompt. Each check reads saved values, label text, sprite
 * names, active objects or the printed platform output.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class MainSceneTests : GameTest
{
    static string Sprite(string path) { return GameObject.Find(path).GetComponent<UISprite>().spriteName; }

    [Fact]
    public void HudShowsTheGameAtStartAndFollowsCoinsAndExperience()
    {
        Assert.Equal("500", Text("UI Root/Coin"));
        Assert.Equal("Sunny Town", Text("UI Root/TownName"));
        Assert.Equal("1", Text("UI Root/Level"));
        GamePrefsKey.AddGameCoins(25);
        GamePrefsKey.ChangeCurrentExp(50);
        Assert.Equal("525", Text("UI Root/Coin"));
        // The bar reads 0.5 after 50 experience at level 1.
        Assert.Equal(0.5f, GameObject.Find("UI Root/LevelBar").GetComponent<UISlider>().value);
        Assert.Contains("sound: ButtonClick", Tap("UIControl.ButtonCoin"));
    }

    [Fact]
    public void ExperienceThatCrossesLevelsCarriesOverPaysRewardsAndOpensTheLevelUpPanel()
    {
        // The gain covers the requirements of levels 1 and 2 plus 30. That gives two level-ups,
        // with 30 carried into level 3 and both level rewards (100 and 150) added to the 500
        // coins. The panel shows only the last reward and the pets it unlocks, with a third icon
        // slot hidden.
        GamePrefsKey.ChangeCurrentExp(GamePrefsKey.Level_Exp[1] + GamePrefsKey.Level_Exp[2] + 30);
        Assert.Equal(3, GamePrefsKey.GetGameCurrentLevelData());
        Assert.Equal(30f, GamePrefsKey.GetGameCurrentExpData());
        Assert.Equal(500 + 100 + 150, GamePrefsKey.GetGameCoins());
        Assert.Equal("150", Text("UI Root/Upgrade/Panel/BG/Coin"));
        Assert.Equal("Kitty", Sprite("UI Root/Upgrade/Panel/BG/Icon0"));
        Assert.Equal("Tabby", Sprite("UI Root/Upgrade/Panel/BG/Icon1"));
        Assert.False(Active("UI Root/Upgrade/Panel/BG/Icon2"));
        Tap("UIUpgrade.ButtonBack");
        // The panel closes on a timer, so 0.4 seconds pass before it is checked.
        Engine.Run(0.4f);
        Assert.False(Active("UI Root/Upgrade/Panel"));
    }

    [Fact]
    public void TaskRowOpensAndClosesItsPanelAndStartLoadsTheRunner()
    {
        // Tapping the same row twice opens and then closes its panel. Start puts the run in task
        // mode with the tapped row as the small tag before loading the runner.
        Tap("UIControl.ButtonTask", "UI Root/Tasks/1");
        Assert.Equal("Beagle", Text("UI Root/TaskPanel/ContextPlayerName"));
        Assert.Equal("Beagle", Sprite("UI Root/TaskPanel/PlayerTitle"));
        Tap("UIControl.ButtonTask", "UI Root/Tasks/1");
        Assert.False(Active("UI Root/TaskPanel"));
        Tap("UIControl.ButtonTaskStart");
        Assert.True(GamePrefsKey.IsTaskModel);
        Assert.Equal(1, GamePrefsKey.CurrentSelectPlayerSmallTag);
        Assert.Equal("SceneRunner", Engine.activeScene);
    }

    [Fact]
    public void TaskListMakesAtMostFourRowsAndLaterTasksMoveUp()
    {
        // At level 3 the list stops at row 3. Buying pet (0, 0) through saved values does not
        // rebuild the list, so InitTaskList is called, and the later task moves up into row 3.
        GamePrefsKey.ChangeCurrentExp(GamePrefsKey.Level_Exp[1] + GamePrefsKey.Level_Exp[2]);
        Assert.Equal("Husky", Sprite("UI Root/Tasks/3"));
        Assert.Null(GameObject.Find("UI Root/Tasks/4"));
        GamePrefsKey.SavePlayerIsBuy(0, 0, true);
        UIControl.instance.InitTaskList();
        Assert.Equal("Kitty", Sprite("UI Root/Tasks/3"));
    }

    [Fact]
    public void FinishedTaskBuysThePetAndAddsItsExperienceOnReturn()
    {
        // Returning from a finished task is mimicked by setting the tag and flag and then
        // reloading. The reward lands within 2.1 seconds. Clearing the flag keeps a later reload
        // from paying twice.
        GamePrefsKey.CurrentSelectPlayerSmallTag = 1;
        GamePrefsKey.IsTaskModelCanAddExp = true;
        SceneManager.LoadScene("SceneMain");
        Engine.Run(2.1f);
        Assert.True(GamePrefsKey.getPlayerIsBuy(0, 1));
        Assert.True(Active("Town/1/Beagle"));
        Assert.False(GamePrefsKey.IsTaskModelCanAddExp);
        Assert.Equal(GamePrefsKey.TaskModelAddExp, GamePrefsKey.GetGameCurrentExpData());
        // With pet (0, 1) bought, its task drops out and the list ends after row 0.
        Assert.Equal("Puppy", Sprite("UI Root/Tasks/0"));
        Assert.Null(GameObject.Find("UI Root/Tasks/1"));
    }

    [Fact]
    public void SettingSwitchesMuteShowTheirIconsAndHoldAfterSceneMainLoadsAgain()
    {
        Tap("UIControl.ButtonSetting");
        Assert.True(Active("UI Root/Setting/Panel"));
        Tap("UISetting.ButtonSound");
        Tap("UISetting.ButtonMusic");
        Assert.True(Active("UI Root/Setting/Panel/SoundClose"));
        Assert.True(Active("UI Root/Setting/Panel/MusicClose"));
        // The click sound plays at volume 0 once sound is muted.
        Assert.Contains("at volume 0", Tap("UIControl.ButtonCoin"));

        // The reload checks that both mutes survive a fresh SceneMain. Music stays at 0 and the
        // sound icon still shows until sound is switched back on, which restores volume 1.
        SceneManager.LoadScene("SceneMain");
        Engine.Run(0.5f);
        Assert.Equal(0f, AudioManager.instance.music.volume);
        Tap("UIControl.ButtonSetting");
        Assert.True(Active("UI Root/Setting/Panel/SoundClose"));
        Tap("UISetting.ButtonSound");
        Assert.Contains("at volume 1", Tap("UIControl.ButtonCoin"));
        Assert.False(Active("UI Root/Setting/Panel/SoundClose"));
    }

    [Fact]
    public void ResetDataShowsANewGame()
    {
        // A purchase and a music mute are made first so that the reset has something to undo:
        // coins return to 500, the pet leaves the town and music returns to full volume.
        Tap("UIControl.ButtonShop");
        Tap("UIShop.ButtonBuy", "UI Root/Shop/Panel/Grid/1");
        Tap("UISetting.ButtonMusic");
        Tap("UISetting.ButtonResetData");
        Engine.Run(0.5f);
        Assert.Equal("500", Text("UI Root/Coin"));
        Assert.False(Active("Town/1/Puppy"));
        Assert.Equal(1f, AudioManager.instance.music.volume);
        Tap("UIControl.ButtonSetting");
        Assert.False(Active("UI Root/Setting/Panel/MusicClose"));
    }

    [Fact]
    public void MoreAppsOpenLinksAndCloseAfterHalfASecond()
    {
        Tap("UIControl.ShowMoreApp");
        // Link index 3 opens that game's store page.
        Assert.Contains("open URL: market://details?id=com.example.horse.run", Tap("UIControl.ClickMoreApp", "3"));
        // Closing waits: the panel is still active right after the tap and gone after half a
        // second.
        Tap("UIControl.CloseMoreApp");
        Assert.True(Active("UI Root/MoreApp"));
        Engine.Run(0.5f);
        Assert.False(Active("UI Root/MoreApp"));
    }

    [Fact]
    public void RateOpensThisGamesPageAndShareSendsItsLink()
    {
        Tap("UIControl.ShowRatePanel");
        // Both links are built from this game's own identifier.
        Assert.Contains("open URL: market://details?id=" + Application.identifier, Tap("UIControl.Rate"));
        Assert.Contains("share: Share to Friends: I find a cool Talking Game, the link is market://details?id=" + Application.identifier, Tap("UIControl.Share"));
        Engine.Run(0.5f);
        Assert.False(Active("UI Root/RatePanel"));
    }

    [Fact]
    public void MoreAppListOpensOncePerRun()
    {
        Tap("UIControl.ShowMoreAppList");
        Tap("UIControl.CloseMoreAppList");
        Engine.Run(0.5f);
        // The second request in the same run leaves the list hidden.
        Tap("UIControl.ShowMoreAppList");
        Assert.False(Active("UI Root/MoreAppList"));
    }

    [Fact]
    public void LittleGameShowsAnInterstitialRemovesTheBannerAndLoadsTheSelector()
    {
        string output = Tap("UIControl.ButtonLittleGame");
        Assert.Contains("interstitial shown", output);
        Assert.Contains("banner removed", output);
        Assert.Equal("LittleGameSelector", Engine.activeScene);
    }

    [Fact]
    public void HouseTapOpensItsInfoAndRunLoadsTheRunnerWithTheTappedPet()
    {
        // Town/3 maps to player tag 2, in the same way that Town/1 holds the tag-0 pets. Only pet
        // (2, 0) is owned, so Pet0 shows no lock while Pet2 does.
        GamePrefsKey.SavePlayerIsBuy(2, 0, true);
        Tap("PlayerSceneMainManager.ButtonHouse", "Town/3");
        Engine.Run(0.4f);
        Assert.Equal("Rabbit House", Text("UI Root/HouseInfo/Panel/Title"));
        Assert.False(Active("UI Root/HouseInfo/Panel/Pet0/Lock"));
        Assert.True(Active("UI Root/HouseInfo/Panel/Pet2/Lock"));
        // After 0.4 seconds the panel has reached full scale.
        Assert.Equal(1f, GameObject.Find("UI Root/HouseInfo/Panel").transform.localScale.x);
        Tap("UIControl.HideHouseInfo");
        Engine.Run(0.4f);
        Assert.False(Active("UI Root/HouseInfo"));
        // Run sets both tags from the house and the pet slot before loading the runner.
        Tap("UIControl.ButtonHouseInfoRun", "UI Root/HouseInfo/Panel/Pet2");
        Assert.Equal(2, GamePrefsKey.CurrentSelectPlayerTag);
        Assert.Equal(2, GamePrefsKey.CurrentSelectPlayerSmallTag);
        Assert.Equal("SceneRunner", Engine.activeScene);
    }

    [Fact]
    public void NightPromptSlidesInHoldsSlidesOutAndIgnoresCallsWhileShowing()
    {
        // The first call plays the night sound and slides the bar to y 0. A second call while it
        // shows plays nothing. After 3.1 more seconds it slides back to 800 and the panel is
        // hidden.
        Assert.Contains("sound: Night", Tap("UIPrompt.ShowPaomptBg"));
        Engine.Run(0.5f);
        Assert.Equal(0f, GameObject.Find("UI Root/Prompt/Panel/Bg").transform.localPosition.y);
        Assert.DoesNotContain("Night", Tap("UIPrompt.ShowPaomptBg"));
        Engine.Run(3.1f);
        Assert.Equal(800f, GameObject.Find("UI Root/Prompt/Panel/Bg").transform.localPosition.y);
        Assert.False(Active("UI Root/Prompt/Panel"));
    }
}
