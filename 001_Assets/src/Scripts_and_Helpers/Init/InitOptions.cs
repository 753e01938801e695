/*
 * At startup this caps the frame rate, hides the cursor and then takes one of two paths, depending
 * on whether options.kok exists. On a first run it filters the supported resolutions to a fixed
 * list, classifies the desktop aspect ratio, and picks a preferred size for that ratio. It then
 * forces fullscreen, writes options.kok as XML and enables the splash cinematic. When the file
 * already exists, a coroutine reads it back and applies screen, quality, volume and language
 * before enabling the splash. ValidateResolutions and CheckAspectRatio must run before
 * ForceSetInitScreen, which fills resolutionToApply for CreateFile.
 */
using UnityEngine;
using System.Collections;
using System.Xml;
using System.IO;
using System.Globalization;
using System;

public class InitOptions : MonoBehaviour {
	
	/// <summary>
	/// Keeps its previous value (the enum default on first use) when the desktop ratio falls in
	/// none of CheckAspectRatio's bands.
	/// </summary>
	AspectRatio currentAspect;
	
	private Resolution[] resolutions;
	/// <summary>
	/// Holds boxed Resolution values that passed ValidateResolutions, searched by
	/// ForceSetInitScreen.
	/// </summary>
	private ArrayList validResolutions = new ArrayList();
	
	/// <summary>
	/// Only width and height are ever set; CreateFile writes just those two.
	/// </summary>
	private Resolution resolutionToApply;
	
	// Use this for initialization
	void Start () {
		Application.targetFrameRate = 60;

		Screen.showCursor = false;

 		// The presence of the options file alone decides between first-run setup and loading saved
 		// settings.
 		if( !File.Exists("options.kok") )
		{
			ValidateResolutions();
			CheckAspectRatio();
			
			ForceSetInitScreen();
			
			CreateFile();
			
			ActivateSplashScreen();
		} else
		{
			// Runs as a coroutine because ApplyOptions waits between screen changes, so Start
			// returns before the saved options are applied.
			StartCoroutine(ApplyOptions());
		}
		
		// Runs synchronously on both paths, so the language count is ready before the coroutine
		// finishes.
		CheckLanguageAvailables();
	}
	
	/// <summary>
	/// Adds one to the shared static languageLength for each of ten fixed language files found
	/// under Lang/. It never resets the counter, so a second call would count twice. Example: if
	/// only the es-CL and en-US files exist, it adds 2.
	/// </summary>
	void CheckLanguageAvailables(){
		
		if(File.Exists( "Lang/selbevel_language_es-CL.kla" ) ){
			SelbevelLanguages.languageLength++;
		}
		
		if(File.Exists( "Lang/selbevel_language_en-US.kla" ) ){
			SelbevelLanguages.languageLength++;
		}
		
		if(File.Exists( "Lang/selbevel_language_mp-CL.kla" ) ){
			SelbevelLanguages.languageLength++;
		}
		
		if(File.Exists( "Lang/selbevel_language_xx-X4.kla" ) ){
			SelbevelLanguages.languageLength++;
		}
		
		if(File.Exists( "Lang/selbevel_language_xx-X5.kla" ) ){
			SelbevelLanguages.languageLength++;
		}
		
		if(File.Exists( "Lang/selbevel_language_xx-X6.kla" ) ){
			SelbevelLanguages.languageLength++;
		}
		
		if(File.Exists( "Lang/selbevel_language_xx-X7.kla" ) ){
			SelbevelLanguages.languageLength++;
		}
		
		if(File.Exists( "Lang/selbevel_language_xx-X8.kla" ) ){
			SelbevelLanguages.languageLength++;
		}
		
		if(File.Exists( "Lang/selbevel_language_xx-X9.kla" ) ){
			SelbevelLanguages.languageLength++;
		}
		
		if(File.Exists( "Lang/selbevel_language_xx-10.kla" ) ){
			SelbevelLanguages.languageLength++;
		}
	}
	
	void Update () {

	}
	
