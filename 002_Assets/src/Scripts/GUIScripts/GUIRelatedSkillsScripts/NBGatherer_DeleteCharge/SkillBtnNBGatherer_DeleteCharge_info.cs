/*
 * Shows a tooltip under the delete-charge skill button while the mouse is over it. The text comes
 * from the current language XML, and the font is taken from InfoLabelGUI.
 */
using UnityEngine;
using System.Xml;
using System.Xml.XPath;
using System.Globalization;

public class SkillBtnNBGatherer_DeleteCharge_info : MonoBehaviour {
	public GUIStyle infoLabelStyle;

	SkillBtnNBGatherer_DeleteCharge skillBtnNBGatherer_DeleteCharge;
	private InfoLabelGUI infoLabelGUI;
	Rect btnRectRelated;
	Rect infoRect;
	private float newLeft;
	private float newTop;
	private float newWidth;
	private float newHeight;
	private float width = 120;
	private float height = 20;
	private SelbevelLanguage currentLanguage;
	private	bool		langLoaded;
	private XmlNode		infoNode;
	private string		xmlTree;
	private string 		info;
	private Camera mainCamera;
	
	
	void Start () {
		mainCamera = Camera.mainCamera;
		// Needs SkillBtnNBGatherer_DeleteCharge on the same GameObject; its buttonRect, onMouse
		// and onScreen drive this label.
		skillBtnNBGatherer_DeleteCharge = gameObject.GetComponent (typeof(SkillBtnNBGatherer_DeleteCharge)) as SkillBtnNBGatherer_DeleteCharge;
		infoLabelGUI = GameObject.Find ("GUICommonInfo").GetComponent (typeof(InfoLabelGUI)) as InfoLabelGUI;
		infoLabelStyle.wordWrap = true;
		infoLabelStyle.clipping = TextClipping.Clip;
		infoLabelStyle.normal.textColor = Color.white;
		infoLabelStyle.alignment = TextAnchor.UpperLeft;
		xmlTree = "selbevel_language/info_skills/deletecharge/lang";
	}

	void Update(){
		infoLabelStyle.font = infoLabelGUI.currentFont;
		btnRectRelated = skillBtnNBGatherer_DeleteCharge.buttonRect;
		UpdateOnScreenChanged ();
		CheckLanguage ();
	}

	private void UpdateOnScreenChanged(){
		// The tooltip sits 5 base units left of the button's left edge and 2 below its bottom,
		// sized 120x20 base units; all values are scaled by pixelHeight /
		// GUIBaseResolution.HEIGHT.
		newLeft = btnRectRelated.xMin - 5 * mainCamera.pixelHeight / GUIBaseResolution.HEIGHT;
		newTop = btnRectRelated.yMax + 2 * mainCamera.pixelHeight / GUIBaseResolution.HEIGHT;
		newWidth = width * mainCamera.pixelHeight / GUIBaseResolution.HEIGHT;
		newHeight = height * mainCamera.pixelHeight / GUIBaseResolution.HEIGHT;
		infoRect = new Rect(newLeft, newTop, newWidth, newHeight);
	}
	
	void OnGUI(){
		if(!GUIProperties.ON_SCREEN){return;}
		// Depth -2 draws the tooltip above the button, which uses depth -1.
		GUI.depth = -2;
		if(skillBtnNBGatherer_DeleteCharge.onMouse && skillBtnNBGatherer_DeleteCharge.onScreen){
			GUI.Label(infoRect, info, infoLabelStyle);
		}
	}
	
	private void CheckLanguage(){
		// The first call records the language, the second loads the text, and later calls reload
		// it whenever SelbevelLanguages.currentLang changes.
		if(currentLanguage == SelbevelLanguage.none){currentLanguage = SelbevelLanguages.currentLang;}
		else if(currentLanguage != SelbevelLanguage.none && !langLoaded){ActualiceData(); langLoaded = true;}
		if(langLoaded && currentLanguage != SelbevelLanguages.currentLang){ActualiceData();currentLanguage = SelbevelLanguages.currentLang;}
	}

	private void ActualiceData(){
		infoNode = SelbevelLanguages.lang_current.SelectSingleNode(xmlTree);
		// xmlTree already points at the lang node, so its InnerText is the tooltip text itself.
		info = infoNode.InnerText.ToString (CultureInfo.InvariantCulture);
	}
}
