/*
 * Shows a full-screen fading loading overlay while it switches scenes in two hops: first into an
 * intermediate scene named by cenaVazia, then asynchronously into the requested scene. The static
 * CarregarCenaDiferente stores the destination and fades the overlay in. When that fade completes,
 * the intermediate scene loads. Its LoadingScreenMobileDone calls CarregouCenaVazia, which runs
 * LoadSceneAsync for sceneToLoad while a progress bar is drawn. A LoadingScreenDone in the
 * destination calls CarregouCenaAtual to fade out and set cenaPronta. On WebGL, a scene that is
 * not yet streamed is polled in Update, with download progress shown, before it is loaded.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class LoadingScreen : MonoBehaviour
{
	public string cenaVazia;
    public Color corFundo;

    public Texture2D imagemLoading;
    public Texture2D progressBar;
    public Texture2D progressBarBackground;

    public bool ocultarBarra;
    public bool showText;

    public Rect rectProgressBar;
    public Rect rectProgressBarBackground;

    /// <summary>
    /// Static ready flag. It is false from the moment a switch is requested until the fade-out
    /// finishes, or it is set at once by CarregouCenaAtual when no instance exists.
    /// </summary>
    public static bool cenaPronta;

    bool cenaCarregada;
    static LoadingScreen instance;
    [HideInInspector]
    public string sceneToLoad;
    [HideInInspector]
    public string downloadingScene;
    bool mostrarStatusLoading;
    bool mostrarBarraLoading;
    bool mostrarFundoLoading;
    bool mostrarLoadingCenaVazia;
    bool estaVerificandoStreaming;
    bool mostrarLoadingScreen;

    bool jaCarregouBarraCentral;

    public float tempoFade = 1f;

    /// <summary>
    /// Overlay opacity from 0 to 1. It is written only by the iTween callback MudandoAlpha and
    /// applied to GUI.color in OnGUI.
    /// </summary>
    float guiAlpha;

    public bool onlyLogo = true;

    GameObject objetoFilhoGUI;
    
	AsyncOperation async = null;

    public bool keepAspectRatio = true;

    public bool centBarHor = true;

    Rect rectFinalProgressBar;
    Rect rectFinalProgressBarBackground;

    /// <summary>
    /// Assigned in Start, so with several instances the last one to run Start is the one returned.
    /// </summary>
    public static LoadingScreen Instance
    {
    	get
    	{
    		return instance;
    	}
    }

	void Start()
	{
		instance = this;

		mostrarStatusLoading = false;
		mostrarBarraLoading = false;

		cenaCarregada = true;
		mostrarLoadingScreen = false;

        jaCarregouBarraCentral = false;

        estaVerificandoStreaming = false;

        // The plain background is a 1x1 texture of corFundo that OnGUI stretches over the whole
        // screen. It is only built when onlyLogo is set at Start.
        if (onlyLogo) {
            fundoNovo = new Texture2D(1,1,TextureFormat.ARGB32,false);
            fundoNovo.SetPixel(0,0,corFundo);
            fundoNovo.Apply();
        }
    }

	void Update()
	{
        CarregarBarraCentral();

		// While a WebGL stream is pending, this polls each frame until the scene is downloaded. It
		// then resumes the step that was waiting: the real load for the destination, or the plain
		// load of the intermediate scene.
		if (estaVerificandoStreaming)
		{
			if (Application.CanStreamedLevelBeLoaded(downloadingScene))
			{
				estaVerificandoStreaming = false;

				if (downloadingScene != cenaVazia)
				{
					StartingRealLoad();
				}
				else
				{
					SceneManager.LoadScene(cenaVazia);
				}
			}
		}
	}


    /// <summary>
    /// Recomputed each frame through Utils.W and Utils.H, so the bar rects follow whatever those
    /// return at draw time. With centBarHor the authored x is ignored and x = screenWidth/2 -
    /// width/2; for example, screenWidth 800 and a scaled width of 400 give x = 200.
    /// </summary>
    void CarregarBarraCentral()
    {
        if (centBarHor)
        {
            rectFinalProgressBar = Utils.Rect((Utils.screenWidth / 2f) - (Utils.W(rectProgressBar.width) / 2f), Utils.H(rectProgressBar.y),
                Utils.W(rectProgressBar.width), Utils.H(rectProgressBar.height));

            rectFinalProgressBarBackground = Utils.Rect((Utils.screenWidth / 2f) - (Utils.W(rectProgressBarBackground.width) / 2f),
                Utils.H(rectProgressBarBackground.y),
                Utils.W(rectProgressBarBackground.width), Utils.H(rectProgressBarBackground.height));
        }
        else
        {
            rectFinalProgressBar = Utils.Rect(Utils.W(rectProgressBar.x), Utils.H(rectProgressBar.y),
                Utils.W(rectProgressBar.width), Utils.H(rectProgressBar.height));

            rectFinalProgressBarBackground = Utils.Rect(Utils.W(rectProgressBarBackground.x), Utils.H(rectProgressBarBackground.y),
                Utils.W(rectProgressBarBackground.width), Utils.H(rectProgressBarBackground.height));
        }
    }

    Texture2D fundoNovo = null;

	void OnGUI()
	{
		// Lower depth draws on top, so the overlay covers other OnGUI output that has a greater
		// depth.
		GUI.depth = -1000;

		if (!mostrarLoadingScreen) return;

			// Everything drawn below inherits the fade alpha.
			GUI.color = new Color (1f, 1f, 1f, guiAlpha);
		
			if (!onlyLogo)
			{
				if (imagemLoading != null)
	            {
                        if (!keepAspectRatio)
                        {
	            		    GUI.DrawTexture(
	            		    	Utils.Rect (0f, 0f, Utils.screenWidth, Utils.screenHeight),
	            		    	imagemLoading);
                        }
                        else
                        {
                            GUI.DrawTexture(
                                Utils.RectTelaInteiraProporcionalCortando(imagemLoading),
                                imagemLoading);
                        }
	            }
			}
			else
			{
				GUI.DrawTexture(
					Utils.Rect (0f, 0f, Utils.screenWidth, Utils.screenHeight),
					fundoNovo);

				if (imagemLoading != null)
	            {
	            		// The logo box is the 449x99 design size scaled by Utils.W/H and by 0.85.
	            		// It is centred horizontally, and because y = screenHeight/2 - height its
	            		// bottom edge sits on the vertical centre of the screen.
	            		GUI.DrawTexture(
	            			Utils.Rect((Utils.screenWidth/2f) - ((Utils.W(449f)*0.85f)/2f), (Utils.screenHeight/2f) - (Utils.H(99f)*0.85f),
	            				Utils.W(449f)*0.85f, Utils.H(99f)*0.85f),
	            			imagemLoading);
	            }
			}

        // Download progress takes priority over load progress, so at most one bar is drawn per
        // frame.
        if(estaVerificandoStreaming)
        {
            MostrarDownloading(downloadingScene);
        }
        else if (mostrarBarraLoading)
        {
			MostrarLoading();
		}
	}

	void MostrarDownloading(string qualCena)
	{
		if (ocultarBarra) return;

		// Stream progress from 0 to 1 scales the bar width; for example, 0.25 on a bar 400 wide
		// draws 100.
		float novoWidth = Application.GetStreamProgressForLevel(qualCena) * rectFinalProgressBar.width;
		
		if (progressBarBackground != null)
		{
            GUI.DrawTexture(
                    rectFinalProgressBarBackground,
                    progressBarBackground);
		}

		if (progressBar != null)
		{
			GUI.DrawTexture(new Rect(rectFinalProgressBar.x,
									 rectFinalProgressBar.y,
									 novoWidth,
									 rectFinalProgressBar.height),
							progressBar);
		}

        // The skin is shared, so its alignment is saved here and restored after the label.
        TextAnchor old = Utils.skinEspecial.label.alignment;

        Utils.skinEspecial.label.alignment = TextAnchor.MiddleLeft;

        if (showText)
        {
            if (Application.platform == RuntimePlatform.WebGLPlayer)
            {
                        // P2 formats the value as a percentage with two decimals, so 0.5 becomes
                        // about 50.00 %, with the exact form depending on culture.
                        GUI.Label(Utils.Rect(Utils.W(10f), Utils.screenHeight - Utils.H(60f), 
                            Utils.W(200f), Utils.H(50f)),
                            "Downloading: " + Application.GetStreamProgressForLevel(qualCena).ToString("P2"),
                            Utils.skinEspecial.label);
            }

        }

        Utils.skinEspecial.label.alignment = old;
    }

	void MostrarLoading()
	{
		if (ocultarBarra) return;

        float novoWidth = 0f;
	   
		// Until the coroutine creates the operation, the bar is drawn with zero width.
		if (async != null)
		{
            novoWidth = async.progress * rectFinalProgressBar.width;
		}

        if (progressBarBackground != null)
        {
            GUI.DrawTexture(
                    rectFinalProgressBarBackground,
                    progressBarBackground);
        }

        if (progressBar != null)
        {
            GUI.DrawTexture(new Rect(rectFinalProgressBar.x,
                                     rectFinalProgressBar.y,
                                     novoWidth,
                                     rectFinalProgressBar.height),
                            progressBar);
        }

        TextAnchor old = Utils.skinEspecial.label.alignment;

        Utils.skinEspecial.label.alignment = TextAnchor.MiddleLeft;
        
        if (showText)
        {
            if (async != null && Application.platform == RuntimePlatform.WebGLPlayer)
            {
                    GUI.Label(Utils.Rect(Utils.W(10f), Utils.screenHeight - Utils.H(60f), 
                        Utils.W(200f), Utils.H(50f)),
                        "Loading: " + async.progress.ToString("P2"),
                        Utils.skinEspecial.label);
            }
        }

        Utils.skinEspecial.label.alignment = old;
    }
	
	void FadeGUI(float valorInicio, float valorFinal, float tempo, string metodoFinal, float delayAt)
	{
		// ignoretimescale keeps the fade running while Time.timeScale is 0. MudandoAlpha receives
		// each tweened value, and metodoFinal is invoked by name on this object when the tween
		// ends, which chains the next step.
		iTween.ValueTo(gameObject, iTween.Hash("delay", delayAt, "from", valorInicio, "to", valorFinal, "time", tempo, 
			"easetype", iTween.EaseType.linear, "onupdate", "MudandoAlpha", "oncompletetarget", gameObject, "oncomplete", metodoFinal, 
			"ignoretimescale", true));
	}

	void MudandoAlpha(float novoAlpha)
	{
		guiAlpha = novoAlpha;
	}

	public static void CarregarCenaDiferente(string novaCena)
	{
		// Cleared before prefs are saved. With no instance, the scene loads directly, without the
		// overlay or the intermediate scene.
		cenaPronta = false;
		PlayerPrefs.Save();

        if (Instance != null) {
            Instance.sceneToLoad = novaCena;
            // The destination is kept in sceneToLoad. This call only starts the fade-in, whose
            // completion loads the intermediate scene.
            Instance.CarregarCenaDiferenteB(Instance.cenaVazia);
        } else {
            SceneManager.LoadScene(novaCena);
        }
	}
	
	void CarregarCenaDiferenteB(string novaCena)
	{
		cenaCarregada = false;
		cenaPronta = false;
	    
	    mostrarFundoLoading = true;

        mostrarLoadingScreen = true;
        // Fades in from transparent; on completion, CarregandoCenaVazia loads the intermediate
        // scene.
        FadeGUI(0f, 1f, tempoFade, "CarregandoCenaVazia", 0f);

	}

	void CarregandoCenaVazia()
	{
		// On WebGL a scene that is not yet streamed cannot load, so Update takes over the polling.
		// Other platforms load at once.
		if (Application.platform == RuntimePlatform.WebGLPlayer)
			if (!Application.CanStreamedLevelBeLoaded(cenaVazia))
			{
				estaVerificandoStreaming = true;
				downloadingScene = cenaVazia;
			}
			else
			{
				SceneManager.LoadScene(cenaVazia);
			}
		else
		{
			SceneManager.LoadScene(cenaVazia);
		}
	}

	public static  void CarregouCenaVazia()
	{
		// Requires Instance to be set when the intermediate scene's Awake runs. The destination
		// comes from the sceneToLoad stored earlier.
		Instance.CarregarCenaDiferenteFinal(Instance.sceneToLoad);
	}
	

	void CarregarCenaDiferenteFinal(string novaCena)
	{
		cenaCarregada = false;
		cenaPronta = false;


		if (Application.platform == RuntimePlatform.WebGLPlayer)
			if (!Application.CanStreamedLevelBeLoaded(novaCena))
			{
				estaVerificandoStreaming = true;
				downloadingScene = novaCena;
			}
			else
			{
				StartingRealLoad();
			}
		else
		{
			StartingRealLoad();
		}

	}
	
	public void StartingRealLoad()
	{
		StartCoroutine(CarregarCenaDiferenteFinalNumerator());
	}

	IEnumerator CarregarCenaDiferenteFinalNumerator()
	{
		// Drops any earlier operation so that MostrarLoading draws an empty bar during the short
		// wait below.
		if (async != null) async = null;

	    mostrarBarraLoading = true;
		yield return new WaitForSeconds(0.1f);

	    // Always loads sceneToLoad, so the Update path into StartingRealLoad relies on
	    // downloadingScene having been set to that same name. Yielding the AsyncOperation suspends
	    // the coroutine until the load completes.
	    async = SceneManager.LoadSceneAsync(
	    	sceneToLoad);
	    yield return async;

		yield return new WaitForSeconds(0.1f);

	    // The bar is hidden only after the pause. The fade-out is left to CarregouCenaAtual,
	    // called from the new scene.
	    mostrarBarraLoading = false;
	}

	public static  void CarregouCenaAtual()
	{
        // Without an instance there is no overlay to fade, so the scene is marked ready
        // immediately.
        if (Instance != null) {
		  Instance.CarregouCenaAtualB();
        } else {
            cenaPronta = true;
        }
	}
	
	void CarregouCenaAtualB()
	{
        cenaCarregada = false;
		cenaPronta = false;
		
		mostrarFundoLoading = false;
        
            // Fades out after a 0.1 s delay. cenaPronta stays false until CenaTerminouCarregar
            // runs on completion.
            FadeGUI(1f, 0f, tempoFade, "CenaTerminouCarregar", 0.1f);

    }

	void CenaTerminouCarregar()
	{
		cenaCarregada = true;
		cenaPronta = true;

		// Hiding the screen stops all drawing in OnGUI.
		mostrarLoadingScreen = false;
	}
}
