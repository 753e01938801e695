/*
 * Draws a 50-unit icon beside the right panel and tells the InfoLabelController on
 * "CommonInfoController" whether the mouse is over infoRect. An alarm overlay fades in and out
 * when health is low; in special-health mode it reacts to any of three integrity percentages. Each
 * Update refreshes the screen ratio, calls UpdateOnScreenChanged, checks the mouse and updates the
 * blink flags. The blink coroutine animates alpha, and OnGUI applies it to the overlay only.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public partial class CellLabelGUI : MonoBehaviour {
	
	public Texture2D image,
					 alarmImage;
	
	private float right = PanelRightGUI.panelRight + 404,
				  top = PanelRightGUI.panelTop +10,
				  width = 50,
				  height = 50,
				  newRight,
				  newTop,
				  newWidth,
				  newHeight;
	
	public Rect imageRect;
	private Rect infoRect;
	
	private InfoLabelController infoLabelController;
	private Camera mainCamera;
	private float reasonScr;
	
	private bool activeBlink;
	public bool fastBlink;
	private float alpha;
	
	private HealthProperties healthProperties;
	
	void Start(){
		mainCamera = Camera.mainCamera;
		infoLabelController = GameObject.Find("CommonInfoController").GetComponent(typeof(InfoLabelController)) as InfoLabelController;
		healthProperties = GameObject.Find("HealthGO").GetComponent(typeof(HealthProperties)) as HealthProperties;
		
		StartCoroutine(blink());
	}
	
	void Update(){
		reasonScr = 
			mainCamera.pixelHeight/GUIBaseResolution.HEIGHT;
		
		UpdateOnScreenChanged();
		CheckOnMouse();
		blinkController();
	}
	
	void OnGUI(){
		if(GUIProperties.ON_SCREEN){
			GUI.depth = 0;
			GUI.DrawTexture(imageRect,image,ScaleMode.ScaleToFit);
			
			// Only the alarm overlay takes the blink alpha; the base image is drawn before the
			// colour changes.
			if(activeBlink){
				GUI.color = 
				new Color(GUI.color.r, GUI.color.g, GUI.color.b, alpha);
				GUI.DrawTexture(imageRect,alarmImage,ScaleMode.StretchToFill);
			}	
		}
	}
	
	/// <summary>
	/// Input.mousePosition counts y from the bottom while GUI rects count from the top, so y is
	/// flipped with pixelHeight first; edges count as inside. Example: pixelHeight 768 and mouse y
	/// 700 test as 68.
	/// </summary>
	void CheckOnMouse(){
		if(Input.mousePosition.x >= infoRect.xMin &&
		   Input.mousePosition.x <= infoRect.xMax &&
		   mainCamera.pixelHeight - Input.mousePosition.y >=
		   infoRect.yMin &&
		   mainCamera.pixelHeight - Input.mousePosition.y <=
		   infoRect.yMax){
				infoLabelController.cellEnergyOnMouse = true;
		}
		else{
			infoLabelController.cellEnergyOnMouse = false;
		}
	}
	
	/// <summary>
	/// In special mode, blinking starts when any of the three percentages is at or below 30, and
	/// stops only when all three are above it; fastBlink uses 10 the same way.
	/// </summary>
	void blinkController(){
		if(healthProperties.specialHealth == false){
			if(healthProperties.healthPercent <= 30){
				if(!activeBlink){
					activeBlink = true;
				}
			}
			else if(healthProperties.healthPercent > 30){
				if(activeBlink){
					activeBlink = false;
				}
			}
			
			if(healthProperties.healthPercent <= 10){
				if(!fastBlink){
					fastBlink = true;
				}
			}
			else if(healthProperties.healthPercent > 10){
				if(fastBlink){
					fastBlink = false;
				}
			}
		}
		else if(healthProperties.specialHealth == true){
			if(
				healthProperties.adnIntegrityPercent <= 30 ||
				healthProperties.toxinaResistencePercent <= 30 ||
				healthProperties.reticuleIntegrityPercent <= 30
			){
				if(!activeBlink){
					activeBlink = true;
				}
			}
			else if(
				healthProperties.adnIntegrityPercent > 30 &&
				healthProperties.toxinaResistencePercent > 30 &&
				healthProperties.reticuleIntegrityPercent > 30
			){
				if(activeBlink){
					activeBlink = false;
				}
			}
			
			if(
				healthProperties.adnIntegrityPercent <= 10 ||
				healthProperties.toxinaResistencePercent <= 10 ||
				healthProperties.reticuleIntegrityPercent <= 10
			){
				if(!fastBlink){
					fastBlink = true;
				}
			}
			else if(
				healthProperties.adnIntegrityPercent > 10 &&
				healthProperties.toxinaResistencePercent > 10 &&
				healthProperties.reticuleIntegrityPercent > 10
			){
				if(fastBlink){
					fastBlink = false;
				}
			}
		}
	}
	
	/// <summary>
	/// Same fade cycle as CellHealthGUI.blink: alternate full alpha ramps of 0.5 s, or 0.1 s with
	/// fastBlink, and a 2-second recheck while idle.
	/// </summary>
	IEnumerator blink(){
		while(true){
			float blinkInterval = 1;
			while(activeBlink){
				if(!fastBlink){
					blinkInterval = 0.5f;
				}
				else{
					blinkInterval = 0.1f;
				}
				if(alpha == 0f){
					float timer = blinkInterval;
					float timerN = timer;
					while(timer > 0){
						timer -= Time.deltaTime;
						alpha = Mathf.Lerp(1, 0, timer/timerN);
						yield return 0;
					}
				}
				else if(alpha == 1f){
					float timer = blinkInterval;
					float timerN = timer;
					while(timer > 0){
						timer -= Time.deltaTime;
						alpha = Mathf.Lerp(0, 1, timer/timerN);
						yield return 0;
					}
				}
				yield return 0;
			}
			yield return new WaitForSeconds(2);
		}
	}
}
