/*
 * Sets up display mode, graphics quality, volumes, language and a plugin flag when the game
 * starts, and stores them in an XML file named options.kok, resolved against the current
 * directory. If that file exists, the ApplyOptions coroutine reads it and applies each value over
 * several frames. If it does not, the code filters the monitor's modes down to a fixed list,
 * classifies the desktop aspect ratio, picks a starting resolution for that ratio and writes a
 * fresh options file from that size and the current static settings. Both paths end by enabling
 * the Cinematic_Logos component, and both then read an optional Facebook flag and count installed
 * language files. Results reach other code through static fields such as CurrentRes,
 * VolumeControl, LangSettings and PluginController.
 */
using System;
using System.Globalization;
using System.IO;
using System.Collections;
using System.Xml;
using UnityEngine;

public class InitOptions : MonoBehaviour
{
	/// <summary>
	/// Set by CheckAspectRatio from the desktop size and read by ForceSetInitScreen to choose which
	/// fallback chain to try; if no ratio band matches, it keeps whatever value it already held.
	/// </summary>
	private AspectRatio currentAspect;
	/// <summary>
	/// Raw copy of Screen.resolutions, filled only on the first-run path.
	/// </summary>
	private Resolution[] resolutions;
	/// <summary>
	/// Size chosen on the first-run path; only width and height are assigned, and CreateFile writes
	/// them, so ForceSetInitScreen must run first.
	/// </summary>
	private Resolution resolutionToApply;
	/// <summary>
	/// Boxed Resolution values from the monitor's list that match one of the accepted sizes;
	/// entries with the same size are all kept, in list order.
	/// </summary>
	private ArrayList validResolutions = new ArrayList();

	/// <summary>
	/// Order matters on the first-run path: the filtered list and aspect ratio must exist before a
	/// resolution is picked, and the pick must exist before the file is written. When the options
	/// file exists, the coroutine runs synchronously up to its first yield. The file is therefore
	/// already parsed when CheckPlugins and CheckLanguageAvailables run, but its values are applied
	/// about a second later.
	/// </summary>
	void Start()
	{
		// Caps rendering at 60 frames per second and hides the cursor before either setup path
		// runs.
		Application.targetFrameRate = 60;
		Screen.showCursor = false;

		if (File.Exists(@"options.kok"))
		{
			StartCoroutine(ApplyOptions());
		}
		else
		{
			ValidateResolutions();
			CheckAspectRatio();
			ForceSetInitScreen();
			// Once this file is saved, the next start takes the ApplyOptions branch instead of
			// this one.
			CreateFile();
			ActivateSplashScreen();
		}

		CheckPlugins();
		CheckLanguageAvailables();
	}

	void Update()
	{
		
	}

	/// <summary>
	/// Adds one to the static SelbevelLanguages.languageLength for each of the ten language files
	/// present under Lang. The counter is not reset first: starting from 0 with all ten files
	/// present gives 10, and a second call would add again on top.
	/// </summary>
	private void CheckLanguageAvailables()
	{
		if(File.Exists("Lang/selbevel_language_es-CL.kla"))
			SelbevelLanguages.languageLength++;

		if(File.Exists("Lang/selbevel_language_en-US.kla"))
			SelbevelLanguages.languageLength++;

		if(File.Exists("Lang/selbevel_language_mp-CL.kla"))
			SelbevelLanguages.languageLength++;

		if(File.Exists("Lang/selbevel_language_xx-X4.kla"))
			SelbevelLanguages.languageLength++;

		if(File.Exists("Lang/selbevel_language_xx-X5.kla"))
			SelbevelLanguages.languageLength++;

		if(File.Exists("Lang/selbevel_language_xx-X6.kla"))
			SelbevelLanguages.languageLength++;

		if(File.Exists("Lang/selbevel_language_xx-X7.kla"))
			SelbevelLanguages.languageLength++;

		if(File.Exists("Lang/selbevel_language_xx-X8.kla"))
			SelbevelLanguages.languageLength++;

		if(File.Exists("Lang/selbevel_language_xx-X9.kla"))
			SelbevelLanguages.languageLength++;

		if(File.Exists("Lang/selbevel_language_xx-10.kla"))
			SelbevelLanguages.languageLength++;
	}

