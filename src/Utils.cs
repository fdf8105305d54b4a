using UnityEngine;

/// <summary>
/// Component that owns the layout state. Instance is set only in Start, so the static helpers that
/// read Utils.Instance or its skin need this component to have started first.
/// </summary>
public class Utils : MonoBehaviour {

	/// <summary>
	/// <para>A tamanho da largura do aparelho base utilizado para consertar o tamanho das letras nos diferntes aparelhos.</para>
    /// </summary>
	public float width;
	
	/// <summary>
	/// <para>A tamanho da altura do aparelho base utilizado para consertar o tamanho das letras nos diferntes aparelhos.</para>
    /// </summary>
    public float height;

	/// <summary>
    /// <para>Ativar o corte de tela para que o jogo apareça só numa determinada proporção (ótimo para jogos bidimensionais).</para>
    /// </summary>
	public bool ativarCorteTela = false;
	
	/// <summary>
    /// <para>A variável que guarda o tamanho que o app tem na largura.</para>
    /// </summary>
	public static float widthT;
	
	/// <summary>
    /// <para>A variável que guarda o tamanho que o app tem na altura.</para>
    /// </summary>
	public static float heightT;
	
	/// <summary>
    /// <para>A variável que guarda o tamanho que o app tem no offset em X.</para>
    /// </summary>
	public static float widOffset;
	
	/// <summary>
    /// <para>A variável que guarda o tamanho que o app tem no offset em Y.</para>
    /// </summary>
	public static float heiOffset;
	
	/// <summary>
    /// <para>A variável que guarda o tamanho que o app tem na largura da tela SEM corte.</para>
    /// </summary>
	public static float screenWidth;
	
	/// <summary>
    /// <para>A variável que guarda o tamanho que o app tem na altura da tela SEM corte.</para>
    /// </summary>
	public static float screenHeight;
	
	/// <summary>
    /// <para>O SKIN do jogo.</para>
    /// </summary>
	public GUISkin guiSkin;

	/// <summary>
    /// <para>O SKIN do jogo.</para>
    /// </summary>
	public static GUISkin skinEspecial{
		// Reads the guiSkin of the running instance, so it is only usable after Start has assigned
		// Instance.
		get{return Instance.guiSkin;}
	}
	
	bool ativarRatioDinamico;
	
	/// <summary>
    /// <para>Um gerador de timers para ajudar a contar o tempo necessário.</para>
    /// </summary>
	public static Timers timer1;
	
	public static Timers timer2;
	
	private static Utils instance;

	/// <summary>
    /// <para>A propria instância da classe.</para>
    /// </summary>
	public static Utils Instance{
		get{return instance;}
	}
	
	/// <summary>
    /// <para>Inicializa as variáveis da instância e a instância.</para>
    /// </summary>
	void Start(){
		// Assigned first so that the static helpers can reach this object as soon as Start runs.
		instance = this;
		// The base resolution is copied into statics so the static W and H can divide by it. A
		// zero base width or height gives infinite or NaN sizes.
		widthT = width;
		heightT = height;
		// Starts as the full screen. Update overwrites these values every frame when cropping is
		// on.
		screenHeight = Screen.height;
		screenWidth = Screen.width;

        // Both timers live on this same game object. If a second Utils starts, it replaces these
        // static references.
        Utils.timer1 = this.gameObject.AddComponent<Timers>();
        Utils.timer2 = this.gameObject.AddComponent<Timers>();


	}
	
	/// <summary>
    /// <para>Inicializa as funções que acha importante executar todos frames.</para>
    /// </summary>
	void Update(){
		// Recomputed every frame so that a change of resolution or orientation takes effect on the
		// next frame.
		DefinicaoTamanhoTela();
	}
	
	/// <summary>
    /// <para>Define o tamanho das letras em todos estilos utilizados na interface gráfica do jogo.</para>
    /// </summary>
	void TamanhoLetrasGUI(){
		// Font sizes follow H, so they scale with screen height. For example, a base height of 480
		// on a 960-pixel screen turns 16 into 32.
		foreach(GUIStyle estilo in skinEspecial.customStyles){
			estilo.fontSize = (int)H(16);
		}
		skinEspecial.button.fontSize = (int)H(15);
		skinEspecial.label.fontSize = (int)H(16);
		skinEspecial.box.fontSize = (int)H(14);
	}
	
