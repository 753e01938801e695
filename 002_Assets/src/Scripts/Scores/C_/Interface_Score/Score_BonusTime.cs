/*
 * Counts down from 600 seconds, writing the remaining seconds times 1000 into
 * Score_TotalPoints.bonusTime once per second; the value freezes when the level terminates and is
 * forced to 0 when time runs out.
 */
using UnityEngine;
using System.Collections;

public class Score_BonusTime : MonoBehaviour {
	
	int totalBonusTime;
	Score_TotalPoints score_TotalPoints;
	
	int totalSecs = 600;  // Default : 600
	int bonusConstant = 1000;
	
	void Start () {
		score_TotalPoints   = gameObject.GetComponent( typeof(Score_TotalPoints) ) as Score_TotalPoints;
				
		StartCoroutine( Counter() );
	}
	
	IEnumerator Counter() {
		while ( !score_TotalPoints.levelTerminated && totalSecs > 0 ) {
			yield return new WaitForSeconds( 1 );
			totalSecs--;
			// After the first second this gives 599 * 1000 = 599000.
			totalBonusTime = totalSecs * bonusConstant;
			score_TotalPoints.bonusTime = totalBonusTime;
		}
		
		if( totalSecs <= 0 ) {
			totalBonusTime = 0;
			score_TotalPoints.bonusTime     = totalBonusTime;
		}
	}
}
