/*
 * Runs the end-of-level name entry popup. After Score_Total.secondsToWait plus half a second, it
 * appears only if Score_Table.SHOW_POPUP was set, then shows a localized title, a name field of up
 * to 10 characters and a 60-second countdown. Enter, the continue button or the countdown reaching
 * zero submit the name once: it becomes the level's all-time score name, may enter the shared
 * top-ten arrays, and the score files are rewritten through save and re-encrypt steps. Three
 * seconds after saving, the next cinematic scene loads. SubmitScoreBtn_Facebook can stop the
 * countdown, after which only Enter or the button advance.
 */
using UnityEngine;
using System.Collections;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using System.Globalization;
using System.Security.Cryptography;
using System;

public class SubmitScore_PopUp : MonoBehaviour
{

	/// <summary>
	/// Set by CheckTopTen; while false, Update and OnGUI return at once, so the countdown has not
	/// started yet.
	/// </summary>
	public bool showPopUp = false;
	
	private Score_Total score_Total;
	private int currentLevel;
	
	public GUIStyle titleStyle;
	public GUIStyle labelStyle;
	public GUIStyle nameStyle;
	public GUIStyle counterStyle;
	public GUIStyle submitNameStyle;
	public GUIStyle btnStyle;
	
	private SelbevelLanguage currentLanguage;
	private bool langLoaded;
	private XmlNode infoNode;
	private string xmlTree = "selbevel_language/info_submit_scores";
	private string lblTitle = " ";
	private string submitName = " ";
	private string btnContinue = " ";
	
	//General------
	private Camera mainCamera;
	private AllFontsToGame allFontsToGame;
	private bool screenChanged;
	public Font currentTitleFont;
	public Font currentFont;
	private Font counterFont;
	/// <summary>
	/// Offsets added to the height-based index into the AllFontsToGame arrays: title fonts sit 5
	/// entries and counter fonts 17 entries above the label font for the same height.
	/// </summary>
	private int increaseFont = 0;
	private int increaseTitleFont = 5;
	private int increaseCounterFont = 17;
	
	private float lastScreenSize;
	private float screenHeight;
	private float reasonScr;
	
	private Score_GUILabels score_GUILabels;
	private Rect baseRect;
	
	//Sizes and positions----
	private float lblTitleLeft = 430f;
	private float lblTitleTop = 95f;
	private float lblTitleWidth = 400f;
	private float lblTitleHeight = 1f;
	private float newLblTitleLeft;
	private float newLblTitleTop;
	private float newLblTitleWidth;
	private float newLblTitleHeight;
	private Rect lblTitleRect;
	
	private float submitNameLeft = 560f;
	private float submitNameTop = 255f;
	private float submitNameWidth = 145f;
	private float submitNameHeight = 25f;
	private float newSubmitNameLeft;
	private float newSubmitNameTop;
	private float newSubmitNameWidth;
	private float newSubmitNameHeight;
	private Rect submitNameRect;
	
	private float lblCounterLeft = 430f;
	private float lblCounterTop = 300f;
	private float lblCounterWidth = 400f;
	private float lblCounterHeight = 1f;
	private float newLblCounterLeft;
	private float newLblCounterTop;
	private float newLblCounterWidth;
	private float newLblCounterHeight;
	private Rect lblCounterRect;
	
	private float continueBtnLeft = 575;
	private float continueBtnTop = 415;
	private float continueBtnWidth = 100;
	private float continueBtnHeight = 25;
	private float newContinueBtnLeft;
	private float newContinueBtnTop;
	private float newContinueBtnWidth;
	private float newContinueBtnHeight;
	private Rect continueBtnRect;
	
	private bool submitDeleted;
	private bool enterPressed;
	/// <summary>
	/// Localized prompt text; a submitted name still equal to it is replaced by "...".
	/// </summary>
	private string submitNameInit;
	private string submitNameVoid = string.Empty;
	/// <summary>
	/// Seconds left; Counter decrements it before each one-second wait, so the label shows 59
	/// almost at once.
	/// </summary>
	private int counter = 60;
	/// <summary>
	/// Set when the player may leave; Update consumes it by starting TimerToNextLevel and clearing
	/// it.
	/// </summary>
	private bool saved;
	/// <summary>
	/// Guards the submit block in Update so the name and files are written only once.
	/// </summary>
	private bool submited;
	private bool startCounter;
	/// <summary>
	/// Set by SubmitScoreBtn_Facebook; it ends Counter without Counter setting saved, and the label
	/// shows "--" instead of the number.
	/// </summary>
	public bool facebookCancel_Counter;
	
