/*
 * Loads the language files found under Lang into separate XML documents and publishes the one
 * matching LangSettings.SELBEVEL_LANGUAGE through static fields. Start loads every file that
 * exists and then selects a document. Update compares the setting with currentLang each frame and
 * selects again only when the two differ.
 */
using System.IO;
using System.Xml; 
using UnityEngine;

public class SelbevelLanguages : MonoBehaviour {
	
	/// <summary>
	/// The language last selected; Update compares the setting against it to detect a change.
	/// </summary>
	public static SelbevelLanguage currentLang; 
	/// <summary>
	/// Path of the selected file, kept only as a string; the file is not read again here.
	/// </summary>
	public static string currentPath;
	
	
	/// <summary>
	/// One document per language; a missing file leaves its document empty, with no root element.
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
	
	/// <summary>
	/// Static, so every instance writes the same field; it holds a reference to one of the
	/// documents above, not a copy.
	/// </summary>
	public static XmlDocument lang_current = new XmlDocument();
	public static int languageLength = 0;
	
	// Use this for initialization
	void Start () {
		
		/*Load all lang files*/
		if(File.Exists("Lang/selbevel_language_es-CL.kla"))
			lang_es_CL.Load("Lang/selbevel_language_es-CL.kla");
		
		// Paths are relative to the working directory; an existing file that is not well-formed
		// XML makes Load throw, which ends Start before any language is selected.
		if(File.Exists("Lang/selbevel_language_en-US.kla"))
			lang_en_US.Load("Lang/selbevel_language_en-US.kla");
		
		if(File.Exists("Lang/selbevel_language_mp-CL.kla"))
			lang_mp_CL.Load("Lang/selbevel_language_mp-CL.kla");
		
		if(File.Exists("Lang/selbevel_language_xx-X4.kla"))
			lang_xx_X4.Load("Lang/selbevel_language_xx-X4.kla");
		
		if(File.Exists("Lang/selbevel_language_xx-X5.kla"))
			lang_xx_X5.Load("Lang/selbevel_language_xx-X5.kla");
		
		if(File.Exists("Lang/selbevel_language_xx-X6.kla"))
			lang_xx_X6.Load("Lang/selbevel_language_xx-X6.kla");
		
		if(File.Exists("Lang/selbevel_language_xx-X7.kla"))
			lang_xx_X7.Load("Lang/selbevel_language_xx-X7.kla");
		
		if(File.Exists("Lang/selbevel_language_xx-X8.kla"))
			lang_xx_X8.Load("Lang/selbevel_language_xx-X8.kla");
		
		if(File.Exists("Lang/selbevel_language_xx-X9.kla"))
			lang_xx_X9.Load("Lang/selbevel_language_xx-X9.kla");
		
		if(File.Exists("Lang/selbevel_language_xx-10.kla"))
			lang_xx_10.Load("Lang/selbevel_language_xx-10.kla");
				
		// Selecting after all the loads means the chosen document already holds its file.
		SetLanguage();
	}
	
	// Update is called once per frame
	void Update () {
		
		// Only a change of the setting triggers a new selection.
		if(LangSettings.SELBEVEL_LANGUAGE != currentLang) {
			
			SetLanguage();
			
		}
	}
	
	void SetLanguage()
	{ 
		// Each branch sets the path, the document and currentLang together; a setting outside
		// these ten values changes none of them, so Update stays unequal and calls this again next
		// frame.
		if(LangSettings.SELBEVEL_LANGUAGE== SelbevelLanguage.es_CL){
			
			currentPath = "Lang/selbevel_language_es-CL.kla";
			
			lang_current = lang_es_CL;
			currentLang = SelbevelLanguage.es_CL; 
		} else if(LangSettings.SELBEVEL_LANGUAGE == SelbevelLanguage.en_US) {
			
			currentPath = "Lang/selbevel_language_en-US.kla";
			
			lang_current = lang_en_US;
			currentLang = SelbevelLanguage.en_US; 
		
		} else if(LangSettings.SELBEVEL_LANGUAGE == SelbevelLanguage.mp_CL) {
			
			currentPath = "Lang/selbevel_language_mp-CL.kla";
			
			lang_current = lang_mp_CL;
			currentLang = SelbevelLanguage.mp_CL; 
		
		} else if(LangSettings.SELBEVEL_LANGUAGE == SelbevelLanguage.xx_X4) {
			
			currentPath = "Lang/selbevel_language_xx-X4.kla";
			
			lang_current = lang_xx_X4;
			currentLang = SelbevelLanguage.xx_X4; 
		
		} else if(LangSettings.SELBEVEL_LANGUAGE == SelbevelLanguage.xx_X5) {
			
			currentPath = "Lang/selbevel_language_xx-X5.kla";
			
			lang_current = lang_xx_X5;
			currentLang = SelbevelLanguage.xx_X5; 
		
		} else if(LangSettings.SELBEVEL_LANGUAGE == SelbevelLanguage.xx_X6) {
			
			currentPath = "Lang/selbevel_language_xx-X6.kla";
			
			lang_current = lang_xx_X6;
			currentLang = SelbevelLanguage.xx_X6; 
		
		} else if(LangSettings.SELBEVEL_LANGUAGE == SelbevelLanguage.xx_X7) {
			
			currentPath = "Lang/selbevel_language_xx-X7.kla";
			
			lang_current = lang_xx_X7;
			currentLang = SelbevelLanguage.xx_X7; 
		
		} else if(LangSettings.SELBEVEL_LANGUAGE == SelbevelLanguage.xx_X8) {
			
			currentPath = "Lang/selbevel_language_xx-X8.kla";
			
			lang_current = lang_xx_X8;
			currentLang = SelbevelLanguage.xx_X8; 
			
		} else if(LangSettings.SELBEVEL_LANGUAGE == SelbevelLanguage.xx_X9) {
			
			currentPath = "Lang/selbevel_language_xx-X9.kla";
			
			lang_current = lang_xx_X9;
			currentLang = SelbevelLanguage.xx_X9; 
		
		} else if(LangSettings.SELBEVEL_LANGUAGE == SelbevelLanguage.xx_10) {
			
			currentPath = "Lang/selbevel_language_xx-10.kla";
			
			lang_current = lang_xx_10;
			currentLang = SelbevelLanguage.xx_10; 
		}
	}
}
