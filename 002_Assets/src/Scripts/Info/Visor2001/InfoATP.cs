/*
 * Draws a localized ATP info text and image over the panel laid out by the sibling InfoLabelGUI,
 * but only while the shared InfoLabelController reports atpSelected and GUIProperties.ON_SCREEN is
 * true. Each Update first rescales the text and image rectangles from that panel and the camera
 * height. It then loads or refreshes the text from the current language XML. OnGUI only draws
 * these cached values.
 */
using UnityEngine;

using System.Xml;

public class InfoATP : MonoBehaviour {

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
	public Texture image;
	private float widthImg;
	private float heightImg;
	private float newWidthImg;
	private float newHeightImg;
	private float newLeftImg;
	private float newTopImg;
	private float sizeAspectImg = .72f;
	
	private GUIStyle labelStyle = new GUIStyle();
	
	/// <summary>
	/// Needs image assigned and a GameObject named CommonInfoController that carries an
	/// InfoLabelController, or the lookups and size reads below fail.
	/// </summary>
	void Start () {
		mainCamera = Camera.mainCamera;
		infoLabelController = GameObject.Find("CommonInfoController").GetComponent(typeof(InfoLabelController)) as InfoLabelController;
		infoLabelGUI = gameObject.GetComponent(typeof(InfoLabelGUI)) as InfoLabelGUI;
		
		labelStyle.wordWrap = true;
		labelStyle.clipping = TextClipping.Overflow;
		labelStyle.normal.textColor = Color.white;
		labelStyle.alignment = TextAnchor.UpperLeft;
	
		xmlTree = "selbevel_language/info_label/atpselected/lang";
		
		widthImg = image.width * sizeAspectImg;
		heightImg = image.height * sizeAspectImg;
	}
	
	void Update () {
		UpdateOnScreenChanged();
		CheckLanguage();
	}

	private void UpdateOnScreenChanged() {
		//Asynchronous control for textures and images for different resolutions
		labelStyle.font = infoLabelGUI.currentFont;

		// The scale is pixelHeight / HEIGHT. At twice the base height the 15-unit inset becomes 30
		// pixels per side, so width and height shrink by 60.
		newLeft = infoLabelGUI.newLeft + 15*mainCamera.pixelHeight/GUIBaseResolution.HEIGHT;
		newTop = infoLabelGUI.newTop + 15*mainCamera.pixelHeight/GUIBaseResolution.HEIGHT;
		newWidth = infoLabelGUI.newWidth - 30*mainCamera.pixelHeight/GUIBaseResolution.HEIGHT;
		newHeight = infoLabelGUI.newHeight - 30*mainCamera.pixelHeight/GUIBaseResolution.HEIGHT;
		
		newWidthImg = widthImg*mainCamera.pixelHeight/GUIBaseResolution.HEIGHT;
		newHeightImg = heightImg*mainCamera.pixelHeight/GUIBaseResolution.HEIGHT;
		// Right-aligns the image inside the text rect: newLeft 15, newWidth 300 and newWidthImg 72
		// give 243.
		newLeftImg = newLeft + newWidth - newWidthImg;
		newTopImg = newTop + 5*mainCamera.pixelHeight/GUIBaseResolution.HEIGHT;
	}
	
	private void CheckLanguage () {
		// While currentLanguage is none, this call only copies the global language, so the text is
		// read on a later frame.
		if(currentLanguage == SelbevelLanguage.none) {
			currentLanguage = SelbevelLanguages.currentLang;
		} else if (currentLanguage != SelbevelLanguage.none && !langLoaded) {
			// The path must match a node; otherwise SelectSingleNode returns null and reading
			// InnerText throws.
			infoNode = SelbevelLanguages.lang_current.SelectSingleNode(xmlTree);
			info = infoNode.InnerText.ToString(System.Globalization.CultureInfo.InvariantCulture);

			langLoaded = true;			
		}
		
		if(langLoaded) {
			// Reloads once per language switch, because currentLanguage is updated right after the
			// lookup.
			if(currentLanguage != SelbevelLanguages.currentLang) {
				infoNode = SelbevelLanguages.lang_current.SelectSingleNode(xmlTree);
				info = infoNode.InnerText.ToString(System.Globalization.CultureInfo.InvariantCulture);
				
				currentLanguage = SelbevelLanguages.currentLang;
			}
		}
	}
	
	void OnGUI () {
		if(!GUIProperties.ON_SCREEN) {
			return;
		}
		GUI.depth = -1;
		if(infoLabelController.atpSelected) {
			// Drawn before the label, so the text lies over the image. StretchToFill ignores the
			// texture's aspect.
			GUI.DrawTexture(new Rect(newLeftImg, newTopImg, newWidthImg, newHeightImg), image, ScaleMode.StretchToFill);
			GUI.Label(new Rect(newLeft, newTop, newWidth, newHeight), info, labelStyle);
		}
	}
}
