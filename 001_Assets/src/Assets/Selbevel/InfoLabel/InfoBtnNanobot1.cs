/*
 * Draws a hover tooltip in the shared info panel while InfoLabelController has both someOnMouse
 * and nanobotBtn1OnMouse set. Each frame, Update recomputes the layout from InfoLabelGUI,
 * refreshes two localized strings, and copies CreateNBConstructor's unAvailable flag. OnGUI then
 * paints a scaled picture at the panel's top-right and a white message. When the copied flag is
 * set, it also paints a red warning lower down. Start has to run first, because it caches the
 * controller, the panel, the constructor and the picture's base size.
 */
using UnityEngine;
using System.Xml;
using System.Globalization;

public class InfoBtnNanobot1 : MonoBehaviour 
{
	private InfoLabelController infoLabelController;
	private InfoLabelGUI infoLabelGUI;
	private float newLeft;
	private float newTop;
	private float newWidth;
	private float newHeight;
	private float newAtpLeft;
	private float newAtpTop;
	private float newAtpWidth;
	private float newAtpHeight;
	private GUIStyle labelStyle = new GUIStyle();
	private GUIStyle labelAtpStyle = new GUIStyle();
	
	private SelbevelLanguage currentLanguage;
	private bool langLoaded = false;
	private XmlNode infoNode = null;
	private string xmlTree;
	private string info;
	private string infoAtp;
	private CreateNBConstructor createNBConstructor;
	/// <summary>
	/// Mirrors CreateNBConstructor.unAvailable; it decides whether the red warning is drawn.
	/// </summary>
	private bool unAvailable = false;
	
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
		
		labelAtpStyle.wordWrap = true;
		labelAtpStyle.clipping = TextClipping.Overflow;
		labelAtpStyle.normal.textColor = Color.red;
		labelAtpStyle.alignment = TextAnchor.UpperLeft;
		
		// Points at the parent node. ActualiceData reads that node's first and second text
		// children.
		xmlTree = "selbevel_language/info_label/nanobtn1onmouse";
		// A GameObject named GUICreation01 carrying CreateNBConstructor must exist when Start
		// runs.
		createNBConstructor = GameObject.Find("GUICreation01").GetComponent(typeof(CreateNBConstructor)) as CreateNBConstructor;
		
		// image must be assigned before Start, because its dimensions are read here.
		widthImg = image.width * sizeAspectImg;
		heightImg = image.height * sizeAspectImg;
	}
	
	private void Update()
	{	
		UpdateOnScreenChanged();
		CheckLanguage();
		CheckAvailableATP();
	}

	private void UpdateOnScreenChanged()
	{
		labelStyle.font = infoLabelGUI.currentFont;
		// Both styles take the panel's current font each frame, so the warning matches the main
		// text.
		labelAtpStyle.font = infoLabelGUI.currentFont;
		
		// Insets by 15 base units per side, scaled by pixelHeight / GUIBaseResolution.HEIGHT. At a
		// ratio of 2, that is 30 pixels per side.
		newLeft = infoLabelGUI.newLeft + 15f * mainCamera.pixelHeight /
												 GUIBaseResolution.HEIGHT;
		newTop = infoLabelGUI.newTop + 15f * mainCamera.pixelHeight /
											   GUIBaseResolution.HEIGHT;
		newWidth = infoLabelGUI.newWidth - 30f * mainCamera.pixelHeight /
												 GUIBaseResolution.HEIGHT;
		newHeight = infoLabelGUI.newHeight - 30f * mainCamera.pixelHeight /
												   GUIBaseResolution.HEIGHT;
		newAtpLeft = newLeft;
		// The warning starts 80 scaled units below the top of the main text, so the main message
		// must fit above that line.
		newAtpTop = newTop + 80f * mainCamera.pixelHeight / GUIBaseResolution.HEIGHT;
		newAtpWidth = newWidth;
		// A rect only one pixel high still shows the warning, because labelAtpStyle uses overflow
		// clipping and the text spills past the rect.
		newAtpHeight = 1f;
		
		newWidthImg = widthImg * mainCamera.pixelHeight / GUIBaseResolution.HEIGHT; 
		newHeightImg = heightImg * mainCamera.pixelHeight / GUIBaseResolution.HEIGHT;
		// Right-aligns the picture within the text area: left + width - picture width.
		newLeftImg = newLeft + newWidth - newWidthImg;

		newTopImg = newTop + 5f * mainCamera.pixelHeight / GUIBaseResolution.HEIGHT;
	}
	
	private void CheckLanguage()
	{
		// The language is adopted first and the text loads on the following frame. Nothing loads
		// while the global value is still none.
		if (currentLanguage == SelbevelLanguage.none) 
		{
			currentLanguage = SelbevelLanguages.currentLang;
		}
		else if (currentLanguage != SelbevelLanguage.none && !langLoaded)
		{
			ActualiceData();
			langLoaded = true;
		}
		// After loading, each change of the global language reloads both strings once and records
		// the new value.
		if (langLoaded && currentLanguage != SelbevelLanguages.currentLang)
		{
			ActualiceData();
			currentLanguage = SelbevelLanguages.currentLang;
		}
	}
	
	private void ActualiceData()
	{
		infoNode = SelbevelLanguages.lang_current.SelectSingleNode(xmlTree);
			
		// XPath positions are 1-based, so text[1] is the main message and text[2] is the red
		// warning. Both must exist under the node.
		info = infoNode.SelectSingleNode("text[1]/lang").InnerText.ToString(CultureInfo.InvariantCulture);
		infoAtp = infoNode.SelectSingleNode("text[2]/lang").InnerText.ToString(CultureInfo.InvariantCulture);
	}
	
	private void OnGUI()
	{
		if (GUIProperties.ON_SCREEN)
		{
			// A negative depth places this GUI above scripts that use a higher depth.
			GUI.depth = -1;
			if (infoLabelController.someOnMouse && infoLabelController.nanobotBtn1OnMouse)
			{
				Rect newRect = new Rect(newLeftImg, newTopImg, newWidthImg, newHeightImg);
				GUI.DrawTexture(newRect, image, ScaleMode.StretchToFill);
				Rect rect = new Rect(newLeft, newTop, newWidth, newHeight);
				GUI.Label(rect, info, labelStyle);
				
				// The warning is drawn only during hover and only while the copied flag is set.
				if (unAvailable)
				{
					Rect rectAtp = new Rect(newAtpLeft, newAtpTop, newAtpWidth, newAtpHeight);
					GUI.Label(rectAtp, infoAtp, labelAtpStyle);
				}
			}
		}
	}
	
	private void CheckAvailableATP()
	{
		// Together, the two branches keep unAvailable equal to the constructor's flag. Copying it
		// in Update means OnGUI reads this frame's value.
		if (createNBConstructor.unAvailable && !unAvailable) 
		{
			unAvailable = true;
		}
		else if (!createNBConstructor.unAvailable && unAvailable) 
		{
			unAvailable = false;
		}
	}
}
