/*
 * Shows a localised, word-wrapped description under the antibiotic skill button while the pointer
 * is over it. Each Update copies the shared font and the button's current rect, places the label
 * just below the button and checks for a language change. OnGUI draws the text only when the
 * sibling button reports both onMouse and onScreen.
 */
using UnityEngine;
using System.Xml;
using System.Globalization;

public class SkillBtnNBHunter_Antibiotico_info : MonoBehaviour {
	
	private SkillBtnNBHunter_Antibiotico skillBtnNBHunter_Antibiotico;
	private InfoLabelGUI infoLabelGUI;
	private Rect btnRectRelated;
	private Rect infoRect;
	private float newLeft, newTop, newWidth, newHeight;
	
	private SelbevelLanguage currentLanguage;
	private bool langLoaded;
	private XmlNode infoNode;
	private string xmlTree;
	private string info;
	private float width=140;
	private float height=20;
	
	public GUIStyle infoLabelStyle;
	private Camera mainCamera;
	
	void Start () 
	{
		mainCamera = Camera.mainCamera;
		// The button component must be on the same GameObject, because its rect and hover flags
		// are read every frame.
		skillBtnNBHunter_Antibiotico = gameObject.GetComponent(typeof(SkillBtnNBHunter_Antibiotico)) as SkillBtnNBHunter_Antibiotico;
		infoLabelGUI = GameObject.Find("GUICommonInfo").GetComponent(typeof(InfoLabelGUI)) as InfoLabelGUI;
		
		infoLabelStyle.wordWrap = true;
		infoLabelStyle.clipping = TextClipping.Clip;
		infoLabelStyle.normal.textColor = Color.white;
		infoLabelStyle.alignment = TextAnchor.UpperLeft;
		
		xmlTree = "selbevel_language/info_skills/antibiotic/lang";
	}
	
	void Update () 
	{
		infoLabelStyle.font = infoLabelGUI.currentFont;
		btnRectRelated = skillBtnNBHunter_Antibiotico.buttonRect;
		UpdateOnScreenChanged();
		CheckLanguage();
	}
	
	void UpdateOnScreenChanged()
	{
		// The label starts 5 base units left of the button and 2 below its bottom edge, both
		// scaled the same way as the button.
		newLeft = btnRectRelated.xMin - (5 * mainCamera.pixelHeight / GUIBaseResolution.HEIGHT);
		newTop = btnRectRelated.yMax + (2 * mainCamera.pixelHeight / GUIBaseResolution.HEIGHT);
		newWidth = width * mainCamera.pixelHeight / GUIBaseResolution.HEIGHT;
		newHeight = height * mainCamera.pixelHeight / GUIBaseResolution.HEIGHT;
		infoRect = new Rect(newLeft, newTop, newWidth, newHeight);
	}
	
	void OnGUI () 
	{
		if (!GUIProperties.ON_SCREEN) return;
		// Depth -2 draws the label above the buttons at -1.
		GUI.depth = -2;
		
		if(skillBtnNBHunter_Antibiotico.onMouse)
		if(skillBtnNBHunter_Antibiotico.onScreen)
			GUI.Label(infoRect, info, infoLabelStyle);
	}
	
	void CheckLanguage()
	{
		// The first call only records the current language, and the text loads on the next call.
		// After that it reloads whenever the global language differs from the recorded one.
		if (currentLanguage == SelbevelLanguage.none)
			currentLanguage = SelbevelLanguages.currentLang;
		else if (System.Convert.ToInt32(currentLanguage) != 0 && !langLoaded) {
			ActualiceData();
			langLoaded = true;
		}
		if (langLoaded && currentLanguage != SelbevelLanguages.currentLang) {
			ActualiceData();
			currentLanguage = SelbevelLanguages.currentLang;
		}
		
	}
	
	void ActualiceData()
	{
		// The node must exist in the loaded language document, since its InnerText is read without
		// a check.
		infoNode = SelbevelLanguages.lang_current.SelectSingleNode(xmlTree);
		info = infoNode.InnerText.ToString(CultureInfo.InvariantCulture);
	}
}
