/*
 * Shows the hover description for the button linked to the CreateNBGatherer on GUICreation02,
 * adding a red warning line while that component's unAvailable flag is set. Update runs the
 * layout, language and availability steps in that order each frame, and each step fills fields
 * that OnGUI reads. Drawing happens only when InfoLabelController reports both someOnMouse and
 * nanobotBtn2OnMouse.
 */
using UnityEngine;
using System.Globalization;
using System.Xml;
using System.Xml.XPath;
using System.Xml.Xsl;

///<summary>
	///Muestra la información del botón "Colector".
	///</summary>
public class InfoBtnNanobot2 : MonoBehaviour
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

		/// <summary>
		/// Language tag for info and infoAtp; a mismatch with SelbevelLanguages.currentLang
		/// triggers a reload.
		/// </summary>
		private SelbevelLanguage currentLanguage;
		private bool langLoaded = false;

		private XmlNode infoNode;
		private string xmlTree;
		private string info;
		private string infoAtp;

		private CreateNBGatherer createNBGatherer;
		/// <summary>
		/// Local copy of the creator's flag, refreshed each frame by CheckAvailableATP and read by
		/// OnGUI.
		/// </summary>
		private bool unAvailable=false;

		private GUIStyle labelStyle = new GUIStyle();
		private GUIStyle labelAtpStyle = new GUIStyle();
		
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
			// Taken from this same GameObject; its box position, size and font drive every rect
			// computed below.
			infoLabelGUI = gameObject.GetComponent(typeof(InfoLabelGUI)) as InfoLabelGUI;
		
			labelStyle.wordWrap=true;
            labelStyle.clipping = TextClipping.Overflow;
            labelStyle.normal.textColor = Color.white;
            labelStyle.alignment=TextAnchor.UpperLeft;
			
			labelAtpStyle.wordWrap=true;
            labelAtpStyle.clipping = TextClipping.Overflow;
            labelAtpStyle.normal.textColor = Color.red;
            labelAtpStyle.alignment=TextAnchor.UpperLeft;
			
			// The first text child is the description, the second the unavailability warning.
			xmlTree="selbevel_language/info_label/nanobtn2onmouse";
			
			createNBGatherer = GameObject.Find("GUICreation02").GetComponent(typeof(CreateNBGatherer)) as CreateNBGatherer;

			// The base picture size is fixed here; only the screen scale is reapplied each frame.
			widthImg = image.width*sizeAspectImg;
			heightImg = image.height*sizeAspectImg;
			
		}
		
		void Update (){
			UpdateOnScreenChanged();
			CheckLanguage();
			CheckAvailableATP();
		}
		
		private void UpdateOnScreenChanged(){
			labelStyle.font = infoLabelGUI.currentFont;
			labelAtpStyle.font = infoLabelGUI.currentFont;
			newLeft = infoLabelGUI.newLeft + 15*mainCamera.pixelHeight/GUIBaseResolution.HEIGHT;
			newTop = infoLabelGUI.newTop + 15*mainCamera.pixelHeight/GUIBaseResolution.HEIGHT; 
			newWidth = infoLabelGUI.newWidth - 30*mainCamera.pixelHeight/GUIBaseResolution.HEIGHT; 
			newHeight = infoLabelGUI.newHeight - 30*mainCamera.pixelHeight/GUIBaseResolution.HEIGHT; 
			newAtpLeft = newLeft;
			// The warning starts 80 base units below the text top, so the description must fit
			// above it. At a scale of 1.5 that offset is 120 pixels.
			newAtpTop = newTop + 80*mainCamera.pixelHeight/GUIBaseResolution.HEIGHT;
			newAtpWidth = newWidth;
			newAtpHeight = 1;
			newWidthImg = widthImg*mainCamera.pixelHeight/GUIBaseResolution.HEIGHT;
			newHeightImg = heightImg*mainCamera.pixelHeight/GUIBaseResolution.HEIGHT;
			// Right-aligns the picture: its right edge meets the right edge of the text area.
			newLeftImg = newLeft + newWidth - newWidthImg;
			newTopImg = newTop + 5*mainCamera.pixelHeight/GUIBaseResolution.HEIGHT;;
			
		}
		
		private void CheckLanguage(){
		
			// Two-step start: the global language is captured on one frame and the strings are
			// loaded on a later one.
			if(currentLanguage == SelbevelLanguage.none){
				currentLanguage = SelbevelLanguages.currentLang;
			}else if(currentLanguage != SelbevelLanguage.none && !langLoaded){
				ActualiceData();
				langLoaded = true;
			}
		
			// If the language changed between capture and load, this fires in the same frame,
			// reloading once more and syncing currentLanguage.
			if(langLoaded && currentLanguage!=SelbevelLanguages.currentLang){
				ActualiceData();
				currentLanguage=SelbevelLanguages.currentLang;
			}
		}
		
		private void ActualiceData(){
			infoNode = SelbevelLanguages.lang_current.SelectSingleNode(xmlTree);
			// InnerText joins all text under the lang element; ToString with a culture returns the
			// string itself.
			info = infoNode.SelectSingleNode("text[1]/lang").InnerText.ToString(CultureInfo.InvariantCulture);
			infoAtp = infoNode.SelectSingleNode("text[2]/lang").InnerText.ToString(CultureInfo.InvariantCulture);
		}

	
		void OnGUI (){
		
			if(!GUIProperties.ON_SCREEN){
				return;
			}
			
            GUI.depth=-1;
			
			// Both flags must hold; someOnMouse alone is not enough.
			if(infoLabelController.someOnMouse && infoLabelController.nanobotBtn2OnMouse){
				GUI.DrawTexture(new Rect(newLeftImg, newTopImg, newWidthImg, newHeightImg), image, ScaleMode.StretchToFill);
				GUI.Label(new Rect(newLeft, newTop, newWidth, newHeight),info, labelStyle);
				if(unAvailable){
				GUI.Label(new Rect(newAtpLeft, newAtpTop, newAtpWidth, newAtpHeight),infoAtp, labelAtpStyle);
				}
			}
		}
		
		private void CheckAvailableATP(){
			// The net effect is a copy of createNBGatherer.unAvailable; the guards only skip
			// writes when nothing changed.
			if(createNBGatherer.unAvailable && !unAvailable){
				unAvailable = true;
			}else if(!createNBGatherer.unAvailable && unAvailable){
				unAvailable = false;
			}
		}
		
	}