	/// <summary>
    /// <para>Transforma o tempo em segundos em uma string em formato específico.</para>
    /// </summary>
	public static string SecondsToString(float time, SimpleTimeFormat format){
		int seconds, hours, minutes;
		float float_seconds, double_seconds, miliseconds;
        string toReturn = string.Empty;
        string hs = string.Empty, ms = string.Empty, ss = string.Empty, mss = string.Empty;
        
        // The cast drops the fraction. So 3.7 becomes 3 and float_seconds becomes 0.7.
        seconds = (int)time;
        float_seconds = time - seconds;
        
        // Worked example: 3725 gives 1 hour, 2 minutes and 5 seconds.
        hours = seconds / 3600;
        minutes = (seconds % 3600) / 60;
        double_seconds = seconds - (hours * 3600) - (minutes * 60);
        
        // Despite the name, this holds the seconds within the minute plus the fraction. For 65.25
        // it holds 5.25.
        miliseconds = double_seconds + float_seconds;
        
        // Values below 10 get a leading zero. Larger values, including hours of 100 or more, print
        // in full.
        if (hours < 10) {
	        hs = "0" + System.Convert.ToString(hours);
        }
        else {
	        hs = System.Convert.ToString(hours);
        }
        if (minutes < 10) {
	        ms = "0" + System.Convert.ToString(minutes);
        }
        else {
	        ms = System.Convert.ToString(minutes);
        }
        if (double_seconds < 10) {
	        // Float-to-string conversion follows the current culture, so the decimal separator can
	        // differ between devices.
	        ss = "0" + System.Convert.ToString(double_seconds);
        }
        else {
	        ss = System.Convert.ToString(double_seconds);
        }
        if (miliseconds < 10) {
	        mss = "0" + System.Convert.ToString(miliseconds);
        }
        else {
	        mss = System.Convert.ToString(miliseconds);
        }
        
        
        // Each format matches exactly one of the branches below. A value outside the enum leaves
        // the result as an empty string.
        switch (format) {
	        case SimpleTimeFormat._00h_00m_00ms: {
	        	toReturn = hs + "h " + ms + "m " + mss + "s";
	        	break;
	        }
        }
		
        if (format == SimpleTimeFormat._00h_00m_00s) {
	        toReturn = hs + "h " + ms + "m " + ss + "s";
	        
        }
        if (format == SimpleTimeFormat._00m_00ms) {
	        toReturn = ms + "m " + mss + "s";
	        
        }
        if (format == SimpleTimeFormat._00m_00s) {
	        toReturn = ms + "m " + ss + "s";
	        
        }
        if (format == SimpleTimeFormat._00s) {
	        // F0 prints the whole seconds of the current minute and drops the hours and minutes.
	        toReturn = double_seconds.ToString("F0") + "s";
	        
        }
        
        return toReturn;
    }
	
