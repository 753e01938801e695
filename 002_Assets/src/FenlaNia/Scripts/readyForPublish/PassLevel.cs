/*
 * Debug shortcuts held with left Ctrl and left Alt: G enables the MissionSuccess component on the
 * object named MissionSuccess, A first marks every entry of LevelsFinished.LEVEL_FINISHED true and
 * then does the same, and H enables the MissionFail component on the object named MissionFail. The
 * objects are looked up by name at each press, so they must be in the scene then.
 */
using UnityEngine;

public class PassLevel : MonoBehaviour 
{
	//all methods are local
	void Start () 
	{
	
	}
	
	void Update () 
	{
        if (Input.GetKey(KeyCode.LeftAlt) && Input.GetKey(KeyCode.LeftControl) && Input.GetKeyDown(KeyCode.G))
        {
            PassCurrentLevel();
        }

        if (Input.GetKey(KeyCode.LeftAlt) && Input.GetKey(KeyCode.LeftControl) && Input.GetKeyDown(KeyCode.A))
        {
            CompleteTheGame();
        }

        if (Input.GetKey(KeyCode.LeftAlt) && Input.GetKey(KeyCode.LeftControl) && Input.GetKeyDown(KeyCode.H))
        {
            FailMission();
        }
	}

    private void PassCurrentLevel()
    {
        MissionSuccess ms = GameObject.Find("MissionSuccess").GetComponent(typeof(MissionSuccess)) as MissionSuccess;
        ms.enabled = true;
    }

    private void CompleteTheGame()
    {
        for (int i = 0; i < LevelsFinished.LEVEL_FINISHED.Length; i++)
        {
            LevelsFinished.LEVEL_FINISHED[i] = true;
        }

        MissionSuccess ms = GameObject.Find("MissionSuccess").GetComponent(typeof(MissionSuccess)) as MissionSuccess;
        ms.enabled = true;
    }

    private void FailMission()
    {
        MissionFail mf = GameObject.Find("MissionFail").GetComponent(typeof(MissionFail)) as MissionFail;
        mf.enabled = true;
    }
}
