/*
 * Drives the menu scene: starting a game through the loading overlay, the ranking and credits
 * screens with their back buttons, quitting from console commands, and the button sound. Each test
 * begins from Play.Menu or Play.Fresh, so the tests do not depend on one another's scenes.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class MenuTests
{
    [Fact]
    public void StartPassesTheLoadingOverlayIntoLevelThree()
    {
        Play.Menu();
        foreach (string caption in new[] { "START!", "RANKING", "CREDITS", "QUIT" })
            Assert.True(Play.Drawn("Button", caption), caption);

        Play.Click("START!");
        // A texture drawn with empty text is the loading overlay, shown at once after the click;
        // it must be gone within 2 s of the level's HUD appearing.
        Assert.True(Play.Drawn("Texture", ""));
        Play.Until(() => Play.Drawn("Box", "Time: "));
        Assert.Equal("02 - Game", SceneManager.GetActiveScene().name);
        Assert.Equal("Time: 300", Play.Box("Time: "));
        Assert.True(Play.Drawn("Box", "Score: "));
        Assert.Single(Host.Find<Player>());
        Assert.Single(Host.Find<Enemy>());
        MapGenerator map = GameManager.Instance.map;
        Assert.NotEmpty(Host.Find<Moedas>());
        Assert.All(Host.Find<Moedas>(), coin =>
        {
            (int i, int j) = Play.Cell(map, coin.transform.position);
            // Every coin sits on an open cell of the generated map.
            Assert.Equal(0, map.map[i, j]);
        });
        Play.Until(() => !Play.Drawn("Texture", ""), 2);
    }

    [Fact]
    public void RankingShowsTheHighestFiveAndBackReturns()
    {
        Play.Menu();
        PlayerPrefs.SetString("scores", "5;50;20;70;10;60;30");
        Play.Click("RANKING");
        // From seven stored scores only the five highest are listed, in descending order, as
        // "rank:\tscore".
        Assert.Equal("Ranking\n\n1:\t70\n2:\t60\n3:\t50\n4:\t30\n5:\t20", Play.Box("Ranking"));
        Assert.False(Play.Drawn("Button", "START!"));
        Play.Click("Back");

        PlayerPrefs.SetString("scores", "5;50;20");
        Play.Click("RANKING");
        // With fewer than five stored scores, all of them are listed.
        Assert.Equal("Ranking\n\n1:\t50\n2:\t20\n3:\t5", Play.Box("Ranking"));
        Play.Click("Back");
        Assert.True(Play.Drawn("Button", "START!"));
    }

    [Fact]
    public void CreditsAndBack()
    {
        Play.Menu();
        Play.Click("CREDITS");
        Assert.False(Play.Drawn("Button", "START!"));
        Play.Click("Back");
        Assert.True(Play.Drawn("Button", "CREDITS"));
    }

    [Fact]
    public void QuitEndsTheProgramAndSavesThePrefs()
    {
        Play.Fresh();
        PlayerPrefs.SetString("scores", "42");
        // Program.Main reads its commands from the console; the second line is left unread once
        // QUIT ends the program.
        var typed = new StringReader("click QUIT\nclick START!\n");
        Console.SetIn(typed);
        Program.Main();
        Assert.True(Host.Quitted);
        Assert.Equal("click START!", typed.ReadLine());
        // Quitting writes the prefs to the file.
        Assert.Contains("42", File.ReadAllText(Host.PrefsFile));
    }

    [Fact]
    public void AMenuClickPlaysTheButtonClip()
    {
        Play.Menu();
        var speaker = new StringWriter();
        TextWriter console = Console.Out;
        Console.SetOut(speaker);
        try
        {
            Play.Click("CREDITS");
        }
        finally
        {
            // Console output is restored even if the click throws, so later tests print normally.
            Console.SetOut(console);
        }
        Assert.Contains("[Sound] botao", speaker.ToString());
    }
}
