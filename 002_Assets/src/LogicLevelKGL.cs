/*
 * Loads seven XML files, Logic/logic_lvl01.klg through logic_lvl07.klg, into the shared static
 * array, except on LogicLevelGO outside the editor.
 */
using UnityEngine;
using System.Xml;

public class LogicLevelKGL : MonoBehaviour 
{
	public static XmlDocument[] LEVEL_KGL = new XmlDocument[7];
	
	void Start()
	{
		if(gameObject.name == "LogicLevelGO" && !Application.isEditor)
		{
			return;
		}
		
		for(int i=0; i < LEVEL_KGL.Length; i++)
		{
			LEVEL_KGL[i] = new XmlDocument();
			
			LEVEL_KGL[i].Load("Logic/logic_lvl0" + (i+1) + ".klg");
		}
	}
}
