/*
 * Keeps a ten-entry high-score table in three static arrays read together, so entry i is
 * TOP_NAME[i], TOP_SCORE[i] and TOP_MISSION[i]. On start it writes the built-in defaults to
 * Scores/scorestop.kok when the folder or the file is missing, and otherwise reads the file back
 * into the arrays. Both paths use a temporary ~scorestop.kok holding plain XML: writing saves it
 * and passes it to SecurityGame.EncryptFile, reading gets it from SecurityGame.DecryptFile, and
 * each deletes it at the end.
 */
using UnityEngine;
using System.Collections;
using System.IO;
using System.Xml;
using System;
using System.Globalization;

using System.Security.Cryptography;


using System.Resources;

public class Score_TOP_TEN : MonoBehaviour {
	
	
	#region variables
	
	/// <summary>
	/// Default entries, overwritten by LoadFile when a saved file exists; the arrays must stay ten
	/// long to match the loops.
	/// </summary>
	public static string[] TOP_NAME = new string[10] { 
		"Nova",
		"Orion",
		"Lyra",
		"Vega. A.",
		"RGL",
		"Altair",
		"Vega.B",
		"Deneb",
		"Sirius",
		"Castor"
	};
	
	public static int[] TOP_SCORE = new int[10] { 
		100, 
		99, 
		98, 
		97, 
		96, 
		95, 
		94, 
		93, 
		92, 
		91
	};
	
	public static int[] TOP_MISSION = new int[10] { 
		7, 
		5, 
		4, 
		5, 
		3, 
		1, 
		5, 
		4, 
		7, 
		7
	};
	
	public static int YOUR_TOTAL_FINAL_SCORE = 0;
	
	public static string YOUR_NAME = string.Empty;
	
	#endregion
	
	void Start () {
		// The path is relative to the process working directory, and the CreateDirectory call
		// below uses the bare relative name, which resolves to the same folder. Creating it here
		// also ends the wait in Score_Table.CheckDirectoryExist.
		string mySecureFolder = Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + "Scores";
		
		if( !Directory.Exists(mySecureFolder) ) {
			Directory.CreateDirectory("Scores");
			
			StartCoroutine( CreateFile() );
			
		}
		else {
			
			if( System.IO.File.Exists( "Scores/scorestop.kok" ) == false ) {
				StartCoroutine( CreateFile() );
			}
			else if( File.Exists( "Scores/scorestop.kok" ) == true ) {
				StartCoroutine( LoadFile() );
			}
		}
		
	}

	
	void Update () {
		
	}
	
	/// <summary>
	/// Creates the file.
	/// </summary>
	/// <returns>
	/// The file.
	/// </returns>
	IEnumerator CreateFile() {
		XmlDocument xmlTopTen = new XmlDocument();
				
		XmlDeclaration xmlDeclaration = xmlTopTen.CreateXmlDeclaration("1.0", "ISO-8859-1", null);
				
		xmlTopTen.AppendChild( xmlDeclaration );
		
		XmlElement scores = xmlTopTen.CreateElement("scores");
				
		xmlTopTen.AppendChild( scores );
		
		XmlElement[] top = new XmlElement[10];
		
		XmlElement[] topName  = new XmlElement[10];
		XmlElement[] topScore = new XmlElement[10];
		XmlElement[] topMission = new XmlElement[10];
		
		// The first pass builds the scores/top/{name,score,mision} skeleton ten times. The second
		// pass fills in the text, formatting numbers with the invariant culture so LoadFile can
		// parse them under any locale.
		for(int i = 0; i < 10; i ++ ) {
			top[i]         = xmlTopTen.CreateElement("top");
			scores.AppendChild( top[i] );
			
			topName[i]     = xmlTopTen.CreateElement("name");
			top[i].AppendChild( topName[i] );
			
			topScore[i]    = xmlTopTen.CreateElement("score");
			top[i].AppendChild( topScore[i] );
			
			topMission[i]  = xmlTopTen.CreateElement("mision");
			top[i].AppendChild( topMission[i] );
		}
		
		for(int i = 0; i < 10; i ++ ) {
			XmlText nameTxt  = xmlTopTen.CreateTextNode( TOP_NAME[i] );
			topName[i].AppendChild( nameTxt );
			
			XmlText scoreTxt = xmlTopTen.CreateTextNode( TOP_SCORE[i].ToString(CultureInfo.InvariantCulture) );
			topScore[i].AppendChild( scoreTxt );
			
			XmlText misionTxt = xmlTopTen.CreateTextNode( TOP_MISSION[i].ToString(CultureInfo.InvariantCulture) );
			topMission[i].AppendChild( misionTxt );
		}
		
		// Each yield pushes the next step back one frame, spreading the save, the encryption call
		// and the deletion over several frames.
		yield return 1;
		
		xmlTopTen.Save( "Scores/~scorestop.kok" );
		
		yield return 1;
		
		SecurityGame.EncryptFile("Scores/~scorestop.kok", 
			"Scores/scorestop.kok", 
			SecurityGame.secretKey);
				
		yield return 1;
		
		File.Delete("Scores/~scorestop.kok");
		
		yield return 1;
	}
	
	IEnumerator LoadFile() {
		
		SecurityGame.DecryptFile("Scores/scorestop.kok", 
			"Scores/~scorestop.kok", 
			SecurityGame.secretKey);
		
		yield return 1;
		
		XmlDocument xmlTopTen = new XmlDocument();
		// A null resolver keeps the load from fetching any external resource the XML refers to.
		xmlTopTen.XmlResolver = null;
		xmlTopTen.Load("Scores/~scorestop.kok");
		
		yield return 1;
		
		XmlNode[] topScoresXML_Name  = new XmlNode[10];
		XmlNode[] topScoresXML_Score = new XmlNode[10];
		XmlNode[] topScoresXML_Mision = new XmlNode[10];
				
		for(int i = 0; i < 10; i ++ ) {
			// XPath positions are one-based, hence i + 1, so slot 0 reads scores/top[1]. A missing
			// entry yields null and the next loop throws, and a non-numeric score makes
			// Convert.ToInt32 throw FormatException.
			topScoresXML_Name[i]  = xmlTopTen.SelectSingleNode( "scores/top[" + ( i + 1 ) + "]/name" );
			topScoresXML_Score[i] = xmlTopTen.SelectSingleNode( "scores/top[" + ( i + 1 ) + "]/score" );
			topScoresXML_Mision[i]  = xmlTopTen.SelectSingleNode( "scores/top[" + ( i + 1 ) + "]/mision" );
		}
		
		for(int i = 0; i < 10; i ++ ) {
			TOP_NAME[i]     = topScoresXML_Name[i].InnerText.ToString(CultureInfo.InvariantCulture);
			TOP_SCORE[i]    = Convert.ToInt32( topScoresXML_Score[i].InnerText.ToString(), CultureInfo.InvariantCulture ); 
			TOP_MISSION[i]    = Convert.ToInt32( topScoresXML_Mision[i].InnerText.ToString(), CultureInfo.InvariantCulture ); 
		}
		
		yield return 1;
		
		File.Delete("Scores/~scorestop.kok");
	}
}
