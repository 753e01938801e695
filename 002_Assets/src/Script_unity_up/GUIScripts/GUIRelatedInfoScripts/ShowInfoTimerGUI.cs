/*
 * Shows a timed message with an avatar image. The text comes from the current language XML: the
 * code finds the entry under xmlTreeParent whose name matches nameMsg, and reloads the text
 * whenever the game language changes. Start resolves the XML path and then starts four coroutines:
 * one keeps the text in sync, one slides the panel in, one counts down timeOnScreen, and one waits
 * for skip, runs the slide-out and finally destroys the GameObject. Each frame, Update rescales
 * the layout from the base GUI resolution to the camera height and changes the font when the
 * height changes. OnGUI draws the image, a black shadow label and a white label.
 */
using UnityEngine;
using System.Collections;
using System.Xml;
using System.Globalization;

public class ShowInfoTimerGUI : MonoBehaviour {
	
	public GUIStyle labelStyle;
	/// <summary>
	/// Black copy of labelStyle, drawn one pixel up and left of the main text as its shadow. Update
	/// keeps its font, and UpdateOnScreenChanged keeps its padding, in step with labelStyle.
	/// </summary>
	private GUIStyle labelStyle_alt = new GUIStyle();
	public Texture[] image;
	public Texture bkgr;

	private Rect baseRect;
	private Rect imgRect;
	private float newRight;
	private float newTop;
	private float newWidth;
	private float newHeight;
	private float newRightFixed;
	private float newRightAnimated;
	private float newRightImg;
	private float newTopImg;
	private float newWidthImg;
	private float newHeightImg;
	private float newRightImgFixed;
	private float newRightImgAnimated;
	private SelbevelLanguage currentLanguage;
	private	bool		nodeLoaded;
	private XmlNode		infoNode;
	private XmlNode		infoNodeParent;
	public string		xmlTree;
	public string		xmlTreeParent;
	private string 		info;
	private AllFontsToGame allFontsToGame;
	/// <summary>
	/// ChangeFonts compares the camera height with lastScreenSize on every call, so the font is
	/// only swapped on the first call and after a resize.
	/// </summary>
	private bool screenChanged;
	private float lastScreenSize;
	private float screenHeight;
	/// <summary>
	/// Offsets and sizes in base-resolution units, multiplied by reasonScr every frame; right and
	/// rightImg are measured from the right edge of the screen.
	/// </summary>
	private float right = PanelRightGUI.panelRight + 7;
	private float top = PanelRightGUI.panelTop + 75;
	private float width = 450;
	private float height = 73;
	private float rightImg = PanelRightGUI.panelRight + 8;
	private float topImg = PanelRightGUI.panelTop + 7.5f;
	private float widthImg = 61;
	private float heightImg = 61;
	public string stringToShow = "Lorem ipsum dolor sit amet, consectetur adipiscing elit. Nulla fringilla mattis lacus placerat viverra. Aliquam at mollis quam. Donec a pellentesque neque. Cras mattis iaculis libero eu.";
	public float timeOnScreen;
	public bool skip;
	public bool withAnimationIn;
	public bool withAnimationOut;
	/// <summary>
	/// While true, OnGUI draws at the animated x positions instead of the fixed rects.
	/// </summary>
	private bool onAnimation;
	private bool coroutinesStarted;
	private CheckDisplayTextOnScreen checkDisplayTextOnScreen;
	private Camera mainCamera;
	private GameObject audioShowInfo;
	private float reasonScr;
	public bool isTutorial;
	public GL_MessageControl msgControlRelated;
	public string nameMsg;
	public bool invisible;
	public int avatarNum;

