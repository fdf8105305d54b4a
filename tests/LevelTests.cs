/*
 * Exercises a running level of the game through the Host and Play helpers: coin pickup, winning
 * into level four, timing out into the ranking and restart or menu, the HUD's menu button, the
 * enemy's chase, the camera's follow and the generated map. The tests share GameManager.score and
 * the "scores" pref, a semicolon-joined list that the game rewrites when a run ends. Most tests
 * teleport the player with Play.Put and then let frames run, so results depend on the game's own
 * frame and physics steps rather than on calling its methods directly.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class LevelTests
{
    /// <summary>
    /// Puts the player onto the first coin found and runs one frame, so the tests that follow have
    /// a score above zero before they check what the ranking stores.
    /// </summary>
    static void TakeACoin()
    {
        Vector3 coin = Host.Find<Moedas>().First().transform.position;
        Play.Put(Player.Instance, coin.x, coin.z);
        Host.RunFrame();
    }

    [Fact]
    public void RollingIntoACoinAddsItsValueAndTheCoinGoes()
    {
        MapGenerator map = Play.Level().map;
        List<Moedas> coins = Host.Find<Moedas>();
        Assert.True(coins.Count >= 2);
        // Cells that hold coins are excluded as starting cells, so placing the player cannot pick
        // up a second coin and change the score before it is read.
        var taken = coins.Select(c => Play.Cell(map, c.transform.position)).ToHashSet();
        // The coin nearest the player's corner, far from the enemy, with an open cell beside it.
        (Moedas coin, int di, int dj) = coins.OrderBy(c => c.transform.position.x + c.transform.position.z)
            .SelectMany(c => new[] { (1, 0), (-1, 0), (0, 1), (0, -1) }.Select(d => (c, d.Item1, d.Item2)))
            .First(t =>
            {
                (int i, int j) = Play.Cell(map, t.c.transform.position);
                // 0 marks an open cell and 1 a wall, as Check assumes; coins sit inside the walled
                // border, so the neighbour index stays in range.
                return map.map[i + t.Item2, j + t.Item3] == 0 && !taken.Contains((i + t.Item2, j + t.Item3));
            });
        // The player starts one unit beside the coin, on the open side found above.
        Play.Put(Player.Instance, coin.transform.position.x + di, coin.transform.position.z + dj);
        Host.RunFrame();
        float before = GameManager.score;

        // The axes point back from that offset: with di = 1 the player stands at larger x and
        // Horizontal -1 rolls it toward the coin.
        Host.SetAxis("Horizontal", -di);
        Host.SetAxis("Vertical", -dj);
        // The coin counts as gone once it compares equal to null; its valor field is still read
        // below from the same object.
        Play.Until(() => coin == null, 2);
        Assert.Equal(before + coin.valor, GameManager.score);
        Assert.Equal(coins.Count - 1, Host.Find<Moedas>().Count);
    }

    [Fact]
    public void TheLastCoinWinsAndLevelFourFollows()
    {
        GameManager level3 = Play.Level();
        float before = GameManager.score;
        List<Moedas> coins = Host.Find<Moedas>();
        // Each coin is collected by putting the player on it for one frame.
        foreach (Moedas coin in coins)
        {
            Play.Put(Player.Instance, coin.transform.position.x, coin.transform.position.z);
            Host.RunFrame();
        }
        Host.RunFrame();
        string nice = Play.Box("Nice one!");
        // Each coin is worth 10 here, so three coins from a score of 5 give "Score:\n35 + "
        // followed by the time bonus.
        Assert.Contains("Score:\n" + (before + 10 * coins.Count).ToString("0") + " + ", nice);
        Assert.EndsWith(" (time bonus!)", nice);
        float withBonus = GameManager.score;
        // The score read after the message already holds the bonus, so it exceeds the coins alone.
        Assert.True(withBonus > before + 10 * coins.Count);

        // At 2.9 s the level has not changed yet; the next level may take up to 5 s more.
        Play.Wait(2.9f);
        Assert.True(GameManager.Instance == level3);
        Play.Until(() => GameManager.Instance != level3 && Play.Drawn("Box", "Time: "), 5);
        // Level four differs from level three (one enemy, 9 × 9, 300 s) in enemies, map size and
        // time.
        Assert.Equal(2, Host.Find<Enemy>().Count);
        Assert.Equal((12, 12), (GameManager.Instance.map.width, GameManager.Instance.map.height));
        Assert.Equal("Time: 600", Play.Box("Time: "));
        // The player may start on a coin of the new level.
        Assert.InRange(GameManager.score, withBonus, withBonus + 10);
    }

    [Fact]
    public void TimeOutLosesTheScoreEntersTheRankingAndRestartOrMenuFollow()
    {
        GameManager level = Play.Level();
        TakeACoin();
        // Ten stored scores: the lowest, 0, gives way to the score of this run.
        int[] stored = Enumerable.Range(1, 9).Select(k => 1000000 - k).Append(0).ToArray();
        PlayerPrefs.SetString("scores", string.Join(";", stored));

        // The clock starts at 300 s, so 301 leaves one second to spare for the timeout.
        Play.Until(() => Play.Drawn("Box", "Bummer!"), 301);
        // The text after "Score: " is parsed in the invariant culture and truncated to an int to
        // match the stored entry.
        int score = (int)float.Parse(Play.Box("Bummer!").Split("Score: ")[1], System.Globalization.CultureInfo.InvariantCulture);
        Assert.True(score > 0);
        // The run's score is below every other stored score, so it takes the last place and the 0
        // drops out, keeping ten entries.
        Assert.Equal(string.Join(";", stored.Take(9).Append(score)), PlayerPrefs.GetString("scores"));
        Assert.True(Play.Drawn("Button", "Menu") && Play.Drawn("Button", "Restart"));

        Play.Click("Restart");
        // Restart has already written the ranking to the prefs file.
        Assert.Contains(";" + score, File.ReadAllText(Host.PrefsFile));
        Play.Until(() => GameManager.Instance != level && Play.Drawn("Box", "Time: "));
        // Restart reloads level three, not the next level: one enemy, width 9, 300 s.
        Assert.Single(Host.Find<Enemy>());
        Assert.Equal(9, GameManager.Instance.map.width);
        Assert.Equal("Time: 300", Play.Box("Time: "));

        Play.Until(() => Play.Drawn("Box", "Bummer!"), 301);
        Play.Click("Menu");
        Play.Until(() => Play.Drawn("Button", "START!"));
        Assert.Equal("00 - Menu", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void TheHudMenuGoesBackToTheMenuAndSavesTheScore()
    {
        Play.Level();
        TakeACoin();
        // A single stored 5; the run's score, at least one coin's worth, ranks ahead of it.
        PlayerPrefs.SetString("scores", "5");
        int score = (int)GameManager.score;
        Play.Click("Menu");
        Assert.Equal(score + ";5", PlayerPrefs.GetString("scores"));
        // Leaving through the menu sets the score back to 0.
        Assert.Equal(0, GameManager.score);
        Play.Until(() => Play.Drawn("Button", "START!"));
        Assert.Equal("00 - Menu", SceneManager.GetActiveScene().name);
        Assert.Contains(score + ";5", File.ReadAllText(Host.PrefsFile));
    }

    [Fact]
    public void TheEnemyRollsTowardThePlayerAndKnocksItAway()
    {
        Play.Level();
        // Box colliders are the map's walls (see the count check in the map test), so removing
        // them gives the enemy a straight path.
        foreach (BoxCollider wall in Host.Find<BoxCollider>())
            UnityEngine.Object.Destroy(wall.gameObject);
        Player player = Player.Instance;
        Enemy enemy = Host.Find<Enemy>().Single();
        Play.Put(player, 0, 0);
        // The enemy starts at (3, 2) from a player at the origin, so rolling toward the player
        // means negative x and z velocity.
        Play.Put(enemy, 3, 2);
        Play.Wait(0.5f);
        Vector3 chase = enemy.GetComponent<Rigidbody>().velocity;
        Assert.True(chase.x < 0 && chase.z < 0, "the enemy rolls " + chase);

        Rigidbody ball = player.GetComponent<Rigidbody>();
        Play.Until(() => ball.velocity.magnitude > 0, 5);
        Vector3 away = player.transform.position - enemy.transform.position;
        // A positive dot product with the enemy-to-player direction means the player's ball moves
        // away from the enemy.
        Assert.True(ball.velocity.x * away.x + ball.velocity.z * away.z > 0, "the player is knocked toward the enemy");
    }

    [Fact]
    public void TheCameraFollowsThePlayerInXAndZAtItsHeight()
    {
        Play.Level();
        Transform camera = Camera.main.transform, player = Player.Instance.transform;
        // The camera's x and z distances to the player at the start; both must shrink within half
        // a second while its height stays 10.
        float dx = Math.Abs(camera.position.x - player.position.x), dz = Math.Abs(camera.position.z - player.position.z);
        Play.Wait(0.5f);
        Assert.True(Math.Abs(camera.position.x - player.position.x) < dx);
        Assert.True(Math.Abs(camera.position.z - player.position.z) < dz);
        Assert.Equal(10, camera.position.y);
    }

    [Fact]
    public void TheMapIsWalledRoundJoinedAndOpenInTheEnemiesQuarter()
    {
        MapGenerator map = Play.Level().map;
        Assert.Equal((9, 9), (map.width, map.height));
        Check(map);

        int walls = Host.Find<BoxCollider>().Count;
        // Rebuilding at 12 × 15 with no frame in between adds exactly one box collider per wall
        // cell of the new map.
        map.CreateMap(12, 15);
        Assert.Equal((12, 15), (map.map.GetLength(0), map.map.GetLength(1)));
        Check(map);
        Assert.Equal(walls + map.map.Cast<int>().Count(c => c == 1), Host.Find<BoxCollider>().Count);
        int[,] first = map.map;
        map.CreateMap(12, 15);
        // Two builds of the same size must differ, so generation is not fixed by size alone.
        Assert.NotEqual(first.Cast<int>(), map.map.Cast<int>());
    }

    /// <summary>
    /// Checks that every border cell is a wall, that a breadth-first search from the first open
    /// cell reaches every open cell, and that some open cell lies in the quarter with i ≥ width / 2
    /// and j ≥ height / 2. Open cells are all interior, so their neighbours are always in range;
    /// open[0] requires the map to have at least one open cell.
    /// </summary>
    static void Check(MapGenerator map)
    {
        int width = map.width, height = map.height;
        var open = new List<(int i, int j)>();
        for (int i = 0; i < width; i++)
            for (int j = 0; j < height; j++)
            {
                if (i == 0 || j == 0 || i == width - 1 || j == height - 1)
                    Assert.Equal(1, map.map[i, j]);
                else if (map.map[i, j] == 0)
                    open.Add((i, j));
            }
        var reached = new HashSet<(int, int)> { open[0] };
        var frontier = new Queue<(int i, int j)>(reached);
        while (frontier.Count > 0)
        {
            (int i, int j) = frontier.Dequeue();
            foreach ((int ni, int nj) in new[] { (i + 1, j), (i - 1, j), (i, j + 1), (i, j - 1) })
                if (map.map[ni, nj] == 0 && reached.Add((ni, nj)))
                    frontier.Enqueue((ni, nj));
        }
        Assert.Equal(open.Count, reached.Count);
        Assert.Contains(open, c => c.i >= width / 2 && c.j >= height / 2);
    }
}
