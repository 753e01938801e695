/*
 * Draws a localized top-ten score panel with Unity's immediate-mode GUI while the main menu is on
 * its top-ten screen. Each frame, Update scales a fixed panel layout to the camera height, reloads
 * the texts from the language XML when the language changes, and picks font sizes when the pixel
 * height changes. OnGUI then paints the background, two cup images, the headers and ten rows read
 * from Score_TOP_TEN. The Continue button sends the menu back to the main screen. Start must run
 * first, because it finds the menu, camera and font holder that the other methods use without null
 * checks.
 */
using UnityEngine;
using System.Xml;
using System.Globalization;

public class MainTopTen : MonoBehaviour {

	public Texture cup;
	public Texture backgroundVertical;
	private Camera mainCamera;
	
	private string labelTitle = " ";
	private string lblTop = " ";
	private string lblScores = " ";
	private string lblNames = " ";
	private string lblMision = " ";
	private string btnContinue = " ";
	/// <summary>
	/// Rank prefixes drawn in the first column, one per row. OnGUI indexes this array with the row
	/// loop, so it must keep at least as many entries as lblTopRect_Rep.
	/// </summary>
	private string[] topPos = new string[] {"1.-","2.-","3.-","4.-","5.-","6.-","7.-","8.-","9.-","10.-"};
	
	public GUIStyle labelTitleStyle;
	public GUIStyle labelSubTitleStyle01;
	public GUIStyle labelSubTitleStyle02;
	public GUIStyle labelStyle;
	public GUIStyle nameStyle;
	public GUIStyle lvlStyle;
	public GUIStyle btnStyle;
	
	/// <summary>
	/// Offset added to the size band index when picking from allFontsToGame.agency. For example,
	/// band 3 reads agency[21].
	/// </summary>
	private int increaseTitleFont = 18;
	
	/// <summary>
	/// Reference size of the panel. All the Left/Top/Width/Height constants below are positions
	/// inside this 586x768 frame and are multiplied by reasonScr each frame.
	/// </summary>
	private float baseWidth = 586;
	private float baseHeight = 768;
	
	private float cup1Left = 68;
	private float cup1Top = 115;
	private float cup1Width = 75;
	private float cup1Height = 92;
	
	private float cup2Left = 450;
	private float cup2Top = 115;
	private float cup2Width = 75;
	private float cup2Height = 92;
	
	private float lblTitleLeft = 100;
	private float lblTitleTop = 110;
	private float lblTitleWidth = 400;
	private float lblTitleHeight = 37;
	
	private float lineLeft = 71;
	private float lineTop = 271;
	private float lineWidth = 440;
	private float lineHeight = 1;
	
	private float lblTopLeft = 40;
	private float lblTopTop = 250;
	private float lblTopWidth = 100;
	private float lblTopHeight = 25;
	
	private float lblScoresLeft = 160;
	private float lblScoresTop = 250;
	private float lblScoresWidth = 100;
	private float lblScoresHeight = 25;
	
	private float lblNamesLeft = 325;
	private float lblNamesTop = 250;
	private float lblNamesWidth = 150;
	private float lblNamesHeight = 25;
	
	private float lblMisionLeft = 470;
	private float lblMisionTop = 250;
	private float lblMisionWidth = 150;
	private float lblMisionHeight = 25;
	
	private float continueBtnLeft = 255;
	private float continueBtnTop = 600;
	private float continueBtnWidth = 100;
	private float continueBtnHeight = 25;

	
	public Texture separationLine;
	/// <summary>
	/// Nine separation lines and ten rows per column. These are rebuilt each frame from the single
	/// template rects by stepping down one row at a time.
	/// </summary>
	private Rect[] lineRect_Rep = new Rect[9];
	private Rect[] lblTopRect_Rep = new Rect[10];
	private Rect[] lblScoresRect_Rep = new Rect[10];
	private Rect[] lblNamesRect_Rep = new Rect[10];
	private Rect[] lblMisionRect_Rep = new Rect[10];
	
	/// <summary>
	/// Scale factor from reference units to screen pixels, set each frame from the camera height.
	/// </summary>
	private float reasonScr;
	