	void Start () {
		mainCamera = Camera.mainCamera;
		allFontsToGame = GameObject.Find ("AllFonts").GetComponent (typeof(AllFontsToGame)) as AllFontsToGame;
		labelStyle.border.bottom = 5;
		labelStyle.border.top = 5;
		labelStyle.border.left = 5;
		labelStyle.border.right = 5;
		labelStyle.wordWrap = true;
		labelStyle.clipping = TextClipping.Clip;
		labelStyle.normal.textColor = Color.white;
		labelStyle.alignment = TextAnchor.UpperLeft;
		labelStyle_alt.border.bottom = 5;
		labelStyle_alt.border.top = 5;
		labelStyle_alt.border.left = 5;
		labelStyle_alt.border.right = 5;
		labelStyle_alt.wordWrap = true;
		labelStyle_alt.clipping = TextClipping.Clip;
		labelStyle_alt.normal.textColor = Color.black;
		labelStyle_alt.alignment = TextAnchor.UpperLeft;
		checkDisplayTextOnScreen = GameObject.Find ("LogicLevelGO").GetComponent (typeof(CheckDisplayTextOnScreen)) as CheckDisplayTextOnScreen;
		// Marks that a message is showing; Skip clears the flag again just before the slide-out
		// starts.
		checkDisplayTextOnScreen.someInfoOnScreen = true;

		// Must run before CheckNodeInfo reads xmlTree, or the lookup would use the inspector value
		// of xmlTree.
		SearchXmlTree();
		StartCoroutine (CheckNodeInfo());
		StartCoroutine(AnimationIn());
		StartCoroutine (Skip());
		StartCoroutine (TimeOnScreen());
		if(isTutorial){SoundsFXUtil.fx_msgTutorial.audio.Play ();}
		else{SoundsFXUtil.fx_msgNormal.audio.Play ();}
	}
	
	void Update () {
		// Scale factor from the base GUI height to the camera height; every rect and padding
		// derives from it. screenHeight is set here too, because ChangeFonts reads it during
		// UpdateOnScreenChanged.
		reasonScr = mainCamera.pixelHeight / GUIBaseResolution.HEIGHT;
		screenHeight = mainCamera.pixelHeight;
		if (labelStyle_alt.font != labelStyle.font) {labelStyle_alt.font = labelStyle.font;}
		UpdateOnScreenChanged ();
	}

	private void UpdateOnScreenChanged(){
		newTop = top * reasonScr;
		newWidth = width * reasonScr;
		// Left edge chosen so the box ends right*reasonScr pixels from the right screen edge; e.g.
		// with reasonScr 2 the box is 900 wide and starts 900 + 2*right pixels left of that edge.
		newRight = mainCamera.pixelWidth - (right * reasonScr + newWidth);
		newHeight = height * reasonScr;
		baseRect = new Rect(newRight, newTop, newWidth, newHeight);

		newTopImg = topImg * reasonScr;
		newWidthImg = widthImg * reasonScr;
		newRightImg = mainCamera.pixelWidth - (rightImg * reasonScr + newWidthImg);
		newHeightImg = heightImg * reasonScr;
		imgRect = new Rect(newRightImg, newTopImg, newWidthImg, newHeightImg);

		// Since newRight + newWidth equals pixelWidth - right*reasonScr, this works out to
		// right*reasonScr; both slide animations use it as the resting x.
		newRightFixed = mainCamera.pixelWidth - (newRight + newWidth);

		// Padding is rounded to whole pixels because RectOffset holds ints; e.g. reasonScr 2 gives
		// bottom 12, top 14, left 22, right 10.
		labelStyle.padding.bottom = System.Convert.ToInt32(Mathf.Round(6 * reasonScr));
		labelStyle.padding.top = System.Convert.ToInt32 (Mathf.Round (7 * reasonScr));
		labelStyle.padding.left = System.Convert.ToInt32 (Mathf.Round (11 * reasonScr));
		labelStyle.padding.right = System.Convert.ToInt32 (Mathf.Round (5 * reasonScr));
		labelStyle_alt.padding.bottom = labelStyle.padding.bottom;
		labelStyle_alt.padding.top = labelStyle.padding.top;
		labelStyle_alt.padding.left = labelStyle.padding.left;
		labelStyle_alt.padding.right = labelStyle.padding.right;
		ChangeFonts();
	}

