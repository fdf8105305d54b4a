// The host's part, which the Unity player and the scene files would do: the scenes are built in
// code with their inspector values, and the frame loop runs on commands typed one a line.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Scene builders: each method makes one scene's objects and sets the fields an inspector would.
/// Host runs the builder when that scene loads, and what it makes wakes only after it returns.
/// </summary>
public static class Scenes
{
    public static void Register()
    {
        // The name must match what SceneManager.LoadScene is given; loading a name that was never
        // registered makes the host's scene lookup throw.
        Host.RegisterScene("00 - Menu", Menu);
        Host.RegisterScene("01 - Loading", () => new GameObject("Loading").AddComponent<LoadingScreenMobileDone>());
        Host.RegisterScene("02 - Game", Game);
    }

    static void Menu()
    {
        new GameObject("Main Camera") { tag = "MainCamera" }.AddComponent<Camera>();

        // Utils, LoadingScreen, AudioSource and SoundManager share one object. SoundManager keeps
        // that object across loads, so when the menu is built again, the new copy of it is
        // destroyed.
        var managers = new GameObject("Managers");
        Utils utils = managers.AddComponent<Utils>();
        utils.width = 1920;
        utils.height = 1080;
        utils.guiSkin = new GUISkin();
        LoadingScreen loading = managers.AddComponent<LoadingScreen>();
        loading.cenaVazia = "01 - Loading";
        loading.tempoFade = 1;
        loading.onlyLogo = true;
        managers.AddComponent<AudioSource>();
        managers.AddComponent<SoundManager>().somBotao = new AudioClip { name = "botao" };

        new GameObject("Menu").AddComponent<MainMenuScript>().mainScene = "02 - Game";
    }

    static void Game()
    {
        var camera = new GameObject("Main Camera") { tag = "MainCamera" };
        camera.transform.position = new Vector3(0, 10, 0);
        camera.AddComponent<Camera>();
        camera.AddComponent<CameraFollower>();

        // Templates never run. MapGenerator and GameManager get them as prefabs, and Instantiate
        // copies each component with the field values set here, so every spawned copy has these
        // speeds and radii.
        GameObject wall = Template("Wall");
        wall.AddComponent<BoxCollider>();

        GameObject coin = Template("Coin");
        SphereCollider coinCollider = coin.AddComponent<SphereCollider>();
        coinCollider.radius = 0.3f;
        coinCollider.isTrigger = true;
        Moedas moeda = coin.AddComponent<Moedas>();

        // A ball of radius 0.4 rolls between walls one cell apart; with drag 5 it tops out at
        // 3 cells a second and stops soon after the keys are let go.
        GameObject ball = Template("Player");
        // Moedas checks this tag in OnTriggerEnter, and Instantiate copies it to each spawned
        // ball.
        ball.tag = "Player";
        ball.AddComponent<SphereCollider>().radius = 0.4f;
        ball.AddComponent<Rigidbody>().drag = 5;
        Player player = ball.AddComponent<Player>();
        player.speed = 750;

        // At most 1.5 cells a second on each axis, and a knock of 5 cells a second on contact.
        GameObject rolling = Template("Enemy");
        rolling.AddComponent<SphereCollider>().radius = 0.4f;
        rolling.AddComponent<Rigidbody>().drag = 2;
        rolling.AddComponent<AudioSource>();
        Enemy enemy = rolling.AddComponent<Enemy>();
        enemy.speed = 150;
        enemy.forceOnContact = 250;

        var managers = new GameObject("GameManager");
        // Shares its object with GameManager and instantiates the wall template on each wall cell.
        MapGenerator map = managers.AddComponent<MapGenerator>();
        map.wallPrefab = wall;
        GameManager game = managers.AddComponent<GameManager>();
        game.map = map;
        game.moedaPrefab = moeda;
        game.playerPrefab = player;
        game.enemyPrefab = enemy;
        game.tempoPorFase = 300;
        game.porcentagemMoedas = 30;

        new GameObject("LoadingScreenDone").AddComponent<LoadingScreenDone>();
    }

    /// <summary>
    /// A marked object is never live, so it gets no Awake, Start or Update; only its Instantiate
    /// copies do.
    /// </summary>
    static GameObject Template(string name)
    {
        var template = new GameObject(name);
        Host.MarkTemplate(template);
        return template;
    }
}

public static class Program
{
    const string Usage = "commands: click CAPTION | move H V | wait SECONDS | look | quit";

