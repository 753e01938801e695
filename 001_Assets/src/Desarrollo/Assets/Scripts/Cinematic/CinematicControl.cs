/*
 * Plays a cinematic as a sequence of images, each with a matching overlay from globos and a
 * message from the current language XML, then loads the level's loading scene. CinematicController
 * drives it: it waits for ActualiceData to fill msg, shows the image at counter, fades the black
 * overlay away, and waits for nextPressed, which CheckNextorScape or CinematicBtns set together
 * with a counter change. A fade to black follows before counter is read again. The alpha and
 * onFading fields are shared by the fades, OnGUI and the input checks.
 */
using UnityEngine;
using System.Collections;
using System.Xml;

public partial class CinematicControl : MonoBehaviour {
	
	private int cinematicLvl;
	
	public Texture blackBkgr;
	
	private Texture currentImage;
	/// <summary>
	/// images and globos are indexed by the same counter, so globos needs at least as many entries
	/// as images, and both must be non-empty for Start.
	/// </summary>
	public Texture[] images;
	
	private Texture currentGlobo;
	public Texture[] globos;
	
	private GUIStyle labelMessageStyle = new GUIStyle();
	private float labelMsgLeft = 175f;
	private float labelMsgTop = 638f;
	private float labelMsgWidth = 870f;
	private float labelMsgHeight = 125f;
	
	private float newlabelMsgLeft;
	private float newlabelMsgTop;
	private float newlabelMsgWidth;
	private float newlabelMsgHeight;
	private Rect labelMsgRect;



	private Camera mainCamera;
	private float screenWidth;
	private float screenHeight;
	private float bkgrWidth;
	private float bkgrHeight;
	private float screenAspect;	
	private float bkgrAspect;
	private float newbkgrWidth;
	private float newbkgrHeight;
	private float newTopReference;
	private float newLeftReference;
	private float newWidthReference;
	private float newHeightReference;	
	public Rect imageRect;

	/// <summary>
	/// Opacity of the full-screen black texture; starting at 1 keeps the screen black until the
	/// first fade.
	/// </summary>
	private float alpha = 1f;
	private float timeToFade = 0.5f;
	
	public bool nextPressed;

	private Font currentMessageFont;
	private AllFontsToGame allFontsToGame;
	private bool screenChanged;
	private float lastScreenSize;
	private int fontMsgIncrease;
	
	private SelbevelLanguage currentLanguage;
	private bool langLoaded;

	private XmlNode infoNode;
	
	private string xmlTree;
	
	private string[] msg;
	
	private string currentTitle;
	private string currentMsg;
	
	private char[] currentMsgArray;
	
	private bool dataLoaded;
	public bool canShowGUI;
	
	private bool showCharAnimation;

	private float reasonScr;
	
	public int counter;
	
	private bool canControlCinematic;
	
	public bool onFading;
	
	public bool mouseOnBackBtn;
	public bool mouseOnForwBtn;

	void Start () {
		
		currentImage = images[0];
		currentGlobo = globos[0];
		
		labelMessageStyle.wordWrap = true;
		labelMessageStyle.clipping = TextClipping.Overflow;
		labelMessageStyle.normal.textColor = Color.black;
		labelMessageStyle.alignment = TextAnchor.UpperLeft;
		
		
		msg = new string[images.Length];
		mainCamera = Camera.mainCamera;
		
		allFontsToGame = GameObject.Find("AllFonts").GetComponent(typeof(AllFontsToGame)) as AllFontsToGame;
		
		cinematicLvl = GameObjectsUtils.CurrentCinematicLevel(Application.loadedLevelName);
		xmlTree = "selbevel_language/cinematics/cinematic_lvl"+cinematicLvl;
		
		StartCoroutine(ActualiceData());

		StartCoroutine(CinematicController());
		
		StartCoroutine(MakeNextPressedFalse());
		
		canShowGUI = true;
		
	}

	void Update(){
		
		reasonScr = newHeightReference/GUIBaseResolution.HEIGHT;
		
		// Input is read only from one second after the data loads until the sequence ends.
		if(canControlCinematic){
			CheckNextorScape();
		}
		
		CheckCinematicSize();
		
		CheckLanguage();
		
		ChangeFonts();
		

	}
	
	IEnumerator DelayToControlCinematic(){
		yield return new WaitForSeconds(1.0f);
		canControlCinematic = true;
	}
	
	
	
