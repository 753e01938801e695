/*
 * Flashes a full-screen warning overlay. Update reads HealthProperties on the same object and sets
 * warning. The Blink coroutine pulses alpha between 0 and 0.4 while warning holds. OnGUI draws the
 * overlay at that alpha over the main camera.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Alarma observando las propiedades de vida actual de la celula.
/// Muestra un WARNING parpadeante sobre toda la pantalla cuando la celula esta por debajo del 15% de vida
/// </summary>
public class CellAlarm : MonoBehaviour {
	
	/// <summary>
	/// Textura del Warning.
	/// </summary>
	public Texture overlay;				
	private Camera mainCamera;			
	private Rect overlayRect;			
	private float alpha;					/* Opacidad */	
	private bool warning;					/* Boolean para activar el Warning */
	private HealthProperties healthProperties;			

	
	private void Start () {
		mainCamera = Camera.mainCamera;
		healthProperties = this.gameObject.GetComponent(typeof(HealthProperties)) as HealthProperties;
		StartCoroutine (Blink ());
	}
	
	private void Update () {
		overlayRect = new Rect(0, 0, mainCamera.pixelWidth, mainCamera.pixelHeight);
		
		if (!healthProperties.specialHealth){
			if (healthProperties.healthPercent < 15) warning = true;
			else {
				warning = false;
				// Setting alpha to exactly 0 lets Blink's equality test against minAlpha match
				// when the warning returns.
				alpha = 0;
			}
		}
		
		if (healthProperties.specialHealth){
			// Special mode warns when any one of the three special percentages drops below 15.
			if (healthProperties.adnIntegrityPercent < 15 || healthProperties.toxinaResistencePercent < 15 || healthProperties.reticuleIntegrityPercent < 15) warning = true;
			else {
				warning = false;
				alpha = 0;
			}
		}
	}
	
	private void OnGUI(){
		
		if (!GUIProperties.ON_SCREEN) return;
		
		GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, alpha);
		GUI.depth = 50;
		GUI.DrawTexture(overlayRect, overlay, ScaleMode.StretchToFill);
	}
	
	private IEnumerator Blink () {
		float TIME = 0.5f;
		float minAlpha = 0;
		float maxAlpha = 0.4f;
		
		while (true){
			while (warning){
				// Time counts down from 0.5 s, so t runs from 1 to 0 and alpha rises from 0 to
				// 0.4. Lerp clamps t when time overshoots below zero, so alpha lands exactly on
				// 0.4 and the next pass fades back down.
				if (alpha == minAlpha){
					float time = TIME;
					float originalTime = time;
					
					while (time > 0){
						time = time - Time.deltaTime;
						alpha = Mathf.Lerp(maxAlpha, minAlpha, time / originalTime);
						yield return 0;
					}
				}
				else if (alpha == maxAlpha){
					float time = TIME;
					float originalTime = time;
					
					while (time > 0){
						time = time - Time.deltaTime;
						alpha = Mathf.Lerp(minAlpha, maxAlpha, time / originalTime);
						yield return 0;
					}
				}
			
				yield return 0;
			}
			yield return 0;
		}
	}
}
