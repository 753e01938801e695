/*
 * Shows the time bonus as a label that flickers through random values for half a second and then
 * settles on Score_Table.BONUS_TIME; its font, colour and base rect are copied from
 * Score_GUILabels every frame.
 */
using UnityEngine;
using System.Collections;

public partial class Score_GUITime : MonoBehaviour
{
	private Score_GUILabels score_GUILabels;
	private Camera mainCamera;
	private Rect baseRect;
	private GUIStyle labelStyle = new GUIStyle();
	private float bonusLabelLeft = 400;
	private float bonusLabelTop = 205;
	private float bonusLabelWidth;
	private float bonusLabelHeight = 1;
	private float newBonusLabelLeft;
	private float newBonusLabelTop;
	private float newBonusLabelWidth;
	private float newBonusLabelHeight;
	private Rect bonusLabelRect;

	private int currentPoints;
	private int pointCounter = 0;
	private bool stopIncrement = false;
	private float secondsToWait = 0.5f;

	void Start()
	{
		score_GUILabels = gameObject.GetComponent(typeof(Score_GUILabels)) as Score_GUILabels;
		mainCamera = Camera.mainCamera;

		labelStyle.wordWrap = true;
		labelStyle.clipping = TextClipping.Overflow;
		labelStyle.normal.textColor = Color.white;
		labelStyle.alignment = TextAnchor.LowerRight;

		currentPoints = Score_Table.BONUS_TIME;
		StartCoroutine(CounterIncrement());
		StartCoroutine(TimerIncrement());
	}

	void Update()
	{
		labelStyle.font = score_GUILabels.labelStyle.font;
		labelStyle.normal.textColor = score_GUILabels.pointStyle.normal.textColor;
		baseRect = score_GUILabels.baseRect;
		UpdateOnScreenChanged();
	}

	void OnGUI()
	{
		// A more negative depth draws this label above other GUI elements.
		GUI.depth = -201;
		GUI.Label(bonusLabelRect, pointCounter.ToString(), labelStyle);
	}

	 private IEnumerator CounterIncrement()
	 {
		 while (!stopIncrement)
		 {
		 	// Each frame shows a random value from 10 up to one below the total, since the int
		 	// Range excludes its maximum; at 10 points or fewer the label stays 0 until it
		 	// settles.
		 	if (currentPoints > 10)
		 	{
		 		pointCounter = Random.Range(10, currentPoints);
		 	}
		 	yield return 0;
		 }

		 pointCounter = currentPoints;
	}

	IEnumerator TimerIncrement()
	{
		yield return new WaitForSeconds(secondsToWait);
		// The flicker loop sees this flag on its next frame, exits and writes the exact total.
		stopIncrement = true;
	}
}
