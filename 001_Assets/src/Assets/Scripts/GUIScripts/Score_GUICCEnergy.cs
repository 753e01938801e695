/*
 * Shows the CC-energy bonus on the score panel as a number that flickers through random values,
 * then settles on Score_Table.BONUS_CC. Start takes the bonus and starts two coroutines:
 * CounterIncrement picks a new value each frame until TimerIncrement sets stopIncrement two
 * seconds later. Each frame, Update copies the font, text colour and baseRect from the
 * Score_GUILabels component on the same object, then calls UpdateOnScreenChanged.
 */
using UnityEngine;
using System.Collections;

public partial class Score_GUICCEnergy : MonoBehaviour {
	
	Score_GUILabels score_GUILabels;
	Camera mainCamera;
	Rect baseRect;
	
	float bonusLabelLeft = 400f;
	float bonusLabelTop = 305f;
	float bonusLabelWidth;
	float bonusLabelHeight = 1f;
	float newBonusLabelLeft;
	float newBonusLabelTop;
	float newBonusLabelWidth;
	float newBonusLabelHeight;
	Rect bonusLabelRect;
	
	int currentPoints;
	int pointCounter;
	bool stopIncrement;
	float secondsToWait = 2f;
	
	GUIStyle labelStyle = new GUIStyle();
	
	void Start() {
		score_GUILabels = (Score_GUILabels)gameObject.GetComponent(typeof(Score_GUILabels));
		
		mainCamera = Camera.mainCamera;
		
		labelStyle.wordWrap = true;
		labelStyle.clipping = TextClipping.Overflow;
		labelStyle.normal.textColor = Color.white;
		labelStyle.alignment = TextAnchor.MiddleRight;
		
		currentPoints = Score_Table.BONUS_CC;
		
		StartCoroutine(CounterIncrement());
		StartCoroutine(TimerIncrement());
	}
	
	void Update() {
		// AplicaciÃ³n de todas las propiedades del componente principal
		labelStyle.font = score_GUILabels.labelStyle.font;
		labelStyle.normal.textColor = score_GUILabels.pointStyle.normal.textColor;						
		baseRect = score_GUILabels.baseRect;
				
		// Actualiza la posiciÃ³n de las mediciones de los cuadros del scoreboard
		// con respecto a la resoluciÃ³n de la pantalla		
		UpdateOnScreenChanged();
	}

	void OnGUI() {
		// -201 draws this number above the score panel, which draws at -200, because lower
		// GUI.depth values draw on top.
		GUI.depth = -201;
					
		// On level 0 the label shows "--" and never the counter.
		if(Score_Table.CURRENT_LEVEL == 0) {
			GUI.Label(bonusLabelRect, "--", labelStyle);			
		} else {
			GUI.Label(bonusLabelRect, pointCounter.ToString(), labelStyle);
		}
	}
	
	// Coroutines
	IEnumerator CounterIncrement() {
		while(!stopIncrement) {
			if(currentPoints > 10) {
				// The int Random.Range excludes the maximum, so a bonus of 50 gives values from 10
				// to 49. A bonus of 10 or less leaves 0 on screen until the timer ends.
				pointCounter = Random.Range(10, currentPoints);
			}			
			yield return 0;
		}
		// Once the loop ends, the exact bonus replaces the last random value.
		pointCounter = currentPoints;
	}
	
	IEnumerator TimerIncrement() {
		yield return new WaitForSeconds(secondsToWait);		
		stopIncrement = true;
	}
	
}
