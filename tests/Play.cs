using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Drives the example's scenes as a player would: clicks, axes and frames.</summary>
static class Play
{
    /// <summary>A fresh start of the program, with its own prefs file.</summary>
    public static void Fresh()
    {
        Host.Reset();
        Host.PrefsFile = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".json");
        GameManager.levelAtual = 3;
        Scenes.Register();
    }

    /// <summary>Loads the scene and runs until its objects have started.</summary>
    public static void Load(string scene)
    {
        SceneManager.LoadScene(scene);
        Host.RunFrame();
        Host.RunFrame();
    }

    public static void Menu()
    {
        Fresh();
        Load("00 - Menu");
    }

    /// <summary>From the menu, START! and on through the loading overlay into a level.</summary>
    public static GameManager Level()
    {
        Menu();
        Click("START!");
        Until(() => Drawn("Box", "Time: "));
        return GameManager.Instance;
    }

    public static void Click(string caption)
    {
        Assert.True(Drawn("Button", caption), caption + " is not on screen");
        Host.Click(caption);
        Host.RunFrame();
        Host.RunFrame();
    }

    public static void Wait(float seconds)
    {
        for (int i = 0; i < Math.Round(seconds / Host.FrameTime); i++)
            Host.RunFrame();
    }

    public static void Until(Func<bool> done, float seconds = 10)
    {
        for (int i = 0; i < seconds / Host.FrameTime && !done(); i++)
            Host.RunFrame();
        Assert.True(done(), "not reached in " + seconds + " s");
    }

    public static bool Drawn(string kind, string textStart) => Host.Gui.Any(g => g.Kind == kind && g.Text.StartsWith(textStart));

    public static string Box(string textStart) => Host.Gui.First(g => g.Kind == "Box" && g.Text.StartsWith(textStart)).Text;

    public static (int i, int j) Cell(MapGenerator map, Vector3 p) =>
        ((int)Math.Floor(p.x + map.width / 2), (int)Math.Floor(p.z + map.height / 2));

    public static void Put(Component thing, float x, float z)
    {
        thing.transform.position = new Vector3(x, thing.transform.position.y, z);
        thing.GetComponent<Rigidbody>().velocity = Vector3.zero;
    }
}