	/// <summary>
	/// Keeps entries from Screen.resolutions that exactly match one of eleven listed sizes. If the
	/// platform lists a size more than once, for example at several refresh rates, each entry is
	/// added. An empty platform list leaves validResolutions empty.
	/// </summary>
	void ValidateResolutions(){
		resolutions = Screen.resolutions;
		for(var i = 0; i < resolutions.Length; i++) {
			// && binds tighter than ||, so each line is one width-and-height pair.
			if(resolutions[i].width == 640 && resolutions[i].height == 480 ||
			   resolutions[i].width == 800 && resolutions[i].height == 600 ||
			   resolutions[i].width == 1024 && resolutions[i].height == 768 ||
			   resolutions[i].width == 1152 && resolutions[i].height == 864 ||
			   resolutions[i].width == 1280 && resolutions[i].height == 960 ||
			   resolutions[i].width == 1360 && resolutions[i].height == 1024 ||
			   resolutions[i].width == 1280 && resolutions[i].height == 800 ||
			   resolutions[i].width == 1440 && resolutions[i].height == 900 ||
			   resolutions[i].width == 1280 && resolutions[i].height == 720 ||
			   resolutions[i].width == 1360 && resolutions[i].height == 768 ||
			   resolutions[i].width == 1280 && resolutions[i].height == 1024) {
					validResolutions.Add(resolutions[i]);
			   }
		}
	}
	
	/// <summary>
	/// Classifies the current resolution by width/height into tolerance bands. Examples: 1024x768
	/// gives 1.333 (4:3), 1280x800 gives 1.6 (16:10), 1366x768 gives about 1.779 (16:9), and
	/// 1280x1024 gives 1.25 (5:4). A ratio such as 2560x1080 (about 2.37) matches no band and
	/// leaves currentAspect unchanged.
	/// </summary>
	void CheckAspectRatio(){
		Resolution aspectValidator = Screen.currentResolution;
		
		if( ((float)aspectValidator.width/aspectValidator.height) <= 1.35f && ((float)aspectValidator.width/aspectValidator.height) >= 1.3100001f) {
			currentAspect = AspectRatio.a4_3;
		} else if( ((float)aspectValidator.width/aspectValidator.height) <= 1.62f && ((float)aspectValidator.width/aspectValidator.height) >= 1.58f) {
			currentAspect = AspectRatio.a16_10;
		} else if( ((float)aspectValidator.width/aspectValidator.height) <= 1.79f && ((float)aspectValidator.width/aspectValidator.height) >= 1.75f) {
			currentAspect = AspectRatio.a16_9;
		} else if( ((float)aspectValidator.width/aspectValidator.height) <= 1.27f && ((float)aspectValidator.width/aspectValidator.height) >= 1.23f) {
			currentAspect = AspectRatio.a5_4;
		}
	}
	