	//XML stuffs
	private System.Xml.XmlDocument xmlScoreLvl = new System.Xml.XmlDocument();
	private System.Xml.XmlDocument xmlScoreTop = new System.Xml.XmlDocument();
	
	//----Facebook Stuff----
	private SubmitScoreBtn_Facebook submitScoreBtn_Facebook;
	
	void Start()
	{
		mainCamera = Camera.mainCamera;
		score_Total = gameObject.GetComponent(typeof(Score_Total)) as Score_Total;
		score_GUILabels = gameObject.GetComponent(typeof(Score_GUILabels)) as Score_GUILabels;
		submitScoreBtn_Facebook = gameObject.GetComponent(typeof(SubmitScoreBtn_Facebook)) as SubmitScoreBtn_Facebook;
		currentLevel = Score_Table.CURRENT_LEVEL;
		allFontsToGame = GameObject.Find("AllFonts").GetComponent(typeof(AllFontsToGame)) as AllFontsToGame;
		
		
		// Each encrypted file is decrypted to a "~" copy and loaded; the save coroutines later
		// write and encrypt from that copy path and then delete it.
		SecurityGame.DecryptFile("Scores/scoreslvl.kok", "Scores/~scoreslvl.kok", SecurityGame.secretKey);
		xmlScoreLvl.Load("Scores/~scoreslvl.kok");
		SecurityGame.DecryptFile("Scores/scorestop.kok", "Scores/~scorestop.kok", SecurityGame.secretKey);
		xmlScoreTop.Load("Scores/~scorestop.kok");
		
		titleStyle.wordWrap = true;
		titleStyle.clipping = TextClipping.Overflow;
		titleStyle.alignment = TextAnchor.MiddleCenter;
		
		labelStyle.wordWrap = true;
		labelStyle.clipping = TextClipping.Overflow;
		labelStyle.normal.textColor = Color.white;
		labelStyle.alignment = TextAnchor.UpperCenter;
		
		counterStyle.wordWrap = true;
		counterStyle.clipping = TextClipping.Overflow;
		counterStyle.alignment = TextAnchor.UpperCenter;
		
		nameStyle.wordWrap = true;
		nameStyle.clipping = TextClipping.Overflow;
		nameStyle.normal.textColor = Color.white;
		nameStyle.alignment = TextAnchor.UpperLeft;
		
		submitNameStyle.wordWrap = false;
		submitNameStyle.clipping = TextClipping.Overflow;
		submitNameStyle.normal.textColor = Color.yellow;
		submitNameStyle.alignment = TextAnchor.UpperLeft;
		
		btnStyle.wordWrap = true;
		btnStyle.clipping = TextClipping.Overflow;
		btnStyle.normal.textColor = Color.white;
		btnStyle.alignment = TextAnchor.MiddleCenter;
		
		StartCoroutine(WaitToPopUp());
		
	}
	