	void CheckNextorScape(){
		
		if(Input.GetKeyDown(KeyCode.Space) || Input.GetKeyDown(KeyCode.Return) || Input.GetMouseButtonDown(0)){
			//Game goes on with the next note
			if(!mouseOnBackBtn && !mouseOnForwBtn && !onFading){
				nextPressed = true;
				counter++;
			}
		}
		else if(Input.GetKeyDown(KeyCode.Backspace) || Input.GetMouseButtonDown(1) ){
			//Game goes back in a prev note
			if(counter>0 && !mouseOnBackBtn && !mouseOnForwBtn && !onFading){
				nextPressed = true;
				counter--;
			}
		}
		else if(Input.GetKeyDown(KeyCode.Escape)){
			//Load next level
			LoadloadLevel();
		}
	}
	
	void OnGUI () {
		
		if(!canShowGUI){
			return;
		}
		
		
		// Make a background box - edit to make backgrounds here
		GUI.DrawTexture(imageRect, currentImage);
		
		GUI.DrawTexture(imageRect, currentGlobo);
		
		
		if(dataLoaded){
			GUI.Label(labelMsgRect, currentMsg,labelMessageStyle);
		}
		
		Color newAlpha = GUI.color;
		// Only alpha changes; the black texture drawn last covers image, overlay and text in
		// proportion to it.
		newAlpha = new Color(newAlpha.r, GUI.color.g, GUI.color.b, alpha);
		GUI.color = newAlpha;
		
		
		Rect aaa = new Rect(0, 0, mainCamera.pixelWidth, mainCamera.pixelHeight);
		GUI.DrawTexture(aaa,blackBkgr);
		
	}
	
	IEnumerator FadeIn(){
		
		onFading = true;
		
		float currentTimeToFade = timeToFade;
		float elapsedTime = currentTimeToFade;

		// elapsedTime/currentTimeToFade falls from 1 toward 0, so alpha rises from 0 to 1,
		// darkening the screen: with timeToFade 0.5 and a 0.1 second frame, t is 0.8 and alpha
		// 0.2. onFading stays true; the next FadeOut clears it.
		while(elapsedTime > 0.0f){
			elapsedTime -= Time.deltaTime;
			alpha = Mathf.Lerp(1f,0f,elapsedTime/currentTimeToFade);
			yield return 0;
		}
		alpha = 1f;
		
	}
	
	IEnumerator FadeOut(){
		
		onFading = true;
		
		float currentTimeToFade = timeToFade;
		float elapsedTime = currentTimeToFade;

		// Here alpha equals t and falls from 1 to 0, uncovering the image; onFading is cleared
		// only once the screen is clear.
		while(elapsedTime > 0.0f){
			elapsedTime -= Time.deltaTime;
			alpha = Mathf.Lerp(0f,1f,elapsedTime/currentTimeToFade);
			yield return 0;
		}
		alpha = 0f;
		
		onFading = false;
		
	}
	
	IEnumerator CinematicController(){
		
		while(!dataLoaded){
			yield return 0;
		}
		
		StartCoroutine(DelayToControlCinematic());
		
		// counter is re-read on each pass, so a forward step shows the next image and a back step
		// the previous one.
		while(counter<images.Length){
			
			currentImage = images[counter];
			currentGlobo = globos[counter];
			StartCoroutine(FadeOut());
			StartCoroutine(MsgAnimationRPGStyle(msg[counter]));
			
			canShowGUI = true;
			
			// MsgAnimationRPGStyle clears nextPressed after one frame, dropping any press made as
			// the image appears.
			while(showCharAnimation){
				yield return 0;
			}
			
			while(!nextPressed){
				yield return 0;
			}
			
			nextPressed = false;
			
			StartCoroutine(FadeIn());
			// Waits out the fade to black so the next image is swapped in behind a fully dark
			// screen.
			yield return new WaitForSeconds(timeToFade);

			
		}
		canControlCinematic = false;
		
		LoadloadLevel();
	}
	
