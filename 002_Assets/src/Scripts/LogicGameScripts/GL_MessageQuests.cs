// 2013.04.24.1.0
using UnityEngine;
using System;
using System.Xml;
using System.Collections;
using System.Globalization;
using System.Collections.Generic;

public class GL_MessageQuests : GameLogic
{
	/// <summary>
	/// Matched against each title/name text in the language document's objetives/titles section to
	/// find the title row of this quest panel.
	/// </summary>
	public string titleQuest;
	
	/// <summary>
	/// Names of the subquest entries shown while pending; stringQuest_b holds the ones shown once
	/// done, and OnGUI indexes it with the same j, so it must be at least as long as this array.
	/// </summary>
	public string[] stringQuest_a;
	public string[] stringQuest_b;
	/// <summary>
	/// Event names that complete subquests; each index j sets inputsQuestTrigger[j], which is sized
	/// from stringQuest_a, so this array must not be longer than stringQuest_a.
	/// </summary>
	public string[] inputsQuest;
	public string output_onsomequestdone;
	public string[] input_selfDestruct;
	
	/// <summary>
	/// One done flag per stringQuest_a entry, allocated in Start and all cleared again by a looping
	/// completion.
	/// </summary>
	private bool[] inputsQuestTrigger;
	
	private bool showGUI = false;
	/// <summary>
	/// True once every flag is set; it switches the title row to the green style until a looping
	/// completion clears it.
	/// </summary>
	private bool allIsTrue = false;
	
	InfoLabelGUI infoLabelGUI;
	
	float newLeft = 0f;
	float newTop = 0f;
	float newWidth = 0f;
	float newHeight = 0f;

	float currentWidth = 0f; 
	float currentHeight = 0f;
	
	/// <summary>
	/// The language the texts were last loaded for; it starts as none, which CheckNodeInfoLang
	/// treats as not yet recorded.
	/// </summary>
	SelbevelLanguage currentLanguage;
	bool nodeLoaded = false;
	/// <summary>
	/// Set at the end of SearchXmlTree; until then Update does not try to load any text.
	/// </summary>
	bool nodeEncountered = false;
	XmlNode infoNodeParent;
	/// <summary>
	/// XPath strings rather than nodes are kept, so ActualiceNode can resolve them again in
	/// whichever document lang_current holds after a language change.
	/// </summary>
	string xmlTreeParent;
	XmlNode infoNode_t;
	string xmlTree_t;
	string quest_t;
	
	XmlNode[] infoNode_a;
	XmlNode[] infoNode_b;
	string[] xmlTree_a;
	string[] xmlTree_b;
	string[] quest_a;
	string[] quest_b;
	
	Camera mainCamera;

	/// <summary>
	/// Ratio of the camera's pixel height to GUIBaseResolution.HEIGHT, used to scale offsets and
	/// padding to the screen.
	/// </summary>
	float reasonScr = 0f;
	
	LogicLevel logicLevel;
	
	GUIStyle unfinishedSty = new GUIStyle();
	GUIStyle finishedSty = new GUIStyle();
	GUIStyle blackFontsSty = new GUIStyle();
	
	/// <summary>
	/// Opens the panel once per activation, and enabling the component lets Update and OnGUI run
	/// again after Start disabled it; while active_gl stays true, further matches are ignored.
	/// </summary>
	public void HandlerEvent(string eventInput)
	{
		if(eventInput == this.input && !active_gl)
		{
			this.enabled = true;
			showGUI = true;
			active_gl = true;
		}
	}
	
	/// <summary>
	/// Each match sets the flag, starts a completion check and emits output_onsomequestdone, even
	/// if that subquest was already done; inputs are ignored while the panel is hidden.
	/// </summary>
	public void HandlerEvent_inputsQuests(string eventInput)
	{
		for(int j=0; j < this.inputsQuest.Length; j ++)
		{
			if(eventInput == this.inputsQuest[j] && showGUI)
			{
				inputsQuestTrigger[j] = true;
				StartCoroutine(CheckAllTriggers());
				logicLevel.dLOGIC_GAME(output_onsomequestdone);
			}
		}
	}
	
	/// <summary>
	/// Hides and disables the panel but leaves active_gl set, so HandlerEvent cannot reopen it
	/// afterwards.
	/// </summary>
	public void HandlerEvent_selfDestruct(string eventInput)
	{
		for(int j=0; j < this.input_selfDestruct.Length; j ++)
		{
			if(eventInput == this.input_selfDestruct[j] && showGUI)
			{
				this.showGUI = false;
				this.enabled = false;
				break;
			}
		}
	}
	