	void Update()
	{
		if(!showPopUp)
		{
			return;
		}
		
		// Layout, text and fonts are refreshed only while the popup is shown.
		reasonScr = mainCamera.pixelHeight / GUIBaseResolution.HEIGHT;
		screenHeight = mainCamera.pixelHeight;
		
		UpdateOnScreenChanged();
		CheckLanguage();
		ChangeFonts();
		
		CheckOnMouseClickSubmit();
		
		// Starts the countdown once, on the first visible frame.
		if(!startCounter)
		{
			StartCoroutine(Counter());
			startCounter = true;
		}
		
		// Without the share button, Enter only sets enterPressed; Counter sees it on its next
		// tick, leaves its loop and sets saved, up to a second later. Once the share button has
		// stopped Counter, nothing else would set saved, so it is set here directly.
		if(Input.GetKeyDown(KeyCode.Return))
		{
			enterPressed = true;
			saved = saved || facebookCancel_Counter;
			StartCoroutine(ReturnScreenSettings());
		}
		
		if(enterPressed && !submited)
		{
			// Name rules, traced: the untouched prompt becomes "...", CR and LF are stripped, and
			// a name that is then empty also becomes "..."; for example, "Ann\r\n" is stored as
			// "Ann".
			if(string.Compare(submitName, submitNameInit) == 0)
			{
				submitName = "...";
			}
			
			submitName = submitName.Replace("\r", string.Empty).Replace("\n", string.Empty);
			if(string.Compare(submitName, string.Empty) == 0)
			{
				submitName = "...";
			}
			
			// The submitted name is stored as the level's all-time name before SaveScore writes it
			// out.
			Score_Table.LEVEL_MAX_SCORENAME_ALLTIME[currentLevel] = submitName;
			submited = true;
			
			CheckIfIsTopTen(submitName);
			
			if(File.Exists("Scores/scoreslvl.kok"))
			{
				StartCoroutine(SaveScore());
			}
			
		}
		
		// Cleared right away so TimerToNextLevel starts once per set.
		if(saved)
		{
			StartCoroutine(TimerToNextLevel());
			saved = false;
		}
		
	}
	