	/// <summary>
    /// <para>Define o tamanho real da tela do jogo utilizando o AspectRatio e outras variáveis no processo.</para>
    /// </summary>
	void DefinicaoTamanhoTela(){
		// With cropping off, the offsets are not reset and keep whatever the last cropped frame
		// computed.
		if(!ativarCorteTela){
			screenHeight = Screen.height;
			screenWidth = Screen.width;
			return;
		}
		// Example: a base of 800x480 (ratio 1.667) in a 1024x768 window (ratio 1.333) gives
		// scaleheight 0.8. That makes the usable height 614.4, with 76.8 pixels of bar above and
		// below.
		float targetaspect = width / height;
        float windowaspect = (float)Screen.width / (float)Screen.height;
        float scaleheight = windowaspect / targetaspect;
        
        // Camera.main must exist while cropping is on, or the rect access below fails.
        Camera camera = Camera.main;
 
        if (scaleheight < 1.0f) {  
			
				
            // The camera rect is in viewport units from 0 to 1, while screenHeight and heiOffset
            // are in pixels. The two are kept consistent.
            Rect rect = camera.rect;
			screenWidth = Screen.width;
			widOffset = 0;
			
			screenHeight = scaleheight * Screen.height;
			heiOffset = (Screen.height - screenHeight)/2;
				
            rect.width = 1.0f;
            rect.height = scaleheight;
            rect.x = 0;
            rect.y = (1.0f - scaleheight) / 2.0f;
            
            camera.rect = rect;
        }
        else { // add pillarbox
			
            
			// Example: a 1920x1080 window (1.778) against a 1.667 base gives scaleheight 1.0667
			// and scalewidth 0.9375. That makes the width 1800, with 60-pixel bars at the sides.
			float scalewidth = 1.0f / scaleheight;
			
            
			
            Rect rect = camera.rect;
			screenHeight = Screen.height;
			heiOffset = 0;
			
			screenWidth = scalewidth * Screen.width;
			widOffset = (Screen.width - screenWidth)/2;
            rect.width = scalewidth;
            rect.height = 1.0f;
            rect.x = (1.0f - scalewidth) / 2.0f;
            rect.y = 0;
            
            camera.rect = rect;
        }
        
	}
    /// <summary>
    /// Esta função concerta o width da GUI para funcionar em todas resoluções, passando o tamanho a partir da resolução base. 
    /// </summary>
	public static float W(float width){
		float finalWidth;
		// Scales a base-resolution width to the current one. Example: 100 at base width 800
		// becomes 240 on a 1920-wide screen, or 225 on the 1800-wide cropped area.
		if(!Utils.Instance.ativarCorteTela){
			finalWidth = width * Screen.width/widthT;
		}
		else{
			finalWidth = width * screenWidth/widthT;
		}
		return finalWidth;
		
	}
    /// <summary>
    /// Esta função concerta o height da GUI para funcionar em todas resoluções, passando o tamanho a partir da resolução base.
    /// </summary>
	public static float H(float height){
		float finalHeight;
		if(!Utils.Instance.ativarCorteTela){
			finalHeight = height * Screen.height/heightT;
		}
		else{
			finalHeight = height * screenHeight/heightT;
		}
		return finalHeight;
	}
    /// <summary>
    /// Esta função concerta a largura e altura da GUI para funcionar em todas resoluções, passando o tamanho a partir da resolução base.
    /// </summary>
	public static Rect Rect(float posX, float posY, float wid, float hei){
        // The offsets move IMGUI coordinates into the cropped camera area. They are applied only
        // when cropping is on.
        if (Utils.Instance.ativarCorteTela)
        {
            return new Rect(posX + Utils.widOffset, posY + Utils.heiOffset, wid, hei);
        }
        else
        {
            return new Rect(posX, posY, wid, hei);
        }
	}
	
	/// <summary>
	/// Cria um retângulo min-max dinâmico a partir de uma largura e altura base, podendo ser centralizado vertical ou horizontalmente.
	/// </summary>
	public static Rect RectMinMax(float minWid, float minHei, float factor, bool centerX, bool centerY, float posX, float posY){
		Rect final = new Rect(0,0,0,0);
		
		float wid = 0;
		float hei = 0;
		
		// The scaled size is clamped between the minimum and minimum times factor. If factor is
		// below 1, the upper clamp wins and the result goes under the minimum.
		wid = minWid * screenWidth/widthT;
		hei = minHei * screenHeight/heightT;
		
		if(wid < minWid){
			wid = minWid;
		}
		if(wid > minWid*factor){
			wid = minWid*factor;
		}
		
		if(hei < minHei){
			hei = minHei;
		}
		if(hei > minHei*factor){
			hei = minHei*factor;
		}
		
		
		final.width = wid;
		final.height = hei;
		// Centring uses the cropped area size. The final Rect call adds the offsets, so the result
		// is centred inside the visible area.
		if(centerX){
			final.x = screenWidth/2 - wid/2;
		}
		else{
			final.x = posX;
		}
		if(centerY){
			final.y = screenHeight/2 - hei/2;
		}
		else{
			final.y = posY;
		}
		
		
		return Rect(final.x,final.y,final.width,final.height);
	}