	/// <summary>
	/// Allocates the per-entry arrays, turns quest names into XML paths, then disables itself so
	/// nothing is drawn until HandlerEvent enables it.
	/// </summary>
	void Start()
	{
		logicLevel = GameObject.Find("LogicLevelGO").GetComponent(typeof(LogicLevel)) as LogicLevel;
		
		infoNode_a = new XmlNode[stringQuest_a.Length];
		xmlTree_a = new string[stringQuest_a.Length];
		quest_a = new string[stringQuest_a.Length];

		infoNode_b = new XmlNode[stringQuest_b.Length];
		xmlTree_b = new string[stringQuest_b.Length];
		quest_b = new string[stringQuest_b.Length];
		
		inputsQuestTrigger = new bool[stringQuest_a.Length];
		
		this.initGUIproperties();
		
		xmlTreeParent = "selbevel_language/objetives";
		
		// The objetives node of the current language document; SearchXmlTree reads its quests and
		// titles children.
		infoNodeParent = SelbevelLanguages.lang_current.SelectSingleNode(xmlTreeParent);
			
		(this).SearchXmlTree();
		
		// The texts are loaded later by Update, so they stay empty until the component is enabled.
		this.enabled = false;
	}
	
	void Update()
	{
		reasonScr = mainCamera.pixelHeight / GUIBaseResolution.HEIGHT;
		
		// The panel is twice as wide as the info label, and each row is one eighth of its height.
		newWidth = this.infoLabelGUI.newWidth * 2;
		newHeight = this.infoLabelGUI.newHeight / 8;
		
		// Mode 0 offsets the panel from the top-left corner; modes 1 and 2 both anchor it from the
		// bottom-right and differ only in the text alignment set below.
		if(MasterGame.QUESTSDIALOGS_ALIGN == 0)
		{
			newLeft = MasterGame.X_MIN_QUESTSDIALOGS * reasonScr;
			newTop = MasterGame.Y_MIN_QUESTSDIALOGS  * reasonScr;
		}
		else if(MasterGame.QUESTSDIALOGS_ALIGN == 1)
		{
			newLeft = mainCamera.pixelWidth - (MasterGame.X_MIN_QUESTSDIALOGS  * reasonScr + newWidth);
			newTop = mainCamera.pixelHeight - (MasterGame.Y_MIN_QUESTSDIALOGS  * reasonScr + newHeight);
		}
		else if(MasterGame.QUESTSDIALOGS_ALIGN == 2)
		{
			newLeft = mainCamera.pixelWidth - (MasterGame.X_MIN_QUESTSDIALOGS  * reasonScr + newWidth);
			newTop = mainCamera.pixelHeight - (MasterGame.Y_MIN_QUESTSDIALOGS  * reasonScr + newHeight);
		}
		
		// The one-pixel padding is scaled and rounded; for example, a reasonScr of 1.5 gives
		// Mathf.Round(1.5) = 2 pixels on each side.
		unfinishedSty.padding.bottom = Convert.ToInt32(Mathf.Round(1 * reasonScr));
		unfinishedSty.padding.top = Convert.ToInt32(Mathf.Round(1 * reasonScr));
		unfinishedSty.padding.left = Convert.ToInt32(Mathf.Round(1 * reasonScr));
		unfinishedSty.padding.right = Convert.ToInt32(Mathf.Round(1 * reasonScr));
		
		finishedSty.padding = unfinishedSty.padding;
		blackFontsSty.padding = unfinishedSty.padding;
		
		unfinishedSty.font = infoLabelGUI.currentFont;
		finishedSty.font = infoLabelGUI.currentFont;
		blackFontsSty.font = infoLabelGUI.currentFont;
		
		if(MasterGame.QUESTSDIALOGS_ALIGN == 0)
		{
			unfinishedSty.alignment = TextAnchor.MiddleLeft;
			finishedSty.alignment = TextAnchor.MiddleLeft;
			blackFontsSty.alignment = TextAnchor.MiddleLeft;
		}
		else if(MasterGame.QUESTSDIALOGS_ALIGN == 1)
		{
			unfinishedSty.alignment = TextAnchor.MiddleCenter;
			finishedSty.alignment = TextAnchor.MiddleCenter;
			blackFontsSty.alignment = TextAnchor.MiddleCenter;
		}
		else if(MasterGame.QUESTSDIALOGS_ALIGN == 2)
		{
			unfinishedSty.alignment = TextAnchor.MiddleRight;
			finishedSty.alignment = TextAnchor.MiddleRight;
			blackFontsSty.alignment = TextAnchor.MiddleRight;
		}
		
		
		// CheckNodeInfoLang needs several Update calls after enabling before the texts appear, so
		// the first drawn frame can show empty labels.
		if(nodeEncountered == true)
		{
			this.CheckNodeInfoLang();
		}
	}
	
