/*
 * Shows an end-of-level popup where the player types a name for their score, records it in the
 * level's all-time score table and, if it ranks, in the top-ten table, and then loads the next
 * cinematic. Start decrypts both score files into temporary plaintext copies, loads them as XML,
 * and waits before checking a shared flag that decides whether the popup appears. Once it is
 * shown, Update drives the localized text, fonts, the countdown and submission. Enter, the
 * Continue button or the countdown running out all set enterPressed, which submits the name
 * exactly once. Each save rewrites the XML, encrypts it over the original file and deletes the
 * plaintext copy.
 */
using UnityEngine;
using System.Collections;
using System;
using System.IO;
using System.Xml;
using System.Globalization;

public partial class SubmitScore_PopUp : MonoBehaviour {

	//
	public bool showPopUp = false;

	Score_Total score_Total;
	/// <summary>
	/// Zero-based level index into the Score_Table arrays; the XML nodes and the stored mission
	/// number use currentLevel+1.
	/// </summary>
	int currentLevel;

	//
	public GUIStyle titleStyle;
	public GUIStyle labelStyle;
	public GUIStyle nameStyle;
	public GUIStyle counterStyle;
	public GUIStyle submitNameStyle;
	public GUIStyle btnStyle;
	string lblTitle = " ";
	string submitName = " ";
	string btnContinue = " ";//continue

	/// <summary>
	/// Offsets added to the screen-height font index: titles use an arial font five steps further
	/// along the array, and the counter uses an agency font seventeen steps further.
	/// </summary>
	int increaseTitleFont = 5;
	int increaseCounterFont = 17;

	//
	float lblTitleLeft = 430f;
	float lblTitleTop = 95f;
	float lblTitleWidth = 400f;
	float lblTitleHeight = 1f;
	
	float submitNameLeft = 560f;
	float submitNameTop = 255f;
	float submitNameWidth = 145f;
	float submitNameHeight = 25f;
	
	float lblCounterLeft = 430f;
	float lblCounterTop = 300f;
	float lblCounterWidth = 400f;
	float lblCounterHeight = 1f;
	
	float continueBtnLeft = 575f;
	float continueBtnTop = 415f;
	float continueBtnWidth = 100f;
	float continueBtnHeight = 25f;
	
	string submitNameVoid = "";

	SelbevelLanguage currentLanguage;
	bool langLoaded = false;
	XmlNode infoNode;
	string xmlTree;
	XmlDocument xmlScoreLvl = new XmlDocument();
	XmlDocument xmlScoreTop = new XmlDocument();
	
	Camera mainCamera;

	AllFontsToGame allFontsToGame;

	//Counter
	bool startCounter;
	/// <summary>
	/// Seconds left to type a name; Counter lowers it once per second and OnGUI draws it.
	/// </summary>
	int counter = 60;

	//Test font
	bool screenChanged;
	public Font currentTitleFont;
	public Font currentFont;
	Font counterFont;
	int increaseFont = 0;
	float lastScreenSize = 0;
	float screenHeight;
	float reasonScr;

	Score_GUILabels score_GUILabels;
	
	//
	Rect baseRect;
	
	/// <summary>
	/// The rects below are what OnGUI draws into; submitNameRect also bounds the click that clears
	/// the prompt.
	/// </summary>
	float newLblTitleLeft;
	float newLblTitleTop;
	float newLblTitleWidth;
	float newLblTitleHeight;
	Rect lblTitleRect;
	
	float newSubmitNameLeft;
	float newSubmitNameTop;
	float newSubmitNameWidth;
	float newSubmitNameHeight;
	Rect submitNameRect;
	
	float newLblCounterLeft;
	float newLblCounterTop;
	float newLblCounterWidth;
	float newLblCounterHeight;
	Rect lblCounterRect;
	
	float newContinueBtnLeft;
	float newContinueBtnTop;
	float newContinueBtnWidth;
	float newContinueBtnHeight;
	Rect continueBtnRect;

	//
	bool submitDeleted = false;
	bool enterPressed = false;
	/// <summary>
	/// Localized prompt text, kept so that submitting the untouched prompt can be detected and
	/// replaced by "...".
	/// </summary>
	string submitNameInit;
	/// <summary>
	/// Set by Counter when the countdown ends, whether it ran out or Enter stopped it; it starts
	/// TimerToNextLevel once.
	/// </summary>
	bool saved;
	/// <summary>
	/// Guards the submit block in Update so the name is written and saved only once.
	/// </summary>
	bool submited;
	