	/// <summary>
	/// Keeps only modes whose exact width and height equal one of eleven listed sizes; refresh rate
	/// is not compared. For example, a monitor listing 1920x1080, 1280x720 and 1024x768 leaves
	/// 1280x720 and 1024x768.
	/// </summary>
	private void ValidateResolutions()
	{
		resolutions = Screen.resolutions;
		for (int i = 0; i < resolutions.Length; i++)
		{
			if (resolutions[i].width == 640 && resolutions[i].height == 480 ||
			    resolutions[i].width == 800 && resolutions[i].height == 600 ||
			    resolutions[i].width == 1024 && resolutions[i].height == 768 ||
			    resolutions[i].width == 1152 && resolutions[i].height == 864 ||
			    resolutions[i].width == 1280 && resolutions[i].height == 960 ||
			    resolutions[i].width == 1360 && resolutions[i].height == 1024 ||
			    resolutions[i].width == 1280 && resolutions[i].height == 800 ||
			    resolutions[i].width == 1440 && resolutions[i].height == 900 ||
			    resolutions[i].width == 1280 && resolutions[i].height == 720 ||
			    resolutions[i].width == 1360 && resolutions[i].height == 768 ||
			    resolutions[i].width == 1280 && resolutions[i].height == 1024)
			{
				validResolutions.Add(resolutions[i]);
			}
		}
	}

	/// <summary>
	/// Classifies the desktop resolution by its width/height ratio into four bands: 1.31–1.35 as
	/// 4:3, 1.58–1.62 as 16:10, 1.75–1.79 as 16:9 and 1.23–1.27 as 5:4. For example, 1920x1080
	/// gives 1.778 (16:9) and 1280x1024 gives 1.25 (5:4). A 2560x1080 desktop gives 2.37, which
	/// matches no band, and a zero height gives infinity or NaN, which also matches none.
	/// </summary>
	private void CheckAspectRatio()
	{
		Resolution currentRes = Screen.currentResolution;
		
		if (((float) currentRes.width / (float) currentRes.height) <= 1.35f &&
		    ((float) currentRes.width / (float) currentRes.height) >= 1.3100001f)
		{
			currentAspect = AspectRatio.a4_3;
		}
		else if (((float) currentRes.width / (float) currentRes.height) <= 1.62f &&
		         ((float) currentRes.width / (float) currentRes.height) >= 1.58f)
		{
			currentAspect = AspectRatio.a16_10;
		}
		else if (((float) currentRes.width / (float) currentRes.height) <= 1.79f &&
		         ((float) currentRes.width / (float) currentRes.height) >= 1.75f)
		{
			currentAspect = AspectRatio.a16_9;
		}
		else if (((float) currentRes.width / (float) currentRes.height) <= 1.27f &&
		         ((float) currentRes.width / (float) currentRes.height) >= 1.23f)
		{
			currentAspect = AspectRatio.a5_4;
		}
	}

