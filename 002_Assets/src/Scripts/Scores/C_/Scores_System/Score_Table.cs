/*
 * Holds per-level score state for seven levels in static fields shared with the scene scripts: the
 * all-time best score and its holder's name, the last score earned, its bonuses, and whether a
 * new-record popup is due. On start it waits until the Scores folder exists. It then either writes
 * the current bests to Scores/scoreslvl.kok or reads them from it, using the same temporary plain
 * XML file, SecurityGame encrypt or decrypt step and delete as the top-ten table.
 */
using UnityEngine;
using System.Collections;
using System.IO;
using System.Xml;
using System;
using System.Globalization;

using System.Security.Cryptography;


using System.Resources;

public class Score_Table : MonoBehaviour {
	
	/// <summary>
	/// Placeholder holder names. Index i is level i + 1, matching LEVEL_MAX_SCORE_ALLTIME, which
	/// holds all zeros until LoadFile fills it.
	/// </summary>
	public static string[] LEVEL_MAX_SCORENAME_ALLTIME = new string[] {
		"---",
		"---",
		"---",
		"---",
		"---",
		"---",
		"---"
	};
		
	#region public variables.
	public static int[] LEVEL_MAX_SCORE_ALLTIME = new int[7];
	
	/// <summary>
	/// Last score per level, written by Score_TotalPoints and read by Score_Total through
	/// CURRENT_LEVEL.
	/// </summary>
	public static int[] LEVEL_SCORE = new int[7];
	
	public static int YOUR_CURRENT_TOTAL_SCORE;
	
	/// <summary>
	/// Set to true by Score_TotalPoints when a level total strictly beats the stored best.
	/// </summary>
	public static bool SHOW_POPUP = false;
	
	public static int BONUS_TIME = 0, 
		BONUS_HEALTH = 0,
		BONUS_CC = 0;
	
	public static int CURRENT_LEVEL = 0;
	#endregion
	
	void Start () {
		StartCoroutine( CheckDirectoryExist() );
	}
	
	IEnumerator CheckDirectoryExist() {
		string mySecureFolder = Path.Combine(Directory.GetCurrentDirectory(), "Scores");
		
		// Esperando a que exista la carpeta.
		while( !Directory.Exists(mySecureFolder) ) {
			// Polls once per frame. Nothing here creates the folder, so this waits until another
			// script, such as Score_TOP_TEN.Start, does.
			yield return 0;
		}
		
		yield return 1;
		
		// Creando o leyendo archivos en carpeta Score.
		if( System.IO.File.Exists("Scores/scoreslvl.kok") == false ) 
		{
			StartCoroutine( CreateFile() );
		}
		else if ( File.Exists("Scores/scoreslvl.kok") == true ) 
		{
			StartCoroutine( LoadFile() );
		}
	}
	
	IEnumerator CreateFile() {
		XmlDocument xmlScoreLvl = new XmlDocument();
		
		XmlDeclaration xmlDeclaration = xmlScoreLvl.CreateXmlDeclaration("1.0", "ISO-8859-1", null);
		
		xmlScoreLvl.AppendChild( xmlDeclaration );
		
		XmlElement scores = xmlScoreLvl.CreateElement("scores");
		
		xmlScoreLvl.AppendChild( scores );
		
		XmlElement[] lvlXML = new XmlElement[7];
		XmlElement[] nameXML  = new XmlElement[7];
		XmlElement[] scoreXML = new XmlElement[7];
		
		// Builds scores/lvl/{name,score} seven times. The loop length comes from lvlXML, so the
		// name and score arrays must be at least seven long.
		for(int i = 0; i < lvlXML.Length; i ++ ) {
			lvlXML[i]         = xmlScoreLvl.CreateElement("lvl");
			scores.AppendChild( lvlXML[i] );
			
			nameXML[i]     = xmlScoreLvl.CreateElement("name");
			lvlXML[i].AppendChild( nameXML[i] );
			
			scoreXML[i]    = xmlScoreLvl.CreateElement("score");
			lvlXML[i].AppendChild( scoreXML[i] );
		}
		
		for(int i = 0; i < lvlXML.Length; i ++ ) {
			XmlText nameTxt  = xmlScoreLvl.CreateTextNode( LEVEL_MAX_SCORENAME_ALLTIME[i] );
			nameXML[i].AppendChild( nameTxt );
			
			// Numbers use the invariant culture so LoadFile's Convert.ToInt32 parses them the same
			// way under any locale.
			XmlText scoreTxt = xmlScoreLvl.CreateTextNode( LEVEL_MAX_SCORE_ALLTIME[i].ToString(CultureInfo.InvariantCulture) );
			scoreXML[i].AppendChild( scoreTxt );
		}
		
		yield return 1;
		
		xmlScoreLvl.Save("Scores/~scoreslvl.kok");
		yield return 1;
		
		SecurityGame.EncryptFile("Scores/~scoreslvl.kok", "Scores/scoreslvl.kok", SecurityGame.secretKey);
		yield return 1;
		
		File.Delete("Scores/~scoreslvl.kok");
		yield return 1;
	}
	
	IEnumerator LoadFile() {
		
		SecurityGame.DecryptFile( "Scores/scoreslvl.kok", "Scores/~scoreslvl.kok", SecurityGame.secretKey );

		yield return 1;
		
		XmlDocument xmlScoreLvl = new XmlDocument();
		xmlScoreLvl.XmlResolver = null;
		xmlScoreLvl.Load("Scores/~scoreslvl.kok");
		
		yield return 1;
		
		XmlNode[] topScoresXML_Name  = new XmlNode[7];
		XmlNode[] topScoresXML_Score = new XmlNode[7];
		
		for(int i = 0; i < LEVEL_MAX_SCORE_ALLTIME.Length; i ++ ) {
			topScoresXML_Name[i]  = xmlScoreLvl.SelectSingleNode( "scores/lvl[" + ( i + 1 ) + "]/name" );
			// XPath positions are one-based, so slot 0 reads scores/lvl[1]. A missing node gives
			// null, and the next loop throws.
			topScoresXML_Score[i] = xmlScoreLvl.SelectSingleNode( "scores/lvl[" + ( i + 1 ) + "]/score" );
		}
		
		for(int i = 0; i < LEVEL_MAX_SCORE_ALLTIME.Length; i ++ ) {
			LEVEL_MAX_SCORENAME_ALLTIME[i]     = topScoresXML_Name[i].InnerText.ToString(CultureInfo.InvariantCulture);
			LEVEL_MAX_SCORE_ALLTIME[i]    = Convert.ToInt32( topScoresXML_Score[i].InnerText.ToString(), CultureInfo.InvariantCulture ); 
		}
		
		yield return 1;
		
		File.Delete("Scores/~scoreslvl.kok");
	}
	
	void PrintScores() {
		for(int i = 0; i < 7; i++) {
			print( LEVEL_MAX_SCORENAME_ALLTIME[i] + " ; " + LEVEL_MAX_SCORE_ALLTIME[i] ); 
		}
	}
}
