/*
 * Displays the nanobot 2 info panel only while nanobot 2 is the single nanobot flagged in
 * InfoLabelController. Layout follows the sibling InfoLabelGUI's rectangle and font each frame:
 * text wraps inside a 15-unit inset, and a texture is anchored to that inset's top-right corner.
 * Update computes the layout and language text, and OnGUI draws them.
 */
using UnityEngine;
using System.Xml;

public class InfoNanobot2 : MonoBehaviour
{

	InfoLabelController infoLabelController;
	InfoLabelGUI infoLabelGUI;
	
	GUIStyle labelStyle = new GUIStyle();
	
	float newLeft;
	float newTop;
	float newWidth;
	float newHeight;
	
	SelbevelLanguage currentLanguage;
	bool langLoaded;
	XmlNode infoNode;
	string xmlTree;
	string info;
	
	Camera mainCamera;
	
	public Texture image;
	float widthImg;
	float heightImg;
	
	float newWidthImg;
	float newHeightImg;
	
	float newLeftImg;
	float newTopImg;
	
	float sizeAspectImg = 0.72f;
	
	// Use this for initialization
	void Start ()
	{
		
		mainCamera = Camera.mainCamera;
		infoLabelController = GameObject.Find("CommonInfoController").GetComponent (typeof(InfoLabelController)) as InfoLabelController;
		infoLabelGUI = gameObject.GetComponent (typeof(InfoLabelGUI)) as InfoLabelGUI;
		labelStyle.wordWrap = true;
		labelStyle.clipping = TextClipping.Overflow;
		labelStyle.normal.textColor = Color.white;
		labelStyle.alignment = TextAnchor.UpperLeft;
		
		xmlTree = "selbevel_language/info_label/nb2selected/lang";
		
		// Start reads the size of the image assigned in the Inspector, scaled to 72%. For example,
		// a 100x50 texture gives a base size of 72x36.
		widthImg = image.width * sizeAspectImg;
		heightImg = image.height * sizeAspectImg;
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		
		UpdateOnScreenChanged ();
		CheckLanguage ();
		
	}
	
	void UpdateOnScreenChanged ()
	{
		labelStyle.font = infoLabelGUI.currentFont;
		
		newLeft = infoLabelGUI.newLeft + 15 * mainCamera.pixelHeight / GUIBaseResolution.HEIGHT;
		newTop = infoLabelGUI.newTop + 15 * mainCamera.pixelHeight / GUIBaseResolution.HEIGHT;
		newWidth = infoLabelGUI.newWidth - 30 * mainCamera.pixelHeight / GUIBaseResolution.HEIGHT;
		newHeight = infoLabelGUI.newHeight - 30 * mainCamera.pixelHeight / GUIBaseResolution.HEIGHT;
		
		newWidthImg = widthImg * mainCamera.pixelHeight / GUIBaseResolution.HEIGHT;
		newHeightImg = heightImg * mainCamera.pixelHeight / GUIBaseResolution.HEIGHT;
		
		// The image's right edge lines up with the text area's right edge. With newLeft 50,
		// newWidth 300 and newWidthImg 72, the image starts at x 278.
		newLeftImg = newLeft + newWidth - newWidthImg;
		newTopImg = newTop + 5 * mainCamera.pixelHeight / GUIBaseResolution.HEIGHT;
	}
	
	void CheckLanguage ()
	{
		// First call: only the global language is copied, and no text is read yet. Next call: the
		// node text is read and langLoaded is set. Later calls reload the text only when
		// SelbevelLanguages.currentLang no longer matches the cached language.
		if (currentLanguage == SelbevelLanguage.none) {
			currentLanguage = SelbevelLanguages.currentLang;
		} else if (currentLanguage != SelbevelLanguage.none && !langLoaded) {
			infoNode = SelbevelLanguages.lang_current.SelectSingleNode (xmlTree);
			info = infoNode.InnerText.ToString (System.Globalization.CultureInfo.InvariantCulture);
			langLoaded = true;
		}
		if (langLoaded && currentLanguage != SelbevelLanguages.currentLang) {
			infoNode = SelbevelLanguages.lang_current.SelectSingleNode (xmlTree);
			info = infoNode.InnerText.ToString (System.Globalization.CultureInfo.InvariantCulture);
			currentLanguage = SelbevelLanguages.currentLang;
		}
	}
	
	void OnGUI ()
	{
		
		if (!GUIProperties.ON_SCREEN)
			return;
		
		GUI.depth = -1;
		
		// Drawn only for nanobot 2 alone. Any combination with another nanobot is left to
		// InfoNanobotCombined.
		if (!infoLabelController.nanobot_1_Selected && infoLabelController.nanobot_2_Selected && !infoLabelController.nanobot_3_Selected) {
			// Image
			Rect imgRect = new Rect (newLeftImg, newTopImg, newWidthImg, newHeightImg);
			GUI.DrawTexture (imgRect, image, ScaleMode.StretchToFill);
			
			// Footer
			Rect generalInfoLabelRect = new Rect (newLeft, newTop, newWidth, newHeight);
			GUI.Label (generalInfoLabelRect, info, labelStyle);
		}
	}
	
}