	/// <summary>
	/// Walks a fixed preference chain for the detected ratio and applies the first size present in
	/// validResolutions. 4:3 tries 1024x768, then 800x600, then 640x480. 16:10, 16:9 and 5:4 first
	/// try 1280x800, 1280x720 or 1280x1024 respectively, then fall back along that same 4:3 chain.
	/// A hit calls Screen.SetResolution, mirrors the size into CurrentRes and resolutionToApply,
	/// and sets valid so the later loops are skipped.
	/// </summary>
	private void ForceSetInitScreen()
	{
		bool valid = false;

		if (currentAspect == AspectRatio.a4_3)
		{
			foreach (Resolution res in validResolutions)
			{
				if (res.width == 1024 && res.height == 768)
				{
					Screen.SetResolution(1024, 768, Screen.fullScreen);
					CurrentRes.CURRENT_RES_WIDTH = 1024;
					CurrentRes.CURRENT_RES_HEIGHT = 768;
					resolutionToApply.width = res.width;
					resolutionToApply.height = res.height;
					valid = true;
					break;
				}
			}
			// Each fallback loop runs only when no earlier size in the chain was found.
			if (!valid)
			{
				foreach (Resolution res in validResolutions)
				{
					if (res.width == 800 && res.height == 600)
					{
						Screen.SetResolution(800, 600, Screen.fullScreen);
						CurrentRes.CURRENT_RES_WIDTH = 800;
						CurrentRes.CURRENT_RES_HEIGHT = 600;
						resolutionToApply.width = res.width;
						resolutionToApply.height = res.height;
						valid = true;
						break;
					}
				}
			}
			if (!valid)
			{
				foreach (Resolution res in validResolutions)
				{
					if (res.width == 640 && res.height == 480)
					{
						Screen.SetResolution(640, 480, Screen.fullScreen);
						CurrentRes.CURRENT_RES_WIDTH = 640;
						CurrentRes.CURRENT_RES_HEIGHT = 480;
						resolutionToApply.width = res.width;
						resolutionToApply.height = res.height;
						valid = true;
						break;
					}
				}
			}
		}
		else if (currentAspect == AspectRatio.a16_10)
		{
			// Example: a 1440x900 desktop is 16:10; if its mode list lacks 1280x800 but has
			// 1024x768, the second loop below picks 1024x768.
			foreach (Resolution res in validResolutions)
			{
				if (res.width == 1280 && res.height == 800)
				{
					Screen.SetResolution(1280, 800, Screen.fullScreen);
					CurrentRes.CURRENT_RES_WIDTH = 1280;
					CurrentRes.CURRENT_RES_HEIGHT = 800;
					resolutionToApply.width = res.width;
					resolutionToApply.height = res.height;
					valid = true;
					break;
				}
			}
			if (!valid)
			{
				foreach (Resolution res in validResolutions)
				{
					if (res.width == 1024 && res.height == 768)
					{
						Screen.SetResolution(1024, 768, Screen.fullScreen);
						CurrentRes.CURRENT_RES_WIDTH = 1024;
						CurrentRes.CURRENT_RES_HEIGHT = 768;
						resolutionToApply.width = res.width;
						resolutionToApply.height = res.height;
						valid = true;
						break;
					}
				}
			}
			if (!valid)
			{
				foreach (Resolution res in validResolutions)
				{
					if (res.width == 800 && res.height == 600)
					{
						Screen.SetResolution(800, 600, Screen.fullScreen);
						CurrentRes.CURRENT_RES_WIDTH = 800;
						CurrentRes.CURRENT_RES_HEIGHT = 600;
						resolutionToApply.width = res.width;
						resolutionToApply.height = res.height;
						valid = true;
						break;
					}
				}
			}
			if (!valid)
			{
				foreach (Resolution res in validResolutions)
				{
					if (res.width == 640 && res.height == 480)
					{
						Screen.SetResolution(640, 480, Screen.fullScreen);
						CurrentRes.CURRENT_RES_WIDTH = 640;
						CurrentRes.CURRENT_RES_HEIGHT = 480;
						resolutionToApply.width = res.width;
						resolutionToApply.height = res.height;
						valid = true;
						break;
					}
				}
			}
		}
		else if (currentAspect == AspectRatio.a16_9)
		{
			foreach (Resolution res in validResolutions)
			{
				if (res.width == 1280 && res.height == 720)
				{
					Screen.SetResolution(1280, 720, Screen.fullScreen);
					CurrentRes.CURRENT_RES_WIDTH = 1280;
					CurrentRes.CURRENT_RES_HEIGHT = 720;
					resolutionToApply.width = res.width;
					resolutionToApply.height = res.height;
					valid = true;
					break;
				}
			}
			if (!valid)
			{
				foreach (Resolution res in validResolutions)
				{
					if (res.width == 1024 && res.height == 768)
					{
						Screen.SetResolution(1024, 768, Screen.fullScreen);
						CurrentRes.CURRENT_RES_WIDTH = 1024;
						CurrentRes.CURRENT_RES_HEIGHT = 768;
						resolutionToApply.width = res.width;
						resolutionToApply.height = res.height;
						valid = true;
						break;
					}
				}
			}
			if (!valid)
			{
				foreach (Resolution res in validResolutions)
				{
					if (res.width == 800 && res.height == 600)
					{
						Screen.SetResolution(800, 600, Screen.fullScreen);
						CurrentRes.CURRENT_RES_WIDTH = 800;
						CurrentRes.CURRENT_RES_HEIGHT = 600;
						resolutionToApply.width = res.width;
						resolutionToApply.height = res.height;
						valid = true;
						break;
					}
				}
			}
			if (!valid)
			{
				foreach (Resolution res in validResolutions)
				{
					if (res.width == 640 && res.height == 480)
					{
						Screen.SetResolution(640, 480, Screen.fullScreen);
						CurrentRes.CURRENT_RES_WIDTH = 640;
						CurrentRes.CURRENT_RES_HEIGHT = 480;
						resolutionToApply.width = res.width;
						resolutionToApply.height = res.height;
						valid = true;
						break;
					}
				}
			}
		}
		else if (currentAspect == AspectRatio.a5_4)
		{
			foreach (Resolution res in validResolutions)
			{
				if (res.width == 1280 && res.height == 1024)
				{
					Screen.SetResolution(1280, 1024, Screen.fullScreen);
					CurrentRes.CURRENT_RES_WIDTH = 1280;
					CurrentRes.CURRENT_RES_HEIGHT = 1024;
					resolutionToApply.width = res.width;
					resolutionToApply.height = res.height;
					valid = true;
					break;
				}
			}
			if (!valid)
			{
				foreach (Resolution res in validResolutions)
				{
					if (res.width == 1024 && res.height == 768)
					{
						Screen.SetResolution(1024, 768, Screen.fullScreen);
						CurrentRes.CURRENT_RES_WIDTH = 1024;
						CurrentRes.CURRENT_RES_HEIGHT = 768;
						resolutionToApply.width = res.width;
						resolutionToApply.height = res.height;
						valid = true;
						break;
					}
				}
			}
			if (!valid)
			{
				foreach (Resolution res in validResolutions)
				{
					if (res.width == 800 && res.height == 600)
					{
						Screen.SetResolution(800, 600, Screen.fullScreen);
						CurrentRes.CURRENT_RES_WIDTH = 800;
						CurrentRes.CURRENT_RES_HEIGHT = 600;
						resolutionToApply.width = res.width;
						resolutionToApply.height = res.height;
						valid = true;
						break;
					}
				}
			}
			if (!valid)
			{
				foreach (Resolution res in validResolutions)
				{
					if (res.width == 640 && res.height == 480)
					{
						Screen.SetResolution(640, 480, Screen.fullScreen);
						CurrentRes.CURRENT_RES_WIDTH = 640;
						CurrentRes.CURRENT_RES_HEIGHT = 480;
						resolutionToApply.width = res.width;
						resolutionToApply.height = res.height;
						valid = true;
						break;
					}
				}
			}
		}

		// Forced on after any SetResolution call above, which had passed the earlier full-screen
		// state; CreateFile likewise always stores true.
		Screen.fullScreen = true;

		// With no matching size, or an unclassified ratio, only resolutionToApply takes the
		// desktop size so CreateFile still has numbers to write. SetResolution is not called and
		// CurrentRes keeps its earlier values.
		if (!valid)
		{
			resolutionToApply.width = Screen.currentResolution.width;
			resolutionToApply.height = Screen.currentResolution.height;
		}
	}