	void CheckLanguage(){
		
		// Adopts the global language while this still holds null_lang; on a later frame the
		// messages are reloaded once, and after that whenever the global language changes.
		if(currentLanguage==SelbevelLanguage.null_lang){
			currentLanguage = SelbevelLanguages.currentLang;
		}
		else if(currentLanguage!=SelbevelLanguage.null_lang && !langLoaded){
			StartCoroutine(ActualiceData());
			langLoaded = true;
		}
		
		if(langLoaded && currentLanguage != SelbevelLanguages.currentLang){
			StartCoroutine(ActualiceData());
			currentLanguage = SelbevelLanguages.currentLang;
		}
	}
	
	IEnumerator ActualiceData(){
		
		infoNode = SelbevelLanguages.lang_current.SelectSingleNode(xmlTree);
		
		// Polls every frame until the language document contains this cinematic's node.
		while(infoNode == null){
			infoNode = SelbevelLanguages.lang_current.SelectSingleNode(xmlTree);
			yield return 0;
		}
		
		// XPath positions start at 1, so text[i] goes into msg[i-1]; a missing text node makes
		// SelectSingleNode return null and the read throws.
		for(int i = 1; i <= msg.Length; i++){
			msg[i-1] = (infoNode.SelectSingleNode("text["+i+"]/message/lang").InnerText.ToString(System.Globalization.CultureInfo.InvariantCulture));
		}
		
		dataLoaded = true;
		
	}
	
	void ChangeFonts(){
		
		// Fonts are picked only on frames where the camera height changes, including the first,
		// since lastScreenSize starts at 0.
		if(mainCamera.pixelHeight==lastScreenSize){
			screenChanged = false;
		}
		else{
			screenChanged = true;
		}
		
		lastScreenSize = mainCamera.pixelHeight;
		
		if(!screenChanged){
			return;
		}
		
		// Bands are read from screenHeight: 768 with screenWidth 1024 picks comic[6 +
		// fontMsgIncrease], 768 at any other width comic[11 + fontMsgIncrease]. Below 480 no band
		// matches and the previous font stays.
		if(screenHeight >= 480 && screenHeight < 576){
			currentMessageFont = allFontsToGame.comic[1+fontMsgIncrease];
		}
		else if(screenHeight >= 576 && screenHeight < 600){
			currentMessageFont = allFontsToGame.comic[2+fontMsgIncrease];
		}
		else if(screenHeight >= 600 && screenHeight < 720){
			currentMessageFont = allFontsToGame.comic[3+fontMsgIncrease];
		}
		else if(screenHeight >= 720 && screenHeight < 768){
			currentMessageFont = allFontsToGame.comic[10+fontMsgIncrease];
		}
		else if(screenHeight >= 768 && screenHeight < 800){
			if(screenWidth == 1024){
				currentMessageFont = allFontsToGame.comic[6+fontMsgIncrease];
			}
			else{
				currentMessageFont = allFontsToGame.comic[11+fontMsgIncrease];
			}
		}
		else if(screenHeight >= 800 && screenHeight < 864){
			currentMessageFont = allFontsToGame.comic[11+fontMsgIncrease];
		}
		else if(screenHeight >= 864 && screenHeight < 900){
			currentMessageFont = allFontsToGame.comic[10+fontMsgIncrease];
		}
		else if(screenHeight >= 900 && screenHeight < 960){
			currentMessageFont = allFontsToGame.comic[14+fontMsgIncrease];
		}
		else if(screenHeight >= 960 && screenHeight < 1024){
			currentMessageFont = allFontsToGame.comic[12+fontMsgIncrease];
		}
		else if(screenHeight >= 1024){
			currentMessageFont = allFontsToGame.comic[13+fontMsgIncrease];
		}

		
		
		labelMessageStyle.font = currentMessageFont;
	}
	
	IEnumerator MsgAnimationRPGStyle(string msg){
		
		// Text is swapped in whole after one frame; showCharAnimation is true only for that frame,
		// which CinematicController waits out.
		showCharAnimation = true;
		
		yield return 0;

		currentMsg = msg;
		
		nextPressed = false;

			
		showCharAnimation = false;
		
	}
	
	
	IEnumerator MakeNextPressedFalse(){
		while (true){
			// Any press still set is cleared 0.5 seconds after this loop sees it.
			if(nextPressed){
				yield return	new WaitForSeconds(0.5f);
				nextPressed = false;
			}
			yield return 0;
		}
	}
	
	void LoadloadLevel(){
		// Cinematic level 2 loads "level_02_loadingIn".
		Application.LoadLevel("level_0"+cinematicLvl+"_loadingIn");
	}
}
