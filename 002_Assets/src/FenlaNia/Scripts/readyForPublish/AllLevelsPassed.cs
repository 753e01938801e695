using UnityEngine;

public class AllLevelsPassed : MonoBehaviour 
{
    public bool setAllLevelsFinisheds;

	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
        // One-shot switch: ticking it in the inspector marks every level finished on the next
        // frame, then it clears itself.
        if (setAllLevelsFinisheds)
        {
            for (int i = 0; i < LevelsFinished.LEVEL_FINISHED.Length; i++)
            {
                LevelsFinished.LEVEL_FINISHED[i] = true;
            }
            setAllLevelsFinisheds = false;
        }
	}
}
