/*
 * Shows an animated info panel while the shared controller's entradaGlucosa and specialInfo flags
 * are both set, and clears entradaGlucosa ten seconds after it turns on. The controller's
 * glicolisis flag takes precedence: while it is set, Update forces entradaGlucosa off and skips
 * layout and text refresh, and OnGUI draws nothing. Otherwise, each frame rebuilds the layout from
 * the InfoLabelGUI box on the same object, refreshes the localized text, and starts the countdown
 * once per activation. Meanwhile, AnimateImages cycles the frames that OnGUI draws centered near
 * the top of the text.
 */
using UnityEngine;
using System.Collections;
using System.Xml;
using System.Collections.Generic;
using System.Globalization;

//Entrada Glucosa
public class InfoEntradaGlucosa : MonoBehaviour
{
	InfoLabelController infoLabelController;
	InfoLabelGUI infoLabelGUI;
	
	/// <summary>
	/// Text rectangle in pixels, inset 15 reference pixels on each side of the InfoLabelGUI box.
	/// </summary>
	float newLeft,newTop,newWidth,newHeight;
		
	/// <summary>
	/// True while a DeactivateInfo countdown is pending; the coroutine resets it.
	/// </summary>
	public bool timerChecked;
	
	//language
	SelbevelLanguage currentLanguage = SelbevelLanguage.none;
	/// <summary>
	/// Marks the first text read; the language itself is captured one call earlier.
	/// </summary>
	bool langLoaded = false;
	XmlNode infoNode;
	string xmlTree;
	string info;
	
	//image
	Camera mainCamera;
	/// <summary>
	/// Current animation frame, advanced by AnimateImages.
	/// </summary>
	Texture anim;
	public Texture[] images;
	/// <summary>
	/// Texture size times sizeAspectImg, taken from the first frame.
	/// </summary>
	float widthImg;
	float heightImg;
	float newWidthImg;
	float newHeightImg;
	float newLeftImg;
	float newTopImg;
	
	GUIStyle labelStyle = new GUIStyle();
	float sizeAspectImg = 0.72f;
	
	// Use this for initialization
	void Start ()
	{
		mainCamera =  Camera.mainCamera;
		infoLabelController = GameObject.Find("CommonInfoController").GetComponent(typeof(InfoLabelController)) as InfoLabelController;
		infoLabelGUI = this.gameObject.GetComponent(typeof(InfoLabelGUI)) as InfoLabelGUI;
		labelStyle.wordWrap = true;
		labelStyle.clipping = TextClipping.Overflow;
		labelStyle.normal.textColor = Color.white;
		labelStyle.alignment = TextAnchor.UpperLeft;
		xmlTree = "selbevel_language/info_label/entradaglucosaoverride/lang";
		// The coroutine assigns images[0] to anim before its first yield, so the size lines below
		// find a texture; keep them after this call.
		StartCoroutine(AnimateImages());
		widthImg = (float)(anim.width)*sizeAspectImg;
		heightImg = (float)(anim.height)*sizeAspectImg;
	}
	
	// Update is called once per frame
	void Update ()
	{
		// This early return also skips CheckLanguage, so a language change made while glicolisis
		// is set is picked up on the first frame after it clears.
		if(infoLabelController.glicolisis)
		{
			infoLabelController.entradaGlucosa = false;
			return;
		}
		
		UpdateOnScreenChanged();
		CheckLanguage ();
		
		// Only one countdown runs per activation; timerChecked stays true until DeactivateInfo
		// finishes.
		if(infoLabelController.entradaGlucosa && !timerChecked)
		{
			StartCoroutine(DeactivateInfo());
			timerChecked = true;
		}
	}
	
	void UpdateOnScreenChanged()
	{
		labelStyle.font = infoLabelGUI.currentFont;
		newLeft = infoLabelGUI.newLeft + 15*mainCamera.pixelHeight/GUIBaseResolution.HEIGHT;
		newTop = infoLabelGUI.newTop + 15*mainCamera.pixelHeight/GUIBaseResolution.HEIGHT;
		newWidth = infoLabelGUI.newWidth - 30*mainCamera.pixelHeight/GUIBaseResolution.HEIGHT;
		newHeight = infoLabelGUI.newHeight - 30*mainCamera.pixelHeight/GUIBaseResolution.HEIGHT;
		// Image size follows pixelHeight over the reference height, so at twice that height the
		// image is drawn at twice widthImg.
		newWidthImg =widthImg*mainCamera.pixelHeight/GUIBaseResolution.HEIGHT;
		newHeightImg = heightImg*mainCamera.pixelHeight/GUIBaseResolution.HEIGHT;
		// Centers the image horizontally inside the text rectangle and places it 10 reference
		// pixels below its top.
		newLeftImg = newLeft + (newWidth - newWidthImg)/2;
		newTopImg = newTop + 10*mainCamera.pixelHeight/GUIBaseResolution.HEIGHT;		
	}
	
	void CheckLanguage ()
	{
		// The first call only captures the language; the text is read on the following call, so
		// info is still unset for that first frame.
		if (currentLanguage == SelbevelLanguage.none)
		{
			currentLanguage = SelbevelLanguages.currentLang;
		}
		else if ((currentLanguage != SelbevelLanguage.none)&&(!langLoaded))
		{
			infoNode = SelbevelLanguages.lang_current.SelectSingleNode(xmlTree);
			info =infoNode.InnerText.ToString(CultureInfo.InvariantCulture);
			langLoaded = true;
		}
		// After the first load, a changed currentLang triggers a re-read of the same path.
		if ((langLoaded) && (currentLanguage != SelbevelLanguages.currentLang))
		{
			infoNode = SelbevelLanguages.lang_current.SelectSingleNode(xmlTree);
			info =infoNode.InnerText.ToString(CultureInfo.InvariantCulture);
			currentLanguage = SelbevelLanguages.currentLang;
		}	
	}
	
	void OnGUI()
	{		
		if (!GUIProperties.ON_SCREEN)
		{
			return;
		}
		GUI.depth = -1;
		// glicolisis hides this panel regardless of the other flags.
		if(infoLabelController.glicolisis)
		{
			return;
		}
		if(infoLabelController.entradaGlucosa && infoLabelController.specialInfo)
		{ 
			Rect position = new Rect(newLeftImg,newTopImg, newWidthImg, newHeightImg);
			GUI.DrawTexture(position,anim,ScaleMode.StretchToFill);			
			
			Rect rect = new Rect(newLeft,newTop, newWidth, newHeight);
			GUI.Label(rect,info,labelStyle);
		}
	}
	
	IEnumerator DeactivateInfo()
	{
		// Clears entradaGlucosa ten seconds after the countdown starts. If glicolisis already
		// cleared it, this only re-arms timerChecked.
		yield return new WaitForSeconds(10);	
		infoLabelController.entradaGlucosa = false;
		timerChecked = false;
	}
	
	IEnumerator AnimateImages ()
	{
		while(true)
		{
			float sAnim = 0.5f;
			int i= 0;
			anim = images[i];
			// The flags are tested after each half-second wait, and the index wraps to 0 at
			// images.Length. When the loop ends, the outer loop yields a frame and resets anim to
			// images[0].
			while(infoLabelController.entradaGlucosa && infoLabelController.specialInfo)
			{
				yield return new WaitForSeconds(sAnim);	
				i++;
				if(i==images.Length)
				{
					i=0;
				}
				anim = images[i];
			}
			yield return 0;
		}
	}
}
