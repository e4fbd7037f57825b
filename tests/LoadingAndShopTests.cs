/*
 * Drives the loading scene and the shop through taps and frame steps. It then checks the printed
 * platform messages, the saved coins, experience and purchases, and which objects end up active.
 */
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class LoadingAndShopTests : GameTest
{
    [Fact]
    public void LoadingShowsOneInterstitialFillsTheBarAndLetsSceneMainThrough()
    {
        // The boot in the constructor already passed through loading, so the flag is cleared again
        // and a true value seen below can only come from this load.
        GamePrefsKey.IsFirstLoad = false;
        SceneManager.LoadScene("Loading");
        string output = Output(Engine.Step);
        UISlider bar = GameObject.Find("Loading/Slider").GetComponent<UISlider>();
        bool firstLoad = false;
        output += Output(() =>
        {
            // The 500-frame cap ends a load that never leaves the scene in failed asserts instead
            // of a hung test. The flag is read on every frame, not only at the end.
            for (int i = 0; i < 500 && Engine.activeScene == "Loading"; i++)
            {
                firstLoad |= GamePrefsKey.IsFirstLoad;
                Engine.Step();
            }
        });
        Assert.Contains("analytics: session started", output);
        Assert.Single(Regex.Matches(output, "interstitial shown"));
        Assert.True(firstLoad);
        Assert.True(bar.value >= 1f);
        Assert.Equal("SceneMain", Engine.activeScene);
    }

    [Fact]
    public void ShopOpensCentredOnTheHouseAndBuysAnUnlockedPet()
    {
        GamePrefsKey.CurrentSelectPlayerTag = 2;
        Assert.Contains("banner hidden", Tap("UIControl.ButtonShop"));
        Engine.Run(0.5f);
        Assert.Equal(-1600f, GameObject.Find("UI Root/Shop/Panel/Grid").transform.localPosition.x);
        Assert.True(Active("UI Root/Shop/Panel/Grid/3/Lock"));
        Assert.Equal("120", Text("UI Root/Shop/Panel/Grid/2/ButtonBuy/Label"));

        // From 500 coins, the 120 price leaves 380. The pet also appears in the town and 52
        // experience is added.
        Tap("UIShop.ButtonBuy", "UI Root/Shop/Panel/Grid/2");
        Assert.Equal("380", Text("UI Root/Coin"));
        Assert.True(Active("UI Root/Shop/Panel/Grid/2/UILabelBuy"));
        Assert.False(Active("UI Root/Shop/Panel/Grid/2/ButtonBuy"));
        Assert.True(Active("Town/1/Beagle"));
        Assert.Equal(52f, GamePrefsKey.GetGameCurrentExpData());

        Tap("UIShop.ButtonClose");
        Assert.Contains("banner shown", Output(() => Engine.Run(0.3f)));
        Assert.False(Active("UI Root/Shop/Panel"));
    }

    [Fact]
    public void BuyWithTooFewCoinsChangesNothing()
    {
        // 500 minus 450 leaves 50 coins, too few for this pet, so nothing about the purchase
        // changes.
        GamePrefsKey.AddGameCoins(-450);
        Tap("UIControl.ButtonShop");
        Tap("UIShop.ButtonBuy", "UI Root/Shop/Panel/Grid/1");
        Assert.Equal(50, GamePrefsKey.GetGameCoins());
        Assert.False(GamePrefsKey.getPlayerIsBuy(0, 0));
        Assert.True(Active("UI Root/Shop/Panel/Grid/1/ButtonBuy"));
        Assert.Equal(0f, GamePrefsKey.GetGameCurrentExpData());
    }
}