	/// <summary>
	/// For the detected aspect, this tries a chain of sizes from largest to smallest, and the first
	/// one present in validResolutions wins. The chains are: 4:3 tries 1024x768, 800x600 and
	/// 640x480. 16:10 starts at 1280x800, 16:9 at 1280x720 and 5:4 at 1280x1024, each then falling
	/// back to 1024x768, 800x600 and 640x480. Example: on a 16:9 desktop without 1280x720 but with
	/// 1024x768, it picks 1024x768. The winner is applied with the current fullscreen flag and
	/// recorded in resolutionToApply.
	/// </summary>
	void ForceSetInitScreen(){
		bool found = false;
		
		if( (int)currentAspect == (int)AspectRatio.a4_3 ) {
			
			foreach(Resolution resolut in validResolutions){
				if(resolut.width == 1024 && resolut.height == 768){
					// SetResolution keeps the current fullscreen state here; fullscreen is forced
					// afterwards for every aspect.
					Screen.SetResolution(1024,768,Screen.fullScreen);
					resolutionToApply.width = resolut.width;
					resolutionToApply.height = resolut.height;
					found = true;
					break;
				}
			}
			
			if(!found){
				foreach(Resolution resolut in validResolutions){
					if(resolut.width == 800 && resolut.height == 600){
						Screen.SetResolution(800,600,Screen.fullScreen);
						resolutionToApply.width = resolut.width;
						resolutionToApply.height = resolut.height;
						found = true;
						break;
					}
				}
			}
			
			if(!found){
				foreach(Resolution resolut in validResolutions){
					if(resolut.width == 640 && resolut.height == 480){
						Screen.SetResolution(640,480,Screen.fullScreen);
						resolutionToApply.width = resolut.width;
						resolutionToApply.height = resolut.height;
						found = true;
						break;
					}
				}
			}
			
			
		} else if( currentAspect == AspectRatio.a16_10 ) {
			foreach(Resolution resolut in validResolutions){
				if(resolut.width == 1280 && resolut.height == 800){
					Screen.SetResolution(1280,800,Screen.fullScreen);
					resolutionToApply.width = resolut.width;
					resolutionToApply.height = resolut.height;
					found = true;
					break;
				}
			}
			
			if(!found){
				foreach(Resolution resolut in validResolutions){
					if(resolut.width == 1024 && resolut.height == 768){
						Screen.SetResolution(1024,768,Screen.fullScreen);
						resolutionToApply.width = resolut.width;
					resolutionToApply.height = resolut.height;
						found = true;
						break;
					}
				}
			}
			
			if(!found){
				foreach(Resolution resolut in validResolutions){
					if(resolut.width == 800 && resolut.height == 600){
						Screen.SetResolution(800,600,Screen.fullScreen);
						resolutionToApply.width = resolut.width;
						resolutionToApply.height = resolut.height;
						found = true;
						break;
					}
				}
			}
			
			if(!found){
				foreach(Resolution resolut in validResolutions){
					if(resolut.width == 640 && resolut.height == 480){
						Screen.SetResolution(640,480,Screen.fullScreen);
						resolutionToApply.width = resolut.width;
						resolutionToApply.height = resolut.height;
						found = true;
						break;
					}
				}
			}
			
		} else if( currentAspect == AspectRatio.a16_9 ) {
			foreach(Resolution resolut in validResolutions){
				if(resolut.width == 1280 && resolut.height == 720){
					Screen.SetResolution(1280,720,Screen.fullScreen);
					resolutionToApply.width = resolut.width;
					resolutionToApply.height = resolut.height;
					found = true;
					break;
				}
			}
			
			if(!found){
				foreach(Resolution resolut in validResolutions){
					if(resolut.width == 1024 && resolut.height == 768){
						Screen.SetResolution(1024,768,Screen.fullScreen);
						resolutionToApply.width = resolut.width;
						resolutionToApply.height = resolut.height;
						found = true;
						break;
					}
				}
			}
			
			if(!found){
				foreach(Resolution resolut in validResolutions){
					if(resolut.width == 800 && resolut.height == 600){
						Screen.SetResolution(800,600,Screen.fullScreen);
						resolutionToApply.width = resolut.width;
						resolutionToApply.height = resolut.height;
						found = true;
						break;
					}
				}
			}
			
			if(!found){
				foreach(Resolution resolut in validResolutions){
					if(resolut.width == 640 && resolut.height == 480){
						Screen.SetResolution(640,480,Screen.fullScreen);
						resolutionToApply.width = resolut.width;
					resolutionToApply.height = resolut.height;
						found = true;
						break;
					}
				}
			}
			
		} else if( currentAspect == AspectRatio.a5_4 ) {
			foreach(Resolution resolut in validResolutions){
				if(resolut.width == 1280 && resolut.height == 1024){
					Screen.SetResolution(1280,1024,Screen.fullScreen);
					resolutionToApply.width = resolut.width;
					resolutionToApply.height = resolut.height;
					found = true;
					break;
				}
			}
			
			if(!found){
				foreach(Resolution resolut in validResolutions){
					if(resolut.width == 1024 && resolut.height == 768){
						Screen.SetResolution(1024,768,Screen.fullScreen);
						resolutionToApply.width = resolut.width;
						resolutionToApply.height = resolut.height;
						found = true;
						break;
					}
				}
			}
			
			if(!found){
				foreach(Resolution resolut in validResolutions){
					if(resolut.width == 800 && resolut.height == 600){
						Screen.SetResolution(800,600,Screen.fullScreen);
						resolutionToApply.width = resolut.width;
						resolutionToApply.height = resolut.height;
						found = true;
						break;
					}
				}
			}
			
			if(!found){
				foreach(Resolution resolut in validResolutions){
					if(resolut.width == 640 && resolut.height == 480){
						Screen.SetResolution(640,480,Screen.fullScreen);
						resolutionToApply.width = resolut.width;
						resolutionToApply.height = resolut.height;
						found = true;
						break;
					}
				}
			}
		}
		
		// --------------- Fullscreen Mode Forzado ---------------------	
		Screen.fullScreen = true;
		
		// If no listed size matched, including when no aspect band matched, nothing is set, and
		// the desktop resolution is only recorded so the file still holds a size.
		if(!found){
			resolutionToApply.width = Screen.currentResolution.width;
			resolutionToApply.height = Screen.currentResolution.height;
		}
	}
	
