/*
 * Loads logic.klg into a static XmlDocument; on LogicLevelGO this happens only inside the editor.
 */
using System.Xml;
using UnityEngine;

public class LogicLevelKGL : MonoBehaviour 
{
	public static XmlDocument LEVEL_KGL;
	
	void Start () 
	{	
		if(gameObject.name == "LogicLevelGO" && !Application.isEditor)
			return;
		
		LEVEL_KGL = new XmlDocument();
		LEVEL_KGL.Load("Logic/logic.klg");
	}
}