    /// <summary>
    /// Cria um retângulo com o mesmo tamanho que pixels da imagem, baseado num retângulo inicial, estilo GUI e qual medida será aumentada (largura ou altura).
    /// </summary>
	/// <param name='rectOriginal'>
	/// O retângulo principal.
	/// </param>
	/// <param name='estiloUtilizado'>
	/// O estilo utilizado do GUIStyle.
	/// </param>
	/// <param name='forceWidth'>
	/// Bool que precisarepresenta se a largura deve ser aumentada ou não. Se True, será aumentada, caso False, será a altura.
	/// </param>
	public static Rect RectTamanhoCorreto(Rect rectOriginal, GUIStyle estiloUtilizado, bool forceWidth){
		
		// The style must have a normal background texture, or this throws.
		float widthImagem = estiloUtilizado.normal.background.width;
		float heightImagem = estiloUtilizado.normal.background.height;

		Rect final = new Rect(0,0,0,0);

		if(forceWidth){
			// Keeps the image proportion. A 200x100 image at width 300 gets height 150, and a zero
			// image width divides by zero.
			float newHeight = heightImagem * rectOriginal.width/widthImagem;
			final = Rect(rectOriginal.x,rectOriginal.y,rectOriginal.width, newHeight);
			return final;
		}
		else{
			float newWidth = widthImagem * rectOriginal.height/heightImagem;
			final = Rect(rectOriginal.x,rectOriginal.y,newWidth, rectOriginal.height);
			return final;
		}

	}

    /// <summary>
    /// Cria um retângulo com o mesmo tamanho que pixels da imagem, baseado num retângulo inicial, estilo GUI e qual medida será aumentada (largura ou altura), podendo ser centralizado.
    /// </summary>
	public static Rect RectTamanhoCorreto(Rect rectOriginal, GUIStyle estiloUtilizado, bool forceWidth, PosicoesRect posicaoRelativa){
		float widthImagem = estiloUtilizado.normal.background.width;
		float heightImagem = estiloUtilizado.normal.background.height;

		float newHeight = 0;
		float newWidth = 0;

		Rect final = new Rect(0,0,0,0);
		if(forceWidth){

			switch(posicaoRelativa){
				//Posição é centralizado do lado da Horizontal.
				case PosicoesRect.centralizadoHorizontal:{
					newHeight = heightImagem * rectOriginal.width/widthImagem;
					// Centred on screenWidth. Rect then adds widOffset, so the result is centred
					// in the cropped area and not the full screen.
					final = Rect(Utils.screenWidth/2 - rectOriginal.width/2,rectOriginal.y,rectOriginal.width, newHeight);
					break;
				}
				//Posição é centralizado do lado da Vertical.
				case PosicoesRect.centralizadoVertical:{
					newHeight = heightImagem * rectOriginal.width/widthImagem;
					final = Rect(rectOriginal.x,Utils.screenHeight/2 - newHeight/2,rectOriginal.width, newHeight);
					break;
				}
				//Posição é centralizado do lado da Vertical/Horizontal.
				case PosicoesRect.centralizadoHorizontalVertical:{
					newHeight = heightImagem * rectOriginal.width/widthImagem;
					final = Rect(Utils.screenWidth/2 - rectOriginal.width/2,Utils.screenHeight/2 - newHeight/2,rectOriginal.width, newHeight);
					break;
				}

			}

		}
		else{

			switch(posicaoRelativa){
			//Posição é centralizado do lado da Horizontal.
			case PosicoesRect.centralizadoHorizontal:{
				newWidth = widthImagem * rectOriginal.height/heightImagem;
				final = Rect(Utils.screenWidth/2 - newWidth/2,rectOriginal.y,newWidth, rectOriginal.height);
				break;
			}
			//Posição é centralizado do lado da Vertical.
			case PosicoesRect.centralizadoVertical:{
				newWidth = widthImagem * rectOriginal.height/heightImagem;
				final = Rect(rectOriginal.x,Utils.screenHeight/2 - rectOriginal.height/2,newWidth, rectOriginal.height);
				break;
			}
			//Posição é centralizado do lado da Vertical/Horizontal.
			case PosicoesRect.centralizadoHorizontalVertical:{
				newWidth = widthImagem * rectOriginal.height/heightImagem;
				final = Rect(Utils.screenWidth/2 - newWidth/2,Utils.screenHeight/2 - rectOriginal.height/2,newWidth, rectOriginal.height);
				break;
			}

			}

		}
		
		return final;
	}

