using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The scenes the scripts load, built by name with the objects, names and components their fields,
/// FindChild calls and parsed names need. No art: sprite names only. SceneRunner and
/// LittleGameSelector are modes whose code is not in this project, so they stay empty.
/// </summary>
public static class Scenes
{
    // Loads "Loading" and runs frames until SceneMain is active, as the game's start does.
    public static void Boot()
    {
        // This must be set before the first Step, because Engine.Load calls BuildScene without a
        // null check.
        Engine.BuildScene = Build;
        SceneManager.LoadScene("Loading");
        // The loop gives up after 2000 frames, which is 40 seconds at 0.02 s a frame. Boot then
        // returns, and the host carries on in whatever scene is active.
        int frames = 0;
        do
        {
            Engine.Step();
        }
        while (Engine.activeScene != "SceneMain" && ++frames < 2000);
    }

    static void Build(string scene)
    {
        if (scene == "Loading")
        {
            Audio(scene);
            UILoading loading = Add<UILoading>("Loading", null);
            // The slider is a child of the Loading object, and the UILoading script reads it
            // through its field.
            loading.loadingSlider = Add<UISlider>("Slider", loading.gameObject);
        }
        else if (scene == "SceneMain")
        {
            BuildMain();
        }
        else if (scene == "SceneVisit")
        {
            BuildVisit();
        }
    }

    /// <summary>
    /// A null parent keeps the object among the roots. An inactive object is skipped by
    /// Engine.Enable, so its scripts get no Awake until something activates it.
    /// </summary>
    static GameObject Add(string name, GameObject parent, bool active = true)
    {
        GameObject g = new GameObject(name);
        g.transform.parent = parent?.transform;
        g.SetActive(active);
        return g;
    }

    /// <summary>
    /// The new() constraint is needed because AddComponent constructs the component itself.
    /// </summary>
    static T Add<T>(string name, GameObject parent, bool active = true) where T : Component, new()
    {
        return Add(name, parent, active).AddComponent<T>();
    }

    /// <summary>
    /// Every scene built here gets an AudioManager and a SceneController at root level. The Music
    /// and Sound children are in place before AudioManager.Awake reads them. The music clip is
    /// named after the scene, for example "LoadingMusic".
    /// </summary>
    static void Audio(string scene)
    {
        AudioManager audio = Add<AudioManager>("AudioManager", null);
        audio.music = Add<AudioSource>("Music", audio.gameObject);
        audio.music.clip = new AudioClip { name = scene + "Music" };
        audio.sfx = Add<AudioSource>("Sound", audio.gameObject);
        audio.buttonClick = new AudioClip { name = "ButtonClick" };
        audio.getCoin = new AudioClip { name = "GetCoin" };
        Add<SceneController>("SceneController", null);
    }

    // The pet models, one for each house and slot, at index house*4+slot.
    static GameObject[] Pets(Func<int, GameObject> parentOf)
    {
        // There are 20 models, 5 houses by 4 slots. For example, i = 6 gives house 6/4 = 1 and
        // slot 6%4 = 2, so the model takes the name GetPetName(1, 2) and goes under parentOf(6).
        // The Animator is required because the visit manager sets Run and Jump on the current
        // model.
        GameObject[] pets = new GameObject[20];
        for (int i = 0; i < 20; i++)
        {
            pets[i] = Add(GamePrefsKey.GetPetName(i / 4, i % 4), parentOf(i));
            pets[i].AddComponent<Animator>();
        }
        return pets;
    }

