using UnityEngine;
using System.Collections;

using System.Xml;
using System.Globalization;

/// <summary>
/// Shows a sequence of full-screen images with speech balloons and localized messages, one page per
/// press, then loads the level's loading scene.
/// </summary>
public class CinematicControl : MonoBehaviour
{

	private int cinematicLvl;

	private GUIStyle labelMessageStyle = new GUIStyle();

	public Texture blackBkgr;//background for the cinematic

	private Texture currentImage;//current background image for the cinematic
	public Texture[] images;
	
	private Texture currentGlobo;//current balloon speak for the cinematic
	public Texture[] globos;

	//Message Style Variables

		//Location for the new Message Label
	private float newlabelMsgLeft;
	private float newlabelMsgTop;

		//Size of the new Message Label
	private float newlabelMsgWidth;
	private float newlabelMsgHeight;
			
		//Rect that contains the Message position and size
	private Rect labelMsgRect;
	
		//Location for the message label
	private float labelMsgLeft = 175;
	private float labelMsgTop = 638;
	
		//Size for the message label
	private float labelMsgWidth = 870;
	private float labelMsgHeight = 125;

	//Keep the camera used by the cinematic
	private Camera mainCamera;
	
	//Screen, Image and new Reference Variables for Bkgr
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
	
	//Rect that controls the cinematic window
	public Rect imageRect;
	
	public bool nextPressed = false;
	
	//Message Fonts Controls
	
	//Fonts
	private Font currentMessageFont;
	private AllFontsToGame allFontsToGame;
	
	//Screen Size Variables
	private bool screenChanged;
	private float lastScreenSize;
	private int fontMsgIncrease;
	
	//Language Variables
	private SelbevelLanguage currentLanguage;
	private bool langLoaded;
	
	private XmlNode infoNode;
	
	private string xmlTree;
	
	//Message Strings
	private string[] msg;
		
	private string currentTitle;
	private string currentMsg;
	private char[] currentMsgArray;
	
	//Data Control
	private bool dataLoaded;
	
	//Cinematic Controller
	public bool canShowGUI = false;
	private bool showCharAnimation = false;
	
	//Alpha for Image InOut
	private float alpha = 1f;
	private float timeToFade = .5f;
	

	//Reason
	private float reasonScr;
	public int counter;
	
	private bool canControlCinematic = false;

    public bool onFading = false;
    public bool mouseOnBackBtn;
    public bool mouseOnForwBtn;

	/// <summary>
	/// images and globos each need at least one entry. msg gets one slot per image, so the XML must
	/// hold that many text entries.
	/// </summary>
	void Start()
	{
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

		//We need to take the message for this specific cinematic
		xmlTree = "selbevel_language/cinematics/cinematic_lvl"+cinematicLvl;

		// Data also reloads from CheckLanguage. CinematicController waits for dataLoaded before
		// showing the first page.
		StartCoroutine(ActualiceData());
		
		StartCoroutine(CinematicController());
		StartCoroutine(MakeNextPressedFalse());

		canShowGUI = true;
	}

	void Update()
	{
		// Uses newHeightReference from the previous frame's CheckCinematicSize, which runs after
		// this line. On the first frame it is 0, so reasonScr is 0.
		reasonScr = newHeightReference/GUIBaseResolution.HEIGHT;//Get the proportion to change

		if(canControlCinematic)
		{
			CheckNextorScape();
		}

		CheckCinematicSize();
		CheckLanguage();

		ChangeFonts();
	}

	IEnumerator DelayToControlCinematic()
	{
		yield return new WaitForSeconds(1f);
		canControlCinematic = true;
	}

	//Check if the window is too big to change the border and the location of all the label
	void CheckCinematicSize()
	{
		// Fits the current image inside the camera keeping its aspect, and centres it. A 1280x720
		// screen (1.78) with a 1024x768 image (1.33) gives height 720, width 960, left 160, top 0.
		screenWidth = mainCamera.pixelWidth;
		screenHeight = mainCamera.pixelHeight;

		screenAspect = screenWidth/screenHeight;
		
		bkgrWidth = currentImage.width;
		bkgrHeight = currentImage.height;
		
		bkgrAspect = bkgrWidth/bkgrHeight;
		
		// A screen narrower than the image fills the width and leaves bands above and below.
		if(screenAspect < bkgrAspect)
		{
			newbkgrWidth = screenWidth;
			
			newbkgrHeight = newbkgrWidth * bkgrHeight / bkgrWidth;
		}
		else
		{
			newbkgrHeight = screenHeight;
			newbkgrWidth = newbkgrHeight * bkgrWidth / bkgrHeight;
		}
		
		newLeftReference = (screenWidth - newbkgrWidth)/2;
		newTopReference = (screenHeight - newbkgrHeight)/2;
		
		newWidthReference = newbkgrWidth;
		newHeightReference = newbkgrHeight;
		
		imageRect = new Rect(newLeftReference, newTopReference, newWidthReference, newHeightReference);
		
		// The message label is placed relative to the image's corner, not the screen's, and scales
		// with the image height.
		newlabelMsgLeft = newLeftReference + (labelMsgLeft*reasonScr);
		newlabelMsgTop = newTopReference + (labelMsgTop*reasonScr);
		
		newlabelMsgWidth = (labelMsgWidth*reasonScr);
		newlabelMsgHeight = (labelMsgHeight*reasonScr);
		
		labelMsgRect = new Rect(newlabelMsgLeft, newlabelMsgTop, newlabelMsgWidth, newlabelMsgHeight);

		//Change the padding for the new size
		labelMessageStyle.padding.left = (int)(35f*reasonScr);
		labelMessageStyle.padding.right = (int)(15f*reasonScr);
	}

