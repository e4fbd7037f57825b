using System;
using System.IO;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;

// The scripts' state is static, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts a new game through the example's scenes: saved values cleared, the run's flags
/// as at launch, then the loading screen up to SceneMain.
/// </summary>
public abstract class GameTest
{
    protected GameTest()
    {
        PlayerPrefs.DeleteAll();
        GamePrefsKey.IsTaskModel = GamePrefsKey.IsTaskModelCanAddExp = GamePrefsKey.IsFirstLoad = false;
        GamePrefsKey.CurrentSelectPlayerTag = GamePrefsKey.CurrentSelectPlayerSmallTag = 0;
        UIControl.IsShowMoreApp = true;
        AndroidNativeUtility.InstalledPackages.Clear();
        // A loading screen that holds the thread would freeze the game; here it fails the test.
        Assert.True(Task.Run(Scenes.Boot).Wait(TimeSpan.FromSeconds(10)), "the loading screen froze");
    }

    // A tap as the example takes it, then one frame.
    protected static string Tap(string command, string arg = null)
    {
        return Output(() =>
        {
            Program.Tap(command, arg);
            Engine.Step();
        });
    }

    protected static string Output(Action action)
    {
        TextWriter console = Console.Out;
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        try
        {
            action();
        }
        finally
        {
            Console.SetOut(console);
        }
        return output.ToString();
    }

    protected static bool Active(string path)
    {
        GameObject g = GameObject.Find(path);
        return g && g.activeInHierarchy;
    }

    protected static string Text(string path)
    {
        return GameObject.Find(path).GetComponent<UILabel>().text;
    }
}
