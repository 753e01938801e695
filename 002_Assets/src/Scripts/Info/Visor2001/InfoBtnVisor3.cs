/*
 * Shows a localized hover tip for the third visor button while InfoLabelController reports
 * someOnMouse and visor3OnMouse and the GUI is on screen. Update caches the screen ratio in
 * reasonScr and lays out the text and image rectangles from the sibling InfoLabelGUI's panel. It
 * then loads or refreshes the text. OnGUI draws those cached values.
 */
using UnityEngine;

using System.Xml;

public class InfoBtnVisor3 : MonoBehaviour {

	private InfoLabelController infoLabelController;
	private InfoLabelGUI infoLabelGUI;

	//Sizes and places relative to current size and resolution.
	private float newLeft;
	private float newTop;
	private float newWidth;
	private float newHeight;
	
	//Language handling control
	private SelbevelLanguage currentLanguage;
	private bool langLoaded = false;
	
	private XmlNode infoNode;
	private string xmlTree = "";
	
	private string info = "";

	private Camera mainCamera;
	/// <summary>
	/// Ratio of camera pixel height to base height; a value of 1.5 makes every base-unit offset and
	/// size grow by half.
	/// </summary>
	private float reasonScr;
	public Texture image;
	private float widthImg;
	private float heightImg;
	private float newWidthImg;
	private float newHeightImg;
	private float newLeftImg;
	private float newTopImg;
	
	private GUIStyle labelStyle = new GUIStyle();
	
	void Start () {
		mainCamera = Camera.mainCamera;
		infoLabelController = GameObject.Find("CommonInfoController").GetComponent(typeof(InfoLabelController)) as InfoLabelController;
		infoLabelGUI = gameObject.GetComponent(typeof(InfoLabelGUI)) as InfoLabelGUI;
		
		labelStyle.wordWrap = true;
		labelStyle.clipping = TextClipping.Overflow;
		labelStyle.normal.textColor = Color.white;
		labelStyle.alignment = TextAnchor.UpperLeft;
	
		xmlTree = "selbevel_language/info_label/visor3onmouse/lang";
		
		// Width and height use different factors, so the image's proportions change: a 100x100
		// texture becomes 72x52 before screen scaling.
		widthImg = image.width * 0.72f;
		heightImg = image.height * 0.52f;
	}
	
	void Update () {
		// Must run before UpdateOnScreenChanged, which reads this ratio.
		reasonScr = mainCamera.pixelHeight/(float)GUIBaseResolution.HEIGHT;
		
		UpdateOnScreenChanged();
		CheckLanguage();
	}

	private void UpdateOnScreenChanged () {
		//Asynchronous control for textures and images for different resolutions
		labelStyle.font = infoLabelGUI.currentFont;

		newLeft = infoLabelGUI.newLeft + 15*reasonScr;
		newTop = infoLabelGUI.newTop + 15*reasonScr;
		newWidth = infoLabelGUI.newWidth - 30*reasonScr;
		newHeight = infoLabelGUI.newHeight - 30*reasonScr;
		
		newWidthImg = widthImg*reasonScr;
		newHeightImg = heightImg*reasonScr;
		newLeftImg = newLeft + newWidth - newWidthImg;
		// The image starts 18 scaled units below the text top, which is 27 pixels at a ratio of
		// 1.5.
		newTopImg = newTop + 18*reasonScr;
	}
	
	private void CheckLanguage () {
		// The text is read only on a call after a language other than none has been copied here.
		if(currentLanguage == SelbevelLanguage.none) {
			currentLanguage = SelbevelLanguages.currentLang;
		} else if (currentLanguage != SelbevelLanguage.none && !langLoaded) {
			// SelectSingleNode returns null when the path has no match, and reading InnerText then
			// throws.
			infoNode = SelbevelLanguages.lang_current.SelectSingleNode(xmlTree);
			info = infoNode.InnerText.ToString(System.Globalization.CultureInfo.InvariantCulture);

			langLoaded = true;			
		}
		
		if(langLoaded) {
			if(currentLanguage != SelbevelLanguages.currentLang) {
				infoNode = SelbevelLanguages.lang_current.SelectSingleNode(xmlTree);
				info = infoNode.InnerText.ToString(System.Globalization.CultureInfo.InvariantCulture);
				
				currentLanguage = SelbevelLanguages.currentLang;
			}
		}
	}
	
	void OnGUI () {
		if (!GUIProperties.ON_SCREEN) {
			return;
		}
		GUI.depth = -1;
		if (infoLabelController.someOnMouse && infoLabelController.visor3OnMouse) {
			// StretchToFill fills the rect with the reshaped image, and the label drawn next lies
			// over it.
			GUI.DrawTexture(new Rect(newLeftImg, newTopImg, newWidthImg, newHeightImg), image, ScaleMode.StretchToFill);
			GUI.Label(new Rect(newLeft, newTop, newWidth, newHeight), info, labelStyle);
		}
	}
}
