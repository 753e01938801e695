/*
 * Draws a cell icon near the right panel and lays a blinking alarm texture over it when health is
 * low. It also tells the InfoLabelController on CommonInfoController whether the mouse is over a
 * wider hover area around the icon. Update rescales both rects from screen height, then checks the
 * mouse and the blink thresholds, and the blink coroutine from Start supplies the alarm's alpha.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CellLabelGUI : MonoBehaviour 
{
	public Texture2D image;
	public Texture2D alarmImage;
	public Rect imageRect;
	private Rect infoRect;
	private float newRight;
	private float newTop;
	private float newWidth;
	private float newHeight;
	/// <summary>
	/// Base-unit offset of the icon's right side from the screen's right edge, scaled by reasonScr.
	/// </summary>
	private float right = PanelRightGUI.panelRight + 404;
	private float top = PanelRightGUI.panelTop + 10;
	private float width = 50;
	private float height = 50;
	private InfoLabelController infoLabelController;
	private Camera mainCamera;
	private float reasonScr;
	private bool activeBlink;
	public bool fastBlink;
	private float alpha;
	private HealthProperties healthProperties;
	
	//-----
	
	void Start () 
	{
		mainCamera = Camera.mainCamera;
		infoLabelController = GameObject.Find("CommonInfoController").GetComponent(typeof(InfoLabelController)) as InfoLabelController;
		healthProperties = GameObject.Find("HealthGO").GetComponent(typeof(HealthProperties)) as HealthProperties;
		StartCoroutine(blink());
	}
	
	//-----
	
	void Update () 
	{
		reasonScr = mainCamera.pixelHeight / GUIBaseResolution.HEIGHT;
		UpdateOnScreenChanged();
		CheckOnMouse();
		blinkController();
	}

	//-----
	
	void UpdateOnScreenChanged()
	{
		newTop = top * reasonScr;
		newWidth = width * reasonScr;
		// Left x counts back from the right edge: pixel width minus the scaled offset minus the
		// scaled width.
		newRight = mainCamera.pixelWidth - (right * reasonScr + newWidth);
		newHeight = height * reasonScr;
		
		imageRect = new Rect(
			                   newRight,
			                   newTop,
			                   newWidth,
			                   newHeight);
		
		// Hover area: the icon padded by 2 units on each side and stretched 170 units further to
		// the right.
		infoRect = new Rect(
			                   newRight - 2 * reasonScr,
			                   newTop - 2 * reasonScr,
			                   newWidth + 170 * reasonScr,
			                   newHeight + 4 * reasonScr);
	}
	
	//-----
	
	void OnGUI ()
	{
		if (!GUIProperties.ON_SCREEN) return;
		GUI.depth = 0;
		
		GUI.DrawTexture (imageRect, image, ScaleMode.ScaleToFit);
		if (activeBlink)
		{
			// The alarm overlay is drawn over the icon with the blink alpha.
			GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, alpha);
			GUI.DrawTexture (imageRect, alarmImage, ScaleMode.StretchToFill);
		}
	}

	//-----
	
	void CheckOnMouse()
	{
		// Input.mousePosition counts y from the bottom and GUI rects count from the top, so y is
		// flipped with pixelHeight before comparing; the flag is rewritten every frame.
		if (Input.mousePosition.x >= infoRect.xMin &&
		    Input.mousePosition.x <= infoRect.xMax &&
		    mainCamera.pixelHeight - Input.mousePosition.y >= infoRect.yMin &&
		    mainCamera.pixelHeight - Input.mousePosition.y <= infoRect.yMax)
		{
			infoLabelController.cellEnergyOnMouse = true;
		}else infoLabelController.cellEnergyOnMouse = false;
	}

	//-----
	
	void blinkController()
	{
		// Normal mode follows healthPercent; special mode blinks when any of the three percentages
		// is at or below 30, fast at or below 10, and stops only when all three are above.
		if (!healthProperties.specialHealth)
		{
			if (healthProperties.healthPercent <= 30 && !activeBlink) activeBlink = true;
			else if (healthProperties.healthPercent > 30 && activeBlink) activeBlink = false;

			if (healthProperties.healthPercent <= 10 && !fastBlink) fastBlink = true;
			else if (healthProperties.healthPercent > 10 && fastBlink) fastBlink = false;
		}
		else if (healthProperties.specialHealth)
		{	
			if ((healthProperties.adnIntegrityPercent <= 30 ||
				healthProperties.toxinaResistencePercent <= 30 ||
				healthProperties.reticuleIntegrityPercent <= 30) && !activeBlink) activeBlink = true;
			else if (healthProperties.adnIntegrityPercent > 30 &&
				healthProperties.toxinaResistencePercent > 30 &&
				healthProperties.reticuleIntegrityPercent > 30 && activeBlink) activeBlink = false;

			if ((healthProperties.adnIntegrityPercent <= 10 ||
				healthProperties.toxinaResistencePercent <= 10 ||
				healthProperties.reticuleIntegrityPercent <= 10) && !fastBlink) fastBlink = true;
			else if (healthProperties.adnIntegrityPercent > 10 &&
				healthProperties.toxinaResistencePercent > 10 &&
				healthProperties.reticuleIntegrityPercent > 10 && fastBlink) fastBlink = false;
		}
	}

	//-----
	 
	private IEnumerator blink()
	{
		// Same fade loop as in CellHealthGUI: alpha swings between exactly 0 and 1 over 0.5 s, or
		// 0.1 s when fastBlink is set, with a 2 s wait between checks while not blinking.
		float TIME = 1;
		while (true)
		{
			while (activeBlink)
			{
				if (!fastBlink) TIME = 0.5f;
				else TIME = 0.1f;
				float time;
				float originalTime;
				if (alpha == 0)
				{
					time = TIME;
					originalTime = time;
					while (time > 0)
					{
						time -= Time.deltaTime;
						alpha = Mathf.Lerp(1, 0, time / originalTime);
						yield return 0;
					}
				}

				else if (alpha == 1)
				{
					time = TIME;
					originalTime = time;
					while (time > 0)
					{
						time -= Time.deltaTime;
						alpha = Mathf.Lerp(0, 1, time / originalTime);
						yield return 0;
					}
				}
				yield return 0;		
			}
			yield return new WaitForSeconds(2f);
		}
	}
}
