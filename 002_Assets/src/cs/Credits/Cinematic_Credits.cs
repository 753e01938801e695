/*
 * Shows a credits panel on the menu screen. It draws titles, subtitles and name lines read from
 * the current language XML, but only when that text equals a list built in code; otherwise it
 * draws an error message. Update drives everything each frame: it computes a scale from the camera
 * height, lays out rectangles, loads or reloads the XML when the language changes, picks fonts
 * when the height changes and handles Escape. Loading runs CheckCredits (sizes arrays and reads
 * element order), ActualiceData (fills strings) and CheckMatching, in that order. OnGUI draws
 * nothing until bCreditsChecked and langLoaded are both set.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Globalization;
using System.Xml;
using System.Xml.XPath;

public class Cinematic_Credits : MonoBehaviour {

	
	public Texture separationLine;
	public Texture baseScoresTexture;

	private Camera mainCamera;
	private GUIStyle labelStyle = new GUIStyle();
	public GUIStyle labelTitleStyle;
	public GUIStyle labelSubTitleStyle;
	public GUIStyle btnStyle;
	
	/// <summary>
	/// CheckLanguage compares this with SelbevelLanguage.none to decide whether the language has
	/// been captured yet, and with SelbevelLanguages.currentLang to detect a change that needs a
	/// reload.
	/// </summary>
	private SelbevelLanguage currentLanguage;
	private bool langLoaded;
	private XmlNode infoNode;
	private string xmlTree;
	
	private string[] title;
	private string[] subTitle;
	private string[] text;
	/// <summary>
	/// Expected credit strings, filled once by MyCredits in Start. CheckMatching compares the XML
	/// strings against them by index, and OnGUI draws these lists rather than the XML arrays.
	/// </summary>
	private ArrayList titleArray = new ArrayList ();
	private ArrayList subTitleArray = new ArrayList ();
	private ArrayList textArray = new ArrayList ();
	private string btnBack = " ";
	
	private AllFontsToGame allFontsToGame;
	private bool screenChanged;
	private Font currentTitleFont;
	private Font currentSubTitleFont;
	private Font currentFont;
	/// <summary>
	/// Added to the font index chosen by screen height, so titles use a font five entries further
	/// into allFontsToGame.arial and subtitles three. increaseFont is never assigned, so body text
	/// stays at the base index.
	/// </summary>
	private int increaseTitleFont = 5;
	private int increaseSubTitleFont = 3;
	private int increaseFont;
	private float lastScreenSize;
	private float screenHeight;
	
	/// <summary>
	/// Running vertical offset, in base units, for stacking entries. UpdateOnScreenChanged resets
	/// it to 10 every frame before laying out.
	/// </summary>
	private float fixPositionVert = 50;
	
	/// <summary>
	/// Ratio of the camera's pixel height to GUIBaseResolution.HEIGHT. Every base-unit position and
	/// size below is multiplied by it.
	/// </summary>
	private float reasonSrc;
	
	private bool bCreditsChecked;
	/// <summary>
	/// One entry per title, subtitle and text element in document order: 0 for title, 1 for
	/// subtitle, 2 for text. UpdateOnScreenChanged walks it to stack labels in the order the XML
	/// lists them.
	/// </summary>
	private int[] creditsOrder;
	

	/// <summary>
	/// Layout is given in base units of a 586 by 768 panel. Each frame these values are scaled by
	/// reasonSrc and offset from the panel's top-left corner.
	/// </summary>
	private float baseTop = 0;
	private float baseWidth = 586f;
	private float baseHeight = 768f;
	private float newBaseLeft;
	private float newBaseTop;
	private float newBaseWidth;
	private float newBaseHeight;
	private Rect baseRect;
	
	private float lineTop;
	private float lineLeft = 71f;
	private float lineWidth = 440f;
	private float lineHeight = 1f;
	private float newlineLeft;
	private float newlineTop;
	private float newlineWidth;
	private float newlineHeight;
	private Rect lineRect;
	/// <summary>
	/// One separator per title. Index 0 is never positioned, so it stays an empty rectangle.
	/// </summary>
	private Rect[] lineRect_Rep;
	
	private float lblTitleTop;
	private float lblTitleLeft = 50f;
	private float lblTitleWidth = 500f;
	private float lblTitleHeight = 25f;
	private float newLblTitleLeft;
	private float newLblTitleTop;
	private float newLblTitleWidth;
	private float newLblTitleHeight;
	private Rect lblTitleRect;
	private Rect[] lblTitleRects;
	
	private float lblSubTitleTop;
	private float lblSubTitleLeft = 50f;
	private float lblSubTitleWidth = 500f;
	private float lblSubTitleHeight = 25f;
	private float newLblSubTitleLeft;
	private float newLblSubTitleTop;
	private float newLblSubTitleWidth;
	private float newLblSubTitleHeight;
	private Rect lblSubTitleRect;
	private Rect[] lblSubTitleRects;
	
	private float lblTextTop;
	private float lblTextLeft = 50f;
	private float lblTextWidth = 500f;
	private float lblTextHeight = 25f;
	private float newLblTextLeft;
	private float newLblTextTop;
	private float newLblTextWidth;
	private float newLblTextHeight;
	private Rect lblTextRect;
	private Rect[] lblTextRects;
	
	private float backBtnLeft = 250f;
	private float backBtnTop = 710f;
	private float backBtnWidth = 100;
	private float backBtnHeight = 25f;
	private float newbackBtnLeft;
	private float newbackBtnTop;
	private float newbackBtnWidth;
	private float newbackBtnHeight;
	private Rect backBtnRect;
	
	private MainMenu mainMenu;
	
	/// <summary>
	/// Result of CheckMatching; OnGUI uses it to choose between drawing the credits and drawing the
	/// error message.
	/// </summary>
	private bool bIsCreditsMatch;
	

	void  Start() {
		// Needs scene objects named MenuBtnsGO and AllFonts carrying MainMenu and AllFontsToGame
		// components; otherwise these fields stay null and later calls on them throw.
		mainMenu = GameObject.Find("MenuBtnsGO").GetComponent(typeof(MainMenu)) as MainMenu;
		mainCamera = Camera.mainCamera;
		allFontsToGame = GameObject.Find("AllFonts").GetComponent(typeof(AllFontsToGame)) as AllFontsToGame;
		xmlTree = "selbevel_language/credits";
		
		// Builds the expected lists once. Since they never change, every language's XML credits
		// must carry exactly these strings for bIsCreditsMatch to be true.
		MyCredits();
		
		
		labelStyle.wordWrap = true;
		labelStyle.clipping = TextClipping.Overflow;
		labelStyle.normal.textColor = Color.white;
		labelStyle.alignment = TextAnchor.UpperCenter;
		
		// The three public styles come from the Inspector and are modified in place; ChangeFonts
		// assigns their fonts later.
		labelSubTitleStyle.wordWrap = true;
		labelSubTitleStyle.clipping = TextClipping.Overflow;
		labelSubTitleStyle.alignment = TextAnchor.UpperCenter;
		
		labelTitleStyle.wordWrap = true;
		labelTitleStyle.clipping = TextClipping.Overflow;
		labelTitleStyle.alignment = TextAnchor.UpperCenter;
		
		btnStyle.wordWrap = true;
		btnStyle.clipping = TextClipping.Clip;
		btnStyle.normal.textColor = Color.white;
		btnStyle.alignment = TextAnchor.UpperCenter;
	}
	
	/// <summary>
	/// Sizes the title, subtitle and text arrays and their label rectangles from the count of each
	/// element under selbevel_language/credits, then records their interleaved order.
	/// bCreditsChecked is cleared while the arrays are replaced and set again before the order is
	/// read.
	/// </summary>
	private void  CheckCredits() {
		bCreditsChecked = false;
		
		infoNode = SelbevelLanguages.lang_current.SelectSingleNode(xmlTree);
		
		int creditsCount = infoNode.SelectNodes("title").Count;
		title = new string[creditsCount];
		lblTitleRects = new Rect[creditsCount];
		
		creditsCount = infoNode.SelectNodes("subtitle").Count;
		subTitle = new string[creditsCount];
		lblSubTitleRects = new Rect[creditsCount];
		
		creditsCount = infoNode.SelectNodes("text").Count;
		text = new string[creditsCount];
		lblTextRects = new Rect[creditsCount];
		
		// Sum of the three counts, giving one slot per element; for example, 6 titles, 6 subtitles
		// and 19 texts give 31 slots.
		creditsOrder = new int[title.Length + subTitle.Length + text.Length];
		
		bCreditsChecked = true;
		CheckCreditsOrder();
	}
	
	private void CheckCreditsOrder() {
		// Re-reads the language file from SelbevelLanguages.currentPath rather than using the
		// in-memory lang_current, so both must hold the same document for the order to line up
		// with the counts.
		XPathDocument doc = new XPathDocument(SelbevelLanguages.currentPath);
		XPathNavigator nav = doc.CreateNavigator();
		nav.MoveToRoot();
		// Moves to the root, then the document element, then its first child. Siblings are skipped
		// until the one named credits, whose first child starts the walk.
		nav.MoveToFirstChild();
		nav.MoveToFirstChild();
		while( nav.Name != "credits") {
			nav.MoveToNext();
		}
		nav.MoveToFirstChild();
		
		// Steps one sibling per slot. An element with any other name leaves its slot at 0, as in
		// the freshly allocated array, and still uses up a slot.
		for(int i = 0; i < creditsOrder.Length; i++) {
			
			if(nav.Name == "title") {
				creditsOrder[i] = 0;
			}
			else if(nav.Name == "subtitle") {
				creditsOrder[i] = 1;
			}
			else if(nav.Name == "text") {
				creditsOrder[i] = 2;
			}
			
			nav.MoveToNext();
		}
		
		
	}
	
	void  Update() {
		
		// Recomputed every frame, so the layout follows window resizing without a separate event.
		reasonSrc = mainCamera.pixelHeight / GUIBaseResolution.HEIGHT;
		screenHeight = mainCamera.pixelHeight;
		// Runs before CheckLanguage, so on the frame the language loads, layout is still skipped
		// by the bCreditsChecked guard and is first built on the next frame.
		UpdateOnScreenChanged();
		CheckLanguage();
		
		ChangeFonts();
		ScapeOption();
	}

	/// <summary>
	/// Rebuilds every rectangle from base units on each call. For example, with reasonSrc 1.5 the
	/// panel is 879 by 1152 pixels, and on a 1920-pixel-wide camera its left edge sits at (1920 -
	/// 879) / 2 = 520.5, centring it horizontally.
	/// </summary>
	void  UpdateOnScreenChanged() {
		
		if(!bCreditsChecked) return;
		
		// Regla de tres simple para all
		
		// Base
		newBaseTop = baseTop * reasonSrc;
		newBaseWidth = baseWidth * reasonSrc;
		newBaseHeight = baseHeight * reasonSrc;
		newBaseLeft = (mainCamera.pixelWidth - newBaseWidth) / 2;
		baseRect = new Rect(newBaseLeft, newBaseTop, newBaseWidth, newBaseHeight);
		
		// Back btn
		newbackBtnLeft = baseRect.xMin + backBtnLeft * reasonSrc;
		newbackBtnTop = baseRect.yMin + backBtnTop * reasonSrc;
		newbackBtnWidth = backBtnWidth * reasonSrc;
		newbackBtnHeight = backBtnHeight * reasonSrc;
		backBtnRect = new Rect(newbackBtnLeft, newbackBtnTop, newbackBtnWidth, newbackBtnHeight);
		
		// Titulos
		newLblTitleLeft = baseRect.xMin + lblTitleLeft * reasonSrc;
		newLblTitleTop = baseRect.yMin + lblTitleTop * reasonSrc;
		newLblTitleWidth = lblTitleWidth * reasonSrc;
		newLblTitleHeight = lblTitleHeight * reasonSrc;
		lblTitleRect = new Rect(newLblTitleLeft, newLblTitleTop, newLblTitleWidth, newLblTitleHeight);
		
		// Subtitulos
		newLblSubTitleLeft = baseRect.xMin + lblSubTitleLeft * reasonSrc;
		newLblSubTitleTop = baseRect.yMin + lblSubTitleTop * reasonSrc;
		newLblSubTitleWidth = lblSubTitleWidth * reasonSrc;
		newLblSubTitleHeight = lblSubTitleHeight * reasonSrc;
		lblSubTitleRect = new Rect(newLblSubTitleLeft, newLblSubTitleTop, newLblSubTitleWidth, newLblSubTitleHeight);
		
		// Textos
		newLblTextLeft = baseRect.xMin + lblTextLeft * reasonSrc;
		newLblTextTop = baseRect.yMin + lblTextTop * reasonSrc;
		newLblTextWidth = lblTextWidth * reasonSrc;
		newLblTextHeight = lblTextHeight * reasonSrc;
		lblTextRect = new Rect(newLblTextLeft, newLblTextTop, newLblTextWidth, newLblTextHeight);
		
		// Aplicando a todos los lblTitle's contenidos
		for(int i = 0; i < lblTitleRects.Length; i++) {
			lblTitleRects[i] = lblTitleRect;
			// Allocated with one slot per title, discarding earlier separator positions before the
			// loop below fills them again.
			lineRect_Rep = new Rect[lblTitleRects.Length];
		}
		// Aplicando a todos los lblTitle's contenidos
		for(int i = 0; i < lblSubTitleRects.Length; i++) {
			lblSubTitleRects[i] = lblSubTitleRect;
		}
		// Aplicando a todos los lblTitle's contenidos
		for(int i = 0; i < lblTextRects.Length; i++) {
			lblTextRects[i] = lblTextRect;
		}
		
		
		// Title line
		newlineLeft = baseRect.xMin + lineLeft * reasonSrc;
		newlineTop = baseRect.yMin + lineTop * reasonSrc;
		newlineWidth = lineWidth * reasonSrc;
		// Line height is not scaled, so the separator stays one pixel thick at any resolution.
		newlineHeight = lineHeight;
		lineRect = new Rect(newlineLeft, newlineTop, newlineWidth, newlineHeight);
		
		int titleCount = 0;
		int subtitleCount = 0;
		int textCount = 0;
		
		// Stacking starts 10 base units down. Each entry adds 20 before its top edge is set;
		// titles then add 3 and subtitles 2. For the order title, subtitle, text, the tops land at
		// 30, 53 and 75 base units times reasonSrc.
		fixPositionVert = 10f;
		
		for(int i = 0; i < creditsOrder.Length; i++) {
			
				if(creditsOrder[i] == 0) {
					
					fixPositionVert += 20;
					lblTitleRects[titleCount].yMin = baseRect.yMin + fixPositionVert * reasonSrc;
					fixPositionVert += 3;
					
					// The first title gets no separator. Later titles get a line as wide as
					// lineRect, placed 3 base units below that title's top.
					if(titleCount != 0){
						lineRect_Rep[titleCount].xMin = lineRect.xMin;
						lineRect_Rep[titleCount].xMax = lineRect.xMax;
						lineRect_Rep[titleCount].yMin = fixPositionVert * reasonSrc;
						lineRect_Rep[titleCount].height = lineRect.height;	
					}
					 
						titleCount++;
					}
					else if(creditsOrder[i] == 1) {
						fixPositionVert += 20;
						lblSubTitleRects[subtitleCount].yMin = baseRect.yMin + fixPositionVert * reasonSrc;
						fixPositionVert += 2;
						subtitleCount++;
					}
					else if(creditsOrder[i] == 2) {
						fixPositionVert += 20;
						lblTextRects[textCount].yMin = baseRect.yMin + fixPositionVert * reasonSrc;
						textCount++;
					}
			
		}
	
	}
	
	void  OnGUI() {
		
		// Draws only while the main menu is on the credits screen, and only after the XML has been
		// loaded and the arrays sized.
		if(mainMenu.MENUSCREEN != eMenu.CREDITS) return;
		
		
		if(!langLoaded) return;
			
		if(!bCreditsChecked) return;
		
		// Indexing titleArray up to lblTitleRects.Length is only reached after CheckMatching
		// succeeded, which guarantees equal counts for all three lists.
		if(bIsCreditsMatch) {
			
			
			// Base
			GUI.depth = -200;
			GUI.DrawTexture(baseRect, baseScoresTexture, ScaleMode.StretchToFill);
			
			// labels
			for(int i = 0; i < lblTitleRects.Length; i++) {
				GUI.Label(lblTitleRects[i], titleArray[i].ToString(), labelTitleStyle);
			}
			
			for(int i = 0; i < lblSubTitleRects.Length; i++) {
				GUI.Label(lblSubTitleRects[i], subTitleArray[i].ToString(), labelSubTitleStyle);
			}
			
			for(int i = 0; i < lblTextRects.Length; i++) {
				GUI.Label(lblTextRects[i], textArray[i].ToString(), labelStyle);
			}
			
			// Includes slot 0, which stays an empty rectangle, so the first title shows no line.
			for(int i = 0; i < lineRect_Rep.Length; i++) {
				GUI.DrawTexture(lineRect_Rep[i], separationLine, ScaleMode.StretchToFill);
			}
			
			// Back btn
			if(GUI.Button(backBtnRect, btnBack.ToUpper(), btnStyle)) {
				SoundsUtils.Play("Mouse_click01_snd");
				mainMenu.MENUSCREEN = eMenu.MAIN_MENU;
			}
			
		}
		else {
			
		// Base
			GUI.depth = -200;
			GUI.DrawTexture(baseRect, baseScoresTexture, ScaleMode.StretchToFill);
			
			// labels
			lblTitleRect.yMin = 10f;
			GUI.Label(lblTitleRect, " - ERROR ON CREDITS MATCHING - ", labelTitleStyle);
			lblTitleRect.yMin = 110f;
			GUI.Label(lblTitleRect, "No está permitido alterar los creditos.", labelTitleStyle);
			
			
		}

	}

	void  ScapeOption() {
		if(Input.GetKeyDown(KeyCode.Escape)) mainMenu.MENUSCREEN = eMenu.MAIN_MENU;
	}
	
	// ---------------- Sección XML ---------------- //
	private void CheckLanguage() {
		// Two-step start: the first call only copies the current language, and the next call sees
		// it and loads. After that, any change of SelbevelLanguages.currentLang triggers a reload.
		// CheckCredits, ActualiceData and CheckMatching must stay in this order, since each needs
		// the arrays the previous step sized or filled.
		if(currentLanguage == SelbevelLanguage.none ) {
			currentLanguage = SelbevelLanguages.currentLang;
		}
		else if (currentLanguage != SelbevelLanguage.none && !langLoaded) {
			CheckCredits();
			ActualiceData();
			bIsCreditsMatch = CheckMatching();
			langLoaded = true;
		}
		
		if(langLoaded == true && currentLanguage != SelbevelLanguages.currentLang ) {
			CheckCredits();
			ActualiceData();
			bIsCreditsMatch = CheckMatching();
			currentLanguage = SelbevelLanguages.currentLang;
		}
	}
	
	/// <summary>
	/// Fills each slot with the text of the matching element's lang child, using 1-based XPath
	/// positions, so title[0] comes from title[1]/lang.
	/// </summary>
	private void ActualiceData() {
		
		infoNode = SelbevelLanguages.lang_current.SelectSingleNode(xmlTree);
		
		for(int i = 0; i < title.Length; i++) {
			title[i] = infoNode.SelectSingleNode("title[" + (i+1) + "]/lang").InnerText.ToString(CultureInfo.InvariantCulture);
		}
		
		for(int i = 0; i < subTitle.Length; i++) {
			subTitle[i] = infoNode.SelectSingleNode("subtitle[" + (i+1) + "]/lang").InnerText.ToString(CultureInfo.InvariantCulture);
		}
		
		for(int i = 0; i < text.Length; i++) {
			text[i] = infoNode.SelectSingleNode("text[" + (i+1) + "]/lang").InnerText.ToString(CultureInfo.InvariantCulture);
		}
			
		btnBack = infoNode.SelectSingleNode("btn[1]/lang").InnerText.ToString(CultureInfo.InvariantCulture);
		
		
	}
		
	/// <summary>
	/// Reselects fonts only on frames where the camera height differs from the previous frame.
	/// Because lastScreenSize starts at 0, the first frame counts as a change unless the height is
	/// 0.
	/// </summary>
	private void  ChangeFonts() {
		if(mainCamera.pixelHeight == lastScreenSize) {
			screenChanged = false;
		}
		else {
			screenChanged = true;
		}
		lastScreenSize = mainCamera.pixelHeight;
		
		if (screenChanged != true) return;

		// Each height band maps to a base index into allFontsToGame.arial. A height of 700 falls
		// in the 600–720 band (base 3), giving titles arial[8], subtitles arial[6] and body text
		// arial[3]. Heights of 1024 and above use base 10 and reach arial[15], so the array needs
		// at least 16 entries. Below 480 no band matches, and the previous fonts are reapplied.
		if(screenHeight >= 480 && screenHeight < 576) {
			if(labelStyle.font != allFontsToGame.arial[1]) {
				currentTitleFont = allFontsToGame.arial[1 + increaseTitleFont];
				currentSubTitleFont = allFontsToGame.arial[1 + increaseSubTitleFont];
				currentFont = allFontsToGame.arial[1 + increaseFont];
			}
		}
		else if(screenHeight >= 576 && screenHeight < 600) {
			if(labelStyle.font != allFontsToGame.arial[2]) {
				currentTitleFont = allFontsToGame.arial[2 + increaseTitleFont];
				currentSubTitleFont = allFontsToGame.arial[2 + increaseSubTitleFont];
				currentFont = allFontsToGame.arial[2 + increaseFont];
			}
		}
		else if(screenHeight >= 600 && screenHeight < 720) {
			if(labelStyle.font != allFontsToGame.arial[3]) {
				currentTitleFont = allFontsToGame.arial[3 + increaseTitleFont];
				currentSubTitleFont = allFontsToGame.arial[3 + increaseSubTitleFont];
				currentFont = allFontsToGame.arial[3 + increaseFont];
			}
		}
		else if(screenHeight >= 720 && screenHeight < 768) {
			if(labelStyle.font != allFontsToGame.arial[5]) {
				currentTitleFont = allFontsToGame.arial[5 + increaseTitleFont];
				currentSubTitleFont = allFontsToGame.arial[5 + increaseSubTitleFont];
				currentFont = allFontsToGame.arial[5 + increaseFont];
			}
		}
		else if(screenHeight >= 768 && screenHeight < 800) {
			if(labelStyle.font != allFontsToGame.arial[6]) {
				currentTitleFont = allFontsToGame.arial[6 + increaseTitleFont];
				currentSubTitleFont = allFontsToGame.arial[6 + increaseSubTitleFont];
				currentFont = allFontsToGame.arial[6 + increaseFont];
			}
		}
		else if(screenHeight >= 800 && screenHeight < 864) {
			if(labelStyle.font != allFontsToGame.arial[7]) {
				currentTitleFont = allFontsToGame.arial[7 + increaseTitleFont];
				currentSubTitleFont = allFontsToGame.arial[7 + increaseSubTitleFont];
				currentFont = allFontsToGame.arial[7 + increaseFont];
			}
		}
		else if(screenHeight >= 864 && screenHeight < 900) {
			if(labelStyle.font != allFontsToGame.arial[8]) {
				currentTitleFont = allFontsToGame.arial[8 + increaseTitleFont];
				currentSubTitleFont = allFontsToGame.arial[8 + increaseSubTitleFont];
				currentFont = allFontsToGame.arial[8 + increaseFont];
			}
		}
		else if(screenHeight >= 900 && screenHeight < 960) {
			if(labelStyle.font != allFontsToGame.arial[8]) {
				currentTitleFont = allFontsToGame.arial[8 + increaseTitleFont];
				currentSubTitleFont = allFontsToGame.arial[8 + increaseSubTitleFont];
				currentFont = allFontsToGame.arial[8 + increaseFont];
			}
		}
		else if(screenHeight >= 960 && screenHeight < 1024) {
			if(labelStyle.font != allFontsToGame.arial[9]) {
				currentTitleFont = allFontsToGame.arial[9 + increaseTitleFont];
				currentSubTitleFont = allFontsToGame.arial[9 + increaseSubTitleFont];
				currentFont = allFontsToGame.arial[9 + increaseFont];
			}
		}
		else if(screenHeight >= 1024) {
			if(labelStyle.font != allFontsToGame.arial[10]) {
				currentTitleFont = allFontsToGame.arial[10 + increaseTitleFont];
				currentSubTitleFont = allFontsToGame.arial[10 + increaseSubTitleFont];
				currentFont = allFontsToGame.arial[10 + increaseFont];
			}
			
		}
		
		// Button text shares the body font.
		labelTitleStyle.font = currentTitleFont;
		labelSubTitleStyle.font = currentSubTitleFont;
		labelStyle.font = currentFont;
		btnStyle.font = currentFont;
	}
	
	/// <summary>
	/// Expected credits: six titles, six subtitles and nineteen text entries, each list in display
	/// order. The interleaving of Add calls is only for reading, because each list is compared
	/// separately by index. The last text entry ends with a space, which the XML text must also
	/// contain.
	/// </summary>
	private void  MyCredits() {
		
		titleArray.Add("Universidad Ejemplo y Laboratorio Demo");
		subTitleArray.Add("Idea original, Concepto, Evaluación pedagógica y Difusión");
		textArray.Add("Ana Fuentes");
		textArray.Add("Carlos Rivas");
		textArray.Add("Daniela Soto");
		textArray.Add("Esteban Mora");
		textArray.Add("Fernanda Lagos");
		textArray.Add("Hugo Vera");
		textArray.Add("Helena Paz");
		textArray.Add("Iván Rojas");
		
		titleArray.Add("Desarrollado por Estudio Ejemplo");
		subTitleArray.Add("Diseño");
		textArray.Add("Julio Campos");
		subTitleArray.Add("Programación");
		textArray.Add("Karina Núñez");
		subTitleArray.Add("Arte 2D");
		textArray.Add("Lorenzo Díaz");
		subTitleArray.Add("Arte 3D");
		textArray.Add("Marta Silva");
		subTitleArray.Add("Animación");
		textArray.Add("Nicolás Vidal");
		
		titleArray.Add("Ilustraciones Cómic");
		textArray.Add("Olga Reyes");
		textArray.Add("Pedro Salas");
		
		titleArray.Add("Colaboradores");
		textArray.Add("Raúl Torres");
		textArray.Add("Liceo Los Aromos, Valle Alto");
		textArray.Add("Liceo Las Palmas, Cerro Azul");
		
		titleArray.Add("Music by Danosongs.com");
		
		titleArray.Add("FONDEF");
		textArray.Add("Desarrollado gracias al aporte del Fondo de Desarrollo Científico y Tecnológico FONDEF ");
		
	}
	
	private bool CheckMatching() {
		
		// Counts must match and every pair must be equal by ordinal string comparison. The loops
		// stop at the shorter list, so a count mismatch cannot index past either array.
		bool match = true;
		
		if(title.Length != titleArray.Count) {
			match = false;
		}
		if(subTitle.Length != subTitleArray.Count) {
			match = false;
		}
		if(text.Length != textArray.Count) {
			match = false;
		}
		
		for(int i = 0; i < titleArray.Count && i < title.Length; i++) {
			if(titleArray[i].ToString() != title[i]) {
				match = false;
			}
		}
		for(int i = 0; i < subTitleArray.Count && i < subTitle.Length; i++) {
			if(subTitleArray[i].ToString() != subTitle[i]) {
				match = false;
			}
		}
		for(int i = 0; i < textArray.Count && i < text.Length; i++) {
			if(textArray[i].ToString() != text[i]) {
				match = false;
			}
		}
		

		return match;
		
	}
}