	/// <summary>
	/// Forward and back are ignored while the pointer is over either arrow button or a fade is
	/// running, and back also needs counter above 0. Changing counter is what moves
	/// CinematicController to another page.
	/// </summary>
	void CheckNextorScape()
	{
		if(Input.GetKeyDown(KeyCode.Space) || Input.GetKeyDown(KeyCode.Return) || Input.GetMouseButtonDown(0))
		{
			if (!mouseOnBackBtn && !mouseOnForwBtn && !onFading)
			{
				nextPressed = true;
				counter+=1;
			}
		}
		else if (Input.GetKeyDown(KeyCode.Backspace) || Input.GetMouseButtonDown(1))
		{
			if(counter>0)
			{
				if (!mouseOnBackBtn && !mouseOnForwBtn && !onFading)
				{
					nextPressed = true;
					counter-=1;
				}
			}
		}
		else if(Input.GetKeyDown(KeyCode.Escape))
		{
			LoadloadLevel();
		}
	}
	void OnGUI()
	{
		// The black overlay is drawn last, over image, balloon and text, so its alpha alone
		// decides how much of the page shows.
		if(!canShowGUI) return;
		
		GUI.DrawTexture(imageRect, currentImage, ScaleMode.StretchToFill);
		GUI.DrawTexture(imageRect, currentGlobo, ScaleMode.StretchToFill);
		
		if(dataLoaded)
		{
			GUI.Label(labelMsgRect, currentMsg, labelMessageStyle);
		}

		GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, alpha);
		GUI.DrawTexture(new Rect(0, 0, mainCamera.pixelWidth, mainCamera.pixelHeight), blackBkgr, ScaleMode.StretchToFill);
	}

	/// <summary>
	/// Alpha rises from 0 to 1, covering the page with black. Lerp clamps, so a last step past zero
	/// still gives 1. onFading stays true until the next FadeOut ends.
	/// </summary>
	IEnumerator FadeIn()
	{
		onFading = true;

		float originalTime = timeToFade;
		float time = originalTime;
		
		while(time > 0) 
		{
			time -= Time.deltaTime;
			alpha = Mathf.Lerp(1, 0, time/originalTime);
			yield return 0;
		}
		alpha = 1;
	}
	
	/// <summary>
	/// Alpha falls from 1 to 0, revealing the page, and then input is let through again.
	/// </summary>
	IEnumerator FadeOut()
	{
		float originalTime = timeToFade;
		float time = originalTime;
		
		while(time > 0) 
		{
			time -= Time.deltaTime;
			alpha = Mathf.Lerp(0, 1, time/originalTime);
			yield return 0;
		}
		alpha = 0;
		onFading = false;
	}

	/// <summary>
	/// One loop pass per page. counter is read at the top of each pass and changed only by
	/// CheckNextorScape, so going back replays the previous page. globos must be at least as long
	/// as images.
	/// </summary>
	IEnumerator CinematicController()
	{
		//Let's wait for the data to be loaded
		while(!dataLoaded)
		{
			yield return 0;
		}

		// Input is accepted only one second after the data has loaded.
		StartCoroutine(DelayToControlCinematic());
		while(counter < images.Length)
		{
			currentImage = images[counter];
			currentGlobo = globos[counter];
			
			StartCoroutine(FadeOut());
			
			StartCoroutine(MsgAnimationRPGStyle(msg[counter]));
			
			canShowGUI = true;					
			while(showCharAnimation)
			{
				yield return 0;
			}

			while(!nextPressed)
			{
				yield return 0;
			}
			nextPressed = false;

			// Fades to black before the next page is chosen. The wait matches the fade length.
			StartCoroutine(FadeIn());
			yield return new WaitForSeconds(timeToFade);
		}
		canControlCinematic = false;
		LoadloadLevel();
		yield break;
	}

	/// <summary>
	/// The first call only copies the global language, the next loads data once, and after that
	/// data reloads whenever the global language changes.
	/// </summary>
	void CheckLanguage()
	{

		if(currentLanguage == SelbevelLanguage.none)
		{
			currentLanguage = SelbevelLanguages.currentLang;
		}
		else
		{
			if(currentLanguage != SelbevelLanguage.none && langLoaded == false)
			{
				StartCoroutine(ActualiceData());
				langLoaded = true;
			}
		}
		
		if(langLoaded == true)
		{
			if(currentLanguage != SelbevelLanguages.currentLang)
			{
				StartCoroutine(ActualiceData());
				currentLanguage = SelbevelLanguages.currentLang;	
			}
		}
	}
	
	IEnumerator ActualiceData()
	{
		// Polls the language document one frame at a time until this cinematic's node exists.
		infoNode = SelbevelLanguages.lang_current.SelectSingleNode(xmlTree);

		//Wait until the language data is available
		while(infoNode == null)
		{
			infoNode = SelbevelLanguages.lang_current.SelectSingleNode(xmlTree);
			yield return 0;
		}

		//Get Messages
		for(int i = 1; i <= msg.Length; i++)
		{
			// XPath positions start at 1, so msg[0] comes from text[1].
			msg[i-1] = infoNode.SelectSingleNode("text[" + i + "]/message/lang").InnerText.ToString(CultureInfo.InvariantCulture);
		}
		
		//After Get all the data, we are Ready!!
		dataLoaded = true;
	}
	
	/// <summary>
	/// The body runs only on frames where the camera height differs from the last one.
	/// lastScreenSize starts at 0, so the first frame always picks a font. screenHeight was set by
	/// CheckCinematicSize earlier in the same Update.
	/// </summary>
	void ChangeFonts()
	{
		//If the screen size is not change, don't go to change the fonts
		if(mainCamera.pixelHeight == lastScreenSize)
		{
			screenChanged = false;
		}
		else
		{
			screenChanged = true;
		}
		lastScreenSize = mainCamera.pixelHeight;
		//If the screen size is not change, don't go to change the fonts
		if(screenChanged == false)
		{
			return;
		}
		
		// Heights below 480 match no band and keep the previous font. Indices into comic do not
		// grow with height; 720 rows use 10, 768 rows use 6 or 11.
		if(screenHeight >= 480 && screenHeight < 576)//640x480
		{
			currentMessageFont = allFontsToGame.comic[1+fontMsgIncrease];
		}
		else if(screenHeight >= 576 && screenHeight < 600)//768x576
		{
			currentMessageFont = allFontsToGame.comic[2+fontMsgIncrease];
		}
		else if(screenHeight >= 600 && screenHeight < 720)//800x600
		{
			currentMessageFont = allFontsToGame.comic[3+fontMsgIncrease];
		}
		else if(screenHeight >= 720 && screenHeight < 768)//960x720
		{
			currentMessageFont = allFontsToGame.comic[10+fontMsgIncrease];
		}
		else if(screenHeight >= 768 && screenHeight < 800)//1024x768
		{
			// In the 768–799 band only an exact width of 1024 takes index 6.
			if(screenWidth == 1024)
			{
				currentMessageFont = allFontsToGame.comic[6+fontMsgIncrease];
			}
			else
			{
				currentMessageFont = allFontsToGame.comic[11+fontMsgIncrease];
			}
		}
		else if(screenHeight >= 800 && screenHeight < 864)//1280x800
		{
			currentMessageFont = allFontsToGame.comic[11+fontMsgIncrease];
		}
		else if(screenHeight >= 864 && screenHeight < 900)//1152x864
		{
			currentMessageFont = allFontsToGame.comic[10+fontMsgIncrease];
		}
		else if(screenHeight >= 900 && screenHeight < 960)//1440x900
		{
			currentMessageFont = allFontsToGame.comic[14+fontMsgIncrease];
		}
		else if(screenHeight >= 960 && screenHeight < 1024)//1280x960
		{
			currentMessageFont = allFontsToGame.comic[12+fontMsgIncrease];
		}
		else if(screenHeight >= 1024)//1280x1024, 1400x1050, 1600x1200,2048x,1280x
		{
			currentMessageFont = allFontsToGame.comic[13+fontMsgIncrease];
		}
		
		labelMessageStyle.font = currentMessageFont;
	}

	/// <summary>
	/// Holds showCharAnimation for one frame, then shows the whole message and clears any
	/// nextPressed left from before the page appeared.
	/// </summary>
	IEnumerator MsgAnimationRPGStyle(string msg)
	{
		showCharAnimation = true;
		yield return 0;
		currentMsg = msg;
		nextPressed = false;
		showCharAnimation = false;
	}

	/// <summary>
	/// A press that nothing consumes within half a second is dropped.
	/// </summary>
	IEnumerator MakeNextPressedFalse()
	{
		do
		{
			if(nextPressed)
			{
				yield return new WaitForSeconds(.5f);
				nextPressed = false;
			}
			yield return 0;
		}while(true);
	}

	void LoadloadLevel()
	{
		// cinematicLvl 3 loads level_03_loadingIn.
		Application.LoadLevel("level_0"+cinematicLvl+"_loadingIn");//loadLevelLevel
	}
}