    static void BuildMain()
    {
        Audio("SceneMain");
        Add<UIPanelTopAds>("TopAds", null);
        PlayerSceneMainManager town = Add<PlayerSceneMainManager>("Town", null);
        // The houses are named "1" to "5" because ButtonHouse parses the name and subtracts 1.
        // Tapping "PlayerSceneMainManager.ButtonHouse Town/3" therefore selects house 2. Pet i is
        // placed under houses[i/4].
        GameObject[] houses = Enumerable.Range(1, 5).Select(h => Add(h + "", town.gameObject)).ToArray();
        town._allplayer = Pets(i => houses[i / 4]);

        UIControl ui = Add<UIControl>("UI Root", null);
        GameObject root = ui.gameObject;
        ui._coin_label = Add<UILabel>("Coin", root);
        ui._townname_label = Add<UILabel>("TownName", root);
        ui._currentlevel_label = Add<UILabel>("Level", root);
        ui._currentlevel_slider = Add<UISlider>("LevelBar", root);

        UISetting setting = Add<UISetting>("Setting", root);
        // The UIControl field and the UISetting panel are the same object, and it starts hidden.
        ui.setting = setting.panel = Add("Panel", setting.gameObject, false);
        setting._soundclose = Add("SoundClose", setting.panel);
        setting._musicclose = Add("MusicClose", setting.panel);

        ui.MoreAppPanel = Add("MoreApp", root, false);
        ui.RatePanel = Add("RatePanel", root, false);
        ui.MoreAppPanelList = Add("MoreAppList", root, false);

        ui.panelhouseinfo = Add("HouseInfo", root, false);
        GameObject info = Add("Panel", ui.panelhouseinfo);
        Add<UILabel>("Title", info);
        ui.pet = new Transform[4];
        // Each of the four slots gets a Lock child and a Label child, which the info panel looks
        // up by name.
        for (int i = 0; i < 4; i++)
        {
            GameObject pet = Add<UISprite>("Pet" + i, info).gameObject;
            Add("Lock", pet);
            Add<UILabel>("Label", pet);
            ui.pet[i] = pet.transform;
        }

        GameObject tasks = Add("Tasks", root);
        ui.task = Add<UIButton>("Task", tasks, false).gameObject;
        ui.task.AddComponent<UISprite>();
        ui.taskzero = Add("TaskZero", tasks);
        ui.paneltask = Add("TaskPanel", root, false);
        Add<UILabel>("ContextPlayerName", ui.paneltask);
        Add<UISprite>("PlayerTitle", ui.paneltask);

        UIShop shop = Add<UIShop>("Shop", root);
        shop.panelshop = Add("Panel", shop.gameObject, false);
        GameObject grid = Add<UICenterOnChild>("Grid", shop.panelshop).gameObject;
        shop._allplayer = new GameObject[20];
        // The entries are named "1" to "20" and placed 200 apart. Entry "5" (i = 4) sits at x =
        // 800, so CenterOn moves the grid to x = -800.
        for (int i = 0; i < 20; i++)
        {
            GameObject entry = shop._allplayer[i] = Add(i + 1 + "", grid);
            entry.transform.localPosition = new Vector3(i * 200, 0, 0);
            Add("Lock", entry);
            Add<UILabel>("Label", Add("ButtonBuy", entry));
            Add("UILabelBuy", entry);
        }

        UIUpgrade upgrade = Add<UIUpgrade>("Upgrade", root);
        upgrade._panel = Add("Panel", upgrade.gameObject, false);
        GameObject bg = Add("BG", upgrade._panel);
        upgrade._label_coin = Add<UILabel>("Coin", bg);
        upgrade.spriteicon = Enumerable.Range(0, 4).Select(i => Add<UISprite>("Icon" + i, bg)).ToArray();

        UIMoreGames more = Add<UIMoreGames>("MoreGames", root);
        more.MorePanel = Enumerable.Range(0, 6).Select(i => Add("Game" + i, more.gameObject, false)).ToArray();
        more.ClickButton = Add("Download", more.gameObject, false);
        more.CloseButton = Add("Close", more.gameObject, false);

        UIPrompt prompt = Add<UIPrompt>("Prompt", root);
        prompt._panel = Add("Panel", prompt.gameObject, false);
        prompt._spritebg = Add<UI2DSprite>("Bg", prompt._panel);
        // A duration of 0.5 s is 25 frames of 0.02 s each.
        prompt._spritebg.gameObject.AddComponent<TweenPosition>().duration = 0.5f;
        prompt._out = Add("Out", prompt.gameObject).transform;
        // The prompt slides between Out, at y = 800, and In, at the origin.
        prompt._out.localPosition = new Vector3(0, 800, 0);
        prompt._in = Add("In", prompt.gameObject).transform;
        prompt._showPrompt = new AudioClip { name = "Night" };
    }

    static void BuildVisit()
    {
        Audio("SceneVisit");
        Add<UIPanelTopAds>("TopAds", null);
        PlayerSceneVisitManager visit = Add<PlayerSceneVisitManager>("Pets", null);
        // All 20 models share the one Pets parent. The visit manager shows only one of them at a
        // time.
        visit._allplayer = Pets(i => visit.gameObject);

        UIPlayerMove ui = Add<UIPlayerMove>("UI Root", null);
        ui._label_name = Add<UILabel>("Name", ui.gameObject);
        ui._label_coin = Add<UILabel>("Coin", ui.gameObject);
        ui.buttonexchange = Add("Exchange", ui.gameObject);
        ui.minimap = Add("Minimap", ui.gameObject);
        ui._changebutton = Add<UIButton>("Run", ui.gameObject);
        // A UISprite must sit beside the UIButton, because the stub's normalSprite setter writes
        // to it.
        ui._changebutton.gameObject.AddComponent<UISprite>().spriteName = "Run";
    }
}