	void OnGUI(){
		// Drawing stops while the tutorial flag is off or invisible is set, but the coroutines
		// keep running and the timer still expires.
		if(!GUIProperties.TUTORIAL_ON_SCREEN){return;}
		if(invisible){return;}

		// Depth -1 draws this over GUI scripts that use a higher depth.
		GUI.depth = -1;
		if(onAnimation){
			GUI.DrawTexture (new Rect(newRightImgAnimated, newTopImg, newWidthImg, newHeightImg), image[avatarNum],ScaleMode.StretchToFill);
			GUI.Label(new Rect(newRightAnimated, newTop, newWidth, newHeight), info, labelStyle);
		}else{
			// Static layout: the image, then the shadow label shifted by -1 px, then the white
			// label on top.
			GUI.DrawTexture (imgRect, image[avatarNum],ScaleMode.StretchToFill);
			//sombra y texto
			GUI.Label(new Rect(baseRect.xMin - 1, baseRect.yMin - 1, baseRect.width, baseRect.height),info, labelStyle_alt);
			//texto principal
			GUI.Label(baseRect, info, labelStyle);
		}
	}
	
	//animacion de entrada y aparicion
	private IEnumerator AnimationIn(){
		// Slides from the right screen edge to the resting x over 0.25 s; e.g. at time 0.125 the
		// lerp factor is 0.5, so the panel is halfway. Without withAnimationIn the positions are
		// still computed, but onAnimation stays false and OnGUI draws the static layout.
		float originalTime = 0.25f;
		float time = originalTime;
		if(withAnimationIn){onAnimation = true;}
		while(time > 0){
			time -= Time.deltaTime;
			newRightAnimated = Mathf.Lerp(newRightFixed, mainCamera.pixelWidth, time/originalTime);
			newRightImgAnimated = Mathf.Lerp(newRightImgFixed, mainCamera.pixelWidth, time/originalTime);
			yield return 0;
		}
		onAnimation = false;
	}
	
	//animacion de salida y desaparicion
	private IEnumerator AnimationOut(){
		float originalTime = 0.25f;
		float time = originalTime;
		// If withAnimationOut is false and the slide-in has ended, onAnimation is false here, so
		// the loop is skipped and the object is destroyed at once.
		if(withAnimationOut){onAnimation = true;}
		while(time > 0 && onAnimation){
			time -= Time.deltaTime;
			// The lerp factor falls from 1 to 0, moving the panel from the resting x out to the
			// right screen edge.
			newRightAnimated = Mathf.Lerp(mainCamera.pixelWidth, newRightFixed, time/originalTime);
			newRightImgAnimated = Mathf.Lerp(mainCamera.pixelWidth, newRightImgFixed, time/originalTime);
			yield return 0;
		}
		DestroyImmediate(this.gameObject);
	}

