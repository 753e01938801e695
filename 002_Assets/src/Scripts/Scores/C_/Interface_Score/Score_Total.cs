/*
 * Shows the current level's score as a right-aligned GUI label that flickers through random
 * numbers for a few seconds and then settles on the real score. Start reads the score and launches
 * two coroutines that share the stopIncrement flag. Each frame, Update copies the font, text color
 * and base rect from the sibling Score_GUILabels component and rescales the label rect, which
 * OnGUI then draws.
 */
using UnityEngine;
using System.Collections;

public class Score_Total : MonoBehaviour {
	
	Score_GUILabels score_GUILabels;
	Camera mainCamera;
	
	Rect baseRect;
	/// <summary>
	/// En el eje X.
	/// </summary>
	float bonusLabelLeft = 400; // 400
	/// <summary>
	/// En el eje Y.
	/// </summary>
	float bonusLabelTop  = 350; // 350
	
	float bonusLabelWidth;
	float bonusLabelHeight;
	
	float newBonusLabelLeft;
	float newBonusLabelTop;
	float newBonusLabelWidth;
	float newBonusLabelHeight;
	
	Rect bonusLabelRect;
	
	public int currentPoints;
	int pointCounter;
	
	bool stopIncrement = false;
	
	/// <summary>
	/// The seconds to wait.
	/// </summary>
	public float secondsToWait = 2.5f;
	
	/// <summary>
	/// The label style.
	/// </summary>
	GUIStyle labelStyle = new GUIStyle();
	
	void Start () {
		score_GUILabels = gameObject.GetComponent( typeof(Score_GUILabels) ) as Score_GUILabels;
		
		mainCamera = Camera.mainCamera;
		
		labelStyle.wordWrap  = true;
		labelStyle.clipping  = TextClipping.Overflow;
		labelStyle.alignment = TextAnchor.MiddleRight;
		
		// The score is read once here, so later changes to the table do not reach the label.
		currentPoints = Score_Table.LEVEL_SCORE[Score_Table.CURRENT_LEVEL];
		
		StartCoroutine( CounterIncrement() );
		
		StartCoroutine( TimerIncrement() );
		
	}
	
	void Update () {
		labelStyle.font                   = score_GUILabels.pointTStyle.font;
		labelStyle.normal.textColor       = score_GUILabels.pointTStyle.normal.textColor;
		baseRect                          = score_GUILabels.baseRect;
		UpdateOnScreenChanged();
	}
	
	void OnGUI() {
		// A lower depth value draws this label on top of GUI elements with higher depth values.
		GUI.depth = -201;
		
		GUI.Label( bonusLabelRect, pointCounter.ToString(), labelStyle );
	}
	
	/// <summary>
	/// Updates the on screen changed.
	/// </summary>
	void UpdateOnScreenChanged() {
		// Offsets and size are scaled by pixelHeight alone, so proportions hold at any aspect
		// ratio. For example, on a screen twice GUIBaseResolution.HEIGHT tall, the left offset of
		// 400 becomes baseRect.xMin + 800.
		newBonusLabelLeft   = baseRect.xMin + bonusLabelLeft * mainCamera.pixelHeight / GUIBaseResolution.HEIGHT;
		newBonusLabelTop    = baseRect.yMin + bonusLabelTop  * mainCamera.pixelHeight / GUIBaseResolution.HEIGHT;
		newBonusLabelWidth  = bonusLabelWidth  * mainCamera.pixelHeight / GUIBaseResolution.HEIGHT;
		newBonusLabelHeight = bonusLabelHeight * mainCamera.pixelHeight / GUIBaseResolution.HEIGHT;
		
		bonusLabelRect  = new Rect( newBonusLabelLeft, newBonusLabelTop, 
									newBonusLabelWidth, newBonusLabelHeight );
	}
	
	/// <summary>
	/// While the flag is unset, each frame picks a random value from 10 up to currentPoints minus
	/// one, since the integer Range excludes its maximum. If the score is 10 or less, the counter
	/// keeps its last value, 0 at first. Once the flag flips, the next resume leaves the loop and
	/// shows the exact score.
	/// </summary>
	IEnumerator CounterIncrement() {
		while( !stopIncrement ) {
			if( currentPoints > 10 ) {
				pointCounter = Random.Range( 10, currentPoints );
			}
			yield return 0;
		}
		pointCounter = currentPoints;
	}
	
	/// <summary>
	/// The default of 2.5 seconds sets how long the random flicker lasts.
	/// </summary>
	IEnumerator TimerIncrement() {
		yield return new WaitForSeconds( secondsToWait );
		stopIncrement = true;
	}
}
