/*
 * Draws the command center's health bar over its background image, and flashes the bar when health
 * is low. Update reads CCProperties, sets the blink flag and the bar width, and reports hover. A
 * coroutine drives the alpha, which OnGUI applies only while blinking.
 */
using UnityEngine;
using System.Collections;

public partial class HealthCCLabels : MonoBehaviour {

	//1 Información de la energía
	private float left = PanelLeftGUI.panelLeft + 200;
	private float top = PanelLeftGUI.panelTop + 14;
	private float width = 118;
	private float height = 13;
	
	public Texture image;
	
	Rect infoRect;
	float newLeft; 
	float newTop; 
	float newWidth; 
	float newHeight;
	
	//2 Barra de energía y su imagen en el fondo de la información
	Rect bkgrRect; 
	
	float newLeftH;
	float newTopH;
	float newWidthH; 
	float newHeightH;
	
	public Texture healthImage; //Barra de energía
	Rect healthRect;
	CCProperties ccProperties;
	float widthHealthBar;
	
	InfoLabelController infoLabelController;
	
	Camera mainCamera;
	
	float reasonScr;
	
	bool activeBlink;
	float alpha;
	
	// Use this for initialization
	void Start () {
		mainCamera = Camera.mainCamera;
		ccProperties = GameObject.Find("CommandCenter").GetComponent(typeof(CCProperties)) as CCProperties;
		infoLabelController = GameObject.Find("CommonInfoController").GetComponent(typeof(InfoLabelController)) as InfoLabelController;
		
		StartCoroutine(blink());
	}

	// Update is called once per frame
	void Update () {
		reasonScr = mainCamera.pixelHeight / GUIBaseResolution.HEIGHT;
		CheckCCEnergy();
		UpdateOnScreenChanged();
		// Scales newWidthH by the health percentage: 40 percent of 200 gives 80.
		widthHealthBar = ccProperties.healthPercent * newWidthH/100;
		CheckOnMouse();
	}
	
	void OnGUI()
	{
		if (GUIProperties.ON_SCREEN == false)
			return;
		
		GUI.depth = 0;
		GUI.DrawTexture(bkgrRect, image, ScaleMode.StretchToFill);//Fondo de la información
		
		//helper
		if(activeBlink)
		{
			// The alpha is set after the background is drawn, so only the bar flashes.
			GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, alpha);
		}
		GUI.DrawTexture(healthRect, healthImage, ScaleMode.StretchToFill);

		
	}
	
	void CheckOnMouse()
	{
		// The mouse y is flipped from bottom-origin to top-origin before the infoRect comparison.
		if( (Input.mousePosition.x >= infoRect.xMin)
		   && ( Input.mousePosition.x <= infoRect.xMax)
		   && (mainCamera.pixelHeight - Input.mousePosition.y >= infoRect.yMin)
		   && (mainCamera.pixelHeight - Input.mousePosition.y <= infoRect.yMax) )
		{
			infoLabelController.ccEnergyOnMouse = true;
		}
		else
		{
			infoLabelController.ccEnergyOnMouse = false;
		}
	}
	
	void CheckCCEnergy()
	{
		// At 15 percent or less the flash turns on; above that it turns off.
		if(ccProperties.healthPercent <= 15)
		{
			if(activeBlink == false)
				activeBlink = true;
		}
		else if(ccProperties.healthPercent > 15)
		{
			if(activeBlink == true)
				activeBlink = false;
		}
	}
	
	private IEnumerator blink () 
	{ 
		// A 0.2-second fade gives a faster flash than the buttons' 0.5. The loop still ends at
		// exactly 0 or 1, because Lerp clamps.
		float duration = 0.2f;
   		while (true)
		{
			
			while(activeBlink)
			{
				if(alpha == 0)
				{
					for(var h = duration; h > 0; ) 
					{
						h -= Time.deltaTime;
						alpha = Mathf.Lerp(1.0f, 0f, h/duration);
						yield return 0;
					}
				}
				else if(alpha == 1)
				{
					for(var h = duration; h > 0; ) 
					{
						h -= Time.deltaTime;
						alpha = Mathf.Lerp(0f, 1.0f, h/duration);
						yield return 0;
					}
				}
				
				yield return 0;
   			}
			yield return new WaitForSeconds(2);
  		}
	}
}
