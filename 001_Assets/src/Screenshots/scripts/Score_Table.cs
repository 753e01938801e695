/*
 * Holds per-level score state in static fields: each of seven levels' all-time best score and
 * holder name, plus the latest level score, bonuses and a popup flag that Score_TotalPoints fills
 * in. On Start, CheckDirectoryExist makes sure the Scores folder exists. It then runs CreateFile,
 * which writes the best-score arrays as XML to a temp file, encrypts that into
 * Scores/scoreslvl.kok and deletes the temp. If the file already exists, it runs LoadFile instead,
 * which decrypts to the temp, reads the seven entries back by position and deletes it.
 */
using UnityEngine;
using System.Xml;
using System.IO;

public class Score_Table : MonoBehaviour {
	/// <summary>
	/// Index i is level i+1. "---" and 0 are what CreateFile writes when no file exists yet.
	/// </summary>
	public static string[] LEVEL_MAX_SCORENAME_ALLTIME = new string[7] {
		"---",
		"---",
		"---",
		"---",
		"---",
		"---",
		"---"
	};
	public static int[] LEVEL_MAX_SCORE_ALLTIME = new int[7];
	
	public static int[] LEVEL_SCORE = new int[7];
	
	
	public static int YOUR_CURRENT_TOTAL_SCORE;
	
	public static bool SHOW_POPUP = false;
	
	public static int BONUS_TIME = 0;
	public static int BONUS_HEALTH = 0;
	public static int BONUS_CC = 0;
	public static int CURRENT_LEVEL = 0;
	
	private void  Start (){
		StartCoroutine(CheckDirectoryExist());
	}
	
	private System.Collections.IEnumerator CheckDirectoryExist (){
		string path = Directory.GetCurrentDirectory()+Path.DirectorySeparatorChar+"Scores";
		if(!Directory.Exists(path)){
			Directory.CreateDirectory("Scores");
			// Waits one frame after creating the folder. A freshly created folder has no
			// scoreslvl.kok, so CreateFile runs.
			yield return 1;
			if(!File.Exists("Scores/scoreslvl.kok"))
			{
				StartCoroutine(CreateFile());
			}else if(File.Exists("Scores/scoreslvl.kok")){
				StartCoroutine(LoadFile());
			}
		}else
		{
			if(!File.Exists("Scores/scoreslvl.kok"))
			{
				StartCoroutine(CreateFile());
			}else if(File.Exists("Scores/scoreslvl.kok")){
				StartCoroutine(LoadFile());
			}
		}
	}
	
	private System.Collections.IEnumerator CreateFile (){
		
		XmlDocument XmlDoc = new XmlDocument ();
		
		XmlDeclaration XmlDec = XmlDoc.CreateXmlDeclaration("1.0", "ISO-8859-1", null);
		XmlDoc.AppendChild (XmlDec);
		
		XmlElement ScoresNode = XmlDoc.CreateElement ("scores");
		XmlDoc.AppendChild (ScoresNode);
		
		XmlElement[] LVLNODE = new XmlElement[7];
		XmlElement[] LVLNAMENODE = new XmlElement[7];
		XmlElement[] LVLSCORENODE = new XmlElement[7];
		// Every lvl element gets name and score children. Because the bounds come from the
		// seven-slot arrays, the XML holds seven entries matching them.
		for (int i = 0; i < LVLNODE.Length; i++) {
			LVLNODE [i] = XmlDoc.CreateElement ("lvl");
			ScoresNode.AppendChild (LVLNODE [i]);
			
			LVLNAMENODE [i] = XmlDoc.CreateElement ("name");
			LVLNODE [i].AppendChild (LVLNAMENODE [i]);
			
			LVLSCORENODE [i] = XmlDoc.CreateElement ("score");
			LVLNODE [i].AppendChild (LVLSCORENODE [i]);
		}
		for (int h = 0; h < LVLNODE.Length; h++) {
			XmlText LVLNAMETEXT = XmlDoc.CreateTextNode (LEVEL_MAX_SCORENAME_ALLTIME [h]);
			LVLNAMENODE [h].AppendChild (LVLNAMETEXT);
			
			XmlText LVLSCORETEXT = XmlDoc.CreateTextNode (LEVEL_MAX_SCORE_ALLTIME [h].ToString(System.Globalization.CultureInfo.InvariantCulture));
			LVLSCORENODE [h].AppendChild (LVLSCORETEXT);
		}
		
		yield return 1;
		XmlDoc.Save ("Scores/~scoreslvl.kok");
		yield return 1;
		SecurityGame.EncryptFile("Scores/~scoreslvl.kok","Scores/scoreslvl.kok", SecurityGame.secretKey);
		yield return 1;
		File.Delete("Scores/~scoreslvl.kok");
		yield return 1;
	}
	
	private System.Collections.IEnumerator LoadFile (){
		
		SecurityGame.DecryptFile("Scores/scoreslvl.kok","Scores/~scoreslvl.kok", SecurityGame.secretKey);
		yield return 1;
		
		XmlDocument XmlDoc = new XmlDocument ();
		// With no resolver, Load does not fetch external DTDs or entities.
		XmlDoc.XmlResolver = null;
		XmlDoc.Load ("Scores/~scoreslvl.kok");
		yield return 1;
		
		XmlNode[] NAMENODE = new XmlNode[7];
		XmlNode[] SCORENODE = new XmlNode[7];
		for (int g = 0; g < LEVEL_MAX_SCORE_ALLTIME.Length; g++) {
			// Entries are matched by document order: g = 0 reads scores/lvl[1], so the lvl
			// elements must be in level order.
			NAMENODE [g] = XmlDoc.SelectSingleNode ("scores/lvl[" + (g + 1) + "]/name");
			SCORENODE [g] = XmlDoc.SelectSingleNode ("scores/lvl[" + (g + 1) + "]/score");
		}
		for (int c = 0; c < LEVEL_MAX_SCORE_ALLTIME.Length; c++) {
			LEVEL_MAX_SCORENAME_ALLTIME [c] = NAMENODE [c].InnerText.ToString(System.Globalization.CultureInfo.InvariantCulture);
			LEVEL_MAX_SCORE_ALLTIME [c] = System.Convert.ToInt32 (SCORENODE [c].InnerText.ToString(), System.Globalization.CultureInfo.InvariantCulture);
		}
		
		yield return 1;
		File.Delete("Scores/~scoreslvl.kok");
	}

	void PrintScores (){
		for (int i = 0; i < 7; i++) {
			// Writes one "name ; score" line per level to the Unity console, e.g. "--- ; 0" before
			// any record is set.
			print(LEVEL_MAX_SCORENAME_ALLTIME[i]+" ; "+LEVEL_MAX_SCORE_ALLTIME[i]);
		}
	}
}