	private void ChangeFonts(){
		// On the first call lastScreenSize is 0, so any real height counts as a change.
		if (mainCamera.pixelHeight == lastScreenSize) {screenChanged = false;}
		else{screenChanged = true;}
		lastScreenSize = mainCamera.pixelHeight;
		if(!screenChanged){return;}

		// Picks an arial index by camera height band; e.g. 700 px falls in the 600–720 band and
		// gets arial[4]. Below 480 px the font is left unchanged.
		if(screenHeight >= 480 && screenHeight < 576){if(labelStyle.font != allFontsToGame.arial[2]){ labelStyle.font = allFontsToGame.arial[2];}} 
		else if(screenHeight >= 576 && screenHeight < 600){if(labelStyle.font != allFontsToGame.arial[3]){ labelStyle.font = allFontsToGame.arial[3];}}
		else if(screenHeight >= 600 && screenHeight < 720){if(labelStyle.font != allFontsToGame.arial[4]){ labelStyle.font = allFontsToGame.arial[4];}}
		else if(screenHeight >= 720 && screenHeight < 768){if(labelStyle.font != allFontsToGame.arial[6]){ labelStyle.font = allFontsToGame.arial[6];}}
		else if(screenHeight >= 768 && screenHeight < 800){if(labelStyle.font != allFontsToGame.arial[7]){ labelStyle.font = allFontsToGame.arial[7];}}
		else if(screenHeight >= 800 && screenHeight < 864){if(labelStyle.font != allFontsToGame.arial[8]){ labelStyle.font = allFontsToGame.arial[8];}}
		else if(screenHeight >= 864 && screenHeight < 900){if(labelStyle.font != allFontsToGame.arial[9]){ labelStyle.font = allFontsToGame.arial[9];}}
		else if(screenHeight >= 900 && screenHeight < 960){if(labelStyle.font != allFontsToGame.arial[10]){ labelStyle.font = allFontsToGame.arial[10];}}
		else if(screenHeight >= 960 && screenHeight < 1024){if(labelStyle.font != allFontsToGame.arial[12]){ labelStyle.font = allFontsToGame.arial[12];}}
		else if(screenHeight >= 1024 ){if(labelStyle.font != allFontsToGame.arial[13]){ labelStyle.font = allFontsToGame.arial[13];}}
		
	}

	//espera el tiempo indicado en el en seg para desaparecer el ShowInfo
	private	IEnumerator	TimeOnScreen(){
		// After timeOnScreen seconds this sets skip; because skip is public, it can also be set
		// earlier from outside to end the message sooner.
		yield return new WaitForSeconds(timeOnScreen);
		skip = true;
	}

	//espera la activación de la variable skip y comienza la animación de salida
	private IEnumerator Skip(){
		// Polls once per frame until skip becomes true.
		while(!skip){
			yield return 0;
		}
		checkDisplayTextOnScreen.someInfoOnScreen = false;
		StartCoroutine(AnimationOut());
	}


	private IEnumerator CheckNodeInfo(){
		while(true){
			// The first pass only records the current language. The node is loaded on the next
			// frame, then reloaded whenever SelbevelLanguages.currentLang differs from the stored
			// language.
			if(currentLanguage == SelbevelLanguage.none){currentLanguage = SelbevelLanguages.currentLang;}
			else if(currentLanguage != SelbevelLanguage.none && !nodeLoaded){
				// Reads the lang child of the entry found by SearchXmlTree; info is unset until
				// this runs.
				infoNode = SelbevelLanguages.lang_current.SelectSingleNode(xmlTree);
				info = infoNode.SelectSingleNode ("lang").InnerText.ToString (CultureInfo.InvariantCulture);
				nodeLoaded = true;
			}
			if(nodeLoaded && currentLanguage != SelbevelLanguages.currentLang){
				infoNode = SelbevelLanguages.lang_current.SelectSingleNode(xmlTree);
				info = infoNode.SelectSingleNode ("lang").InnerText.ToString (CultureInfo.InvariantCulture);
				currentLanguage = SelbevelLanguages.currentLang;
			}
			yield return 0;
		}
	}

	private void SearchXmlTree(){
		// XPath positions start at 1, hence text[i+1]. The loop tries text[1] up to text[count],
		// where count is the parent's child node count, and stops at the first entry whose name
		// equals nameMsg; if none matches, xmlTree keeps its inspector value.
		infoNodeParent = SelbevelLanguages.lang_current.SelectSingleNode(xmlTreeParent);
		int count = infoNodeParent.ChildNodes.Count;
		string stringToCompare = string.Empty;
		for(int i = 0; i < count; i++){
			stringToCompare = infoNodeParent.SelectSingleNode ("text["+(i+1)+"]/name").InnerText.ToString (CultureInfo.InvariantCulture);
			if(stringToCompare == nameMsg){
				xmlTree = xmlTreeParent +"/text["+(i+1)+"]";
				break;
			}
		}
	}
	
	
}