	/// <summary>
	/// Builds the options document from scratch and saves it over options.kok, using the same
	/// element paths ApplyOptions reads back. Numbers are written with the invariant culture, so a
	/// comma-decimal locale cannot produce text that the invariant-culture parsing rejects.
	/// full_screen is always the text of true.ToString, which is True.
	/// </summary>
	private void CreateFile()
	{
		XmlDocument xmldoc = new XmlDocument();
		XmlDeclaration xmldecl = xmldoc.CreateXmlDeclaration("1.0", "ISO-8859-1", null);
		xmldoc.AppendChild(xmldecl);
		XmlElement root = xmldoc.CreateElement("options");
		xmldoc.AppendChild(root);
		XmlElement resolution = xmldoc.CreateElement("resolution");
		root.AppendChild(resolution);
		XmlElement width = xmldoc.CreateElement("width");
		resolution.AppendChild(width);
		XmlElement height = xmldoc.CreateElement("height");
		resolution.AppendChild(height);
		XmlElement full_screen = xmldoc.CreateElement("full_screen");
		root.AppendChild(full_screen);
		XmlElement graphic_quality = xmldoc.CreateElement("graphic_quality");
		root.AppendChild(graphic_quality);
		XmlElement music_volume = xmldoc.CreateElement("music_volume");
		root.AppendChild(music_volume);
		XmlElement soundfx_volume = xmldoc.CreateElement("soundfx_volume");
		root.AppendChild(soundfx_volume);
		XmlElement language = xmldoc.CreateElement("language");
		root.AppendChild(language);
		XmlText widthText = xmldoc.CreateTextNode(resolutionToApply.width.ToString(CultureInfo.InvariantCulture));
		width.AppendChild(widthText);
		XmlText heightText = xmldoc.CreateTextNode(resolutionToApply.height.ToString(CultureInfo.InvariantCulture));
		height.AppendChild(heightText);
		XmlText fullScreenText = xmldoc.CreateTextNode(true.ToString(CultureInfo.InvariantCulture));
		full_screen.AppendChild(fullScreenText);
		// Stored as the enum name of the current level, for example Good, so ApplyOptions can
		// match it by name.
		XmlText graphicQualityText = xmldoc.CreateTextNode(QualitySettings.currentLevel.ToString());
		graphic_quality.AppendChild(graphicQualityText);
		XmlText musicVolumeText = xmldoc.CreateTextNode(
			VolumeControl.MUSIC_VOLUME.ToString(CultureInfo.InvariantCulture));
		music_volume.AppendChild(musicVolumeText);
		XmlText soundfxVolumeText = xmldoc.CreateTextNode(
			VolumeControl.SOUNDFX_VOLUME.ToString(CultureInfo.InvariantCulture));
		soundfx_volume.AppendChild(soundfxVolumeText);
		// Stored as the language enum name, which ApplyOptions compares against SelbevelLanguage
		// names.
		XmlText languageText = xmldoc.CreateTextNode(LangSettings.SELBEVEL_LANGUAGE.ToString());
		language.AppendChild(languageText);
		xmldoc.Save("options.kok");
	}

