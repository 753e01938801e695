/*
 * Gives this object a display label in the current language. Update calls CheckLanguage, which
 * takes SelbevelLanguages.currentLang once it is not none. On the first load, and on every later
 * language change, it reloads realNames from the info_tag XML node and reruns SetRealName, leaving
 * the result in tagName.
 */
using UnityEngine;
using System;
using System.Xml;
using System.Globalization;


public class MyTagName : MonoBehaviour {
	public string tagName;
	
	SelbevelLanguage currentLanguage; 
	
	bool langLoaded;
	
	XmlNode infoNode;
	string xmlTree;
	/// <summary>
	/// Indexed in parallel with devNames: realNames[i] holds the label for devNames[i], loaded from
	/// tag[i+1].
	/// </summary>
	string[] realNames = new String[25];
	string[] devNames = 
	   {"nucleo","golgi","r_liso_","rugoso","mitocondria","lisosoma","membrana","cromosomax",
		"tubes","microtubulo",
		
		"constructor","gatherer","hunter",
		
		"atpGroup_collider","glcGroup_collider","commandcenter_collider","bac_collider","virus_collider",
		"hdecarbonoGroup_collider","lipidoGroup_collider","proteinaGroup_collider",
		
		"vesicula_ball","micro_ball","microtubulos","ribosomaGroup_collider"
		};
	
	void Start () 
	{
		xmlTree = "selbevel_language/info_tag";
	}
	
	
	void Update () 
	{
		CheckLanguage();
	}
	
	void SetRealName()
	{
		int bestLen = -1;
		for (int i=0; i < devNames.Length; i++)
		{
			if (String.Compare (name, 0, devNames[i], 0, 5, true) == 0)
			{
				// Example: "microtubulos_3" passes the five-letter check for "microtubulo",
				// "micro_ball" and "microtubulos", scoring 11, 5 and 12, so index 23 wins; equal
				// scores keep the earlier entry.
				int len = name.StartsWith(devNames[i], StringComparison.OrdinalIgnoreCase) ? devNames[i].Length : 5;
				if (len > bestLen)
				{
					tagName = realNames[i];
					bestLen = len;
				}
			}
		}
	}
	
	void CheckLanguage()
	{
		if (currentLanguage == SelbevelLanguage.none)
		{
			currentLanguage = SelbevelLanguages.currentLang;		
		}
		else if (currentLanguage != SelbevelLanguage.none && !langLoaded)
		{
			ActualiceData ();
			SetRealName();
			langLoaded = true;	
		}
		if (langLoaded && currentLanguage!=SelbevelLanguages.currentLang)
		{
			ActualiceData ();
			SetRealName();
			currentLanguage = SelbevelLanguages.currentLang;
		}
	}
	
	void ActualiceData()
	{	
		try{
			infoNode = SelbevelLanguages.lang_current.SelectSingleNode(xmlTree);
			
			for (int i=0;i<realNames.Length;i++){
				// XPath positions are 1-based; any failure ends the loop silently and keeps the
				// earlier entries.
				realNames[i] = infoNode.SelectSingleNode("tag["+(i+1)+"]/lang").InnerText.ToString(CultureInfo.InvariantCulture);
			}
				
			}catch{}
	}
}
