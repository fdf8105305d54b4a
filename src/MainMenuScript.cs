/*
 * Draws the main menu with immediate-mode GUI as a small state machine: 0 is the main buttons, 10
 * is credits and 30 is the ranking. The game logo appears in every state. Start and Quit leave the
 * menu, and Credits and Ranking switch the state until Back is pressed. The ranking text is built
 * once, when its button is pressed, from the same ';'-separated PlayerPrefs list that GameManager
 * writes in descending order.
 */
using UnityEngine;
using System.Collections.Generic;

public class MainMenuScript : MonoBehaviour {

    public string mainScene;

    public Texture2D logoRemedio;
    public Texture2D logoGame;

    private int estadoAtual;

    void Start()
    {
        estadoAtual = 0;
    }

    private string ranking = string.Empty;

    void OnGUI()
    {

        // Font sizes are set again every frame because the shared skin is also changed elsewhere,
        // including by the ranking state below.
        Utils.skinEspecial.box.fontSize = (int)Utils.H(110);
        Utils.skinEspecial.button.fontSize = (int)Utils.H(40);

        if (logoGame != null)
        {
            GUI.DrawTexture(Utils.Rect((Utils.screenWidth / 2) - Utils.W(450), (Utils.screenHeight/2)- Utils.H(400), Utils.W(900), Utils.H(225)), logoGame);
        }

        switch (estadoAtual)
        {
            case 0:
                if (GUI.Button(Utils.Rect((Utils.screenWidth / 2f) - Utils.W(280f), Utils.H(270f), Utils.W(560), Utils.H(120)), "START!", Utils.skinEspecial.button))
                {
                    StartGame();
                }

                if (GUI.Button(Utils.Rect((Utils.screenWidth / 2) - Utils.W(280), Utils.H(410), Utils.W(560), Utils.H(120)), "RANKING", Utils.skinEspecial.button))
                {
                    SoundManager.Botao();
                    // The text is rebuilt on each press, so it reflects the latest saved scores.
                    estadoAtual = 30;
                    ranking = "Ranking\n\n";
                    if (PlayerPrefs.HasKey("scores"))
                    {
                        // Carrega string
                        string txt = PlayerPrefs.GetString("scores");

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
                        // Inverte pro maior ir pro menor
                        scores.Reverse();

                        // This shows at most five places. With ten scores the loop stops at i = 4
                        // and the line after it adds fifth place, and with one score only "1:" is
                        // written.
                        for (i = 0; i < scores.Count - 1 && i < 4; i++)
                        {
                            ranking += (i + 1) + ":\t" + scores[i] + "\n";
                        }
                        ranking += (i + 1) + ":\t" + scores[i];
                    }
                }

                if (GUI.Button(Utils.Rect((Utils.screenWidth / 2f) - Utils.W(280), Utils.H(550), Utils.W(560), Utils.H(120)), "CREDITS", Utils.skinEspecial.button))
                {
                    SoundManager.Botao();
                    estadoAtual = 10;
                }

                if (GUI.Button(Utils.Rect((Utils.screenWidth / 2f) - Utils.W(280), Utils.H(690), Utils.W(560), Utils.H(120)), "QUIT", Utils.skinEspecial.button))
                {
                    SoundManager.Botao();
                    Application.Quit();
                }
                break;
            case 10:
                if(logoRemedio != null)
                {
                    // Both sides use W, so the image stays square on any screen shape.
                    GUI.DrawTexture(Utils.Rect((Utils.screenWidth / 2) - Utils.W(200), Utils.screenHeight / 2 - Utils.W(200), Utils.W(400), Utils.W(400)), logoRemedio);
                }
                if (GUI.Button(Utils.Rect((Utils.screenWidth / 2f) - Utils.W(280f), Utils.H(690), Utils.W(560), Utils.H(120)), "Back", Utils.skinEspecial.button))
                {
                    SoundManager.Botao();
                    estadoAtual = 0;
                }
                break;
            case 30:
                // The box font is lowered from 110 to 40 so the ranking lines fit inside the box.
                Utils.skinEspecial.box.fontSize = (int)Utils.H(40);
                GUI.Box(Utils.Rect(Utils.screenWidth / 2f - Utils.W(300), Utils.H(250), Utils.W(600), Utils.H(400)), ranking, Utils.skinEspecial.box);
                if (GUI.Button(Utils.Rect((Utils.screenWidth / 2f) - Utils.W(280f), Utils.H(690), Utils.W(560), Utils.H(120)), "Back", Utils.skinEspecial.button))
                {
                    SoundManager.Botao();
                    estadoAtual = 0;
                }
                break;
        }
    }
    public void StartGame()
    {
        SoundManager.Botao();
        LoadingScreen.CarregarCenaDiferente(mainScene);
    }
}
