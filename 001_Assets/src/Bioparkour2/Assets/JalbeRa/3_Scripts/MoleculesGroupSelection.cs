/*
 * Tracks a molecule group's screen position and marker size each frame and draws a selection
 * marker while moleculesGroupSelected is set. When nanobots are selected and displayAimationGizmo
 * is raised, it blinks the marker through a coroutine, and the hover marker in
 * MoleculesGroupOnMouse is disabled during the blink.
 */
using UnityEngine;
using System.Collections;

public class MoleculesGroupSelection : MonoBehaviour
{

	public bool moleculesGroupSelected = false;
	public Texture2D gizmoSelect;
	public float sizeGizmoAspect = 120;
	
	public float cameraGizmoLimit = 35f;
	public float sizeGizmoLimit = 37;
	float currentRadius;
	private bool onGizmoLimit;
	private bool onColliderLimit;

	public Vector3 screenPosition;
	
	private float distance;

    private Selection selection;

    public bool displayAimationGizmo  = false;
    bool activeFunction = false;

	private  Camera selbevelCamera;

	void Start()
	{
		selection = GameObject.Find("MouseControl").GetComponent(typeof(Selection)) as Selection;
		selbevelCamera = Camera.mainCamera;
	}

	void Update()
	{
		distance = Vector3.Distance(transform.position, selbevelCamera.transform.position);
		screenPosition = selbevelCamera.WorldToScreenPoint(transform.position);
		// WorldToScreenPoint measures y from the bottom, but GUI rects measure it from the top, so
		// y is flipped here.
		screenPosition.y = selbevelCamera.pixelHeight - screenPosition.y;
		
		if (screenPosition.z >0)
		{
			// Beyond 35 units the size is held at 37. Nearer than that it is 35·37/distance, for
			// example 74 at 17.5 units. Both formulas give 37 at exactly 35 units, so the size
			// does not jump.
			if (distance>cameraGizmoLimit)
			{		
				if (!onGizmoLimit)
				{
					sizeGizmoAspect = sizeGizmoLimit;
					onGizmoLimit = true;
				}
			}
			else 
			{
				onGizmoLimit = false;
				sizeGizmoAspect = cameraGizmoLimit*sizeGizmoLimit/distance;
				
			}

		}

        // Clearing the flag straight after StartCoroutine starts only one blink per request.
        if (selection.nanobotsSelected > 0 && displayAimationGizmo)
        {
            StartCoroutine(ActiveFunction());
            displayAimationGizmo = false;
        }

	}
	
	void OnGUI()
	{

		if (moleculesGroupSelected && screenPosition.z>0  && Time.timeScale != 0)
		{
			GUI.depth = 101;
			Rect selectTextureRect = new Rect (screenPosition.x - sizeGizmoAspect/2, 
			                                   screenPosition.y- sizeGizmoAspect/2,
			                                   sizeGizmoAspect,sizeGizmoAspect);
			GUI.DrawTexture(selectTextureRect, gizmoSelect, ScaleMode.StretchToFill);
		}


        if (activeFunction)
        {
            GUI.depth = 101;
            Rect selectTextureRect = new Rect(screenPosition.x - sizeGizmoAspect / 2,
                                               screenPosition.y - sizeGizmoAspect / 2,
                                               sizeGizmoAspect, sizeGizmoAspect);
            GUI.DrawTexture(selectTextureRect, gizmoSelect, ScaleMode.StretchToFill);
        }
	}


    IEnumerator ActiveFunction()
    {
        MoleculesGroupOnMouse myMoleculeGroupOnMouse = gameObject.GetComponent(typeof(MoleculesGroupOnMouse)) as MoleculesGroupOnMouse;
        myMoleculeGroupOnMouse.enabled = false;

        // The five toggles at 0.5 s intervals give on, off, on, off, on. After the last wait the
        // marker is forced off, so it shows three times over 2.5 s before hover drawing is
        // re-enabled.
        for (int i = 0; i <  5;i++)
        {
                if (!activeFunction)
                {
                    activeFunction = true;
                }
                else if (activeFunction)
                {
                    activeFunction = false;
                }
           

            yield return new WaitForSeconds(0.5f);
        }

       

        activeFunction = false;
        myMoleculeGroupOnMouse.enabled = true;
       
    }



}
