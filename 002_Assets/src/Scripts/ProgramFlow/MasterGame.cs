/*
 * Holds static game settings; once isHardwareChecked becomes true, it sets gameIsOkToPlay and
 * disables itself so that Update stops running.
 */
using UnityEngine;

public class MasterGame : MonoBehaviour
{
	public static int NANOBOTS_LIMITS = 30;
	public static string TEMP_PATH = "Temp/";
	
	public static int shaderLevel;	
	public static bool gameIsOkToPlay;
	public static bool isHardwareChecked;
	public static int QUESTSDIALOGS_ALIGN;
	public static bool LOW_MODE;
	public static Resolution[] RESOLUTION;
	
	public static float X_MIN_QUESTSDIALOGS = 30;
	public static float Y_MIN_QUESTSDIALOGS = 260;
	
	void Start ()
	{
		if(Application.isEditor)
		{
			RESOLUTION = Screen.resolutions;
		}
	}
	
	void Update ()
	{
		if(!isHardwareChecked)
		{
			return;
		}
		
		gameIsOkToPlay = true;
		enabled = false;
	}
}