    /// <summary>
    /// Cria um retângulo com o mesmo tamanho que pixels da imagem, baseado num retângulo inicial, imagem e qual medida será aumentada (largura ou altura).
    /// </summary>
	/// <param name='rectOriginal'>
	/// O retângulo principal.
	/// </param>
	/// <param name='imagem'>
	/// A imagem utilizada. Specify the used image.
	/// </param>
	/// <param name='forceWidth'>
	/// Bool que precisarepresenta se a largura deve ser aumentada ou não. Se True, será aumentada, caso False, será a altura.
	/// </param>
	public static Rect RectTamanhoCorreto(Rect rectOriginal, Texture2D imagem, bool forceWidth){
		
		// Same proportion rule as the style overload, taken from the texture's own pixel size.
		float widthImagem = imagem.width;
		float heightImagem = imagem.height;

		Rect final = new Rect(0,0,0,0);

		if(forceWidth){
			float newHeight = heightImagem * rectOriginal.width/widthImagem;
			final = Rect(rectOriginal.x,rectOriginal.y,rectOriginal.width, newHeight);
			
		}
		else{
			float newWidth = widthImagem * rectOriginal.height/heightImagem;
			final = Rect(rectOriginal.x,rectOriginal.y,newWidth, rectOriginal.height);
		}
		return final;
	}

    /// <summary>
    /// Cria um retângulo com o mesmo tamanho que pixels da imagem, baseado num retângulo inicial, imagem e qual medida será aumentada (largura ou altura), podendo ser centralizado.
    /// </summary>
	public static Rect RectTamanhoCorreto(Rect rectOriginal, Texture2D imagem, bool forceWidth, PosicoesRect posicaoRelativa){
		// A texture overload that mirrors the style version, branch for branch.
		float widthImagem = imagem.width;
		float heightImagem = imagem.height;

		float newHeight = 0;
		float newWidth = 0;

		Rect final = new Rect(0,0,0,0);
		if(forceWidth){

			switch(posicaoRelativa){
				//Posição é centralizado do lado da Horizontal.
				case PosicoesRect.centralizadoHorizontal:{
					newHeight = heightImagem * rectOriginal.width/widthImagem;
					final = Rect(Utils.screenWidth/2 - rectOriginal.width/2,rectOriginal.y,rectOriginal.width, newHeight);
					break;
				}
				//Posição é centralizado do lado da Vertical.
				case PosicoesRect.centralizadoVertical:{
					newHeight = heightImagem * rectOriginal.width/widthImagem;
					final = Rect(rectOriginal.x,Utils.screenHeight/2 - newHeight/2,rectOriginal.width, newHeight);
					break;
				}
				//Posição é centralizado do lado da Vertical/Horizontal.
				case PosicoesRect.centralizadoHorizontalVertical:{
					newHeight = heightImagem * rectOriginal.width/widthImagem;
					final = Rect(Utils.screenWidth/2 - rectOriginal.width/2,Utils.screenHeight/2 - newHeight/2,rectOriginal.width, newHeight);
					break;
				}

			}

		}
		else{

			switch(posicaoRelativa){
			//Posição é centralizado do lado da Horizontal.
			case PosicoesRect.centralizadoHorizontal:{
				newWidth = widthImagem * rectOriginal.height/heightImagem;
				final = Rect(Utils.screenWidth/2 - newWidth/2,rectOriginal.y,newWidth, rectOriginal.height);
				break;
			}
			//Posição é centralizado do lado da Vertical.
			case PosicoesRect.centralizadoVertical:{
				newWidth = widthImagem * rectOriginal.height/heightImagem;
				final = Rect(rectOriginal.x,Utils.screenHeight/2 - rectOriginal.height/2,newWidth, rectOriginal.height);
				break;
			}
			//Posição é centralizado do lado da Vertical/Horizontal.
			case PosicoesRect.centralizadoHorizontalVertical:{
				newWidth = widthImagem * rectOriginal.height/heightImagem;
				final = Rect(Utils.screenWidth/2 - newWidth/2,Utils.screenHeight/2 - rectOriginal.height/2,newWidth, rectOriginal.height);
				break;
			}

			}

		}
		return final;
	}

