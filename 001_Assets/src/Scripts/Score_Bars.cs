/*
 * Once a second, until the sibling Score_TotalPoints reports the level terminated, this turns the
 * HealthGO and CommandCenter health values into bonus points and stores them on Score_TotalPoints.
 */
using UnityEngine;
using System.Collections;

public class Score_Bars : MonoBehaviour
{
	private int bonusConstant = 10;
	private HealthProperties healthProperties;
	private CCProperties ccProperties;
	private int healthBonus;
	private int ccEnergyBonus;
	private Score_TotalPoints score_TotalPoints;

	void Start()
	{
		score_TotalPoints = gameObject.GetComponent(typeof(Score_TotalPoints)) as Score_TotalPoints;
		healthProperties = GameObject.Find("HealthGO").GetComponent(typeof(HealthProperties)) as HealthProperties;
		ccProperties = GameObject.Find("CommandCenter").GetComponent(typeof(CCProperties)) as CCProperties;
		StartCoroutine(CheckPoints());
	}

	IEnumerator CheckPoints()
	{
		while (!score_TotalPoints.levelTerminated)
		{
			// The value is rounded to tenths and then scaled: a healthPercent of 0.73 gives
			// RoundToInt(7.3) = 7, and 7 times 10 = 70 points.
			healthBonus = (Mathf.RoundToInt(healthProperties.healthPercent * 10)* bonusConstant);
			ccEnergyBonus = (Mathf.RoundToInt(ccProperties.healthPercent * 10) * bonusConstant);
			score_TotalPoints.bonusHealth = healthBonus;
			score_TotalPoints.bonusCCEnergy = ccEnergyBonus;

			yield return new WaitForSeconds(1);
		}
	}
}
