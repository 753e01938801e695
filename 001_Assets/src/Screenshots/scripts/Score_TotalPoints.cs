/*
 * Works out a level's score once the level ends and passes it to Score_Table's static fields.
 */
using UnityEngine;

public class Score_TotalPoints : MonoBehaviour {
	public int currentLevel;
	public bool levelTerminated;
	public bool victory;
	public int bonusTime;
	public int bonusHealth;
	public int bonusCCEnergy;
	public int total;
	
	private void  Start (){
		currentLevel = GameObjectsUtils.CurrentLevel (Application.loadedLevelName);
	}
	
	private void  Update (){
		if(levelTerminated)
		{
			if(victory)
			{
				// Level 1 counts only the time bonus. A loss scores 0, is not sent to the table,
				// and either way enabled is cleared so this runs once.
				if(currentLevel == 1)
				{
					total = bonusTime;
				}else
				{
					total = bonusTime+bonusHealth+bonusCCEnergy;
				}
				SetScoreToTable ();
			}else
			{
				total = 0;
			}
			
			enabled = false;
		}
	}

	private void SetScoreToTable (){
		// currentLevel is 1-based while the arrays are 0-based, so level 3 fills index 2. A total
		// of 250 over a stored 200 sets SHOW_POPUP and becomes the new best.
		Score_Table.CURRENT_LEVEL = currentLevel-1;
		Score_Table.BONUS_TIME = bonusTime;
		Score_Table.BONUS_HEALTH = bonusHealth;
		Score_Table.BONUS_CC = bonusCCEnergy;
		Score_Table.LEVEL_SCORE[currentLevel-1] = total;
		if(total > Score_Table.LEVEL_MAX_SCORE_ALLTIME[currentLevel-1])
		{
			Score_Table.SHOW_POPUP = true;
			Score_Table.LEVEL_MAX_SCORE_ALLTIME[currentLevel-1] = total;
		}
	}
}