	//
	void Start(){
		mainCamera = Camera.mainCamera;
		score_Total = gameObject.GetComponent<Score_Total>();
		score_GUILabels = gameObject.GetComponent<Score_GUILabels>();
		currentLevel = Score_Table.CURRENT_LEVEL;

		allFontsToGame = GameObject.Find("AllFonts").GetComponent<AllFontsToGame>();

		xmlTree = "selbevel_language/info_submit_scores";
		// Each encrypted file is decrypted into a "~" copy, and the XmlDocuments load from those
		// copies; the copies stay on disk until a save routine writes, encrypts and deletes them.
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

	void Update(){
		if(!showPopUp){
			return;
		}

		reasonScr = mainCamera.pixelHeight / GUIBaseResolution.HEIGHT;
		screenHeight = mainCamera.pixelHeight;
		UpdateOnScreenChanged();
		CheckLanguage();
		ChangeFonts();
		CheckOnMouseClickSubmit();

		// The countdown coroutine starts on the first frame the popup is visible, not in Start.
		if(!startCounter){
			StartCoroutine(Counter());
			startCounter = true;
		}

		if(Input.GetKeyDown(KeyCode.Return)){
			enterPressed = true;
		}

		if(enterPressed && !submited){
			// Submitting the prompt unchanged counts as no name, line breaks are stripped, and an
			// empty result also becomes "...".
			if(string.Compare(submitName,submitNameInit) == 0){
				submitName = "...";
			}

			submitName = submitName.Replace("\r","").Replace("\n","");

			if(string.Compare(submitName,"") == 0){
				submitName = "...";
			}

			// The typed name is stored as this level's all-time name before either save reads it.
			Score_Table.LEVEL_MAX_SCORENAME_ALLTIME[currentLevel] = submitName;
			
			submited = true;

			CheckIfIsTopTen(submitName);
			// SaveScore runs only when the encrypted level file exists, because it deletes that
			// file and recreates it.
			if(File.Exists("Scores/scoreslvl.kok"))	{
				StartCoroutine(SaveScore());
			}
		}

		// Both countdown endings reach this point, so the scene change always follows a submit,
		// about three seconds later.
		if(saved){
			StartCoroutine(TimerToNextLevel());
			saved = false;
		}
	}
	
	void OnGUI(){
		if(!showPopUp){
			return;
		}

		// A lower depth draws this GUI above GUI scripts that use higher depth values.
		GUI.depth = -300;
		GUI.color = new Color(GUI.color.r,GUI.color.g,GUI.color.b,0.93f);
		GUI.color = new Color(GUI.color.r,GUI.color.g,GUI.color.b,1f);
		
		GUI.Label(lblTitleRect, lblTitle.ToUpper(),titleStyle);

		if(!enterPressed){
			// The text field caps the name at 10 characters.
			submitName = GUI.TextField(submitNameRect,submitName,10,submitNameStyle);	
		}
		else{
			// After submission the name is shown as a read-only label instead of an editable
			// field.
			if(submitNameVoid == submitName){
				submitName = "...";
			}
			GUI.Label(submitNameRect,submitName,labelStyle);	
		}

		GUI.Label(lblCounterRect,counter.ToString(),counterStyle);

		if(!enterPressed){
			// Clicking Continue has the same effect as pressing Enter.
			if(GUI.Button(continueBtnRect,btnContinue.ToUpper(),btnStyle)){
				enterPressed = true;
			}
		}
	}
	

	///////////////////////////
	///////////////////////////
	///////////////////////////
	///////////////////////////
	IEnumerator WaitToPopUp(){
		// Waits secondsToWait plus half a second before deciding whether to show the popup.
		yield return new WaitForSeconds(score_Total.secondsToWait + 0.5f);
		CheckTopTen();
	}


	void CheckTopTen(){
		// The shared flag is cleared when read, so one raised flag shows one popup.
		if(Score_Table.SHOW_POPUP){
			showPopUp = true;
			Score_Table.SHOW_POPUP = false;
		}
	}



	/// <summary>
	/// The first call captures the current language, the next call loads the texts, and later calls
	/// reload them whenever the global language changes. This means text appears from the second
	/// visible frame onward.
	/// </summary>
	void CheckLanguage(){
		if(currentLanguage == SelbevelLanguage.Null){
			currentLanguage = SelbevelLanguages.currentLang;			
		}
		else if(currentLanguage != SelbevelLanguage.Null && langLoaded == false){
			ActualiceData();
			langLoaded = true;
		}
		
		if(langLoaded == true && currentLanguage != SelbevelLanguages.currentLang){
			ActualiceData();
			currentLanguage = SelbevelLanguages.currentLang;
		}
	}
	
	void ActualiceData(){		
		// Reads the title, prompt and button text from the info_submit_scores node, and each of
		// these nodes must exist. Because it also resets submitName to the prompt, a language
		// change while the player is typing discards the typed name.
		infoNode = SelbevelLanguages.lang_current.SelectSingleNode(xmlTree);

		lblTitle = infoNode.SelectSingleNode("title/lang").InnerText.ToString(CultureInfo.InvariantCulture);
		submitName = infoNode.SelectSingleNode("submit/lang").InnerText.ToString(CultureInfo.InvariantCulture);
		btnContinue = infoNode.SelectSingleNode("btn/lang").InnerText.ToString(CultureInfo.InvariantCulture);
		submitNameInit = submitName;
	}

	void ChangeFonts(){
		// Fonts are picked again only when the camera height differs from the previous frame;
		// lastScreenSize starts at 0, so the first visible frame always picks.
		if(mainCamera.pixelHeight == lastScreenSize){
			screenChanged = false;
		}
		else{
			screenChanged = true;
		}
		lastScreenSize = mainCamera.pixelHeight;
		
		if(!screenChanged){
			return;
		}

		// Each height band maps to a base index n. The body font uses arial[n], the title uses
		// arial[n+5] and the counter uses agency[n+17]; for example, a height of 700 falls in the
		// 600–720 band, giving arial[3], arial[8] and agency[20]. Heights below 480, or a band
		// whose font is already set, leave the previous fonts in place.
		if(screenHeight >= 480 && screenHeight < 576 && labelStyle.font != allFontsToGame.arial[1]){
			currentTitleFont = allFontsToGame.arial[1+increaseTitleFont];
			currentFont = allFontsToGame.arial[1+increaseFont];
			counterFont = allFontsToGame.agency[1+increaseCounterFont];
		}
		else if(screenHeight >= 576 && screenHeight < 600 && labelStyle.font != allFontsToGame.arial[2]){
			currentTitleFont = allFontsToGame.arial[2+increaseTitleFont];
			currentFont = allFontsToGame.arial[2+increaseFont]; 
			counterFont = allFontsToGame.agency[2+increaseCounterFont]; 
		}
		else if(screenHeight >= 600 && screenHeight < 720 && labelStyle.font != allFontsToGame.arial[3]){
			currentTitleFont = allFontsToGame.arial[3+increaseTitleFont];
			currentFont = allFontsToGame.arial[3+increaseFont];
			counterFont = allFontsToGame.agency[3+increaseCounterFont];
		}
		else if(screenHeight >= 720 && screenHeight < 768 && labelStyle.font != allFontsToGame.arial[5]){
			currentTitleFont = allFontsToGame.arial[5+increaseTitleFont];
			currentFont = allFontsToGame.arial[5+increaseFont];
			counterFont = allFontsToGame.agency[5+increaseCounterFont];
		}
		else if(screenHeight >= 768 && screenHeight < 800 && labelStyle.font != allFontsToGame.arial[6]){
			currentTitleFont = allFontsToGame.arial[6+increaseTitleFont];
			currentFont = allFontsToGame.arial[6+increaseFont];
			counterFont = allFontsToGame.agency[6+increaseCounterFont];
		}
		else if(screenHeight >= 800 && screenHeight < 864 && labelStyle.font != allFontsToGame.arial[7]){
			currentTitleFont = allFontsToGame.arial[7+increaseTitleFont];
			currentFont = allFontsToGame.arial[7+increaseFont];
			counterFont = allFontsToGame.agency[7+increaseCounterFont];
		}
		else if(screenHeight >= 864 && screenHeight < 900 && labelStyle.font != allFontsToGame.arial[8]){
			currentTitleFont = allFontsToGame.arial[8+increaseTitleFont];
			currentFont = allFontsToGame.arial[8+increaseFont];
			counterFont = allFontsToGame.agency[8+increaseCounterFont];
		}
		else if(screenHeight >= 900 && screenHeight < 960 && labelStyle.font != allFontsToGame.arial[8]){
			currentTitleFont = allFontsToGame.arial[8+increaseTitleFont];
			currentFont = allFontsToGame.arial[8+increaseFont];
			counterFont = allFontsToGame.agency[8+increaseCounterFont];
		}
		else if(screenHeight >= 960 && screenHeight < 1024 && labelStyle.font != allFontsToGame.arial[9]){
			currentTitleFont = allFontsToGame.arial[9+increaseTitleFont];
			currentFont = allFontsToGame.arial[9+increaseFont];	
			counterFont = allFontsToGame.agency[9+increaseCounterFont];
		}
		else if(screenHeight >= 1024 && labelStyle.font != allFontsToGame.arial[10]){
			currentTitleFont = allFontsToGame.arial[10+increaseTitleFont];
			currentFont = allFontsToGame.arial[10+increaseFont]; 
			counterFont = allFontsToGame.agency[10+increaseCounterFont];
		}

		// All styles are reassigned together, so the button, name and label text always share one
		// body font.
		titleStyle.font = currentTitleFont;
		labelStyle.font = currentFont;
		btnStyle.font = currentFont;
		nameStyle.font = currentFont;
		submitNameStyle.font = currentFont;
		counterStyle.font = counterFont;
	}

	IEnumerator Counter(){
		// The loop checks its condition only after each one-second wait, so an Enter press ends it
		// within a second. Either way, it then marks the entry as submitted and saved.
		while(counter >= 0 && !enterPressed){
			counter -= 1;
			yield return new WaitForSeconds(1);
		}
		enterPressed = true;
		saved = true;
	}

	void CheckOnMouseClickSubmit(){
		if(!submitDeleted){
			if(Input.GetMouseButtonDown(0)){//Click
				// Input.mousePosition counts y from the bottom, while GUI rects count from the
				// top, so y is flipped against the camera height. Only the first click inside the
				// field clears the prompt.
				if(Input.mousePosition.x >= submitNameRect.xMin && Input.mousePosition.x <= submitNameRect.xMax
				   && (mainCamera.pixelHeight - Input.mousePosition.y) >= submitNameRect.yMin && (mainCamera.pixelHeight - Input.mousePosition.y) <= submitNameRect.yMax){
					submitName = "";
					submitDeleted = true;
				}
			}
		}
	}

	IEnumerator TimerToNextLevel(){
		// Waits three seconds, one per iteration.
		for(int i = 3; i > 0; i--){
			yield return new WaitForSeconds(1);
		}
		// Levels 0–5 load the next cinematic; for example, currentLevel 2 loads
		// "level_04_cinematic". Level 6 loads the final cinematic, and higher values load nothing.
		if(currentLevel < 6){
			Application.LoadLevel("level_0" + (currentLevel+2) + "_cinematic");
		}
		else if(currentLevel == 6){
			Application.LoadLevel("cinematica_final");
		}		
	}

	void CheckIfIsTopTen(string topName){
		int aux = 0;//No se borren estos auxiliares
		string auxScoreName = "...";
		int auxMission = 0;
		int position = 0;//Default value
		
		// The score must strictly beat the last, lowest entry; it then replaces that entry, with
		// the mission stored as a 1-based number.
		if(Score_Table.LEVEL_SCORE[currentLevel] > Score_TOP_TEN.TOP_SCORE[Score_TOP_TEN.TOP_SCORE.Length - 1]){
			Score_TOP_TEN.TOP_NAME[Score_TOP_TEN.TOP_SCORE.Length - 1] = topName;
			Score_TOP_TEN.TOP_SCORE[Score_TOP_TEN.TOP_SCORE.Length - 1] = Score_Table.LEVEL_SCORE[currentLevel];
			Score_TOP_TEN.TOP_MISSION[Score_TOP_TEN.TOP_SCORE.Length - 1] = currentLevel+1;
			
			// A descending exchange sort swaps score, name and mission together, so the three
			// parallel arrays stay aligned.
			for (int i = 0; i < Score_TOP_TEN.TOP_SCORE.Length-1; i++){
				for (int j = i+1; j < Score_TOP_TEN.TOP_SCORE.Length; j++){
					if(Score_TOP_TEN.TOP_SCORE[j] > Score_TOP_TEN.TOP_SCORE[i]){
						aux = Score_TOP_TEN.TOP_SCORE[i];
						auxScoreName = Score_TOP_TEN.TOP_NAME[i];
						auxMission = Score_TOP_TEN.TOP_MISSION[i];
						
						Score_TOP_TEN.TOP_SCORE[i] = Score_TOP_TEN.TOP_SCORE[j];
						Score_TOP_TEN.TOP_NAME[i] = Score_TOP_TEN.TOP_NAME[j];
						Score_TOP_TEN.TOP_MISSION[i] = Score_TOP_TEN.TOP_MISSION[j];
						
						Score_TOP_TEN.TOP_SCORE[j] = aux;
						Score_TOP_TEN.TOP_NAME[j] = auxScoreName;	
						Score_TOP_TEN.TOP_MISSION[j] = auxMission;				
					}
				}
			}
			
			// Finds the 1-based rank of the first entry equal to the new score. For example,
			// [900,800,…,100] plus 850 sorts to 900,850,800,…, which gives a rank of 2. Ties match
			// the earliest equal entry, and a match only in the last slot leaves the rank at 0.
			for (int k = 0; k < Score_TOP_TEN.TOP_SCORE.Length-1; k++){
				if(Score_TOP_TEN.TOP_SCORE[k] == Score_Table.LEVEL_SCORE[currentLevel]){
					position = k+1;
					break;
				}
			}
			
			StartCoroutine(SaveScoreTopTen(position,topName,Score_Table.LEVEL_SCORE[currentLevel],currentLevel+1));
		}
	}
	
	IEnumerator SaveScoreTopTen(int position, string name, int score, int mision){
		#pragma warning disable 219
		XmlNode nameTop;
		XmlNode scoreTop;
		XmlNode misionTop;
		#pragma warning restore 219

		yield return 1;
		// XPath positions are 1-based, so the XML must hold at least TOP_SCORE.Length top
		// elements, each with name, score and mision children.
		for (int i = 0; i < Score_TOP_TEN.TOP_SCORE.Length; i++) {
			nameTop = xmlScoreTop.SelectSingleNode("scores/top[" + (i+1) + "]/name");
			scoreTop = xmlScoreTop.SelectSingleNode("scores/top[" + (i+1) + "]/score");
			misionTop = xmlScoreTop.SelectSingleNode("scores/top[" + (i+1) + "]/mision");
			
			nameTop.InnerText = Score_TOP_TEN.TOP_NAME[i];
			scoreTop.InnerText = Score_TOP_TEN.TOP_SCORE[i].ToString(CultureInfo.InvariantCulture);
			misionTop.InnerText = Score_TOP_TEN.TOP_MISSION[i].ToString(CultureInfo.InvariantCulture);
		}

		#pragma warning disable 168
		try{
			// Order: delete the encrypted file, save the plaintext copy, encrypt it back to the
			// real path, then delete the copy, yielding one frame between steps; a failed first
			// delete is only printed.
			File.Delete("Scores/scorestop.kok");//delete the real file
		}
		catch(Exception e){
			print(e);
		}
		#pragma warning restore 168
		yield return 1;

		xmlScoreTop.Save("Scores/~scorestop.kok");//save the temporary file
		yield return 1;
		SecurityGame.EncryptFile("Scores/~scorestop.kok","Scores/scorestop.kok", SecurityGame.secretKey);//encrypt the temp file to save
		yield return 1;
		File.Delete("Scores/~scorestop.kok");//delete the temporary file
		yield return 1;
	}

	IEnumerator SaveScore(){
		#pragma warning disable 219
		XmlNode scoreName;
		XmlNode score;
		#pragma warning restore 219
		
		// The level's node is selected by 1-based position and receives the stored all-time name
		// and score.
		scoreName = xmlScoreLvl.SelectSingleNode("scores/lvl[" + (currentLevel+1) + "]/name");
		score = xmlScoreLvl.SelectSingleNode("scores/lvl[" + (currentLevel+1) + "]/score");
		
		scoreName.InnerText = Score_Table.LEVEL_MAX_SCORENAME_ALLTIME[currentLevel];
		score.InnerText = Score_Table.LEVEL_MAX_SCORE_ALLTIME[currentLevel].ToString(CultureInfo.InvariantCulture);


		#pragma warning disable 168
		try{
			File.Delete("Scores/scoreslvl.kok");//delete the real file
		}
		catch(Exception e){
			print(e);
		}
		#pragma warning restore 168
		yield return 1;

		// Same save sequence as the top-ten file, using the level file's paths.
		xmlScoreLvl.Save("Scores/~scoreslvl.kok");//save the temporary file
		yield return 1;
		SecurityGame.EncryptFile("Scores/~scoreslvl.kok", "Scores/scoreslvl.kok", SecurityGame.secretKey);//encrypt the temp file to save
		yield return 1;
		File.Delete("Scores/~scoreslvl.kok");//delete the temporary file
		yield return 1;
	}

	void PrintScores(){
		// Prints the name and all-time score for levels 0 to 6, which needs at least seven entries
		// in each array.
		for (int i = 0; i < 7; i++) {
			MonoBehaviour.print(Score_Table.LEVEL_MAX_SCORENAME_ALLTIME[i] + " ; "+ Score_Table.LEVEL_MAX_SCORE_ALLTIME[i]);
		}
	}
}
