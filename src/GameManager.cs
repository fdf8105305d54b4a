/*
 * Runs one level. Start builds a grid map sized by the current level, then scatters coins on free
 * cells, places the player and spawns enemies. A countdown runs each frame. Collecting every coin
 * wins, and running out of time or leaving for the menu loses. The level number and score are
 * static, so they carry over when the scene is reloaded for the next level. A loss resets both and
 * stores the score in a PlayerPrefs high-score list. OnGUI draws the HUD, win or loss panel chosen
 * by uiStateMachine.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

public class GameManager : MonoBehaviour {

    public string menuScene = "00 - Menu";
    public MapGenerator map;
    public Moedas moedaPrefab;
    public Player playerPrefab;
    public Enemy enemyPrefab;

    /// <summary>
    /// Static so coin points and time bonuses add up across levels. PlayerMorreu and the in-game
    /// Menu button set it back to zero.
    /// </summary>
    public static float score { get; private set; }
    public float tempoPorFase = 300;
    private float tempoRestante;

    public bool forceLevel;
    [Range(3, 10)]
    public int forceLevelIndex = 3;
    /// <summary>
    /// Survives scene reloads. PlayerGanhou raises it by one and PlayerMorreu puts it back to 3, so
    /// level 3 is the first playable size.
    /// </summary>
    public static int levelAtual = 3;

    private bool returningToMenu;

    private int uiStateMachine;
    [Range(0, 100)]
    public float porcentagemMoedas;
    private float scoreToShow;
    private float scoreFromTime;
    List<Moedas> moedinhas;

    // Singleton
    private static GameManager instance;
    /// <summary>
    /// Set in Awake, so the most recently awoken manager is the one other scripts reach.
    /// </summary>
    public static GameManager Instance { get { return instance; } }

    [HideInInspector]
    public bool playerMorreu;
    [HideInInspector]
    public bool playerGanhou;

    void Awake()
    {
        instance = this;
    }
	// Use this for initialization
	void Start () {
        uiStateMachine = 0;
        returningToMenu = false;

        // The map must exist first because the coin, player and enemy steps all read map.map.
        // CriandoMapa also applies forceLevel before the timer below reads levelAtual.
        CriandoMapa();
        CriandoMoedas();
        CriandoPlayers();
        CriandoInimigos();

        // With the default 300 seconds, level 3 gets 300 seconds and level 4 gets 600.
        tempoRestante = tempoPorFase * (levelAtual - 2);

        playerMorreu = false;
        playerGanhou = false;
	}

    void CriandoMapa()
    {
        if (forceLevel)
        {
            levelAtual = forceLevelIndex;
        }
        // Both sides grow with the level. For example, level 3 with maxWidth 50 gives a width of
        // (int)(3 * 5.0) = 15.
        map.CreateMap((int)(levelAtual * (map.maxWidth / 10f)), (int)(levelAtual * (map.maxHeight / 10f)));
    }

    void CriandoMoedas()
    {
        int id = 0;
        moedinhas = new List<Moedas>();
        for (int i = 0; i < map.map.GetLength(0); i++)
        {
            for (int j = 0; j < map.map.GetLength(1); j++)
            {
                if (map.map[i, j] == 0)
                {
                    // Every free cell, value 0, rolls independently. For example, a percentage of
                    // 20 puts a coin on about one free cell in five.
                    if (Random.Range(0f, 100f) < porcentagemMoedas)
                    {
                        // Adding 0.5 centres the coin in its cell, measured from a map centred on
                        // the origin. Coins sit at height -4.
                        moedinhas.Add(Instantiate(moedaPrefab,
                                  new Vector3(-(map.width / 2) + i + 0.5f,
                                              -4f,
                                              -(map.height / 2) + j + 0.5f),
                                  Quaternion.identity));
                        // The newest coin is the last one in the list, and ids count up from 0 in
                        // scan order.
                        moedinhas[moedinhas.Count - 1].SetIndex(id);
                        ++id;
                    }
                }
            }
        }
    }

    void CriandoPlayers()
    {
        for (int i = 0; i < map.map.GetLength(0); i++)
        {
            for (int j = 0; j < map.map.GetLength(1); j++)
            {
                // The player goes on the first free cell found, scanning i then j from zero, and
                // the method returns right away.
                if (map.map[i, j] == 0)
                {
                    Instantiate(playerPrefab,
                                  new Vector3(-(map.width / 2) + i + 0.5f,
                                              0f,
                                              -(map.height / 2) + j + 0.5f),
                                  Quaternion.identity);
                    return; // only one player per game
                }
            }
        }
    }

    void CriandoInimigos()
    {
        // Only cells where both indices are in the upper half of the grid qualify. This is the
        // quadrant opposite the low-index corner where the player is usually placed.
        List<Vector2> posicoesCanBe = new List<Vector2>();
        // Pode pegar coordenadas no lado sem player (lado direito)
        for (int i = map.map.GetLength(0) / 2; i < map.map.GetLength(0); i++)
        {
            for (int j = map.map.GetLength(1) / 2; j < map.map.GetLength(1); j++)
            {
                if (map.map[i, j] == 0)
                {
                    posicoesCanBe.Add(new Vector2(i, j));
                }
            }
        }
        // cria os inimigos
        for (int i = 0; i < (levelAtual - 2); ++i)
        {
            // Picks are not removed from the list, so two enemies can share a cell. The enemy
            // count is levelAtual - 2, for example 1 at level 3.
            int indice = Random.Range(0, posicoesCanBe.Count);
            Vector2 posicaoLocal = posicoesCanBe[indice];
            Instantiate(enemyPrefab,
                                  new Vector3(-(map.width / 2) + posicaoLocal.x + 0.5f,
                                              0f,
                                              -(map.height / 2) + posicaoLocal.y + 0.5f),
                                  Quaternion.identity);
        }
    }

    public void RemoveMoedas(Moedas who)
    {
        moedinhas.Remove(who);
        // Collecting the last coin is the only path to a win.
        if (moedinhas.Count <= 0)
        {
            PlayerGanhou();
        }
    }

    void OnGUI()
    {
        if (returningToMenu)
            return;

        // 0 is the playing HUD, 10 is the win panel and 20 is the loss panel. Other values draw
        // nothing.
        switch (uiStateMachine)
        {
            case 0:
                TelaNormal();
                break;
            case 10:
                TelaGanhou();
                break;
            case 20:
                TelaMorreu();
                break;
        }
    }

    void TelaNormal()
    {
        Utils.skinEspecial.button.fontSize = (int)Utils.H(40);
        if(GUI.Button(Utils.Rect(Utils.W(10), Utils.H(10), Utils.W(360), Utils.H(100)), "Menu", Utils.skinEspecial.button))
        {
            // Leaving counts as a loss, so the score is saved to the ranking. levelAtual is then
            // overwritten after PlayerMorreu set it to 3. returningToMenu stops any further GUI
            // while the scene loads.
            PlayerMorreu();
            returningToMenu = true;

            levelAtual = forceLevelIndex;
            score = 0;
            SoundManager.Botao();
            LoadingScreen.CarregarCenaDiferente(menuScene);
        }
        Utils.skinEspecial.box.fontSize = (int)Utils.H(40);
        GUI.Box(Utils.Rect((Utils.screenWidth / 2) - Utils.W(180), Utils.H(10), Utils.W(360), Utils.H(100)), "Time: " + tempoRestante.ToString("0"), Utils.skinEspecial.box);

        Utils.skinEspecial.box.fontSize = (int)Utils.H(40);
        GUI.Box(Utils.Rect(Utils.screenWidth - Utils.W(370), Utils.H(10), Utils.W(360), Utils.H(100)), "Score: " + score.ToString("0"), Utils.skinEspecial.box);

    }

    void TelaGanhou()
    {
        Utils.skinEspecial.box.fontSize = (int)Utils.H(40);
        string txt = "Nice one!\n\nBe ready for the next level in\n\n3... 2... 1...\n\nScore:\n" + scoreToShow.ToString("0") + " + " + scoreFromTime.ToString("0") + " (time bonus!)";
        GUI.Box(Utils.Rect((Utils.screenWidth/2)-Utils.W(370), (Utils.screenHeight/2) - Utils.H(200), Utils.W(740), Utils.H(400)), txt, Utils.skinEspecial.box);
    }

    void TelaMorreu()
    {
        Utils.skinEspecial.box.fontSize = (int)Utils.H(40);
        string txt = "Bummer!\n\nBut it was a good run!\n\nScore: " + scoreToShow.ToString();
        GUI.Box(Utils.Rect((Utils.screenWidth / 2) - Utils.W(370), (Utils.screenHeight / 2) - Utils.H(200), Utils.W(740), Utils.H(400)), txt, Utils.skinEspecial.box);
        if (GUI.Button(Utils.Rect((Utils.screenWidth / 2) - Utils.W(370), (Utils.screenHeight / 2f) + Utils.H(210), Utils.W(360), Utils.H(100)), "Menu", Utils.skinEspecial.button))
        {
            LoadingScreen.CarregarCenaDiferente(menuScene);
        }
        if (GUI.Button(Utils.Rect((Utils.screenWidth / 2f) + Utils.W(10), (Utils.screenHeight/2f) + Utils.H(210), Utils.W(360), Utils.H(100)), "Restart", Utils.skinEspecial.button))
        {
            LoadingScreen.CarregarCenaDiferente(SceneManager.GetActiveScene().name);
        }
    }

    void Update()
    {
        if (playerMorreu || playerGanhou)
            return;

        // The countdown only runs while no outcome is set, and PlayerMorreu sets playerMorreu to
        // stop it.
        tempoRestante -= Time.deltaTime;

        if (tempoRestante <= 0)
            PlayerMorreu();
    }

    public void PlayerGanhou()
    {
        levelAtual++;
        uiStateMachine = 10;
        // The level advances now, but the reload waits 3 seconds so the win panel stays visible.
        Invoke("NextLevel", 3);
        playerGanhou = true;

        scoreToShow = score;
        // The bonus is half of the remaining seconds. For example, 120 seconds left adds 60 points
        // on top of the score shown before the bonus.
        scoreFromTime = tempoRestante * 0.5f;
        score += scoreFromTime;
    }

    void NextLevel()
    {
        LoadingScreen.CarregarCenaDiferente(SceneManager.GetActiveScene().name);
    }

    public void PlayerMorreu()
    {
        levelAtual = 3;
        uiStateMachine = 20;
        playerMorreu = true;

        string txt;

        // High scores are stored as whole numbers joined by ';', highest first.
        if(PlayerPrefs.HasKey("scores"))
        {
            // Carrega string
            txt = PlayerPrefs.GetString("scores");

            //Quebra nos ;
            string[] splitted = txt.Split(';');

            // Carrega os pontos em uma lista
            List<int> scores = new List<int>();
            int i;
            for (i = 0; i < splitted.Length; i++)
            {
                scores.Add(System.Convert.ToInt32(splitted[i]));
            }
            // Ordena de menor pro maior
            scores.Sort();
            // Verifica o mais baixo e troca pelo novo se for maior
            if(scores.Count > 9)
            {
                // With ten or more entries, the new score only replaces the current lowest, and
                // only if it is higher.
                if ((int)score > scores[0])
                    scores[0] = (int)score;
            }
            else
            {
                // For example, stored "50;30" and a score of 40 give [30, 50, 40], which becomes
                // "50;40;30" after sorting and reversing.
                scores.Add((int)score);
            }
            // Ordena de menor pro maior
            scores.Sort();
            // Inverte pro maior ir pro menor
            scores.Reverse();

            // Limpa a string pra adicionar na ordem certa
            txt = string.Empty;
            //Constroi uma string como deve ficar contendo os novos pontos
            for (i = 0; i < scores.Count - 1; i++)
            {
                // The loop stops one entry short, and scores[i] after the loop adds the last entry
                // without a separator.
                txt += scores[i].ToString() + ";";
            }
            // Adiciona o ultimo sem o ";" pra na hora q fizer o split na duma erro ao converter string vazia em int
            txt += scores[i];
        }
        else
        {
            // The first saved score becomes the only entry. The cast drops the fraction, so 45.9
            // is stored as 45.
            txt = ((int)score).ToString();
        }

        PlayerPrefs.SetString("scores", txt);

        scoreToShow = score;
        score = 0;
        // Called last, after the score has been recorded and cleared.
        Player.Instance.PlayerMorreu();
    }

    public void SetScore(float valor)
    {
        // Points arriving after a win or loss are ignored, so the bonus total and the saved score
        // stay fixed.
        if (playerMorreu || playerGanhou)
            return;

        score += valor;
    }
}