	/// <summary>
	/// Builds an options root containing resolution/width, resolution/height, full_screen,
	/// graphic_quality, music_volume, soundfx_volume and language. These element paths must match
	/// the XPath queries in ApplyOptions. Numbers use the invariant culture, so a volume of 0.5 is
	/// written as "0.5" rather than "0,5", matching how ApplyOptions parses it.
	/// </summary>
	void CreateFile(){
		
		XmlDocument _xmlDocument = new XmlDocument();
		
		XmlDeclaration xmldecl = _xmlDocument.CreateXmlDeclaration("1.0", "ISO-8859-1", null);
		_xmlDocument.AppendChild(xmldecl);
		
		XmlElement options = _xmlDocument.CreateElement("options");
		_xmlDocument.AppendChild(options);
		XmlElement resolution = _xmlDocument.CreateElement("resolution");
		options.AppendChild(resolution);
		XmlElement width = _xmlDocument.CreateElement("width");
		resolution.AppendChild(width);
		XmlElement height = _xmlDocument.CreateElement("height");
		resolution.AppendChild(height);
		XmlElement fullscreen = _xmlDocument.CreateElement("full_screen");
		options.AppendChild(fullscreen);
		XmlElement graphics = _xmlDocument.CreateElement("graphic_quality");
		options.AppendChild(graphics);
		XmlElement musicvol = _xmlDocument.CreateElement("music_volume");
		options.AppendChild(musicvol);
		XmlElement soundfxvol = _xmlDocument.CreateElement("soundfx_volume");
		options.AppendChild(soundfxvol);
		XmlElement language = _xmlDocument.CreateElement("language");
		options.AppendChild(language);
		
		XmlText szWidth = _xmlDocument.CreateTextNode(resolutionToApply.width.ToString(CultureInfo.InvariantCulture));
		width.AppendChild(szWidth);
		XmlText szHeight = _xmlDocument.CreateTextNode(resolutionToApply.height.ToString(CultureInfo.InvariantCulture));
		height.AppendChild(szHeight);
		// A first run always stores fullscreen as "True", matching the forced fullscreen in
		// ForceSetInitScreen.
		XmlText szFullscreen = _xmlDocument.CreateTextNode(true.ToString(CultureInfo.InvariantCulture));
		fullscreen.AppendChild(szFullscreen);
		// Stores the quality enum's name, for example "Good"; ApplyOptions matches it back by
		// name.
		XmlText szGraphics = _xmlDocument.CreateTextNode(QualitySettings.currentLevel.ToString());
		graphics.AppendChild(szGraphics);
		XmlText szMusicVol = _xmlDocument.CreateTextNode(VolumeControl.MUSIC_VOLUME.ToString(CultureInfo.InvariantCulture));
		musicvol.AppendChild(szMusicVol);
		XmlText szSoundFXVol = _xmlDocument.CreateTextNode(VolumeControl.SOUNDFX_VOLUME.ToString(CultureInfo.InvariantCulture));
		soundfxvol.AppendChild(szSoundFXVol);
		// Stores the language enum's name, for example "es_CL", which ApplyOptions compares by
		// name.
		XmlText szLanguage = _xmlDocument.CreateTextNode(LangSettings.SELBEVEL_LANGUAGE.ToString());
		language.AppendChild(szLanguage);

		_xmlDocument.Save("options.kok");
	}
	
