/*
 * At start, looks for a child named mitocondrias. If it exists, walks it and every descendant
 * depth-first, adding a FlickerMitocondria component to each object that has a renderer. It then
 * collects those objects into mitocondriasCell so other scripts can read them.
 */
using UnityEngine;
using System.Collections;


public class SetFlickerMitocondria : MonoBehaviour
{
	private GameObject mitocondrias;	
	private ArrayList mitocondriasArrayList = new ArrayList();
	public GameObject[] mitocondriasCell;
	
	
	void Start ()
	{
		Transform mitocondriasTransform = gameObject.transform.FindChild("mitocondrias");
		if(mitocondriasTransform)
		{
			mitocondrias = mitocondriasTransform.gameObject;
			AddTagComponent(mitocondrias, "FlickerMitocondria");
		}		
	}
	
	private void AddTagComponent(GameObject myGameObject, string component)
	{
		int childCounter = 0; 
		childCounter = myGameObject.transform.childCount;
		
		if(myGameObject.renderer)
		{
			mitocondriasArrayList.Add(myGameObject);
			
			myGameObject.AddComponent(component);
		}
		
		// Children are visited from last index to first. The array below is rebuilt after every
		// recursive call, so the outermost call's assignment, which comes last, holds the full
		// list.
		while (childCounter>0)
		{
			childCounter--;
			AddTagComponent(myGameObject.transform.GetChild(childCounter).gameObject, component);

		}
		mitocondriasCell = mitocondriasArrayList.ToArray(typeof(GameObject))as GameObject[];//convierte el array list en array, para poder llamar desde otro script.
	}
}
