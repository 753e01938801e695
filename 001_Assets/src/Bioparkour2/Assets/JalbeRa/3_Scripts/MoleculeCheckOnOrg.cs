/*
 * Draws a status icon into imageRect: macroOk when ok is true, otherwise macroFail, with the
 * current GUI colour at 0.8 alpha. It draws only when distance is at most cameraLimit (90),
 * screenPosition.z is positive (the point is in front of the camera) and showChecks is set.
 */
using UnityEngine;

public class MoleculeCheckOnOrg : MonoBehaviour
{
	
	public Texture2D macroOk;
	public Texture2D macroFail;

	private Rect imageRect;
	private Vector3 screenPosition;
	private float distance;

	private Camera mainCamera;

	private VisorControl visorControl;

	float width = 20;
	float height = 20;
	float cameraLimit = 90f;

	public bool ok;
	private bool showChecks;
	

	
	void Start()
	{
		visorControl = GameObject.Find("VisorControlGO").GetComponent(typeof(VisorControl))as VisorControl;	
		mainCamera =  Camera.mainCamera;

    }
	
	void OnGUI()
	{
		if (distance <= cameraLimit && screenPosition.z>0 && showChecks)
		{
			Color orgGUIColor = GUI.color;
			Color newGUIColor = new Color(orgGUIColor.r, GUI.color.g, GUI.color.b, 0.8f);
			GUI.color = newGUIColor;
			GUI.depth = 100;
			
			if (ok)
			{
				GUI.DrawTexture(imageRect, macroOk, ScaleMode.StretchToFill);
			}
			else
			{
				GUI.DrawTexture(imageRect, macroFail, ScaleMode.StretchToFill);
			}

		}
	}

}
