/*
 * Draws a hover tooltip in the shared info panel while InfoLabelController has both someOnMouse
 * and nanobotBtnROnMouse set. Each frame, Update recomputes the layout from InfoLabelGUI's
 * rectangle and font, then refreshes the localized text if the language changed. OnGUI draws a
 * scaled picture at the top-right and word-wrapped white text. Start must run first to cache the
 * controller, the panel and the picture size.
 */
using UnityEngine;
using System.Xml;
using System.Globalization;

public class InfoBtnNanobotR : MonoBehaviour 
{
	private InfoLabelController infoLabelController;
	private InfoLabelGUI infoLabelGUI;
	private float newLeft;
	private float newTop;
	private float newWidth;
	private float newHeight;
	private GUIStyle labelStyle = new GUIStyle();
	
	private SelbevelLanguage currentLanguage;
	private bool langLoaded = false;
	private XmlNode infoNode = null;
	private string xmlTree;
	private string info;
	
	private Camera mainCamera;
	
	public Texture image;
	private float widthImg; 
	private float heightImg;
	private float newWidthImg;
	private float newHeightImg;
	private float newLeftImg;
	private float newTopImg;
	/// <summary>
	/// Scales the texture's native size. For example, a 100x50 texture becomes 72x36 at the base
	/// resolution.
	/// </summary>
	private float sizeAspectImg = 0.72f;

	private void Start()
	{
		mainCamera = Camera.mainCamera;
		infoLabelController = GameObject.Find("CommonInfoController").GetComponent(typeof(InfoLabelController)) as InfoLabelController;
		infoLabelGUI = gameObject.GetComponent(typeof(InfoLabelGUI)) as InfoLabelGUI;
		
		labelStyle.wordWrap = true;
		labelStyle.clipping = TextClipping.Overflow;
		labelStyle.normal.textColor = Color.white;
		labelStyle.alignment = TextAnchor.UpperLeft;

		// The path ends at lang, so the node's inner text is the full message.
		xmlTree = "selbevel_language/info_label/nanobtnRonmouse/lang";
		
		// image must be assigned before Start, because its width and height are read here.
		widthImg = image.width * sizeAspectImg; 
		heightImg = image.height * sizeAspectImg;
	}
	
	private void Update()
	{	
		UpdateOnScreenChanged();
		CheckLanguage();
	}

	private void UpdateOnScreenChanged()
	{
		// The font and rectangle are re-read every frame, so the tooltip tracks changes to the
		// panel.
		labelStyle.font = infoLabelGUI.currentFont;
		
		// Insets 15 base units per side, scaled by pixelHeight / GUIBaseResolution.HEIGHT. At a
		// ratio of 2, that is 30 pixels, so width and height each lose 60.
		newLeft = infoLabelGUI.newLeft + 15f * mainCamera.pixelHeight /
												 GUIBaseResolution.HEIGHT;
		newTop = infoLabelGUI.newTop + 15f * mainCamera.pixelHeight /
											   GUIBaseResolution.HEIGHT;
		newWidth = infoLabelGUI.newWidth - 30f * mainCamera.pixelHeight /
												 GUIBaseResolution.HEIGHT;
		newHeight = infoLabelGUI.newHeight - 30f * mainCamera.pixelHeight /
												   GUIBaseResolution.HEIGHT;
		newWidthImg = widthImg * mainCamera.pixelHeight / GUIBaseResolution.HEIGHT; 
		newHeightImg = heightImg * mainCamera.pixelHeight / GUIBaseResolution.HEIGHT;
		// Right-aligns the picture in the text area. For example, left 100, width 300 and picture
		// width 50 give 350.
		newLeftImg = newLeft + newWidth - newWidthImg;
		newTopImg = newTop + 5f * mainCamera.pixelHeight / GUIBaseResolution.HEIGHT;
	}
	
	private void CheckLanguage()
	{
		// The first stage only stores the global language. The text loads on the following frame,
		// and not at all while the global value is none.
		if (currentLanguage == SelbevelLanguage.none) 
		{
			currentLanguage = SelbevelLanguages.currentLang;
		}
		else if (currentLanguage != SelbevelLanguage.none && !langLoaded)
		{
			infoNode = SelbevelLanguages.lang_current.SelectSingleNode(xmlTree);
			info = infoNode.InnerText.ToString(CultureInfo.InvariantCulture);
			langLoaded = true;
		}
		// Once loaded, each global language change reloads the text a single time and records the
		// new language.
		if (langLoaded && currentLanguage != SelbevelLanguages.currentLang)
		{
			infoNode = SelbevelLanguages.lang_current.SelectSingleNode(xmlTree);
			info = infoNode.InnerText.ToString(CultureInfo.InvariantCulture);
			currentLanguage = SelbevelLanguages.currentLang;
		}
	}

	private void OnGUI()
	{
		if (GUIProperties.ON_SCREEN)
		{
			// A negative depth keeps this GUI above scripts that use a higher depth.
			GUI.depth = -1;
			if (infoLabelController.someOnMouse && infoLabelController.nanobotBtnROnMouse)
			{
				Rect newRect = new Rect(newLeftImg, newTopImg, newWidthImg, newHeightImg);
				// The picture is painted first, so the label text lies over it wherever they
				// overlap.
				GUI.DrawTexture(newRect, image, ScaleMode.StretchToFill);
				Rect rect = new Rect(newLeft, newTop, newWidth, newHeight);
				GUI.Label(rect, info, labelStyle);
			}
		}
	}
}