	/// <summary>
	/// Zero means no language has been picked up yet; CheckLanguage depends on that.
	/// </summary>
	private SelbevelLanguage currentLanguage;
	private bool langLoaded = false;
	
	private XmlNode infoNode;
	
	private string xmlTree;
	
	private AllFontsToGame allFontsToGame;
	
	private bool screenChanged = false;
	public Font currentTitleFont;
	public Font currentFont;
	
	private int increaseFont;
	
	private float lastScreenSize;
	private float screenHeight;
	private float baseTop;
	
	private float newBaseLeft;
	private float newBaseTop;
	private float newBaseWidth;
	private float newBaseHeight;
	public Rect baseRect;
	
	
	private float newcup1Left;
	private float newcup1Top;
	private float newcup1Width;
	private float newcup1Height;
	private Rect cup1Rect;
	
	
	private float newcup2Left;
	private float newcup2Top;
	private float newcup2Width;
	private float newcup2Height;
	private Rect cup2Rect;
	
	
	private float newLblTitleLeft;
	private float newLblTitleTop;
	private float newLblTitleWidth;
	private float newLblTitleHeight;
	private Rect lblTitleRect;
	
	
	private float newlineLeft;
	private float newlineTop;
	private float newlineWidth;
	private float newlineHeight;
	private Rect lineRect;
	
	
	private float newLblTopLeft;
	private float newLblTopTop;
	private float newLblTopWidth;
	private float newLblTopHeight;
	private Rect lblTopRect;
	
	
	private float newLblScoresLeft;
	private float newLblScoresTop;
	private float newLblScoresWidth;
	private float newLblScoresHeight;
	private Rect lblScoresRect;
	
	
	private float newLblNamesLeft;
	private float newLblNamesTop;
	private float newLblNamesWidth;
	private float newLblNamesHeight;
	private Rect lblNamesRect;
	
	
	private float newLblMisionLeft;
	private float newLblMisionTop;
	private float newLblMisionWidth;
	private float newLblMisionHeight;
	private Rect lblMisionRect;
	
	
	private float newContinueBtnLeft;
	private float newContinueBtnTop;
	private float newContinueBtnWidth;
	private float newContinueBtnHeight;
	private Rect continueBtnRect;
	
	// Menu Retain Var
	private MainMenu mainMenu;
	
	/// <summary>
	/// Looks up the menu controller and font holder by GameObject name, so both objects must exist
	/// in the scene before this runs. It also sets the word wrap, clipping and alignment of each
	/// inspector-assigned style once; fonts are set later by ChangeFonts.
	/// </summary>
	void Start () {
		mainMenu = GameObject.Find("MenuBtnsGO").GetComponent(typeof(MainMenu)) as MainMenu;
		mainCamera = Camera.mainCamera;
		// All Fonts
		allFontsToGame = GameObject.Find("AllFonts").GetComponent(typeof(AllFontsToGame)) as AllFontsToGame;
		// XML
		xmlTree = "selbevel_language/info_topten";
		
		
		labelTitleStyle.wordWrap = true;
		labelTitleStyle.clipping = TextClipping.Clip;
		labelTitleStyle.alignment = TextAnchor.MiddleCenter;
		
		labelSubTitleStyle01.wordWrap = true;
		labelSubTitleStyle01.clipping = TextClipping.Clip;
		labelSubTitleStyle01.alignment = TextAnchor.UpperRight;
		
		labelSubTitleStyle02.wordWrap = true;
		labelSubTitleStyle02.clipping = TextClipping.Clip;
		labelSubTitleStyle02.alignment = TextAnchor.UpperLeft;
		
		labelStyle.wordWrap = true;
		labelStyle.clipping = TextClipping.Clip;
		labelStyle.normal.textColor = Color.white;
		labelStyle.alignment = TextAnchor.UpperRight;
		
		nameStyle.wordWrap = true;
		nameStyle.clipping = TextClipping.Clip;
		nameStyle.alignment = TextAnchor.UpperLeft;
		
		lvlStyle.wordWrap = true;
		lvlStyle.clipping = TextClipping.Clip;
		lvlStyle.normal.textColor = Color.white;
		lvlStyle.alignment = TextAnchor.UpperLeft;
		
		btnStyle.wordWrap = true;
		btnStyle.clipping = TextClipping.Clip;
		btnStyle.normal.textColor = Color.white;
		btnStyle.alignment = TextAnchor.MiddleCenter;
		
	}
	
