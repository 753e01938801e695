/*
 * Shows a localized antibiotic-skill description next to its button while the pointer hovers over
 * it. Start binds the sibling SkillBtnNBHunter_Antibiotico and the shared InfoLabelGUI and styles
 * the label. Each frame Update copies the button rect and font, calls UpdateOnScreenChanged and
 * refreshes the text when the language changes. OnGUI draws the label only while the button
 * reports both onMouse and onScreen.
 */
using UnityEngine;
using System.Xml;
using System.Globalization;

public partial class SkillBtnNBHunter_Antibiotico_info : MonoBehaviour {

	//VARS
	
	private float width = 140;
	private float height = 20;
	
	
	private float newLeft;
	private float newTop;
	private float newWidth;
	private float newHeight;
	
	public GUIStyle infoLabelStyle;
	
	//rects
	private SkillBtnNBHunter_Antibiotico skillBtnNBHunter_Antibiotico;
	private InfoLabelGUI infoLabelGUI;
	private Rect btnRectRelated;	
	private Rect infoRect;
	
	//*** language
	private SelbevelLanguage currentLanguage;
	private bool langLoaded = false;
	private XmlNode infoNode;
	private string xmlTree;
	private string info;
	//***
	
	private Camera mainCamera;

	
	// START
	
	void Start () {
		
		mainCamera = Camera.mainCamera;
		
		// Expects the button component on this same GameObject; its fields are read every frame
		// without a null check.
		skillBtnNBHunter_Antibiotico = gameObject.GetComponent(typeof(SkillBtnNBHunter_Antibiotico)) as SkillBtnNBHunter_Antibiotico;
		infoLabelGUI = GameObject.Find("GUICommonInfo").GetComponent(typeof(InfoLabelGUI)) as InfoLabelGUI;
		
		//SET GUI_STYLE
		infoLabelStyle.wordWrap = true;
		infoLabelStyle.clipping = TextClipping.Clip;
		infoLabelStyle.normal.textColor = Color.white;
		infoLabelStyle.alignment = TextAnchor.UpperLeft;
		
		//Language
		xmlTree = "selbevel_language/info_skills/antibiotic/lang";
	
	}
	
	// UPDATE
	
	void Update () {
		
		infoLabelStyle.font = infoLabelGUI.currentFont;
		
		// Copied each frame so the label tracks the button's current rect.
		btnRectRelated = skillBtnNBHunter_Antibiotico.buttonRect;

		
		UpdateOnScreenChanged();

		
		CheckLanguage();
		
		
	}
	
	
	
	
	// ON GUI
	
	void OnGUI(){
		
		if(!GUIProperties.ON_SCREEN){			
			return;
		}
		
		
	
		// At -2 the label draws in front of the button at depth -1.
		GUI.depth = -2;
		
		if(skillBtnNBHunter_Antibiotico.onMouse && skillBtnNBHunter_Antibiotico.onScreen){
			GUI.Label(infoRect,info,infoLabelStyle);

		}
			
	}
	
	
	
	
	/// <summary>
	/// While currentLanguage equals NotSet, it adopts the global language. The following call loads
	/// the text once, and afterwards a change of SelbevelLanguages.currentLang triggers a reload.
	/// For example, English is stored in frame 1 and loaded in frame 2, and a switch to French
	/// reloads once.
	/// </summary>
	void CheckLanguage(){
		if(currentLanguage == SelbevelLanguage.NotSet){
			currentLanguage = SelbevelLanguages.currentLang;
		}else if(currentLanguage != SelbevelLanguage.NotSet && !langLoaded){
			ActualiceData();
			langLoaded = true;
		}
		if(langLoaded){
			if(currentLanguage != SelbevelLanguages.currentLang){
				ActualiceData();
				currentLanguage = SelbevelLanguages.currentLang;
			}
		}
	}
		
	
	void ActualiceData(){

		// This lookup throws if the path has no node in lang_current, since SelectSingleNode then
		// returns null.
		infoNode = SelbevelLanguages.lang_current.SelectSingleNode(xmlTree);
		info = infoNode.InnerText.ToString(CultureInfo.InvariantCulture);
		
	}
	
	
	
}