	void OnGUI()
	{
		// A global switch hides every quest panel, checked before this panel's own state.
		if(!GUIProperties.QUESTS_ON_SCREEN)
			return;
		
		// A depth of -1 draws these labels above GUI drawn at higher depth values.
		GUI.depth = -1;
		
		if(showGUI == false)
			return;

		// Row 0 is the title; each label is drawn first in black, one pixel up and left, as a
		// shadow, and then in colour on top.
		if(allIsTrue == false)
		{
			GUI.Label(new Rect( (newLeft - 1), (newTop + newHeight * 0 - 1) , newWidth, newHeight), quest_t, blackFontsSty);
			GUI.Label(new Rect( (newLeft), (newTop + newHeight * 0) , newWidth, newHeight), quest_t, unfinishedSty);
		}
		else
		{
			GUI.Label(new Rect( (newLeft - 1), (newTop + newHeight * 0 - 1) , newWidth, newHeight), quest_t, blackFontsSty);
			GUI.Label(new Rect( (newLeft), (newTop + newHeight * 0) , newWidth, newHeight), quest_t, finishedSty);
		}
		
		// Subquest j goes in row j + 1; for example, j = 0 sits at newTop + newHeight and shows
		// quest_a in white while pending, or quest_b in green once done.
		for(int j=0; j < this.stringQuest_a.Length; j ++)
		{
			if(inputsQuestTrigger[j] == false)
			{
				GUI.Label(new Rect((newLeft - 1), (newTop + newHeight * (j+1) - 1) , newWidth, newHeight), quest_a[j], blackFontsSty);
				GUI.Label(new Rect((newLeft), (newTop + newHeight * (j+1)) , newWidth, newHeight), quest_a[j], unfinishedSty);
			}
			else
			{
				GUI.Label(new Rect((newLeft - 1), (newTop + newHeight * (j+1) - 1) , newWidth, newHeight), quest_b[j], blackFontsSty);
				GUI.Label(new Rect((newLeft), (newTop + newHeight * (j+1)) , newWidth, newHeight), quest_b[j], finishedSty);
			}
		}
	}
	
	/// <summary>
	/// Checks every flag; only when all are set does it wait 2 seconds, hide the panel and emit
	/// output, and with loop it also clears active_gl and the flags so the input can restart the
	/// quest.
	/// </summary>
	IEnumerator CheckAllTriggers()
	{
		bool probablyTrue = true;
		
		for(int j=0; j < this.stringQuest_a.Length; j ++)
		{
			if(inputsQuestTrigger[j] == false)
			{
				probablyTrue = false;
				break;
			}
		}
		
		allIsTrue = probablyTrue;
		
		if(allIsTrue)
		{
			yield return new WaitForSeconds(2);
			
			showGUI = false; // Clears quest

			// Output names that are empty or only one or two spaces mean no event is sent.
			if(output != string.Empty && output != " " && output != "  " )
			{
				logicLevel.dLOGIC_GAME(output);
			}
			
			if(loop)
			{
				active_gl= false;
				allIsTrue = false;
				Array.Clear(inputsQuestTrigger, 0, inputsQuestTrigger.Length);
			}
		}
	}
	
