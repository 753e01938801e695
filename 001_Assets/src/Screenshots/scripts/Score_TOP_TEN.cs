/*
 * Keeps a ten-entry high-score table in three static arrays and stores it in Scores/scorestop.kok.
 * On Start, if the folder or file is missing, CreateFile writes the current arrays as XML to a
 * temp file, passes it through SecurityGame.EncryptFile into the final file and deletes the temp.
 * Otherwise LoadFile decrypts to that temp file, reads every entry back into the arrays and
 * deletes it.
 */
using UnityEngine;
using System.Xml;
using System.IO;

public class Score_TOP_TEN : MonoBehaviour {

	/// <summary>
	/// The three arrays run in parallel: index i of TOP_NAME, TOP_SCORE and TOP_MISSION is one
	/// entry. These literals are what CreateFile writes on first run, and LoadFile overwrites them.
	/// </summary>
	public static string[] TOP_NAME = new string[10] {
		"Ganon",
		"Alex",
		"Blake",
		"Casey. A.",
		"QRS",
		"Dana",
		"Casey.B",
		"Eli",
		"Finn",
		"Gale"
	};

	public static  int[] TOP_SCORE = new int[10] {
		100,99,98,97,96,95,94,93,92,91
	};

	public static int[] TOP_MISSION = new int[10] {
		7,5,4,5,3,1,5,4,7,7
	};

	public static int YOUR_TOTAL_FINAL_SCORE = 0;
	public static string YOUR_NAME = "";

	private void  Start (){
		// Checking Level Scores existance
		string path = Path.Combine(Directory.GetCurrentDirectory(), "Scores");
		if(!Directory.Exists(path)){
			Directory.CreateDirectory("Scores");
			StartCoroutine(CreateFile());
		}else{
			if(!File.Exists("Scores/scorestop.kok"))
			{
				StartCoroutine(CreateFile());
			}else if(File.Exists("Scores/scorestop.kok")){
				StartCoroutine(LoadFile());
			}
		}
	}

	private void  Update (){
	
	}

	private System.Collections.IEnumerator CreateFile (){

		XmlDocument XmlDoc = new XmlDocument ();
		
		XmlDeclaration XmlDec = XmlDoc.CreateXmlDeclaration("1.0", "ISO-8859-1", null);
		XmlDoc.AppendChild (XmlDec);
		
		XmlElement ScoresNode = XmlDoc.CreateElement ("scores");
		XmlDoc.AppendChild (ScoresNode);
		
		// Builds one top element per index, each with name, score and mision children in array
		// order. LoadFile reads them back by this position.
		XmlElement[] TOP_NODES = new XmlElement[10];
		XmlElement[] TOP_NAME_NODES = new XmlElement[10];
		XmlElement[] TOP_SCORE_NODES = new XmlElement[10];
		XmlElement[] TOP_MISSION_NODES = new XmlElement[10];
		for (int j = 0; j < 10; j++) {
			TOP_NODES [j] = XmlDoc.CreateElement ("top");
			ScoresNode.AppendChild (TOP_NODES [j]);
			
			TOP_NAME_NODES [j] = XmlDoc.CreateElement ("name");
			TOP_NODES [j].AppendChild (TOP_NAME_NODES [j]);
			
			TOP_SCORE_NODES [j] = XmlDoc.CreateElement ("score");
			TOP_NODES [j].AppendChild (TOP_SCORE_NODES [j]);
			
			TOP_MISSION_NODES [j] = XmlDoc.CreateElement ("mision");
			TOP_NODES [j].AppendChild (TOP_MISSION_NODES [j]);
		}
		
		for (int w = 0; w < 10; w++) {
			XmlText NAME_TEXT = XmlDoc.CreateTextNode (TOP_NAME [w]);
			TOP_NAME_NODES [w].AppendChild (NAME_TEXT);
			
			// Invariant culture keeps the digits the same on any locale, so Convert.ToInt32 in
			// LoadFile parses them back.
			XmlText SCORE_TEXT = XmlDoc.CreateTextNode (TOP_SCORE [w].ToString(System.Globalization.CultureInfo.InvariantCulture));
			TOP_SCORE_NODES [w].AppendChild (SCORE_TEXT);
			
			XmlText MISSION_TEXT = XmlDoc.CreateTextNode (TOP_MISSION [w].ToString(System.Globalization.CultureInfo.InvariantCulture));
			TOP_MISSION_NODES [w].AppendChild (MISSION_TEXT);
		}
		
		// Each yield return 1 waits one frame, spreading save, encrypt and delete over separate
		// frames. The plain XML temp file exists only until the delete.
		yield return 1;
		XmlDoc.Save ("Scores/~scorestop.kok");
		yield return 1;
		SecurityGame.EncryptFile("Scores/~scorestop.kok","Scores/scorestop.kok", SecurityGame.secretKey);
		yield return 1;
		File.Delete("Scores/~scorestop.kok");
		yield return 1;
	}

	private System.Collections.IEnumerator LoadFile (){

		SecurityGame.DecryptFile("Scores/scorestop.kok","Scores/~scorestop.kok", SecurityGame.secretKey);
		yield return 1;
		XmlDocument XmlDoc = new XmlDocument ();
		// A null resolver keeps Load from fetching any external DTD or entity the file refers to.
		XmlDoc.XmlResolver = null;
		XmlDoc.Load ("Scores/~scorestop.kok");
		yield return 1;
		XmlNode[] NAME_NODE = new XmlNode[10];
		XmlNode[] SCORE_NODE = new XmlNode[10];
		XmlNode[] MISSION_NODE = new XmlNode[10];
		for (int s = 0; s < 10; s++) {
			// XPath positions are 1-based, so s = 0 selects scores/top[1]. The file must hold ten
			// top entries in order.
			NAME_NODE [s] = XmlDoc.SelectSingleNode ("scores/top[" + (s + 1) + "]/name");
			SCORE_NODE [s] = XmlDoc.SelectSingleNode ("scores/top[" + (s + 1) + "]/score");
			MISSION_NODE [s] = XmlDoc.SelectSingleNode ("scores/top[" + (s + 1) + "]/mision");
		}
		for (int p = 0; p < 10; p++) {
			TOP_NAME [p] = NAME_NODE [p].InnerText.ToString(System.Globalization.CultureInfo.InvariantCulture);
			TOP_SCORE [p] = System.Convert.ToInt32 (SCORE_NODE [p].InnerText.ToString(), System.Globalization.CultureInfo.InvariantCulture);
			TOP_MISSION [p] = System.Convert.ToInt32 (MISSION_NODE [p].InnerText.ToString(), System.Globalization.CultureInfo.InvariantCulture);
		}
		yield return 1;
		File.Delete("Scores/~scorestop.kok");
	}

}
