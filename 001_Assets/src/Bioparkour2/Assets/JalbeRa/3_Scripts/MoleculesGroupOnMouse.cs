/*
 * Draws a hover marker centred on a molecule group's screen position. Each frame it copies the
 * marker size and the position from the MoleculesGroupSelection on the same object.
 */
using UnityEngine;

public class MoleculesGroupOnMouse : MonoBehaviour
{

	public bool moleculesGroupOnMouse = false;
	public Texture2D gizmoOnMouse;
	private float sizeGizmoAspect;
	
	private MoleculesGroupSelection moleculesGroupSelection;
	
	
	private Vector3 screenPosition;
	

	
	void Start()
	{
		moleculesGroupSelection = gameObject.GetComponent(typeof(MoleculesGroupSelection))as MoleculesGroupSelection;	
	}
	
	void Update()
	{
		sizeGizmoAspect = moleculesGroupSelection.sizeGizmoAspect;
		screenPosition = moleculesGroupSelection.screenPosition;
		
		
	}
		
	void OnGUI()
	{
		if (moleculesGroupOnMouse && screenPosition.z>0 && Time.timeScale != 0)
		{
			// In IMGUI a lower depth draws on top, so the selection marker at 101 covers this one
			// at 102.
			GUI.depth = 102;
			Rect selectTextureRect = new Rect (screenPosition.x - sizeGizmoAspect/2, screenPosition.y - sizeGizmoAspect/2,sizeGizmoAspect,sizeGizmoAspect);
			GUI.DrawTexture(selectTextureRect, gizmoOnMouse, ScaleMode.StretchToFill);
		}
	}
}
