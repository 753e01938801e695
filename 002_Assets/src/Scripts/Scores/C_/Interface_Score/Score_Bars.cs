/*
 * Every second until the Score_TotalPoints on the same GameObject reports the level terminated,
 * turns the HealthGO and CommandCenter health percentages into bonus points and writes them into
 * that component's bonusHealth and bonusCCEnergy.
 */
using UnityEngine;
using System.Collections;

public class Score_Bars : MonoBehaviour {
	HealthProperties healthProperties;
	CCProperties ccProperties;
	
	int healthBonus;
	int ccEnergyBonus;
	
	Score_TotalPoints score_TotalPoints;
	
	int bonusConstant = 10;
	
	void Start () {
		score_TotalPoints = gameObject.GetComponent( typeof(Score_TotalPoints) ) as Score_TotalPoints;
		
		healthProperties  = GameObject.Find( "HealthGO" ).GetComponent( typeof(HealthProperties) ) as HealthProperties;
        ccProperties = GameObject.Find("CommandCenter").GetComponent(typeof(CCProperties)) as CCProperties;

		StartCoroutine( CheckPoints() );
	}
	
	IEnumerator CheckPoints() {
		while( !score_TotalPoints.levelTerminated ) {
			// Scales to tenths, rounds, then multiplies by 10: 0.76 gives 7.6, rounded to 8, so 80
			// points; Mathf.RoundToInt sends an exact .5 to the even neighbour.
			healthBonus     = Mathf.RoundToInt( healthProperties.healthPercent * 10) * bonusConstant;
			ccEnergyBonus = Mathf.RoundToInt(ccProperties.healthPercent * 10) * bonusConstant;
			
			score_TotalPoints.bonusHealth   = healthBonus;
			score_TotalPoints.bonusCCEnergy = ccEnergyBonus;
			
			yield return new WaitForSeconds( 1 );
		}
	}
}
