using UnityEngine;

public class AllLevelsPassed : MonoBehaviour {

    //Checker
    public bool setAllLevelsFinisheds = false;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

        // Set from the Inspector. It marks every level finished once, then resets itself.
        if (setAllLevelsFinisheds)
        {
            for (int idx_Lvl_passed = 0; idx_Lvl_passed < LevelsFinished.LEVEL_FINISHED.Length; idx_Lvl_passed++)
            {
                LevelsFinished.LEVEL_FINISHED[idx_Lvl_passed] = true;
            }
            setAllLevelsFinisheds = false;
        }

	}

}