    /// <summary>
    /// Cria um retângulo com a melhor proporção possível para cobrir toda a tela do jogo sem cortar a imagem.
    /// </summary>
	public static Rect RectTelaInteiraProporcionalSemCortar(Texture imagem){
		// Uses the cropped area size. A null image keeps the area's ratio and so gets the whole
		// area.
		float aspectRatioTela = Utils.screenWidth / Utils.screenHeight;
		float aspectRatioImagem = aspectRatioTela;
		if (imagem != null) {
			aspectRatioImagem = (float)imagem.width / (float)imagem.height;
		}

		Rect final = new Rect(0,0,0,0);
		float newWidth = 0;
		float newHeight = 0;

		// An exact float comparison. Only identical ratios take the whole-area branch at the end.
		if (aspectRatioTela != aspectRatioImagem) {
		// Fits the image inside the area. The side whose ratio is relatively larger is matched and
		// the other side gets centred bars. Example: a 1.5 image on a 1.778 area matches the
		// height.
		if (aspectRatioImagem < 1) {
		if (aspectRatioTela < 1) {
		if (aspectRatioTela < aspectRatioImagem) {
			newWidth = Utils.screenWidth;
			newHeight = newWidth * ((float)imagem.height / (float)imagem.width);
			final = Rect(Utils.screenWidth/2 - newWidth/2,Utils.screenHeight/2 - newHeight/2,newWidth, newHeight);
		}
		else {
			newHeight = Utils.screenHeight;
			newWidth = newHeight * ((float)imagem.width / (float)imagem.height);
			final = Rect(Utils.screenWidth/2 - newWidth/2,Utils.screenHeight/2 - newHeight/2,newWidth, newHeight);
		}

		}
		else{

			newHeight = Utils.screenHeight;
			newWidth = newHeight * ((float)imagem.width / (float)imagem.height);
			final = Rect(Utils.screenWidth/2 - newWidth/2,Utils.screenHeight/2 - newHeight/2,newWidth, newHeight);

		}


		}
		else{
		if (aspectRatioTela < 1) {

			newWidth = Utils.screenWidth;
			newHeight = newWidth * ((float)imagem.height / (float)imagem.width);
			final = Rect(Utils.screenWidth/2 - newWidth/2,Utils.screenHeight/2 - newHeight/2,newWidth, newHeight);

		}
		else{
		if (aspectRatioTela > aspectRatioImagem){

			newHeight = Utils.screenHeight;
			newWidth = newHeight * ((float)imagem.width / (float)imagem.height);
			final = Rect(Utils.screenWidth/2 - newWidth/2,Utils.screenHeight/2 - newHeight/2,newWidth, newHeight);

		}
		else{

			newWidth = Utils.screenWidth;
			newHeight = newWidth * ((float)imagem.height / (float)imagem.width);
			final = Rect(Utils.screenWidth/2 - newWidth/2,Utils.screenHeight/2 - newHeight/2,newWidth, newHeight);

		}

		}

		}
		}
		else{

			// When the ratios are equal, the image fills the whole area at origin, shifted by the
			// offsets.
			final = Rect(0,0, Utils.screenWidth,Utils.screenHeight);

		}

		return final;

	}

