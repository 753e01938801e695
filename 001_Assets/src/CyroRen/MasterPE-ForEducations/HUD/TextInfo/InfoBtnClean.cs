/*
 * Shows a help panel made of an icon and wrapped white text inside the info label area of the
 * InfoLabelGUI on the same object, but only while the shared controller reports the pointer over
 * the clean button. Each frame, Update first rebuilds the layout from InfoLabelGUI's current
 * rectangle and font, then refreshes the localized text. OnGUI only draws from those cached
 * values.
 */
using UnityEngine;
using System.Xml;
using System.Globalization;

public class InfoBtnClean : MonoBehaviour {

	public Texture image;

	private InfoLabelController infoLabelController;
	private InfoLabelGUI infoLabelGUI;

	private float newLeft;
	private float newTop;
	private float newWidth;
	private float newHeight;
	
	private SelbevelLanguage currentLanguage;
	private bool langLoaded = false;
	private XmlNode infoNode;

	private string xmlTree ;
	private string info;
	
	private Camera mainCamera;

	private float widthImg;
	private float heightImg;
	/// <summary>
	/// Scale applied to the texture's own size: a 100 by 50 texture becomes 72 by 36 reference
	/// units before any screen scaling.
	/// </summary>
	private float sizeAspectImg = .72f;
	
	private float newWidthImg;
	private float newHeightImg;
	private float newLeftImg;
	private float newTopImg;
	
	private GUIStyle labelStyle = new GUIStyle();

	// Use this for initialization
	void Start () {
		
		mainCamera = Camera.mainCamera;
		
		infoLabelController = GameObject.Find("CommonInfoController").GetComponent(typeof(InfoLabelController)) as InfoLabelController;
		infoLabelGUI = gameObject.GetComponent(typeof(InfoLabelGUI)) as InfoLabelGUI;

		labelStyle.wordWrap = true;
		// Overflow lets long text run past the rectangle instead of being cut off.
		labelStyle.clipping = TextClipping.Overflow;
		labelStyle.normal.textColor = Color.white;
		labelStyle.alignment = TextAnchor.UpperLeft;
		
		xmlTree = "selbevel_language/info_label/cleancellonmouse/lang";

		widthImg = image.width*sizeAspectImg;
		heightImg = image.height*sizeAspectImg;

	}
	
	// Update is called once per frame
	void Update () {
		UpdateOnScreenChanged();
		CheckLanguage();
	}
	
	void UpdateOnScreenChanged(){
		
		labelStyle.font = infoLabelGUI.currentFont;

		// Insets the text box by 15 reference units on each side, converted with the ratio of
		// camera height to reference height. At twice the reference height, each inset is 30
		// pixels, and width and height each lose 60.
		newLeft = infoLabelGUI.newLeft+ 15*mainCamera.pixelHeight/GUIBaseResolution.HEIGHT;
		newTop = infoLabelGUI.newTop+ 15*mainCamera.pixelHeight/GUIBaseResolution.HEIGHT;
		newWidth = infoLabelGUI.newWidth-30*mainCamera.pixelHeight/GUIBaseResolution.HEIGHT;
		newHeight = infoLabelGUI.newHeight-30*mainCamera.pixelHeight/GUIBaseResolution.HEIGHT;
		
		newWidthImg = widthImg*mainCamera.pixelHeight/GUIBaseResolution.HEIGHT;
		newHeightImg = heightImg*mainCamera.pixelHeight/GUIBaseResolution.HEIGHT;
		
		// Aligns the icon's right edge with the right edge of the inset text box.
		newLeftImg = newLeft+newWidth-newWidthImg;
		newTopImg = newTop+5*mainCamera.pixelHeight/GUIBaseResolution.HEIGHT;
	
	}
	
	void CheckLanguage(){
		
		// Loading takes two calls: the first only records the current language and the next reads
		// the text, so info stays unset for at least one frame.
		if (currentLanguage == SelbevelLanguage.none){
			currentLanguage = SelbevelLanguages.currentLang;
		} else if (currentLanguage != SelbevelLanguage.none && !langLoaded){
			// The node at xmlTree must exist in the language document, because its InnerText is
			// read directly.
			infoNode = SelbevelLanguages.lang_current.SelectSingleNode(xmlTree);
			info = infoNode.InnerText.ToString(CultureInfo.InvariantCulture);
			langLoaded = true;
		} 
		
		// Reloads the text whenever the global language changes after the first load.
		if (langLoaded && currentLanguage != SelbevelLanguages.currentLang) {
			infoNode = SelbevelLanguages.lang_current.SelectSingleNode(xmlTree);
			info = infoNode.InnerText.ToString(CultureInfo.InvariantCulture);
			currentLanguage = SelbevelLanguages.currentLang;
		}
		
	}
	
	void OnGUI(){
		
		//verifica si la parte debe mostrarse
		if (!GUIProperties.ON_SCREEN) {
			return;
		}
		
		// Depth -1 draws this panel in front of elements at depth 0, such as the mouse hint
		// images.
		GUI.depth = -1;
		
		if (infoLabelController.someOnMouse && infoLabelController.cleanBtnOnMouse) {
			
			Rect imgRectangle = new Rect(newLeftImg, newTopImg, newWidthImg, newHeightImg);
			GUI.DrawTexture(imgRectangle, image, ScaleMode.StretchToFill);
			
			Rect rectangle = new Rect(newLeft,newTop,newWidth,newHeight);
			GUI.Label(rectangle, info, labelStyle);
			
		}

	}
	
}
