/*
 * Draws the time bonus figure on the score panel, positioned from the panel rectangle of
 * Score_GUILabels on the same GameObject. Start reads Score_Table.BONUS_TIME and starts two
 * coroutines: one shows a random number each frame, and the other ends that after half a second,
 * when pointCounter settles on the real bonus. Unlike the health and CC energy figures, OnGUI
 * always draws the number, including on level 0.
 */
using System.Collections;
using UnityEngine;

public class Score_GUITime : MonoBehaviour {
	
	private Score_GUILabels score_GUILabels;
	
	private Camera mainCamera;
	private Rect baseRect;
	
	private float bonusLabelLeft		= 400f;
	private float bonusLabelTop 		= 205f;
	private float bonusLabelWidth		;
	private float bonusLabelHeight		= 1f;
	private float newBonusLabelLeft		;
	private float newBonusLabelTop		;
	private float newBonusLabelWidth	;
	private float newBonusLabelHeight	;
	private Rect bonusLabelRect			;
	private GUIStyle labelStyle 		= new GUIStyle();
	
	private int currentPoints			;
	private int pointCounter			;
	private bool stopIncrement			;
	
	private float secondsToWait			= .5f;
	
#region FUNCTION
	void Start ()
	{
		score_GUILabels = this.gameObject.GetComponent(typeof(Score_GUILabels)) as Score_GUILabels;
		
		mainCamera = Camera.mainCamera;
		
		//style
		labelStyle.wordWrap = true;
		labelStyle.clipping = TextClipping.Overflow;
		labelStyle.normal.textColor = Color.white;
		labelStyle.alignment = TextAnchor.UpperRight;
		
		currentPoints = Score_Table.BONUS_TIME;
		
		StartCoroutine (CounterIncrement());
		
		StartCoroutine (TimerIncrement());
	}
	
	void Update ()
	{
		// Copying the font and colour each frame keeps this figure in step with ChangeFonts in
		// Score_GUILabels and with pointStyle's Inspector colour.
		labelStyle.font = score_GUILabels.labelStyle.font;
		labelStyle.normal.textColor = score_GUILabels.pointStyle.normal.textColor;
		
		baseRect = score_GUILabels.baseRect ;
		
		UpdateOnScreenChanged();
	}
	
	void OnGUI ()
	{
		GUI.depth = -201;
		
		GUI.Label (bonusLabelRect, pointCounter.ToString(), labelStyle);
	}
#endregion
	
#region METODO
	void UpdateOnScreenChanged ()
	{
		newBonusLabelLeft = baseRect.xMin + bonusLabelLeft * mainCamera.pixelHeight / GUIBaseResolution.HEIGHT;
		newBonusLabelTop = baseRect.yMin + bonusLabelTop * mainCamera.pixelHeight / GUIBaseResolution.HEIGHT;
		newBonusLabelWidth = bonusLabelWidth * mainCamera.pixelHeight / GUIBaseResolution.HEIGHT;
		newBonusLabelHeight = bonusLabelHeight * mainCamera.pixelHeight / GUIBaseResolution.HEIGHT;
		bonusLabelRect = new Rect(newBonusLabelLeft, newBonusLabelTop, newBonusLabelWidth, newBonusLabelHeight);
	}
#endregion
	
#region CO-RUTINA
	IEnumerator CounterIncrement()
	{
		while (!stopIncrement)
		{
			if(currentPoints > 10)
				pointCounter = Random.Range(10, currentPoints);
			yield return 0;
		}
		// Runs on the first frame after stopIncrement is set, because the loop only checks the
		// flag between yields.
		pointCounter = currentPoints;
	}
	
	IEnumerator TimerIncrement()
	{
		yield return new WaitForSeconds(secondsToWait);
		stopIncrement = true;
	}
#endregion
}
