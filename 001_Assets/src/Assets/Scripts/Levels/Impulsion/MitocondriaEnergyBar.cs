/*
 * Draws an energy bar in the energy visor while the TransformGlucosaToATP on this object is still
 * enabled, tinted by alpha. CheckFrontOfCamera sets that alpha to 1 or 0.3, depending on whether
 * anything on layerMask blocks the line from this object to the camera.
 */
using UnityEngine;

public class MitocondriaEnergyBar : MonoBehaviour 
{
	public Texture2D eBarStatic;
	public Texture2D eBar;
	
	private float energy;
	private float maxEnergy;
	
	private TransformGlucosaToATP transformGlucosaToATP;
	
	private float reasonScr;
	private Camera mainCamera;
	private Vector3 screenPosition;
	private float eBarStaticWidth = 80.0f;
	private float eBarStaticHeight = 10.0f;
	private float neweBarStaticLeft;
	private float neweBarStaticTop;
	private float neweBarStaticWidth;
	private float neweBarStaticHeight;
	private Rect eBarStaticRect;
	private float neweBarLeft;
	private float neweBarTop;
	private float neweBarWidth;
	private float neweBarHeight;
	private Rect eBarRect;
	
	private float alpha = 1.0f;
	private float distance;
	private LayerMask layerMask;
	private bool alphaChanged = true;

	private VisorControl visorControl;
	
	private bool onEnergyVisor;
	private bool initialized;

	void Start () 
	{
		mainCamera = Camera.mainCamera;
		transformGlucosaToATP = (TransformGlucosaToATP)gameObject.GetComponent(typeof(TransformGlucosaToATP));
		visorControl = GameObject.Find("VisorControlGO").GetComponent(typeof(VisorControl)) as VisorControl;
	}

	void OnGUI()
	{
		if (!GUIProperties.ON_SCREEN)
		{
			return;
		}
		
		// The second repair disables TransformGlucosaToATP, after which the bar is no longer
		// drawn.
		if (!transformGlucosaToATP.enabled)
		{
			return;
		}
		
		// Skips drawing for a non-positive z, which in Unity screen space is behind the camera.
		if (screenPosition.z <= 0)
		{
			return;
		}
		
		if (visorControl.eVisorSelected == VisorController.ENERGY)
		{
			// A higher GUI.depth draws beneath GUI code that uses a lower depth.
			GUI.depth = 10;
			
			GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, alpha);
			
			GUI.DrawTexture(eBarStaticRect, eBarStatic);	
			GUI.DrawTexture(eBarRect, eBar);
		}
	}

	void CheckFrontOfCamera()
	{
		// alphaChanged true means alpha is full. Each branch tests only for the opposite case, so
		// alpha drops to 0.3 when the ray hits layerMask and returns to 1 once the ray is clear.
		if (!alphaChanged)
		{
			if (!Physics.Raycast(transform.position,
			                     (mainCamera.transform.position - transform.position).normalized,
			                     distance,
			                     layerMask))
			{
				alpha = 1.0f;
				alphaChanged = true;
			}
		}
		
		if (alphaChanged)
		{
			if (Physics.Raycast(transform.position,
			                    (mainCamera.transform.position - transform.position).normalized,
			                    distance,
			                    layerMask))
			{
				alpha = 0.3f;
				alphaChanged = false;
			}
		}
	}
}