	void Update () {
		
		// screenHeight must be set before ChangeFonts runs, because its size bands read it.
		reasonScr = mainCamera.pixelHeight / GUIBaseResolution.HEIGHT;
		
		screenHeight = (float)mainCamera.pixelHeight;
		
		// The layout is recomputed on every frame, not only on resize, so rects always match the
		// current camera.
		UpdateOnScreenChanged();
		
		CheckLanguage();
		
		ChangeFonts();
		
	}
	
	void OnGUI() {
		
		// Only this menu state is drawn; otherwise the whole GUI pass is skipped, and the Continue
		// button is skipped with it.
		if(mainMenu.MENUSCREEN != eMenu.TOPTEN){
			return;
		}
		
		// A lower depth draws this GUI in front of GUI scripts that use a higher depth.
		GUI.depth = -200;
		
		GUI.DrawTexture(baseRect, backgroundVertical, ScaleMode.StretchToFill);
		
		GUI.DrawTexture(cup1Rect, cup, ScaleMode.StretchToFill);
		
		GUI.DrawTexture(cup2Rect, cup, ScaleMode.StretchToFill);
		
		GUI.Label(lblTitleRect, labelTitle.ToUpper(), labelTitleStyle);
		
		GUI.Label(lblTopRect, lblTop.ToUpper(), labelSubTitleStyle01);
		GUI.Label(lblScoresRect, lblScores.ToUpper(), labelSubTitleStyle01);
		
		GUI.Label(lblNamesRect, lblNames.ToUpper(), labelSubTitleStyle02);
		GUI.Label(lblMisionRect, lblMision.ToUpper(), labelSubTitleStyle02);
		
		
		// Separation Line
		GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, 0.5f);
		for(int i=0; i<lineRect_Rep.Length; i++){
			GUI.DrawTexture(lineRect_Rep[i], separationLine, ScaleMode.StretchToFill);
		}
		GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, 1.0f);
		
		
		// CONTENT
		for(int i=0; i<lblTopRect_Rep.Length; i++){
			GUI.Label(lblTopRect_Rep[i], topPos[i], labelStyle);
			GUI.Label(lblScoresRect_Rep[i], Score_TOP_TEN.TOP_SCORE[i].ToString(), labelStyle);
			GUI.Label(lblNamesRect_Rep[i], Score_TOP_TEN.TOP_NAME[i], nameStyle);
			GUI.Label(lblMisionRect_Rep[i], Score_TOP_TEN.TOP_MISSION[i].ToString(), lvlStyle);
		}
		
		// CONTINUE BTN	
		if(GUI.Button(continueBtnRect, btnContinue.ToUpper(), btnStyle)){
			SoundsUtils.Play("Mouse_click01_snd");
			// Switching the menu state hides this panel from the next OnGUI pass.
			mainMenu.MENUSCREEN = eMenu.MAIN_MENU;
		}
	}
	
	
	
	/// <summary>
	/// Builds every rect from the reference constants. Sizes are multiplied by reasonScr, and
	/// positions are offsets from the panel's top-left corner. For example, with reasonScr 1 and a
	/// 1024-pixel-wide camera, the panel is 586 wide, its left edge is (1024-586)/2 = 219, and the
	/// title starts at 219+100 = 319.
	/// </summary>
	void UpdateOnScreenChanged(){
		
		newBaseTop = baseTop * reasonScr;
		
		newBaseWidth = baseWidth * reasonScr;
		newBaseHeight = baseHeight * reasonScr;		
		// Centers the panel horizontally. Its width follows the height ratio, so on wide screens
		// the side margins grow instead of the panel stretching.
		newBaseLeft = (mainCamera.pixelWidth - newBaseWidth)/2;
		
		baseRect = new Rect(newBaseLeft, newBaseTop, newBaseWidth, newBaseHeight);
		
		
		newLblTitleLeft = baseRect.xMin + (lblTitleLeft * reasonScr);
		newLblTitleTop = baseRect.yMin + (lblTitleTop * reasonScr);
		
		newLblTitleWidth = lblTitleWidth * reasonScr;
		newLblTitleHeight = lblTitleHeight * reasonScr;
		
		lblTitleRect = new Rect(newLblTitleLeft, newLblTitleTop, newLblTitleWidth, newLblTitleHeight);
		
		
		newcup1Left = baseRect.xMin + (cup1Left * reasonScr);
		newcup1Top = baseRect.yMin + (cup1Top * reasonScr);
		
		newcup1Width = cup1Width * reasonScr;
		newcup1Height = cup1Height * reasonScr;
		
		cup1Rect = new Rect(newcup1Left, newcup1Top, newcup1Width, newcup1Height);
		
		
		newcup2Left = baseRect.xMin + (cup2Left * reasonScr);
		newcup2Top = baseRect.yMin + (cup2Top * reasonScr);
		
		newcup2Width = cup2Width * reasonScr;
		newcup2Height = cup2Height * reasonScr;
		
		cup2Rect = new Rect(newcup2Left, newcup2Top, newcup2Width, newcup2Height);
		
		
		newlineLeft = baseRect.xMin + (lineLeft * reasonScr);
		newlineTop = baseRect.yMin + (lineTop * reasonScr);
		
		newlineWidth = lineWidth * reasonScr;
		// The line thickness is not scaled, so it stays one pixel high at any resolution.
		newlineHeight = lineHeight;
		
		lineRect = new Rect(newlineLeft, newlineTop, newlineWidth, newlineHeight);
		
		
		newLblTopLeft = baseRect.xMin + (lblTopLeft * reasonScr);
		newLblTopTop = baseRect.yMin + (lblTopTop * reasonScr);
		
		newLblTopWidth = lblTopWidth * reasonScr;
		newLblTopHeight = lblTopHeight * reasonScr;
		
		lblTopRect = new Rect(newLblTopLeft, newLblTopTop, newLblTopWidth, newLblTopHeight);
		
		
		newLblScoresLeft = baseRect.xMin + (lblScoresLeft * reasonScr);
		newLblScoresTop = baseRect.yMin + (lblScoresTop * reasonScr);
		
		newLblScoresWidth = lblScoresWidth * reasonScr;
		newLblScoresHeight = lblScoresHeight * reasonScr;
		
		lblScoresRect = new Rect(newLblScoresLeft, newLblScoresTop, newLblScoresWidth, newLblScoresHeight);
		
		
		newLblNamesLeft = baseRect.xMin + (lblNamesLeft * reasonScr);
		newLblNamesTop = baseRect.yMin + (lblNamesTop * reasonScr);
		
		newLblNamesWidth = lblNamesWidth * reasonScr;
		newLblNamesHeight = lblNamesHeight * reasonScr;
		
		lblNamesRect = new Rect(newLblNamesLeft, newLblNamesTop, newLblNamesWidth, newLblNamesHeight);
		
		
		newLblMisionLeft = baseRect.xMin + (lblMisionLeft * reasonScr);
		newLblMisionTop = baseRect.yMin + (lblMisionTop * reasonScr);
		
		newLblMisionWidth = lblMisionWidth * reasonScr;
		newLblMisionHeight = lblMisionHeight * reasonScr;
		
		lblMisionRect = new Rect(newLblMisionLeft, newLblMisionTop, newLblMisionWidth, newLblMisionHeight);
		
		
		newContinueBtnLeft = baseRect.xMin + (continueBtnLeft * reasonScr);
		newContinueBtnTop = baseRect.yMin + (continueBtnTop * reasonScr);
		
		newContinueBtnWidth = continueBtnWidth * reasonScr;
		newContinueBtnHeight = continueBtnHeight * reasonScr;
		
		continueBtnRect = new Rect(newContinueBtnLeft, newContinueBtnTop, newContinueBtnWidth, newContinueBtnHeight);
		
		
		
		// CLONING...
		for(int i=0; i<lineRect_Rep.Length; i++){
			lineRect_Rep[i].xMin = lineRect.xMin;
			lineRect_Rep[i].xMax = lineRect.xMax;
			lineRect_Rep[i].yMin = lineRect.yMin + ((lineRect.height + (28.9f * reasonScr)) * (i+1));
			lineRect_Rep[i].height = lineRect.height;

		}
		
		// Rows step by label height plus a gap of 5. At reasonScr 1, row i is at 250 + 30*(i+1),
		// giving 280 for the first row and 550 for the tenth. The other three columns below use
		// the same steps, so their rows stay aligned.
		for(int i=0; i<lblTopRect_Rep.Length; i++){
			
			lblTopRect_Rep[i].xMin = lblTopRect.xMin;
			lblTopRect_Rep[i].xMax = lblTopRect.xMax;
			lblTopRect_Rep[i].yMin = lblTopRect.yMin + ((lblTopRect.height + (5f * reasonScr)) * (i+1));
			lblTopRect_Rep[i].height = lblTopRect.height;

		}
		
		for(int i=0; i<lblScoresRect_Rep.Length; i++){
			
			lblScoresRect_Rep[i].xMin = lblScoresRect.xMin;
			lblScoresRect_Rep[i].xMax = lblScoresRect.xMax;
			lblScoresRect_Rep[i].yMin = lblScoresRect.yMin + ((lblScoresRect.height + (5f * reasonScr)) * (i+1));
			lblScoresRect_Rep[i].height = lblScoresRect.height;

		}
		
		for(int i=0; i<lblNamesRect_Rep.Length; i++){
			
			lblNamesRect_Rep[i].xMin = lblNamesRect.xMin;
			lblNamesRect_Rep[i].xMax = lblNamesRect.xMax;
			lblNamesRect_Rep[i].yMin = lblNamesRect.yMin + ((lblNamesRect.height + (5f * reasonScr)) * (i+1));
			lblNamesRect_Rep[i].height = lblNamesRect.height;

		}
		
		for(int i=0; i<lblMisionRect_Rep.Length; i++){
			
			lblMisionRect_Rep[i].xMin = lblMisionRect.xMin;
			lblMisionRect_Rep[i].xMax = lblMisionRect.xMax;
			lblMisionRect_Rep[i].yMin = lblMisionRect.yMin + ((lblMisionRect.height + (5f * reasonScr)) * (i+1));
			lblMisionRect_Rep[i].height = lblMisionRect.height;

		}
		
	}// All -> Rect
	
	
	
	
	/// <summary>
	/// The language is handled in two steps. On the first frame with a nonzero global language it
	/// is only recorded. On the next frame the texts are loaded and langLoaded is set. After that,
	/// any change in SelbevelLanguages.currentLang reloads the texts and records the new value.
	/// </summary>
	void CheckLanguage(){
		
		if(currentLanguage == 0){
			currentLanguage = SelbevelLanguages.currentLang;
		} else {
			if(currentLanguage != 0 && langLoaded == false){
				ActualiceData();
				
				langLoaded = true;
			}
		}
		
		if(langLoaded == true && currentLanguage != SelbevelLanguages.currentLang){
			ActualiceData();
			currentLanguage = SelbevelLanguages.currentLang;
		}	
	}// CheckLanguage

	
	/// <summary>
	/// Reads all six visible strings from the current language document under the info_topten node.
	/// XPath positions are 1-based, so label[1] through label[4] fill the four column headers in
	/// order. If the info node or any child path is missing, SelectSingleNode returns null and the
	/// next member access throws. ToString with a culture on a string returns the same text.
	/// </summary>
	void ActualiceData() {
		infoNode = SelbevelLanguages.lang_current.SelectSingleNode(xmlTree);
		
		labelTitle = infoNode.SelectSingleNode("title/lang").InnerText.ToString(CultureInfo.InvariantCulture);
		lblTop = infoNode.SelectSingleNode("label[1]/lang").InnerText.ToString(CultureInfo.InvariantCulture);
		lblScores = infoNode.SelectSingleNode("label[2]/lang").InnerText.ToString(CultureInfo.InvariantCulture);
		lblNames = infoNode.SelectSingleNode("label[3]/lang").InnerText.ToString(CultureInfo.InvariantCulture);
		lblMision = infoNode.SelectSingleNode("label[4]/lang").InnerText.ToString(CultureInfo.InvariantCulture);
		btnContinue = infoNode.SelectSingleNode("btn[1]/lang").InnerText.ToString(CultureInfo.InvariantCulture);
	}// ActualiceData -> GUI Data
	
	// Change Fonts
	void ChangeFonts(){
		
		// Fonts are only reassigned when the pixel height differs from the last frame. Because
		// lastScreenSize starts at 0, the first frame with a nonzero height always goes through.
		if(mainCamera.pixelHeight == lastScreenSize){
			screenChanged = false;
		} else {
			screenChanged = true;
		}
		
		lastScreenSize = mainCamera.pixelHeight;
		
		if(!screenChanged)
			return;
		
		
		// Height bands map to font indexes: 480-575 uses 1, 576-599 uses 2, 600-719 uses 3,
		// 720-767 uses 5, 768-799 uses 6, 800-959 uses 8 except 800-863 uses 7, 960-1023 uses 9,
		// and 1024 and above uses 10. For example, 700 pixels picks agency[21] and arial[3 +
		// increaseFont]. Below 480 no branch matches, and the current fonts keep their previous
		// values.
		if(screenHeight >= 480 && screenHeight < 576 && labelStyle.font != allFontsToGame.arial[1]){
			
			currentTitleFont = allFontsToGame.agency[1 + increaseTitleFont];
			currentFont = allFontsToGame.arial[1 + increaseFont];
			
		} else if(screenHeight >= 576 && screenHeight < 600 && labelStyle.font != allFontsToGame.arial[2]){
			
			currentTitleFont = allFontsToGame.agency[2 + increaseTitleFont];
			currentFont = allFontsToGame.arial[2 + increaseFont];
			
		} else if(screenHeight >= 600 && screenHeight < 720 && labelStyle.font != allFontsToGame.arial[3]){
			
			currentTitleFont = allFontsToGame.agency[3 + increaseTitleFont];
			currentFont = allFontsToGame.arial[3 + increaseFont];
			
		} else if(screenHeight >= 720 && screenHeight < 768 && labelStyle.font != allFontsToGame.arial[5]){
			
			currentTitleFont = allFontsToGame.agency[5 + increaseTitleFont];
			currentFont = allFontsToGame.arial[5 + increaseFont];
			
		} else if(screenHeight >= 768 && screenHeight < 800 && labelStyle.font != allFontsToGame.arial[6]){
			
			currentTitleFont = allFontsToGame.agency[6 + increaseTitleFont];
			currentFont = allFontsToGame.arial[6 + increaseFont];
			
		} else if(screenHeight >= 800 && screenHeight < 864 && labelStyle.font != allFontsToGame.arial[7]){
			
			currentTitleFont = allFontsToGame.agency[7 + increaseTitleFont];
			currentFont = allFontsToGame.arial[7 + increaseFont];
			
		} else if(screenHeight >= 864 && screenHeight < 900 && labelStyle.font != allFontsToGame.arial[8]){
			
			currentTitleFont = allFontsToGame.agency[8 + increaseTitleFont];
			currentFont = allFontsToGame.arial[8 + increaseFont];
			
		} else if(screenHeight >= 900 && screenHeight < 960 && labelStyle.font != allFontsToGame.arial[8]){
			
			currentTitleFont = allFontsToGame.agency[8 + increaseTitleFont];
			currentFont = allFontsToGame.arial[8 + increaseFont];
			
		} else if(screenHeight >= 960 && screenHeight < 1024 && labelStyle.font != allFontsToGame.arial[9]){
			
			currentTitleFont = allFontsToGame.agency[9 + increaseTitleFont];
			currentFont = allFontsToGame.arial[9 + increaseFont];
			
		} else if( screenHeight >= 1024 && labelStyle.font != allFontsToGame.arial[10]){
			
			currentTitleFont = allFontsToGame.agency[10 + increaseTitleFont];
			currentFont = allFontsToGame.arial[10 + increaseFont];
			
		}
		
		// These assignments run even when no band matched or the font was already in place. In
		// that case the styles are simply set again to the fonts already held in currentTitleFont
		// and currentFont.
		labelTitleStyle.font = currentTitleFont;
		labelSubTitleStyle01.font = currentFont;
		labelSubTitleStyle02.font = currentFont;
		labelStyle.font = currentFont;
		btnStyle.font = currentFont;
		nameStyle.font = currentFont;
	}
}