	/// <summary>
	/// Reads and converts all seven values before applying anything. A missing node or unparsable
	/// text throws inside the coroutine before any setting changes, and the splash is then not
	/// enabled.
	/// </summary>
	IEnumerator ApplyOptions(){
		
		XmlDocument _xmlOptions = new XmlDocument();
		// With no resolver, Load does not fetch external resources such as DTDs referenced by the
		// file.
		_xmlOptions.XmlResolver = null;
		_xmlOptions.Load("options.kok");
		
		XmlNode widthStr = _xmlOptions.SelectSingleNode("options/resolution/width");
		XmlNode heightStr = _xmlOptions.SelectSingleNode("options/resolution/height");
		XmlNode fullScreenStr = _xmlOptions.SelectSingleNode("options/full_screen");
		XmlNode graphicStr = _xmlOptions.SelectSingleNode("options/graphic_quality");
		XmlNode musicVolStr = _xmlOptions.SelectSingleNode("options/music_volume");
		XmlNode fxVolStr = _xmlOptions.SelectSingleNode("options/soundfx_volume");
		XmlNode languageStr = _xmlOptions.SelectSingleNode("options/language");
		
		int getWidht = Convert.ToInt32(widthStr.InnerText.ToString(), CultureInfo.InvariantCulture);
		int getHeight = Convert.ToInt32(heightStr.InnerText.ToString(), CultureInfo.InvariantCulture);
		// Convert.ToBoolean accepts "True" and "False" case-insensitively, which covers what
		// CreateFile writes.
		bool getFullscreen = Convert.ToBoolean(fullScreenStr.InnerText.ToString(), CultureInfo.InvariantCulture);
		string getGraphics = graphicStr.InnerText.ToString(CultureInfo.InvariantCulture);
		float getMusicVol = (float)Convert.ToDouble(musicVolStr.InnerText.ToString(), CultureInfo.InvariantCulture);
		float getSoundFXVol = (float)Convert.ToDouble(fxVolStr.InnerText.ToString(), CultureInfo.InvariantCulture);
		string getLanguage = languageStr.InnerText.ToString(CultureInfo.InvariantCulture);
		
		// The one-second wait, then a one-frame yield after each screen change, makes the
		// fullscreen switch and the resolution change happen on separate frames.
		yield return new WaitForSeconds(1f);
		
		Screen.fullScreen = getFullscreen;
		
		yield return 1;
		
		// Passes the fullscreen value just applied, so the saved mode is kept when the size
		// changes.
		Screen.SetResolution(getWidht,getHeight,Screen.fullScreen);
		
		yield return 1;
		
		// Applies the quality level only when the stored text exactly equals one of the six level
		// names; any other text leaves quality unchanged.
		if( string.Compare(getGraphics,QualityLevel.Fastest.ToString()) == 0 ){
			QualitySettings.currentLevel = QualityLevel.Fastest;
		} else if ( string.Compare(getGraphics,QualityLevel.Fast.ToString()) == 0 ){
			QualitySettings.currentLevel = QualityLevel.Fast;
		} else if ( string.Compare(getGraphics,QualityLevel.Simple.ToString()) == 0 ){
			QualitySettings.currentLevel = QualityLevel.Simple;
		} else if ( string.Compare(getGraphics,QualityLevel.Good.ToString()) == 0 ){
			QualitySettings.currentLevel = QualityLevel.Good;
		} else if ( string.Compare(getGraphics,QualityLevel.Beautiful.ToString()) == 0 ){
			QualitySettings.currentLevel = QualityLevel.Beautiful;
		} else if ( string.Compare(getGraphics,QualityLevel.Fantastic.ToString()) == 0 ){
			QualitySettings.currentLevel = QualityLevel.Fantastic;
		}
		
		// Volumes are copied as parsed, with no range check.
		VolumeControl.MUSIC_VOLUME = getMusicVol;
		VolumeControl.SOUNDFX_VOLUME = getSoundFXVol;
		
		// Only es_CL and en_US are recognised here; any other stored name leaves the current
		// language unchanged, whatever CheckLanguageAvailables counted.
		if( string.Compare(getLanguage,SelbevelLanguage.es_CL.ToString()) == 0 ){
			LangSettings.SELBEVEL_LANGUAGE = SelbevelLanguage.es_CL;
		} else if( string.Compare( getLanguage,SelbevelLanguage.en_US.ToString() ) == 0 ){
			LangSettings.SELBEVEL_LANGUAGE = SelbevelLanguage.en_US;
		} 
		
		// Both startup paths end here, so the splash starts only after settings are in place.
		ActivateSplashScreen();
	}
	
	/// <summary>
	/// Expects a scene object named "Cinematic" carrying a Cinematic_Logos component, and enables
	/// that component to start the splash.
	/// </summary>
	void ActivateSplashScreen(){
		GameObject go = GameObject.Find("Cinematic");
		Cinematic_Logos splashCall = (Cinematic_Logos)go.GetComponent(typeof(Cinematic_Logos));
		
		splashCall.enabled = true;
	}
}