	/// <summary>
	/// Reads every value from options.kok before the first yield, then applies them in steps: after
	/// a one-second wait it sets full-screen mode, the next frame sets the resolution and
	/// CurrentRes, and the frame after that applies quality, volumes and language before enabling
	/// the splash screen. All seven element paths must be present, since SelectSingleNode returns
	/// null for a missing path and the InnerText reads would throw. Non-numeric or non-boolean text
	/// makes Convert throw FormatException, and either exception ends the coroutine before
	/// ActivateSplashScreen.
	/// </summary>
	private IEnumerator ApplyOptions()
	{
		XmlDocument xmlOptions = new XmlDocument();
		xmlOptions.Load("options.kok");

		XmlNode resolutionWidth = xmlOptions.SelectSingleNode("options/resolution/width");
		XmlNode resolutionHeight = xmlOptions.SelectSingleNode("options/resolution/height");
		XmlNode fullScreen = xmlOptions.SelectSingleNode("options/full_screen");
		XmlNode graphicQuality = xmlOptions.SelectSingleNode("options/graphic_quality");
		XmlNode musicVolume = xmlOptions.SelectSingleNode("options/music_volume");
		XmlNode soundfxVolume = xmlOptions.SelectSingleNode("options/soundfx_volume");
		XmlNode language = xmlOptions.SelectSingleNode("options/language");

		int widthOpt = Convert.ToInt32(resolutionWidth.InnerText.ToString(),
		                               CultureInfo.InvariantCulture);
		int heightOpt = Convert.ToInt32(resolutionHeight.InnerText.ToString(),
		                                CultureInfo.InvariantCulture);

		bool fullScreenOpt = Convert.ToBoolean(fullScreen.InnerText.ToString(),
		                                       CultureInfo.InvariantCulture);

		string graphicQualityOpt =
			graphicQuality.InnerText.ToString(CultureInfo.InvariantCulture);

		float musicVolumeOpt = (float) Convert.ToDouble(musicVolume.InnerText.ToString(),
		                                                CultureInfo.InvariantCulture);

		float soundfxVolumeOpt = (float) Convert.ToDouble(soundfxVolume.InnerText.ToString(),
		                                                  CultureInfo.InvariantCulture);

		string languageOpt = language.InnerText.ToString(CultureInfo.InvariantCulture);

		yield return new WaitForSeconds(1.0f);

		Screen.fullScreen = fullScreenOpt;

		// Yielding a plain value resumes on the next frame, so the full-screen change and the
		// resolution change land on different frames.
		yield return 1;

		Screen.SetResolution(widthOpt, heightOpt, Screen.fullScreen);
		CurrentRes.CURRENT_RES_WIDTH = widthOpt;
		CurrentRes.CURRENT_RES_HEIGHT = heightOpt;

		yield return 1;

		// Quality names are matched exactly against QualityLevel enum names; an unknown name
		// leaves the current level as it is.
		if (String.Compare(graphicQualityOpt, QualityLevel.Fastest.ToString()) == 0)
		{
			QualitySettings.currentLevel = QualityLevel.Fastest;
		}
		else if (String.Compare(graphicQualityOpt, QualityLevel.Fast.ToString()) == 0)
		{
			QualitySettings.currentLevel = QualityLevel.Fast;
		}
		else if (String.Compare(graphicQualityOpt, QualityLevel.Simple.ToString()) == 0)
		{
			QualitySettings.currentLevel = QualityLevel.Simple;
		}
		else if (String.Compare(graphicQualityOpt, QualityLevel.Good.ToString()) == 0)
		{
			QualitySettings.currentLevel = QualityLevel.Good;
		}
		else if (String.Compare(graphicQualityOpt, QualityLevel.Beautiful.ToString()) == 0)
		{
			QualitySettings.currentLevel = QualityLevel.Beautiful;
		}
		else if (String.Compare(graphicQualityOpt, QualityLevel.Fantastic.ToString()) == 0)
		{
			QualitySettings.currentLevel = QualityLevel.Fantastic;
		}

		// Volumes are copied as parsed, with no range check here.
		VolumeControl.MUSIC_VOLUME = musicVolumeOpt;
		VolumeControl.SOUNDFX_VOLUME = soundfxVolumeOpt;

		// Only es_CL and en_US are recognised; any other stored language name leaves
		// LangSettings.SELBEVEL_LANGUAGE unchanged.
		if (String.Compare(languageOpt, SelbevelLanguage.es_CL.ToString()) == 0)
		{
			LangSettings.SELBEVEL_LANGUAGE = SelbevelLanguage.es_CL;
		}
		else if (String.Compare(languageOpt, SelbevelLanguage.en_US.ToString()) == 0)
		{
			LangSettings.SELBEVEL_LANGUAGE = SelbevelLanguage.en_US;
		}

		// Reached only after every setting is applied, so on this path the splash starts about one
		// second plus two frames after launch.
		ActivateSplashScreen();
	}

