using UnityEngine;

public class PassLevel : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

        //Sequence to pass the levels
        if (Input.GetKey(KeyCode.LeftControl) && Input.GetKey(KeyCode.LeftAlt) && Input.GetKeyDown(KeyCode.G))
        {
            PassCurrentLevel();
        }

        //Sequence to pass the levels
        if (Input.GetKey(KeyCode.LeftControl) && Input.GetKey(KeyCode.LeftAlt) && Input.GetKeyDown(KeyCode.A))
        {
            CompleteTheGame();
        }

        //To fail mission
        if (Input.GetKey(KeyCode.LeftControl) && Input.GetKey(KeyCode.LeftAlt) && Input.GetKeyDown(KeyCode.H))
		{
            FailMission();
		}
	}

    //Complete the current level
    private void PassCurrentLevel()
    {
        // Enabling the component shows the screen. A scene object named MissionSuccess must exist,
        // or this line throws.
        MissionSuccess successScreen = GameObject.Find("MissionSuccess").GetComponent(typeof(MissionSuccess)) as MissionSuccess;
        successScreen.enabled = true;
    }

    //Complete the game, pass all levels
    private void CompleteTheGame()
    {
        //Set the levels finished
        for (int idx_Lvl_find = 0; idx_Lvl_find < LevelsFinished.LEVEL_FINISHED.Length; idx_Lvl_find++)
        {
            LevelsFinished.LEVEL_FINISHED[idx_Lvl_find] = true;
        }

        MissionSuccess successScreen = GameObject.Find("MissionSuccess").GetComponent(typeof(MissionSuccess)) as MissionSuccess;
        successScreen.enabled = true;
    }

    //Fail mission
    private void FailMission()
    {
        // Needs a scene object named MissionFail. Enabling its component shows the screen.
        MissionFail failScreen = GameObject.Find("MissionFail").GetComponent(typeof(MissionFail)) as MissionFail;
        failScreen.enabled = true;
    }
}
