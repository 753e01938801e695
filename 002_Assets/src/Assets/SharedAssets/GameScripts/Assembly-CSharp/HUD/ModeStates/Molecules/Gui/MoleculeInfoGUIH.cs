/*
 * Shows molecule images in a column at the right edge, each with a localized caption beneath it,
 * but only while the molecule visor is selected. Start fixes the base layout. Each Update scales
 * that layout to the screen, copies the font from InfoLabelGUI, reloads the captions when the
 * language changes and reads the visor selection. OnGUI draws the result.
 */
using System.Globalization;
using System.Xml;
using UnityEngine;

public class MoleculeInfoGUIH : MonoBehaviour {

	public Texture2D[] imgMol;
	
	float imgRight = 55f;
	float imgTop = 40f;
	float imgWidth = 172f;
	float imgHeight = 158f;
	
	private float newimgRight;
	private float newimgTop;
	private float newimgWidth;
	private float newimgHeight;
	
	
	Rect[] imgRect;
	
	public GUIStyle infoLabelStyle;
	
	float lblRight = 30f;
	float lblTop = 2f;
	float lblWidth = 120f;
	float lblHeight = 20f;
	
	private float newlblRight;
	private float newlblTop;
	private float newlblWidth;
	private float newlblHeight;
	
	private InfoLabelGUI infoLabelGUI;
	
	Rect[] lblRect;
	
	Camera mainCamera;
	
	float reasonScr;
	
	SelbevelLanguage currentLanguage;
	
	bool langLoaded = false;
	
	XmlNode infoNode;
	
	string xmlTree;
	
	private string[] infoMol;
	
	bool showOnMoleculeVisor;
	
	VisorControl visorControl;
	
	// Use this for initialization
	void Start () {
		infoLabelGUI = GameObject.Find("GUICommonInfo").GetComponent(typeof(InfoLabelGUI)) as InfoLabelGUI;
		visorControl = GameObject.Find ("VisorControlGO").GetComponent(typeof(VisorControl)) as VisorControl;
		
		mainCamera = Camera.mainCamera;
		imgRect = new Rect[3];
		// Base image size becomes 40%: 68.8 by 63.2.
		imgWidth = imgWidth*0.4f;
		imgHeight = imgHeight*0.4f;
		
		// Labels start just below the first image: 2 + 40 + 63.2 = 105.2.
		lblTop = lblTop + imgTop + imgHeight;
		
		lblRect = new Rect[3];
		
		infoMol = new string[3];
		
		xmlTree = "selbevel_language/info_help_molecule";
				
	}
	
	// Update is called once per frame
	void Update () {
	
		infoLabelStyle.font = infoLabelGUI.currentFont;
	
		reasonScr = mainCamera.pixelHeight/GUIBaseResolution.HEIGHT;
		
		UpdateOnScreenChanged();
		
		CheckLanguage();
		
		if(visorControl.eVisorSelected == VisorController.MOLECULE){
			showOnMoleculeVisor = true;
		}else{
			showOnMoleculeVisor = false;
		}
	}
	
	void UpdateOnScreenChanged(){
	
		newimgTop = imgTop * reasonScr;
		newimgWidth = imgWidth * reasonScr;
		newimgRight = mainCamera.pixelWidth - (imgRight * reasonScr + newimgWidth);
		newimgHeight = imgHeight * reasonScr;
		for(int i = 0; i < imgRect.Length; i++){
			// Images are right-aligned 55 scaled px from the screen edge; with reasonScr 1 their
			// tops fall at 40, 128.2 and 216.4.
			imgRect[i] = new Rect(newimgRight, newimgTop + (25*reasonScr + newimgHeight)*i, newimgWidth, newimgHeight);
		}
		
		newlblTop = lblTop * reasonScr;
		newlblWidth = lblWidth * reasonScr;
		newlblRight = mainCamera.pixelWidth - (lblRight * reasonScr + newlblWidth);
		newlblHeight = lblHeight * reasonScr;
		for(int i = 0; i < lblRect.Length; i++){
			// With reasonScr 1 the label tops fall at 105.2, 193.2 and 281.2, about 2 px below
			// each image.
			lblRect[i] = new Rect(newlblRight, newlblTop + (68*reasonScr + newlblHeight)*i, newlblWidth, newlblHeight);
		}
	}
	
	void OnGUI(){
		if(!GUIProperties.ON_SCREEN || !showOnMoleculeVisor) return;
		
		GUI.depth=10;
		// imgMol must hold at most three textures, since there are three rectangles and three
		// captions.
		for(int i=0; i < imgMol.Length; i++){
			GUI.DrawTexture(imgRect[i], imgMol[i], ScaleMode.ScaleToFit);
			GUI.Label(lblRect[i],infoMol[i], infoLabelStyle);
		}
	}

	void CheckLanguage(){
		// Zero means no language is recorded yet. The first call only records the global language,
		// the next call loads the captions once, and later calls reload them whenever the global
		// language changes. If the global language stays zero, nothing loads.
		if(currentLanguage == 0){
			currentLanguage = SelbevelLanguages.currentLang;
		}else{
			if(currentLanguage != 0 && !langLoaded){
				ActualiceData();
				langLoaded = true;
			}
		}
		if(langLoaded && currentLanguage != SelbevelLanguages.currentLang){
			ActualiceData();
			currentLanguage = SelbevelLanguages.currentLang;
		}
	}
	
	void ActualiceData(){
		infoNode = SelbevelLanguages.lang_current.SelectSingleNode(xmlTree);
		for(int i=0; i < infoMol.Length; i++){
			// XPath positions start at 1, so i = 0 reads "molecule[1]/lang". A missing node makes
			// SelectSingleNode return null, and reading InnerText then throws.
			infoMol[i] = infoNode.SelectSingleNode("molecule["+(i+1)+"]/lang").InnerText.ToString(CultureInfo.InvariantCulture);
		}
	}
	
}