    /// <summary>
    /// The first frame only loads the menu, because scene loads run at the end of a frame. The
    /// second frame runs Start, Update and OnGUI, so the menu's drawing is there to print.
    /// </summary>
    public static void Main()
    {
        Scenes.Register();
        SceneManager.LoadScene("00 - Menu");
        Host.RunFrame();
        Host.RunFrame();
        Console.WriteLine(Usage);
        PrintDrawn();

        string line;
        while (!Host.Quitted && (line = Console.ReadLine()) != null)
        {
            // The split is limited to two parts, so a click caption keeps its spaces: "click A B"
            // gives the caption "A B".
            string[] words = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
            string[] numbers = words.Length > 1 ? words[1].Split(' ', StringSplitOptions.RemoveEmptyEntries) : new string[0];
            // A word that is not a number becomes NaN, which the guards below reject, so "move 1
            // x" and "wait x" both fall through to the usage line.
            float[] values = numbers.Select(n => float.TryParse(n, NumberStyles.Float, CultureInfo.InvariantCulture, out float v) ? v : float.NaN).ToArray();
            switch (words.FirstOrDefault())
            {
                case "click" when words.Length > 1:
                    // The frame that handles the click, then one that shows what it led to.
                    Host.Click(words[1]);
                    Host.RunFrame();
                    Host.RunFrame();
                    break;
                case "move" when values.Length == 2 && !values.Any(float.IsNaN):
                    // Axes are clamped to [-1, 1] and stay set until the next move, so "move 1 0"
                    // followed by "wait 2" keeps rolling the ball for 100 more frames.
                    Host.SetAxis("Horizontal", Math.Clamp(values[0], -1, 1));
                    Host.SetAxis("Vertical", Math.Clamp(values[1], -1, 1));
                    Host.RunFrame();
                    break;
                case "wait" when values.Length == 1 && values[0] >= 0:
                    // The number of frames is seconds / 0.02, rounded, with at least one: "wait 1"
                    // runs 50 frames and "wait 0" runs one. The loop also stops as soon as a frame
                    // quits.
                    for (int i = 0; i < Math.Max(1, Math.Round(values[0] / Host.FrameTime)) && !Host.Quitted; i++)
                        Host.RunFrame();
                    break;
                case "look":
                    Look();
                    break;
                case "quit":
                    Application.Quit();
                    break;
                // continue skips the printing below, so an unknown command shows only the usage
                // line.
                default:
                    Console.WriteLine(Usage);
                    continue;
            }
            if (!Host.Quitted)
                PrintDrawn();
        }
        // Closing the player program saves PlayerPrefs, as the engine does on exit.
        if (!Host.Quitted)
            Application.Quit();
    }

    /// <summary>
    /// Prints the last frame's GUI record, one item a line. Line breaks in a text become " / ", and
    /// an empty text leaves only the kind, as "[Box]".
    /// </summary>
    static void PrintDrawn()
    {
        foreach (GuiItem item in Host.Gui)
            Console.WriteLine($"[{item.Kind}] {item.Text.Replace("\n", " / ")}".TrimEnd());
    }

    // The level from above: top row the highest z, first column the lowest x.
    static void Look()
    {
        // Only the first live MapGenerator is drawn; before CreateMap runs, its map is still null.
        MapGenerator map = Host.Find<MapGenerator>().FirstOrDefault();
        if (map == null || map.map == null)
        {
            Console.WriteLine("(no level on screen)");
            return;
        }
        var cells = new char[map.width, map.height];
        for (int i = 0; i < map.width; i++)
            for (int j = 0; j < map.height; j++)
                cells[i, j] = map.map[i, j] == 1 ? '#' : '.';
        // Later marks overwrite earlier ones, so a cell shared by a coin, an enemy and the player
        // shows P.
        Mark(cells, map, Host.Find<Moedas>(), 'o');
        Mark(cells, map, Host.Find<Enemy>(), 'E');
        Mark(cells, map, Host.Find<Player>(), 'P');
        for (int j = map.height - 1; j >= 0; j--)
            Console.WriteLine(new string(Enumerable.Range(0, map.width).Select(i => cells[i, j]).ToArray()));
    }

    // The inverse of GameManager's cell-to-world mapping.
    static void Mark<T>(char[,] cells, MapGenerator map, List<T> found, char mark) where T : Component
    {
        foreach (T thing in found)
        {
            // width / 2 is integer division, as in MapGenerator. With width 21, the wall at i = 3
            // stands at x = -6.5, and -6.5 + 10 = 3.5 floors back to 3.
            int i = (int)Math.Floor(thing.transform.position.x + map.width / 2);
            int j = (int)Math.Floor(thing.transform.position.z + map.height / 2);
            if (i >= 0 && i < map.width && j >= 0 && j < map.height)
                cells[i, j] = mark;
        }
    }
}