	void OnGUI()
	{
		if(!showPopUp)
		{
			return;
		}
		
		// Lower GUI.depth draws on top, so at -300 the popup covers the share button (-201) and
		// the version label (-10).
		GUI.depth = -300;
		GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, 0.93f);
		GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, 1);
		GUI.Label(lblTitleRect, lblTitle.ToUpper(), titleStyle);
		
		// While editing, the TextField caps input at 10 characters; after submit, the name is
		// shown as a plain label.
		if(!enterPressed)
		{
			submitName = GUI.TextField(submitNameRect, submitName, 10, submitNameStyle);
		}
		else
		{
			if(submitNameVoid == submitName)
			{
				submitName = "...";
			}
			GUI.Label(submitNameRect, submitName, labelStyle);
		}
		
		if(!facebookCancel_Counter)
		{
			GUI.Label(lblCounterRect, counter.ToString(), counterStyle);
		}
		else
		{
			GUI.Label(lblCounterRect, "--", counterStyle);
		}
		
		// The continue button exists only before submit and sets saved directly, so it advances
		// even after the countdown was stopped.
		if(!enterPressed && GUI.Button(continueBtnRect, btnContinue.ToUpper(), btnStyle))
		{
			enterPressed = true;
			saved = true;
			
			StartCoroutine(ReturnScreenSettings());
			
		}
	}
	
	/// <summary>
	/// Shows the popup only if Score_Table.SHOW_POPUP is set, clearing that flag so it is consumed
	/// once.
	/// </summary>
	IEnumerator WaitToPopUp()
	{
		yield return new WaitForSeconds(score_Total.secondsToWait + 0.5f);
		CheckTopTen();
	}
	
	void CheckTopTen()
	{
		if(Score_Table.SHOW_POPUP)
		{
			showPopUp = true;
			Score_Table.SHOW_POPUP = false;
		}
	}
	
	/// <summary>
	/// Recomputes every rectangle on each visible frame from Score_GUILabels.baseRect plus the
	/// design offsets times reasonScr. The title and counter are only 1 pixel high before scaling
	/// and draw through their styles' Overflow clipping.
	/// </summary>
	void UpdateOnScreenChanged()
	{
		baseRect = score_GUILabels.baseRect;
		
		newLblTitleLeft = baseRect.xMin + lblTitleLeft * reasonScr;
		newLblTitleTop = baseRect.yMin + lblTitleTop * reasonScr;
		newLblTitleWidth = lblTitleWidth * reasonScr;
		newLblTitleHeight = lblTitleHeight * reasonScr;
		lblTitleRect = new Rect(newLblTitleLeft, newLblTitleTop, newLblTitleWidth, newLblTitleHeight);
		
		newSubmitNameLeft = baseRect.xMin + submitNameLeft * reasonScr;
		newSubmitNameTop = baseRect.yMin + submitNameTop * reasonScr;
		newSubmitNameWidth = submitNameWidth * reasonScr;
		newSubmitNameHeight = submitNameHeight * reasonScr;
		submitNameRect = new Rect(newSubmitNameLeft, newSubmitNameTop, newSubmitNameWidth, newSubmitNameHeight);
		
		
		newLblCounterLeft = baseRect.xMin + lblCounterLeft * reasonScr;
		newLblCounterTop = baseRect.yMin + lblCounterTop * reasonScr;
		newLblCounterWidth = lblCounterWidth * reasonScr;
		newLblCounterHeight = lblCounterHeight * reasonScr;
		lblCounterRect = new Rect(newLblCounterLeft, newLblCounterTop, newLblCounterWidth, newLblCounterHeight);
		
		newContinueBtnLeft = baseRect.xMin + continueBtnLeft * reasonScr;
		newContinueBtnTop = baseRect.yMin + continueBtnTop * reasonScr;
		newContinueBtnWidth = continueBtnWidth * reasonScr;
		newContinueBtnHeight = continueBtnHeight * reasonScr;
		continueBtnRect = new Rect(newContinueBtnLeft, newContinueBtnTop, newContinueBtnWidth, newContinueBtnHeight);
	}
	
	/// <summary>
	/// Same staging as the share button: record the language on the first frame, load the text on
	/// the next, and reload it on change.
	/// </summary>
	void CheckLanguage()
	{
		if(currentLanguage == SelbevelLanguage.none)
		{
			currentLanguage = SelbevelLanguages.currentLang;
		}
		else if(currentLanguage != SelbevelLanguage.none && !langLoaded)
		{
			ActualiceData();
			langLoaded = true;
		}
		
		if(langLoaded && currentLanguage != SelbevelLanguages.currentLang)
		{
			ActualiceData();
			currentLanguage = SelbevelLanguages.currentLang;
		}
	}
	
	/// <summary>
	/// Reloading also overwrites submitName with the prompt, so a language change discards typed
	/// text, and resets submitNameInit to that prompt.
	/// </summary>
	void ActualiceData()
	{
		infoNode = SelbevelLanguages.lang_current.SelectSingleNode(xmlTree);
		
		lblTitle = infoNode.SelectSingleNode("title/lang").InnerText.ToString(CultureInfo.InvariantCulture);
		submitName = infoNode.SelectSingleNode("submit/lang").InnerText.ToString(CultureInfo.InvariantCulture);
		btnContinue = infoNode.SelectSingleNode("btn/lang").InnerText.ToString(CultureInfo.InvariantCulture);
		
		submitNameInit = submitName;
		
	}
	
	/// <summary>
	/// The body runs only on frames where the camera height differs from the previous frame's,
	/// which includes the first visible frame, since lastScreenSize starts at 0. Height bands pick
	/// a base index n: labels and the button use arial[n], the title uses arial[n+5] and the
	/// counter uses agency[n+17]. For example, a height of 700 falls in the 600 to 720 band, so n
	/// is 3, giving arial[3], arial[8] and agency[20].
	/// </summary>
	void ChangeFonts()
	{
		//Font size -- it must be the same arrangement in the fonts vector
		if(mainCamera.pixelHeight == lastScreenSize)
		{
			screenChanged = false;
		}
		else
		{
			screenChanged = true;
		}
		lastScreenSize = mainCamera.pixelHeight;
		
		if(!screenChanged)
		{
			return;
		}
		
		// A band is skipped when labelStyle already uses its font. Below 480 no band matches, and
		// the styles get whatever the three font fields already hold.
		if(screenHeight >= 480 && screenHeight < 576 && labelStyle.font != allFontsToGame.arial[1])
		{
			currentTitleFont = allFontsToGame.arial[1+increaseTitleFont];
			currentFont = allFontsToGame.arial[1+increaseFont];
			counterFont = allFontsToGame.agency[1+increaseCounterFont];
		}
		else if(screenHeight >= 576 && screenHeight < 600 && labelStyle.font != allFontsToGame.arial[2])
		{
			currentTitleFont = allFontsToGame.arial[2+increaseTitleFont];
			currentFont = allFontsToGame.arial[2+increaseFont];
			counterFont = allFontsToGame.agency[2+increaseCounterFont];
		}
		else if(screenHeight >= 600 && screenHeight < 720 && labelStyle.font != allFontsToGame.arial[3])
		{
			currentTitleFont = allFontsToGame.arial[3+increaseTitleFont];
			currentFont = allFontsToGame.arial[3+increaseFont];
			counterFont = allFontsToGame.agency[3+increaseCounterFont];
		}
		else if(screenHeight >= 720 && screenHeight < 768 && labelStyle.font != allFontsToGame.arial[5])
		{
			currentTitleFont = allFontsToGame.arial[5+increaseTitleFont];
			currentFont = allFontsToGame.arial[5+increaseFont];
			counterFont = allFontsToGame.agency[5+increaseCounterFont];
		}
		else if(screenHeight >= 768 && screenHeight < 800 && labelStyle.font != allFontsToGame.arial[6])
		{
			currentTitleFont = allFontsToGame.arial[6+increaseTitleFont];
			currentFont = allFontsToGame.arial[6+increaseFont];
			counterFont = allFontsToGame.agency[6+increaseCounterFont];
		}
		else if(screenHeight >= 800 && screenHeight < 864 && labelStyle.font != allFontsToGame.arial[7])
		{
			currentTitleFont = allFontsToGame.arial[7+increaseTitleFont];
			currentFont = allFontsToGame.arial[7+increaseFont];
			counterFont = allFontsToGame.agency[7+increaseCounterFont];
		}
		else if(screenHeight >= 864 && screenHeight < 900 && labelStyle.font != allFontsToGame.arial[8])
		{
			currentTitleFont = allFontsToGame.arial[8+increaseTitleFont];
			currentFont = allFontsToGame.arial[8+increaseFont];
			counterFont = allFontsToGame.agency[8+increaseCounterFont];
		}
		else if(screenHeight >= 900 && screenHeight < 960 && labelStyle.font != allFontsToGame.arial[8])
		{
			currentTitleFont = allFontsToGame.arial[8+increaseTitleFont];
			currentFont = allFontsToGame.arial[8+increaseFont];
			counterFont = allFontsToGame.agency[8+increaseCounterFont];
		}
		else if(screenHeight >= 960 && screenHeight < 1024 && labelStyle.font != allFontsToGame.arial[9])
		{
			currentTitleFont = allFontsToGame.arial[9+increaseTitleFont];
			currentFont = allFontsToGame.arial[9+increaseFont];
			counterFont = allFontsToGame.agency[9+increaseCounterFont];
		}
		else if(screenHeight >= 1024 && labelStyle.font != allFontsToGame.arial[10])
		{
			currentTitleFont = allFontsToGame.arial[10+increaseTitleFont];
			currentFont = allFontsToGame.arial[10+increaseFont];
			counterFont = allFontsToGame.agency[10+increaseCounterFont];
		}
		
		titleStyle.font = currentTitleFont;
		labelStyle.font = currentFont;
		btnStyle.font = currentFont;
		nameStyle.font = currentFont;
		submitNameStyle.font = currentFont;
		counterStyle.font = counterFont;
	}
	
	/// <summary>
	/// Ticks once a second until the count reaches zero, Enter is pressed or the share button is
	/// used. Unless the share button stopped it, it ends by setting enterPressed and saved, so a
	/// timeout submits the current text like Enter.
	/// </summary>
	IEnumerator Counter()
	{
		while(counter > 0 && !enterPressed && !facebookCancel_Counter)
		{
			counter --;
			yield return new WaitForSeconds(1);
		}
		
		if(!facebookCancel_Counter)
		{
			enterPressed = true;
			saved = true;
		}
		
	}
	
	/// <summary>
	/// On the first left click inside the name field, clears the prompt so the player types into an
	/// empty field; later clicks are ignored. Input.mousePosition has its origin at the bottom, so
	/// y is flipped as pixelHeight - y to compare with the top-origin GUI rectangle.
	/// </summary>
	void CheckOnMouseClickSubmit()
	{
		if(!submitDeleted)
		{
			if(Input.GetMouseButtonDown(0) == true)
			{
				if(Input.mousePosition.x >= submitNameRect.xMin)
				{
					if(Input.mousePosition.x <= submitNameRect.xMax)
					{
						if(mainCamera.pixelHeight - Input.mousePosition.y >= submitNameRect.yMin)
						{
							if(mainCamera.pixelHeight - Input.mousePosition.y <= submitNameRect.yMax)
							{
								submitName = string.Empty;
								submitDeleted = true;
							}
						}
					}
				}
			}
		}
	}
	
	/// <summary>
	/// After three one-second waits, loads the next cinematic by name: currentLevel 2 loads
	/// "level_04_cinematic", 6 loads "cinematica_final", and any higher level loads nothing.
	/// </summary>
	IEnumerator TimerToNextLevel()
	{
		int count = 3;
		while(count > 0)
		{
			yield return new WaitForSeconds(1);
			count --;
		}
		
		if(currentLevel < 6)
		{
			Application.LoadLevel("level_0"+(currentLevel+2)+"_cinematic");
		}
		else if(currentLevel == 6)
		{
			Application.LoadLevel("cinematica_final");
		}
	}
	
	/// <summary>
	/// Acts only when the level score beats the lowest entry. It overwrites that entry in the three
	/// parallel TOP_ arrays, with the mission stored 1-based, sorts the arrays descending by score,
	/// finds the rank and starts SaveScoreTopTen.
	/// </summary>
	void CheckIfIsTopTen(string topName)
	{
		int scoreBuff = 0;
		string nameBuff = "...";
		int misionBuff = 0;
		int j = 0;
		
		if(Score_Table.LEVEL_SCORE[currentLevel] > Score_TOP_TEN.TOP_SCORE[Score_TOP_TEN.TOP_SCORE.Length-1])
		{
			Score_TOP_TEN.TOP_NAME[Score_TOP_TEN.TOP_SCORE.Length-1] = topName;
			Score_TOP_TEN.TOP_SCORE[Score_TOP_TEN.TOP_SCORE.Length-1] = Score_Table.LEVEL_SCORE[currentLevel];
			Score_TOP_TEN.TOP_MISSION[Score_TOP_TEN.TOP_SCORE.Length-1] = currentLevel+1;
			
			//Sort TOP_TEN
			for(int i=0; i<Score_TOP_TEN.TOP_SCORE.Length-1; ++i) 
			{   
				for(int k=i+1; k<Score_TOP_TEN.TOP_SCORE.Length; ++k) 
				{
					if(Score_TOP_TEN.TOP_SCORE[k] > Score_TOP_TEN.TOP_SCORE[i])
					{
						scoreBuff = Score_TOP_TEN.TOP_SCORE[i];
						nameBuff = Score_TOP_TEN.TOP_NAME[i];
						misionBuff = Score_TOP_TEN.TOP_MISSION[i];
						
						Score_TOP_TEN.TOP_SCORE[i] = Score_TOP_TEN.TOP_SCORE[k];
						Score_TOP_TEN.TOP_NAME[i] = Score_TOP_TEN.TOP_NAME[k];
						Score_TOP_TEN.TOP_MISSION[i] = Score_TOP_TEN.TOP_MISSION[k];
						
						Score_TOP_TEN.TOP_SCORE[k] = scoreBuff;
						Score_TOP_TEN.TOP_NAME[k] = nameBuff;
						Score_TOP_TEN.TOP_MISSION[k] = misionBuff;
						
					}
				}
			}
			
			// The rank is the 1-based index of the first score equal to the new one, so a tie
			// reports the earlier entry. The last slot is not searched, which leaves j at 0 there.
			// In the example above, j is 2.
			for(int i=0; i<Score_TOP_TEN.TOP_SCORE.Length-1; ++i) 
			{
				if(Score_TOP_TEN.TOP_SCORE[i] == Score_Table.LEVEL_SCORE[currentLevel])
				{
					j = i + 1;
					break;
				}
			}
			
			StartCoroutine(SaveScoreTopTen(j, topName, Score_Table.LEVEL_SCORE[currentLevel], currentLevel+1));
		}
	}
	
	/// <summary>
	/// Copies every top-ten entry into scores/top[i+1], since XPath positions start at 1. The file
	/// must hold at least as many top nodes as TOP_SCORE has entries, or SelectSingleNode returns
	/// null and the assignment throws.
	/// </summary>
	IEnumerator SaveScoreTopTen(int position, string name, int score, int mision)
	{
		yield return 1;
		
		int i = 0;
		while(i < Score_TOP_TEN.TOP_SCORE.Length)
		{
			System.Xml.XmlNode nameXML = xmlScoreTop.SelectSingleNode("scores/top["+(i+1)+"]/name");
			System.Xml.XmlNode scoreXML = xmlScoreTop.SelectSingleNode("scores/top["+(i+1)+"]/score");
			System.Xml.XmlNode misionXML = xmlScoreTop.SelectSingleNode("scores/top["+(i+1)+"]/mision");
			
			nameXML.InnerText = Score_TOP_TEN.TOP_NAME[i];
			scoreXML.InnerText = Score_TOP_TEN.TOP_SCORE[i].ToString(CultureInfo.InvariantCulture);
			misionXML.InnerText = Score_TOP_TEN.TOP_MISSION[i].ToString(CultureInfo.InvariantCulture);
			
			i++;
		}
		
		//Delete and create XML to encrypt
		try
		{
			File.Delete("Scores/scorestop.kok");
		}
		catch (Exception e)
		{
			print(e);
		}
		
		yield return 1;
		
		xmlScoreTop.Save("Scores/~scorestop.kok");
		
		yield return 1;
		
		SecurityGame.EncryptFile("Scores/~scorestop.kok", "Scores/scorestop.kok", SecurityGame.secretKey);
		
		
		yield return 1;
		
		//delete xmlDecrypted
		File.Delete("Scores/~scorestop.kok");
		
		yield return 1;
	}
	
	/// <summary>
	/// Writes the level's all-time name and score into scores/lvl[currentLevel+1], then replaces
	/// the encrypted level file by the same delete, save, encrypt and delete sequence as
	/// SaveScoreTopTen.
	/// </summary>
	IEnumerator SaveScore()
	{
		XmlNode nameXML = xmlScoreLvl.SelectSingleNode("scores/lvl["+(currentLevel+1)+"]/name");
		XmlNode scoreXML = xmlScoreLvl.SelectSingleNode("scores/lvl["+(currentLevel+1)+"]/score");
		
		nameXML.InnerText = Score_Table.LEVEL_MAX_SCORENAME_ALLTIME[currentLevel];
		scoreXML.InnerText = Score_Table.LEVEL_MAX_SCORE_ALLTIME[currentLevel].ToString(CultureInfo.InvariantCulture);
		
		try
		{
			File.Delete("Scores/scoreslvl.kok");
		}
		catch (Exception e)
		{
			print(e);
		}
		
		yield return 1;
		
		xmlScoreLvl.Save("Scores/~scoreslvl.kok");
		
		yield return 1;
		
		SecurityGame.EncryptFile("Scores/~scoreslvl.kok", "Scores/scoreslvl.kok", SecurityGame.secretKey);
		
		
		yield return 1;
		
		File.Delete("Scores/~scoreslvl.kok");
		
		yield return 1;
	}
	
	/// <summary>
	/// Prints the all-time name and score for levels 0 to 6, the same range TimerToNextLevel
	/// handles.
	/// </summary>
	void PrintScores()
	{
		for(int i=0; i<7; ++i)
		{
			print(Score_Table.LEVEL_MAX_SCORENAME_ALLTIME[i] + " ; " +Score_Table.LEVEL_MAX_SCORE_ALLTIME[i]);
		}
	}
	
	/// <summary>
	/// Restores the fullscreen state SubmitScoreBtn_Facebook captured at its Start, which
	/// ApplyFacebookBtn may have turned into a window. After one frame, it reapplies CurrentRes's
	/// size with that mode.
	/// </summary>
	IEnumerator ReturnScreenSettings()
	{
		Screen.fullScreen = submitScoreBtn_Facebook.bIsFullScreen;
		yield return 2;
		Screen.SetResolution(CurrentRes.CURRENT_RES_WIDTH, CurrentRes.CURRENT_RES_HEIGHT, Screen.fullScreen);
	}
}
