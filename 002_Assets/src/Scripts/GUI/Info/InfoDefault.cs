/*
 * Shows the level's default help text and a picture in the info box whenever
 * InfoLabelController.infoDefault is set, with no hover check. The text is chosen by the current
 * scene's level number, which is fixed in Start, and is reloaded from the language document when
 * the global language changes. The layout is rebuilt each frame from InfoLabelGUI.
 */
using UnityEngine;
using System.Globalization;
using System.Xml;
using System.Xml.XPath;
using System.Xml.Xsl;

///<summary>
	///Muestra la información por defecto del label de información.
	///</summary>
public class InfoDefault : MonoBehaviour
	{
		private InfoLabelController infoLabelController;
		private InfoLabelGUI infoLabelGUI;

		private float newLeft;
		private float newTop;
		private float newWidth;
		private float newHeight;

		private SelbevelLanguage currentLanguage;
		private bool langLoaded = false;

		private XmlNode infoNode;
		private string xmlTree;
		private string info;

		/// <summary>
		/// Level number derived from the loaded scene name; used as an XPath index.
		/// </summary>
		private int currentLevel;
		
		private GUIStyle labelStyle = new GUIStyle();
		
		private Camera mainCamera;
		
		public Texture image;
		private float sizeAspectImg=0.72f;
		private float widthImg;
		private float heightImg;
		private float newWidthImg;
		private float newHeightImg;
		private float newLeftImg;
		private float newTopImg;
		
		
		void Start () {
		
			mainCamera = Camera.mainCamera;
			
			infoLabelController = GameObject.Find("CommonInfoController").GetComponent(typeof(InfoLabelController)) as InfoLabelController;
			infoLabelGUI = gameObject.GetComponent(typeof(InfoLabelGUI)) as InfoLabelGUI;
		
			labelStyle.wordWrap=true;
            labelStyle.clipping = TextClipping.Overflow;
            labelStyle.normal.textColor = Color.white;
            labelStyle.alignment=TextAnchor.UpperLeft;
			
			// Computed once here, so the path stays fixed while this component exists.
			currentLevel = GameObjectsUtils.CurrentLevel(Application.loadedLevelName);
			// XPath positions start at 1, so a level of 3 selects the third level element under
			// commoninfo. A value of 0, or one past the end, matches nothing, and the later
			// InnerText read throws.
			xmlTree="selbevel_language/info_label/commoninfo/level["+currentLevel+"]/lang";
			
			widthImg = image.width*sizeAspectImg;
			heightImg = image.height*sizeAspectImg;
			
		}
		
		void Update (){
			UpdateOnScreenChanged();
			CheckLanguage();
		}
		
		private void UpdateOnScreenChanged(){
			
			labelStyle.font = infoLabelGUI.currentFont;
			// Uses the same inset rule as the hover texts, so the default text lines up with them
			// in the box.
			newLeft = infoLabelGUI.newLeft + 15*mainCamera.pixelHeight/GUIBaseResolution.HEIGHT;
			newTop = infoLabelGUI.newTop + 15*mainCamera.pixelHeight/GUIBaseResolution.HEIGHT; 
			newWidth = infoLabelGUI.newWidth - 30*mainCamera.pixelHeight/GUIBaseResolution.HEIGHT; 
			newHeight = infoLabelGUI.newHeight - 30*mainCamera.pixelHeight/GUIBaseResolution.HEIGHT; 
			newWidthImg = widthImg*mainCamera.pixelHeight/GUIBaseResolution.HEIGHT;
			newHeightImg = heightImg*mainCamera.pixelHeight/GUIBaseResolution.HEIGHT;
			// The picture's right edge matches the text area's right edge.
			newLeftImg = newLeft + newWidth - newWidthImg;
			newTopImg = newTop + 5*mainCamera.pixelHeight/GUIBaseResolution.HEIGHT;;
			
		}
		
		private void CheckLanguage(){
		
			// The level text is not read until a language other than none has been seen on an
			// earlier frame.
			if(currentLanguage == SelbevelLanguage.none){
				currentLanguage = SelbevelLanguages.currentLang;
			}else if(currentLanguage != SelbevelLanguage.none && !langLoaded){
				infoNode = SelbevelLanguages.lang_current.SelectSingleNode(xmlTree);
				info = infoNode.InnerText.ToString(CultureInfo.InvariantCulture);
				langLoaded = true;
			}
		
			// A language switch reloads the level text and then records the new language.
			if(langLoaded && currentLanguage!=SelbevelLanguages.currentLang){
				infoNode = SelbevelLanguages.lang_current.SelectSingleNode(xmlTree);
				info = infoNode.InnerText.ToString(CultureInfo.InvariantCulture);
				currentLanguage=SelbevelLanguages.currentLang;
			}
		}
		
	
		void OnGUI (){
		
			if(!GUIProperties.ON_SCREEN){
				return;
			}
			
            GUI.depth=-1;
			
			// Unlike the button texts, this needs no hover flag; it depends only on the
			// controller's infoDefault.
			if(infoLabelController.infoDefault){
				GUI.DrawTexture(new Rect(newLeftImg, newTopImg, newWidthImg, newHeightImg), image, ScaleMode.StretchToFill);
				GUI.Label(new Rect(newLeft, newTop, newWidth, newHeight),info, labelStyle);
			}
		}
		
	}
