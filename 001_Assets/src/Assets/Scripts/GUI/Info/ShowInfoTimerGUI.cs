/*
 * Shows one timed message with an avatar image, sliding it in from the right screen edge and out
 * again before destroying its own game object. Start styles the text, flags
 * CheckDisplayTextOnScreen that a message is showing, resolves the XML path of the message named
 * nameMsg and starts four coroutines. CheckNodeInfo loads and relocalizes the text, AnimationIn
 * slides the panel in, TimeOnScreen sets skip after timeOnScreen seconds, and Skip waits for skip,
 * clears the flag and starts AnimationOut. Each frame, Update keeps the scale factor, screen
 * height and shadow font current, and OnGUI draws the image and a black-shadowed label.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Xml;

public partial class ShowInfoTimerGUI : MonoBehaviour {
	public GUIStyle labelStyle;
	GUIStyle labelStyle_alt = new GUIStyle(); //Only used to set black outline of font

	public Texture[] image;
	public Texture bkgr;
	Rect baseRect,	imgRect;
	/// <summary>
	/// Base layout in unscaled units, measured from the right panel's origin: the text box starts
	/// 75 units below the panel top, the 61-unit avatar 7.5 units below it.
	/// </summary>
	float right = PanelRightGUI.panelRight + 7f,
		  top = PanelRightGUI.panelTop + 75f,
		  width = 450f,
		  height = 73f;
	float rightImg = PanelRightGUI.panelRight + 8f,
		  topImg = PanelRightGUI.panelTop + 7.5f,
		  widthImg = 61f,
		  heightImg = 61f;
	float newRight, newTop, newWidth, newHeight;
	/// <summary>
	/// Fixed values are the resting x positions; Animated ones are interpolated by the animation
	/// coroutines and used by OnGUI only while onAnimation is true.
	/// </summary>
	float newRightFixed, newRightAnimated;
	float newRightImg, newTopImg, newWidthImg, newHeightImg;
	float newRightImgFixed, newRightImgAnimated;

	SelbevelLanguage currentLanguage;
	bool nodeLoaded;
	XmlNode infoNode, infoNodeParent;
	/// <summary>
	/// xmlTree is the XPath CheckNodeInfo reads the text from; SearchXmlTree builds it from
	/// xmlTreeParent and nameMsg when a name matches.
	/// </summary>
	public string xmlTree, xmlTreeParent;
	string info;
	public string stringToShow = "Lorem ipsum dolor sit amet, consectetur adipiscing elit. Nulla fringilla mattis lacus placerat viverra. Aliquam at mollis quam. Donec a pellentesque neque. Cras mattis iaculis libero eu.";

	//Scene control
	AllFontsToGame allFontsToGame; //Get script Ref
	bool screenChanged;
	float lastScreenSize;
	float screenHeight;
	/// <summary>
	/// Seconds before TimeOnScreen sets skip.
	/// </summary>
	public float timeOnScreen;
	/// <summary>
	/// Public, so setting it from outside ends the message early through the Skip coroutine.
	/// </summary>
	public bool skip;
	public bool withAnimationIn, withAnimationOut;
	bool onAnimation;
	bool coroutinesStarted;
	CheckDisplayTextOnScreen checkDisplayTextOnScreen;
	Camera mainCamera;
	GameObject audioShowInfo;

	float reasonScr;

	//New variables for a linked limit
	public bool isTutorial;
	public GL_MessageControl msgControlRelated;
	public string nameMsg;
	/// <summary>
	/// Suppresses drawing only; the timers and animations keep running.
	/// </summary>
	public bool invisible;
	/// <summary>
	/// Index into image that chooses the avatar drawn beside the text.
	/// </summary>
	public int avatarNum;

	void Start () {
		//Get camera --------------------------------------------------------------------------
		mainCamera = Camera.mainCamera;
		//-------------------------------------------------------------------------------------

		//Conect to the existing allFontsToGame object --------------------------------------------------------------------------
		allFontsToGame = GameObject.Find("AllFonts").GetComponent(typeof(AllFontsToGame)) as AllFontsToGame;
		//-------------------------------------------------------------------------------------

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

		//Link gameobject to script
		checkDisplayTextOnScreen = GameObject.Find("LogicLevelGO").GetComponent(typeof(CheckDisplayTextOnScreen)) as CheckDisplayTextOnScreen;
		// Cleared again in Skip when the message starts leaving.
		checkDisplayTextOnScreen.someInfoOnScreen = true;

		//Search the XML tree
		SearchXmlTree();

		// SearchXmlTree has to run before this coroutine starts, since it reads xmlTree.
		StartCoroutine(CheckNodeInfo());
		StartCoroutine(AnimationIn());
		StartCoroutine(Skip());
		StartCoroutine(TimeOnScreen());

		// Tutorial messages play a separate sound from normal ones.
		if(isTutorial)
		{
				SoundsFXUtil.fx_msgTutorial.audio.Play();
		}
		else
		{
				SoundsFXUtil.fx_msgNormal.audio.Play();
		}
	}

	void Update () {
		reasonScr = mainCamera.pixelHeight/GUIBaseResolution.HEIGHT;
		screenHeight = mainCamera.pixelHeight;

		// Keeps the shadow style on the font ChangeFonts picked for labelStyle, so both text
		// layers wrap and line up the same way.
		if(labelStyle_alt.font != labelStyle.font)
		{
			labelStyle_alt.font = labelStyle.font;
		}

		//Fonts size are pre-set by rules:
		//Height: 1024, width 1280. Font size = 14
		//Update author or text vars when the screen size changes
		UpdateOnScreenChanged();
	}

	void OnGUI () 
	{
		if(!GUIProperties.TUTORIAL_ON_SCREEN)
		{
			return;
		}

		if(invisible)
		{
			return;
		}

		// A lower depth draws in front, so this message sits above GUI drawn at depth 0.
		GUI.depth = -1;

		if(onAnimation)
		{
			Rect animatedImgRect = new Rect(newRightImgAnimated, newTopImg, newWidthImg, newHeightImg);
			GUI.DrawTexture(animatedImgRect, image[avatarNum], ScaleMode.StretchToFill);

			Rect animatedBaseRect = new Rect (newRightAnimated, newTop, newWidth, newHeight);
			GUI.Label (animatedBaseRect, info, labelStyle);
		}
		else
		{
			GUI.DrawTexture(imgRect, image[avatarNum], ScaleMode.StretchToFill);

			// A black copy offset one pixel up and left is drawn first, so the white text on top
			// gets a dark edge.
			Rect shadowRect = new Rect (baseRect.xMin - 1f, baseRect.yMin - 1f, baseRect.width, baseRect.height);
			GUI.Label (shadowRect, info, labelStyle_alt);
			GUI.Label (baseRect, info, labelStyle);
		}
	}

	IEnumerator AnimationIn()
	{
		float animTime = 0.25f;
		// Without withAnimationIn the loop still runs for 0.25 s, but OnGUI draws the fixed
		// rectangles.
		if(withAnimationIn)
		{
			onAnimation = true;
		}
		while(animTime > 0)
		{
			animTime -= Time.deltaTime;
			// t = animTime / 0.25 falls from about 1 to 0, moving the panel from the screen's
			// right edge to its fixed x. For example, with 0.125 s left, t is 0.5 and the panel is
			// halfway.
			newRightAnimated = Mathf.Lerp(newRightFixed, mainCamera.pixelWidth, (animTime/0.25f));
			newRightImgAnimated = Mathf.Lerp(newRightImgFixed, mainCamera.pixelWidth, (animTime/0.25f));

			yield return 0;
		}
		onAnimation = false;
	}

	IEnumerator AnimationOut()
	{
		float animTime = 0.25f;
		if(withAnimationOut)
		{
			onAnimation = true;
		}

		// The Lerp ends are swapped, so a falling t moves the panel from its fixed x to the right
		// edge. When onAnimation is false, as after AnimationIn with withAnimationOut off, the
		// loop is skipped and the object is destroyed at once.
		while(animTime > 0 && onAnimation == true)
		{
			animTime -= Time.deltaTime;
			newRightAnimated = Mathf.Lerp(mainCamera.pixelWidth, newRightFixed, (animTime/0.25f));
			newRightImgAnimated = Mathf.Lerp(mainCamera.pixelWidth, newRightImgFixed, (animTime/0.25f));

			yield return 0;
		}

		// Destroying the game object also ends this component's remaining coroutines, including
		// the endless CheckNodeInfo loop.
		DestroyImmediate(gameObject);
	}

	void ChangeFonts()
	{
		//Check if any screen size is changed during game 
		//(Could be determined by the user, it's available on PC and MAC but no in MOBILE)
		if(mainCamera.pixelHeight == lastScreenSize)
		{
			screenChanged = false;
		}
		else
		{
			screenChanged = true;
		}
		lastScreenSize = mainCamera.pixelHeight;

		if (screenChanged)
		{	
			// Height bands map to Arial indices 2 to 13, skipping 5 and 11. If no band matches,
			// such as below 480, the font is left as it was.
			if( (screenHeight >= 480 && screenHeight < 576) && (labelStyle.font != allFontsToGame.arial[2]) )
			{
				labelStyle.font = allFontsToGame.arial[2];
			}
			else if ( (screenHeight >= 576 && screenHeight < 600) && (labelStyle.font != allFontsToGame.arial[3]))
			{
				labelStyle.font = allFontsToGame.arial[3];
			}
			else if ( (screenHeight >= 600 && screenHeight < 720) && (labelStyle.font != allFontsToGame.arial[4]))
			{
				labelStyle.font = allFontsToGame.arial[4];
			}
			else if ( (screenHeight >= 720 && screenHeight < 768) && (labelStyle.font != allFontsToGame.arial[6]))
			{
				labelStyle.font = allFontsToGame.arial[6];
			}
			else if ( (screenHeight >= 768 && screenHeight < 800) && (labelStyle.font != allFontsToGame.arial[7]))
			{
				labelStyle.font = allFontsToGame.arial[7];
			}
			else if ( (screenHeight >= 800 && screenHeight < 864) && (labelStyle.font != allFontsToGame.arial[8]) )
			{
				labelStyle.font = allFontsToGame.arial[8];
			}
			else if ( (screenHeight >= 864 && screenHeight < 900) && (labelStyle.font != allFontsToGame.arial[9]) )
			{
				labelStyle.font = allFontsToGame.arial[9];
			}
			else if ( (screenHeight >= 900 && screenHeight < 960) && (labelStyle.font != allFontsToGame.arial[10]) )
			{
				labelStyle.font = allFontsToGame.arial[10];
			}
			else if ( (screenHeight >= 960 && screenHeight < 1024) && (labelStyle.font != allFontsToGame.arial[12]) )
			{
				labelStyle.font = allFontsToGame.arial[12];
			}
			else if ( (screenHeight >= 1024) && (labelStyle.font != allFontsToGame.arial[13]) )
			{
				labelStyle.font = allFontsToGame.arial[13];
			}
		}
	}

	IEnumerator TimeOnScreen()
	{
		yield return new WaitForSeconds(timeOnScreen);
		// Only sets the flag; the exit itself happens in Skip.
		skip = true;
	}

	IEnumerator Skip()
	{
		while(!skip) yield return 0;

		checkDisplayTextOnScreen.someInfoOnScreen = false;
		StartCoroutine(AnimationOut());
	}

	IEnumerator CheckNodeInfo()
	{
		while(true)
		{
			// The first pass only records the current language; the text loads on a later frame,
			// once a language other than none is known.
			if(currentLanguage == SelbevelLanguage.none)
			{
				//Set language
				currentLanguage = SelbevelLanguages.currentLang;
			}
			else if(currentLanguage != SelbevelLanguage.none && !nodeLoaded)
			{
				//Get language text
				infoNode = SelbevelLanguages.lang_current.SelectSingleNode(xmlTree);
				// The shown text is the inner text of the node's lang child.
				info = infoNode.SelectSingleNode("lang").InnerText.ToString( CultureInfo.InvariantCulture );
				nodeLoaded = true;
			}

			// Reloads the text when the global language changes while the message is up;
			// currentLanguage is updated afterwards, so this runs once per change.
			if(nodeLoaded && currentLanguage != SelbevelLanguages.currentLang)
			{
				//Get language text
				infoNode = SelbevelLanguages.lang_current.SelectSingleNode(xmlTree);
				info = infoNode.SelectSingleNode("lang").InnerText.ToString( CultureInfo.InvariantCulture );
				currentLanguage = SelbevelLanguages.currentLang;
			}

			yield return 0;
		}
	}

	void SearchXmlTree()
	{
		int messageCount;

		infoNodeParent = SelbevelLanguages.lang_current.SelectSingleNode(xmlTreeParent);
		messageCount = infoNodeParent.ChildNodes.Count;
		string id = "";
		for(int i = 0; i < messageCount; i++)
		{
			// XPath positions are 1-based, hence i + 1. Example: if the third child's name equals
			// nameMsg, xmlTree becomes xmlTreeParent + "/text[3]". The first match wins, and with
			// no match xmlTree keeps its current value.
			id = infoNodeParent.SelectSingleNode("text[" + (i + 1) + "]/name").InnerText.ToString( CultureInfo.InvariantCulture );
			if(id == nameMsg)
			{
				xmlTree = xmlTreeParent + "/text[" + (i + 1) + "]";
				break;
			}
		}
	}
}
