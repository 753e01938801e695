/*
 * Shows a localized on-screen quest checklist: a title row plus one row per objective, each row
 * switching from its stringQuest_a text in white to its stringQuest_b text in green once its
 * matching input event arrives. Start resolves every name to an XPath into the language document
 * and disables the component. HandlerEvent turns it on. Update then recomputes layout and styles
 * each frame and, through CheckNodeInfoLang, reloads the text whenever the language changes, while
 * OnGUI draws the rows. Once every row is done, CheckAllTriggers waits two seconds, hides the list
 * and invokes output, resetting the state when loop is set.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Xml;
using System;

public class GL_MessageQuests : GameLogic {
	
	//VARIABLES PUBLICAS
	public string titleQuest; //debe ser string para el idioma y que lo pueda editar el level designer
	public string[] stringQuest_a;
	public string[] stringQuest_b;
	public string[] inputsQuest;
	public string output_onsomequestdone;
	public string[] input_selfDestruct;
	
	//VARIABLES PRIVADAS
	private bool[] inputsQuestTrigger;
	private bool showGUI;
	private bool allIsTrue;
	private GUIStyle unfinishedSty = new GUIStyle();
	private GUIStyle finishedSty = new GUIStyle();
	private GUIStyle blackFontsSty = new GUIStyle();
	private InfoLabelGUI infoLabelGUI;
	private float newLeft;
	private float newTop;
	private float newWidth;
	private float newHeight;
	private float currentWidth;
	private float currentHeight;
	
	//VARIABLES PRIVADAS - IDIOMAS
	private SelbevelLanguage currentLanguage;
	/// <summary>
	/// Set once the localized strings have been read for the first time; from then on, only a
	/// language change causes a reload.
	/// </summary>
	private bool nodeLoaded;
	private bool nodeEncountered;
	private XmlNode infoNodeParent;
	private string xmlTreeParent;
	private XmlNode infoNode_t;
	private string xmlTree_t;
	private string quest_t;
	private XmlNode[] infoNode_a;
	private XmlNode[] infoNode_b;
	private string[] xmlTree_a;
	private string[] xmlTree_b;
	private string[] quest_a;
	private string[] quest_b;

	//VARIABLES PRIVADAS - DIMENSIONES RES.
	private Camera mainCamera;
	/// <summary>
	/// Ratio of the camera's pixel height to the base GUI height, so every offset and padding
	/// scales with resolution.
	/// </summary>
	float reasonScr;

	//VARIABLES PRIVADAS - OTROS
	private LogicLevel logicLevel;

	//Metodo generico de entrada al scrip, "eventInput" provendra de otro scrip ("output" de otro scrip ej: GL_OPERAND output "a" = GL_MessageQuests input "a")
	public void HandlerEvent(string eventInput)
	{
		// active_gl blocks a second activation until CheckAllTriggers clears it under loop.
		if(eventInput == input && !active_gl){ //¿this.input = eventInput(methodName) si es q la instruccion no esta activa
			
			enabled = true;
			showGUI = true;
			active_gl = true;
		}
	}
	
	public void HandlerEvent_inputsQuests(string eventInput)
	{
		for(int a=0;a<inputsQuest.Length;a++){
			// Entry a of inputsQuest drives row a of the checklist, and matches are ignored while
			// the list is hidden.
			if(eventInput == inputsQuest[a] && showGUI){
				inputsQuestTrigger[a] = true;
				// Started on every match, the coroutine ends at once unless every row is now done.
				StartCoroutine(CheckAllTriggers());
				// Fires on each matching event, even for a row that is already done.
				logicLevel.dLOGIC_GAME.Invoke(output_onsomequestdone);
			}
		}
	}
	
	public void HandlerEvent_selfDestruct(string eventInput)
	{
		for(int a=0;a<input_selfDestruct.Length;a++){
			if(eventInput == input_selfDestruct[a] && showGUI){
				// Hides and disables the list but leaves active_gl set, so HandlerEvent cannot
				// show it again.
				showGUI = false; 
				enabled = false;	
				break;
			}
		}
	}
	
	// Use this for initialization
	void Start () {
		logicLevel = GameObject.Find("LogicLevelGO").GetComponent(typeof(LogicLevel)) as LogicLevel;
		infoNode_a = new XmlNode[stringQuest_a.Length];
		xmlTree_a = new string[stringQuest_a.Length];
		quest_a = new string[stringQuest_a.Length];
		infoNode_b = new XmlNode[stringQuest_b.Length];
		xmlTree_b = new string[stringQuest_b.Length];
		quest_b = new string[stringQuest_b.Length];
		// One flag per stringQuest_a row; OnGUI also reads quest_b at the same indices, so
		// stringQuest_b is expected to have at least as many entries.
		inputsQuestTrigger = new bool[stringQuest_a.Length];
		initGUIproperties();
		xmlTreeParent = "selbevel_language/objetives";
		infoNodeParent = SelbevelLanguages.lang_current.SelectSingleNode(xmlTreeParent);
		SearchXmlTree();
		// Keeps Update and OnGUI from running until HandlerEvent enables the component.
		enabled = false;
	}
	
	// Update is called once per frame
	void Update () {
		// For example, a ratio of 1.5 gives each style a padding of Mathf.Round(1.5) = 2 pixels.
		reasonScr = mainCamera.pixelHeight/GUIBaseResolution.HEIGHT;
		newWidth = infoLabelGUI.newWidth*2;
		newHeight = infoLabelGUI.newHeight/8;
		
		// Mode 0 uses scaled fixed coordinates, while modes 1 and 2 anchor the block 30 scaled
		// units from the right edge and 260 from the bottom. Any other value leaves the previous
		// position.
		if(MasterGame.QUESTSDIALOGS_ALIGN == 0){
			newLeft = MasterGame.X_MIN_QUESTSDIALOGS*reasonScr;
			newTop = MasterGame.Y_MIN_QUESTSDIALOGS*reasonScr;
		}
		else if(MasterGame.QUESTSDIALOGS_ALIGN == 1){
			newLeft = mainCamera.pixelWidth - (30*reasonScr+newWidth);
			newTop = mainCamera.pixelHeight - (260*reasonScr+newHeight);
		}
		else if(MasterGame.QUESTSDIALOGS_ALIGN == 2){
			newLeft = mainCamera.pixelWidth - (30*reasonScr+newWidth);
			newTop = mainCamera.pixelHeight - (260*reasonScr+newHeight);
		}
		
		
		unfinishedSty.padding.bottom = Convert.ToInt32(Mathf.Round(1*reasonScr));
		unfinishedSty.padding.top = Convert.ToInt32(Mathf.Round(1*reasonScr));
		unfinishedSty.padding.left = Convert.ToInt32(Mathf.Round(1*reasonScr));
		unfinishedSty.padding.right = Convert.ToInt32(Mathf.Round(1*reasonScr));
		// All three styles get the same padding, so the shadow copy lines up with the colored
		// text.
		finishedSty.padding = unfinishedSty.padding;
		blackFontsSty.padding = unfinishedSty.padding;
		unfinishedSty.font = infoLabelGUI.currentFont;
		finishedSty.font = infoLabelGUI.currentFont;
		blackFontsSty.font = infoLabelGUI.currentFont;
		if(MasterGame.QUESTSDIALOGS_ALIGN == 0){
			unfinishedSty.alignment = TextAnchor.MiddleLeft;
			finishedSty.alignment = TextAnchor.MiddleLeft;
			blackFontsSty.alignment = TextAnchor.MiddleLeft;
		}
		else if(MasterGame.QUESTSDIALOGS_ALIGN == 1){
			unfinishedSty.alignment = TextAnchor.MiddleCenter;
			finishedSty.alignment = TextAnchor.MiddleCenter;
			blackFontsSty.alignment = TextAnchor.MiddleCenter;
		}
		else if(MasterGame.QUESTSDIALOGS_ALIGN == 2){
			unfinishedSty.alignment = TextAnchor.MiddleRight;
			finishedSty.alignment = TextAnchor.MiddleRight;
			blackFontsSty.alignment = TextAnchor.MiddleRight;
		}
		
		// Set at the end of SearchXmlTree, so text loading never runs before the paths exist.
		if(nodeEncountered){
			CheckNodeInfoLang();
		}
	}
	
	void OnGUI(){
		
		// Checked before showGUI, so the global switch hides the checklist even while it is
		// active.
		if(!GUIProperties.QUESTS_ON_SCREEN) return;
		
		GUI.depth = -1;
		if(!showGUI) return;
		
		if(!allIsTrue){
			// Each row is drawn twice: first a black copy shifted one pixel up and left as a
			// shadow, then the colored text on top. The title shows in green once every row is
			// done.
			Rect questBordersLabel = new Rect(newLeft-1, newTop+newHeight*(0)-1, newWidth, newHeight);
			GUI.Label(questBordersLabel,quest_t,blackFontsSty);
			Rect questLabel = new Rect(newLeft, newTop+newHeight*(0), newWidth, newHeight);
			GUI.Label(questLabel,quest_t,unfinishedSty);
		}
		else{
			Rect questBordersLabel = new Rect(newLeft-1, newTop+newHeight*(0)-1, newWidth, newHeight);
			GUI.Label(questBordersLabel,quest_t,blackFontsSty);
			Rect questLabel = new Rect(newLeft, newTop+newHeight*(0), newWidth, newHeight);
			GUI.Label(questLabel,quest_t,finishedSty);
		}
		
		// Row 0 holds the title, so objective a sits at newTop + newHeight*(a+1).
		for(int a=0;a<stringQuest_a.Length;a++){
			if(!inputsQuestTrigger[a]){
				Rect questBordersLabel = new Rect(newLeft-1, newTop+newHeight*(a+1)-1, newWidth, newHeight);
				GUI.Label(questBordersLabel,quest_a[a],blackFontsSty);
				Rect questLabel = new Rect(newLeft, newTop+newHeight*(a+1), newWidth, newHeight);
				GUI.Label(questLabel,quest_a[a],unfinishedSty);
			}
			else{
				Rect questBordersLabel = new Rect(newLeft-1, newTop+newHeight*(a+1)-1, newWidth, newHeight);
				GUI.Label(questBordersLabel,quest_b[a],blackFontsSty);
				Rect questLabel = new Rect(newLeft, newTop+newHeight*(a+1), newWidth, newHeight);
				GUI.Label(questLabel,quest_b[a],finishedSty);
			}
		}
	}
	
	IEnumerator CheckAllTriggers(){ //coroutine que comprueba si todos los inputs estan a true
		
		// With no rows, allIsTrue stays true and the list completes on the first call.
		allIsTrue = true;
		for(int a=0;a<stringQuest_a.Length;a++){
			if(!inputsQuestTrigger[a]){
				allIsTrue = false;
				break;
			}
		}
		if(allIsTrue){
			// The green completed state stays visible for two seconds before the list is hidden.
			yield return new WaitForSeconds(2);
			showGUI = false;
			if((output != "")||(output != " ")||(output != "  ")) logicLevel.dLOGIC_GAME.Invoke(output);
			// Resetting the flags, allIsTrue and active_gl lets a later HandlerEvent show the list
			// again with every row unfinished. The component stays enabled.
			if(loop){
				active_gl = false;
				allIsTrue = false;
				Array.Clear(inputsQuestTrigger, 0, inputsQuestTrigger.Length);
			}
		}
	}
	
	private void initGUIproperties(){
		
		mainCamera = Camera.mainCamera;
		infoLabelGUI = GameObject.Find("GUICommonInfo").GetComponent(typeof(InfoLabelGUI)) as InfoLabelGUI;
		
		unfinishedSty.wordWrap = true;
		unfinishedSty.clipping = TextClipping.Overflow;
		unfinishedSty.normal.textColor = Color.white;
		unfinishedSty.alignment = TextAnchor.UpperLeft;
		finishedSty.wordWrap = true;
		finishedSty.clipping = TextClipping.Overflow;
		finishedSty.normal.textColor = Color.green;
		finishedSty.alignment = TextAnchor.UpperLeft;
		blackFontsSty.wordWrap = true;
		blackFontsSty.clipping = TextClipping.Overflow;
		blackFontsSty.normal.textColor = Color.black;
		blackFontsSty.alignment = TextAnchor.UpperLeft;
		
	}
	
	private void SearchXmlTree()
	{
		XmlNode nodeQuest = infoNodeParent.SelectSingleNode("quests");
		XmlNode nodeTitle = infoNodeParent.SelectSingleNode("titles");
		int lenQuest = nodeQuest.ChildNodes.Count; 
		int lenTitle = nodeTitle.ChildNodes.Count;
		string nombre = "";
		XmlNode child;
		
		for (int e=0;e<lenTitle;e++){
			
			// XPath positions start at 1, hence e+1. The first title whose name matches wins.
			child = nodeTitle.SelectSingleNode("title["+(e+1)+"]/name");
			if(child != null)
			{
				nombre = child.InnerText.ToString(System.Globalization.CultureInfo.InvariantCulture);
				
				if(nombre == titleQuest){ //encontrado
					
					// Stores a path rather than a node, so ActualiceNode can resolve it against
					// whichever language document is current.
					xmlTree_t = xmlTreeParent+"/titles/title["+(e+1)+"]";
					break;
				}
			}
		}
		
		// Each name is looked up separately, so a quest name not found leaves its path null.
		for(int b=0;b<stringQuest_a.Length;b++){
			for (int a=0;a<lenQuest;a++){
			
				child = nodeQuest.SelectSingleNode("quest["+(a+1)+"]/name");
				if(child != null)
				{
					nombre = child.InnerText.ToString(System.Globalization.CultureInfo.InvariantCulture);
				
					if(nombre == stringQuest_a[b]){ //encontrado
					
						xmlTree_a[b] = xmlTreeParent+"/quests/quest["+(a+1)+"]";
						break;
					}
				}
			}
		}
		
		for(int b=0;b<stringQuest_b.Length;b++){
			for (int a=0;a<lenQuest;a++){
			
				child = nodeQuest.SelectSingleNode("quest["+(a+1)+"]/name");
				if(child != null)
				{
					nombre = child.InnerText.ToString(System.Globalization.CultureInfo.InvariantCulture);
				
					if(nombre == stringQuest_b[b]){ //encontrado
					
						xmlTree_b[b] = xmlTreeParent+"/quests/quest["+(a+1)+"]";
						break;
					}
				}
			}
		}
		
		nodeEncountered = true;
		
	}
	
	private void CheckNodeInfoLang()
	{
		// First frame: record the current language. Next frame: load the text once. After that:
		// reload only when SelbevelLanguages.currentLang differs from the recorded value, then
		// record the new language.
		if(currentLanguage == SelbevelLanguage.none){
			currentLanguage = SelbevelLanguages.currentLang;
		}
		else if(currentLanguage != SelbevelLanguage.none && !nodeLoaded){
			ActualiceNode();
			nodeLoaded = true;
		}
		if(nodeLoaded && (currentLanguage != SelbevelLanguages.currentLang)){
			ActualiceNode();
			currentLanguage = SelbevelLanguages.currentLang;
		}
	}
	
	private void ActualiceNode(){
		
		// Reads the "lang" child of each stored path. Non-empty quest texts get a "- " bullet
		// prefix, while empty ones stay blank.
		infoNode_t = SelbevelLanguages.lang_current.SelectSingleNode(xmlTree_t);
		quest_t = infoNode_t.SelectSingleNode("lang").InnerText.ToString(System.Globalization.CultureInfo.InvariantCulture);
		for(int a=0;a<stringQuest_a.Length;a++){
			infoNode_a[a] = SelbevelLanguages.lang_current.SelectSingleNode(xmlTree_a[a]);
			quest_a[a] = infoNode_a[a].SelectSingleNode("lang").InnerText.ToString(System.Globalization.CultureInfo.InvariantCulture);
			if(quest_a[a] != "") quest_a[a] = "- "+quest_a[a];
		}
		for(int a=0;a<stringQuest_b.Length;a++){
			infoNode_b[a] = SelbevelLanguages.lang_current.SelectSingleNode(xmlTree_b[a]);
			quest_b[a] = infoNode_b[a].SelectSingleNode("lang").InnerText.ToString(System.Globalization.CultureInfo.InvariantCulture);
			if(quest_b[a] != "") quest_b[a] = "- "+quest_b[a];
		}
	}
}
