/*
 * Loads the per-language manual files into XML documents, counts how many exist, and exposes the
 * selected document and its first topic's text through static fields. Start loads and counts, then
 * selects. Update selects again when LangSettings.SELBEVEL_LANGUAGE differs from currentLang. Each
 * selection refreshes text at once through ActualiceData.
 */
using System.Globalization;
using System.IO;
using System.Xml; 
using UnityEngine;

public class SelbevelManual : MonoBehaviour {
	
	public static SelbevelLanguage currentLang; 
	/// <summary>
	/// Text of the first topic in the selected manual, or empty when that manual has no
	/// selbevel_manual root.
	/// </summary>
	public static string text; 
	
	/// <summary>
	/// A missing file leaves its document empty, which ActualiceData turns into empty text.
	/// </summary>
	XmlDocument lang_es_CL = new XmlDocument();
	XmlDocument lang_en_US = new XmlDocument();
	XmlDocument lang_mp_CL = new XmlDocument();
	
	XmlDocument lang_xx_X4 = new XmlDocument();
	XmlDocument lang_xx_X5 = new XmlDocument();
	XmlDocument lang_xx_X6 = new XmlDocument();
	XmlDocument lang_xx_X7 = new XmlDocument();
	XmlDocument lang_xx_X8 = new XmlDocument();
	XmlDocument lang_xx_X9 = new XmlDocument();
	XmlDocument lang_xx_10 = new XmlDocument();
	
	public static XmlDocument manual = new XmlDocument();
	/// <summary>
	/// Number of manual files found, not which ones; being static, it is shared by all instances.
	/// </summary>
	public static int languageLength = 0;
	
	// Use this for initialization
	void Start () {
		// Reset first so that another instance's Start does not add to an earlier count.
		languageLength = 0;
		/*Load all manual files*/
		if(File.Exists("Lang/selbevel_manual_es-CL.kla")) {
			// A file that exists but is not well-formed XML makes Load throw before the count
			// rises.
			lang_es_CL.Load("Lang/selbevel_manual_es-CL.kla");
			languageLength++;
		} 
		
		if(File.Exists("Lang/selbevel_manual_en-US.kla")) {
			lang_en_US.Load("Lang/selbevel_manual_en-US.kla");
			languageLength++;
		}
		
		if(File.Exists("Lang/selbevel_manual_mp-CL.kla")) {
			lang_mp_CL.Load("Lang/selbevel_manual_mp-CL.kla");
			languageLength++;
		}
		
		if(File.Exists("Lang/selbevel_manual_xx-X4.kla")) {
			lang_xx_X4.Load("Lang/selbevel_manual_xx-X4.kla");
			languageLength++;
		}
		
		if(File.Exists("Lang/selbevel_manual_xx-X5.kla")) {
			lang_xx_X5.Load("Lang/selbevel_manual_xx-X5.kla");
			languageLength++;
		}
		
		if(File.Exists("Lang/selbevel_manual_xx-X6.kla")) {
			lang_xx_X6.Load("Lang/selbevel_manual_xx-X6.kla");
			languageLength++;
		}
		
		if(File.Exists("Lang/selbevel_manual_xx-X7.kla")) {
			lang_xx_X7.Load("Lang/selbevel_manual_xx-X7.kla");
			languageLength++;
		}
		
		if(File.Exists("Lang/selbevel_manual_xx-X8.kla")) {
			lang_xx_X8.Load("Lang/selbevel_manual_xx-X8.kla");
			languageLength++;
		}
		
		if(File.Exists("Lang/selbevel_manual_xx-X9.kla")) {
			lang_xx_X9.Load("Lang/selbevel_manual_xx-X9.kla");
			languageLength++;
		}
		
		if(File.Exists("Lang/selbevel_manual_xx-10.kla")) {
			lang_xx_10.Load("Lang/selbevel_manual_xx-10.kla");
			languageLength++;
		}
				
		SetLanguage();
	}
	
	// Update is called once per frame
	void Update () {
		if(LangSettings.SELBEVEL_LANGUAGE != currentLang) {
			
			SetLanguage();
			
		}
	}
	
	/// <summary>
	/// Matches the setting to a document; a value outside these ten leaves manual and currentLang
	/// as they were, but text is still refreshed.
	/// </summary>
	void SetLanguage()
	{ 
		if(LangSettings.SELBEVEL_LANGUAGE== SelbevelLanguage.es_CL) {
			manual = lang_es_CL;
			currentLang = SelbevelLanguage.es_CL; 
		} else if(LangSettings.SELBEVEL_LANGUAGE == SelbevelLanguage.en_US) {
			manual = lang_en_US;
			currentLang = SelbevelLanguage.en_US; 
		} else if(LangSettings.SELBEVEL_LANGUAGE == SelbevelLanguage.mp_CL) {
			manual = lang_mp_CL;
			currentLang = SelbevelLanguage.mp_CL; 
		} else if(LangSettings.SELBEVEL_LANGUAGE == SelbevelLanguage.xx_X4) {
			manual = lang_xx_X4;
			currentLang = SelbevelLanguage.xx_X4; 
		} else if(LangSettings.SELBEVEL_LANGUAGE == SelbevelLanguage.xx_X5) {
			manual = lang_xx_X5;
			currentLang = SelbevelLanguage.xx_X5; 
		} else if(LangSettings.SELBEVEL_LANGUAGE == SelbevelLanguage.xx_X6) {
			manual = lang_xx_X6;
			currentLang = SelbevelLanguage.xx_X6; 
		} else if(LangSettings.SELBEVEL_LANGUAGE == SelbevelLanguage.xx_X7) {
			manual = lang_xx_X7;
			currentLang = SelbevelLanguage.xx_X7; 
		} else if(LangSettings.SELBEVEL_LANGUAGE == SelbevelLanguage.xx_X8) {
			manual = lang_xx_X8;
			currentLang = SelbevelLanguage.xx_X8; 
		} else if(LangSettings.SELBEVEL_LANGUAGE == SelbevelLanguage.xx_X9) {
			manual = lang_xx_X9;
			currentLang = SelbevelLanguage.xx_X9; 
		} else if(LangSettings.SELBEVEL_LANGUAGE == SelbevelLanguage.xx_10) {
			manual = lang_xx_10;
			currentLang = SelbevelLanguage.xx_10; 
		} 

		ActualiceData();
	}
	
	/// <summary>
	/// Reads topic[1]/text/lang below the root, meaning the lang child of the text child of the
	/// first topic. The root must contain that path, because InnerText is read without a null
	/// check.
	/// </summary>
	void ActualiceData() {
		XmlNode root = manual.SelectSingleNode("selbevel_manual");
		// An empty document, such as one from a missing file, has no root, so text becomes empty.
		if(root == null) {
			text = string.Empty;
			return;
		}
		text = root.SelectSingleNode("topic[1]/text/lang" ).InnerText.ToString(CultureInfo.InvariantCulture);
		
	}
}
