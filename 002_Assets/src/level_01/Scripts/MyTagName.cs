/*
 * Gives this object a display name in the current language. Each frame it checks the shared
 * language setting, and when one is first set, or later changes, it reads 25 names from the
 * language XML and picks one by matching the object's name.
 */
using UnityEngine;
using System.Xml;
using System.Globalization;

public class MyTagName : MonoBehaviour {

	public string tagName;
	
	private SelbevelLanguage currentLanguage=SelbevelLanguage.none;
	private bool langLoaded=false;
	private XmlNode infoNode=null;
	private string xmlTree;
	
	private string []realNames=new string[25];
	private string []devNames={
		"nucleo",
		"golgi",
		"r_liso_",
		"rugoso",
		"mitocondria",
		"lisosoma",
		"membrana",
		"cromosomax",
		"tubes",
		"microtubulo",
		"constructor",
		"gatherer",
		"hunter",
		"atpGroup_collider",
		"glcGroup_collider",
		"commandcenter_collider",
		"bac_collider",
		"virus_collider",
		"hdecarbonoGroup_collider",
		"lipidoGroup_collider",
		"proteinaGroup_collider",
		"vesicula_ball",
		"micro_ball",
		"microtubulos",
		"ribosomaGroup_collider"
	};
	
	// Use this for initialization
	void Start () {
		
		xmlTree="selbevel_language/info_tag";

	}
	
	// Update is called once per frame
	void Update () {
	
		CheckLanguage();

	}
	
	void SetRealName(){
	
		for(int n=0; n < devNames.Length; n++){
			// Only the first five characters are compared, ignoring case, and the last match wins.
			// A name starting with "micro" matches indexes 9, 22 and 23 and takes realNames[23].
			// With no match, tagName keeps its current value.
			if( string.Compare(name, 0, devNames[n], 0, 5, true)== 0 ){
				tagName=realNames[n];
			}
		}
		
	}
	
	void CheckLanguage(){
		if(currentLanguage == SelbevelLanguage.none){
				currentLanguage = SelbevelLanguages.currentLang;
		}else if(currentLanguage != SelbevelLanguage.none && langLoaded == false){
			ActualiceData();
			SetRealName();
			langLoaded=true;
		}
		
		if(langLoaded && currentLanguage != SelbevelLanguages.currentLang){
			ActualiceData();
			SetRealName();
			currentLanguage = SelbevelLanguages.currentLang;
		}
	}
	
	void ActualiceData(){
		
		infoNode=SelbevelLanguages.lang_current.SelectSingleNode(xmlTree);
		
		for(int n=0; n < realNames.Length; n++)
		{
			// XPath positions start at 1, so realNames[n] comes from tag[n+1], and the order of
			// tags must match devNames.
			realNames[n]=infoNode.SelectSingleNode("tag["+(n+1)+"]/lang").InnerText.ToString(CultureInfo.InvariantCulture);
		}
		
	}
}