    /// <summary>
    /// Cria um retângulo com a melhor proporção possível para cobrir toda a tela do jogo cortando a imagem automaticamente.
    /// </summary>
	public static Rect RectTelaInteiraProporcionalCortando(Texture imagem){

		// Fills the area and lets the overflow fall outside it. The image is centred, so equal
		// amounts are cut on both sides.
		float aspectRatioTela = Utils.screenWidth / Utils.screenHeight;
		float aspectRatioImagem = aspectRatioTela;
		if (imagem != null) {
			aspectRatioImagem = (float)imagem.width / (float)imagem.height;
		}

		Rect final = new Rect(0,0,0,0);
		float newWidth = 0;
		float newHeight = 0;
		
		if (aspectRatioTela != aspectRatioImagem) {
		if (aspectRatioImagem < 1) {
		if (aspectRatioTela < 1) {
		if (aspectRatioTela < aspectRatioImagem) {
			newHeight = Utils.screenHeight;
			newWidth = newHeight * ((float)imagem.width / (float)imagem.height);
			final = Rect(Utils.screenWidth/2 - newWidth/2,Utils.screenHeight/2 - newHeight/2,newWidth, newHeight);
		}
		else {
			newWidth = Utils.screenWidth;
			newHeight = newWidth * ((float)imagem.height / (float)imagem.width);
			final = Rect(Utils.screenWidth/2 - newWidth/2,Utils.screenHeight/2 - newHeight/2,newWidth, newHeight);
		}
		
		}
		else{

			newWidth = Utils.screenWidth;
			newHeight = newWidth * ((float)imagem.height / (float)imagem.width);
			final = Rect(Utils.screenWidth/2 - newWidth/2,Utils.screenHeight/2 - newHeight/2,newWidth, newHeight);
		}


		}
		else{
		if (aspectRatioTela < 1) {

			newHeight = Utils.screenHeight;
			newWidth = newHeight * ((float)imagem.width / (float)imagem.height);
			final = Rect(Utils.screenWidth/2 - newWidth/2,Utils.screenHeight/2 - newHeight/2,newWidth, newHeight);

		}
		else{
		if (aspectRatioTela > aspectRatioImagem){

			newWidth = Utils.screenWidth;
			newHeight = newWidth * ((float)imagem.height / (float)imagem.width);
			final = Rect(Utils.screenWidth/2 - newWidth/2,Utils.screenHeight/2 - newHeight/2,newWidth, newHeight);
		}
		else{

			newHeight = Utils.screenHeight;
			newWidth = newHeight * ((float)imagem.width / (float)imagem.height);
			final = Rect(Utils.screenWidth/2 - newWidth/2,Utils.screenHeight/2 - newHeight/2,newWidth, newHeight);
		}

		}

		}
		}
		else{

			final = Rect(0,0, Utils.screenWidth,Utils.screenHeight);

		}
		
		return final;
		
	}
    /// <summary>
    /// Retorna, entre as imagens passadas, a que tem a proporção mais próxima da proporção da tela do jogo.
    /// </summary>
	public static Texture2D ImagemMelhorProporcaoTelaInteira(Texture2D[] imagens, bool paisagem){
		
		float aspectRatioTela = Utils.screenWidth / Utils.screenHeight;
		// Starting at 100 means an image is picked only if its ratio is within 100 of the
		// screen's. Ties keep the earlier image, and an empty array throws on the return.
		float diferenca = 100;
		int selecionado = 0;
		
		for (int i = 0; i < imagens.Length; i++) {
			if( Mathf.Abs((float)imagens[i].width / (float)imagens[i].height - aspectRatioTela) < diferenca){
				selecionado = i;
				diferenca = Mathf.Abs((float)imagens[i].width / (float)imagens[i].height - aspectRatioTela);
			}
		}

		return imagens[selecionado];
		
	}
    /// <summary>
    /// Retorna o aspectRatio da aplicação em float.
    /// </summary>
	public static float AspectRatio(){
		// Uses the full screen size and ignores cropping.
		return (float)Screen.width / (float)Screen.height;
	}
    /// <summary>
    /// Pega o aspectRatio e verifica se está no modo portrait, caso estiver, retorna true.
    /// </summary>
	public static bool AspectRatioPortrait(){
		if(Screen.width / Screen.height < 1){
			return true;
		}
		else{
			return false;
		}
	}
    /// <summary>
    /// Pega o aspectRatio e verifica se está no modo landscape, caso estiver, retorna true.
    /// </summary>
	public static bool AspectRatioLandscape(){
		// A square screen counts as landscape here, and it reports false.
		if((float)Screen.width / (float)Screen.height > 1){
			return true;
		}
		else{
			return false;
		}
	}
	
}
