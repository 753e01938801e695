/*
 * Holds game-wide static settings and flags. It waits each frame until isHardwareChecked is set
 * from outside, then sets gameIsOkToPlay and disables itself so Update stops.
 */
using UnityEngine;

public class MasterGame : MonoBehaviour 
{
	public static string TEMP_PATH = "Temp/";
	public static int NANOBOTS_LIMITS = 30;
	public static float X_MIN_QUESTSDIALOGS = 40;
	public static float Y_MIN_QUESTSDIALOGS = 100;
	public static int shaderLevel;
	public static bool gameIsOkToPlay = false;
	public static bool isHardwareChecked = false;
	public static int QUESTSDIALOGS_ALIGN;
	public static bool LOW_MODE;
	public static Resolution[] RESOLUTION;
	
		void Start ()
		{
				if(Application.isEditor)
					RESOLUTION = new Resolution[0]; //<<-- para que no se quede vacio en el editor
		}

		void Update ()
		{
				if(isHardwareChecked == false) 
					return;
				
				gameIsOkToPlay = true;
				
				this.enabled = false;
		}
}