	/// <summary>
	/// Enables the Cinematic_Logos component on the scene object named Cinematic. That object must
	/// exist and carry the component, or the Find, GetComponent and enable chain throws.
	/// </summary>
	private void ActivateSplashScreen()
	{
		GameObject splashScreen = GameObject.Find("Cinematic");
		Cinematic_Logos splashScript = splashScreen.GetComponent(typeof(Cinematic_Logos)) 
			as Cinematic_Logos;
		splashScript.enabled = true;
	}

	/// <summary>
	/// Copies the optional plugins/facebook/activated value from Logic/plugins.klg into
	/// PluginController.FACEBOOK_PLUGIN_ACTIVATED. A missing file or element returns early and
	/// leaves the flag as it was. Text that is not a boolean such as True or false makes
	/// Convert.ToBoolean throw.
	/// </summary>
	private void CheckPlugins()
	{
		if (!File.Exists("Logic/plugins.klg"))
		{
			return;
		}

		XmlDocument xmlPlugins = new XmlDocument();
		xmlPlugins.Load("Logic/plugins.klg");
		XmlNode facebookActivated = xmlPlugins.SelectSingleNode("plugins/facebook/activated");

		if (facebookActivated == null)
		{
			return;
		}

		bool boolFacebookActivated = Convert.ToBoolean(facebookActivated.InnerText.ToString(),
		                                               CultureInfo.InvariantCulture);

		PluginController.FACEBOOK_PLUGIN_ACTIVATED = boolFacebookActivated;
	}
}