	/// <summary>
	/// Finds the camera and the InfoLabelGUI that supply size and font each Update, and sets text
	/// colours white, green and black; the alignment set here is replaced in Update for modes 0 to
	/// 2.
	/// </summary>
	void initGUIproperties()
	{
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
	
	/// <summary>
	/// Scans positions 1 to n with XPath predicates and keeps the first name match as a path; for
	/// example, a match at i = 2 gives selbevel_language/objetives/quests/quest[3]. Names with no
	/// match leave a null path.
	/// </summary>
	void SearchXmlTree()
	{
		XmlNode infoNodeParent_a = infoNodeParent.SelectSingleNode("quests");
		XmlNode infoNodeParent_t = infoNodeParent.SelectSingleNode("titles");
		
		// ChildNodes.Count only bounds the scan; positions with no quest or title element return
		// null and are skipped.
		int sizePa = infoNodeParent_a.ChildNodes.Count;
		int sizePt = infoNodeParent_t.ChildNodes.Count;
		
		string nameNode = string.Empty;
		
		XmlNode searchName;
		
		for(int i=0; i < sizePt; i++)
		{
			searchName = infoNodeParent_t.SelectSingleNode("title[" + (i + 1) + "]/name");
			
			if(searchName != null)
			{
				nameNode = searchName.InnerText.ToString(CultureInfo.InvariantCulture);
				
				if(nameNode == titleQuest)
				{
					xmlTree_t = xmlTreeParent + "/titles/title[" + (i + 1) + "]"; 
					break;
				}
			}
		}
		
		for(int j=0; j < stringQuest_a.Length; j ++)
		{
			for(int i=0; i < sizePa; i++)
			{
				searchName = infoNodeParent_a.SelectSingleNode("quest[" + (i + 1) + "]/name");

				if(searchName != null)
				{
					nameNode = searchName.InnerText.ToString(CultureInfo.InvariantCulture);
					
					if(nameNode == stringQuest_a[j])
					{
						xmlTree_a[j] = xmlTreeParent + "/quests/quest[" + (i + 1) + "]"; 
						break;
					}
				}
			}
		}
		
		// The done-state names are looked up in the same quests section as the pending ones.
		for(int j=0; j < stringQuest_b.Length; j ++)
		{
			for(int i=0; i < sizePa; i++)
			{
				searchName = infoNodeParent_a.SelectSingleNode("quest[" + (i + 1) + "]/name");
				
				if(searchName != null)
				{
					nameNode = searchName.InnerText.ToString(CultureInfo.InvariantCulture);
					
					if(nameNode == stringQuest_b[j])
					{
						xmlTree_b[j] = xmlTreeParent + "/quests/quest[" + (i + 1) + "]"; 
						break;
					}
				}
			}
		}
		
		nodeEncountered = true;
	}
	
	/// <summary>
	/// Spread over Update calls: the first records the current language, the second loads the
	/// texts, and after that they reload whenever SelbevelLanguages.currentLang changes.
	/// </summary>
	void CheckNodeInfoLang()
	{	
		if(this.currentLanguage == SelbevelLanguage.none)
		{
			this.currentLanguage = SelbevelLanguages.currentLang;
		}
		else if(this.currentLanguage != SelbevelLanguage.none && nodeLoaded == false)
		{
			ActualiceNode();
			nodeLoaded = true;
		}
		
		if(nodeLoaded == true && this.currentLanguage != SelbevelLanguages.currentLang)
		{
			ActualiceNode();
			this.currentLanguage = SelbevelLanguages.currentLang;
		}
	}
	
	/// <summary>
	/// Resolves the stored paths in lang_current and reads each node's lang child; non-empty
	/// subquest texts get a bullet prefix, so "Find the key" becomes "- Find the key", while the
	/// title gets none.
	/// </summary>
	void ActualiceNode()
	{	
		infoNode_t = SelbevelLanguages.lang_current.SelectSingleNode(xmlTree_t);
		quest_t = infoNode_t.SelectSingleNode("lang").InnerText.ToString(CultureInfo.InvariantCulture);
		
		for(int j=0; j < this.stringQuest_a.Length; j ++)
		{
			
			infoNode_a[j] = SelbevelLanguages.lang_current.SelectSingleNode(xmlTree_a[j]);
			quest_a[j] = infoNode_a[j].SelectSingleNode("lang").InnerText.ToString(CultureInfo.InvariantCulture);
			
			if(quest_a[j] != string.Empty)
			{
				quest_a[j] = "- " + quest_a[j];
			}
		}
		
		for(int j=0; j < this.stringQuest_b.Length; j ++)
		{
			
			infoNode_b[j] = SelbevelLanguages.lang_current.SelectSingleNode(xmlTree_b[j]);
			quest_b[j] = infoNode_b[j].SelectSingleNode("lang").InnerText.ToString(CultureInfo.InvariantCulture);
			
			if(quest_b[j] != string.Empty)
			{
				quest_b[j] = "- " + quest_b[j];
			}
		}

	}
}
