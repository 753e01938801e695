/*
 * On start, walks the "mitocondrias" child and all its descendants. Each object that has a
 * renderer gets a FlickerMitocondria component and is collected into mitocondriasCell.
 */
using UnityEngine;
using System.Collections;

public class SetFlickerMitocondria : MonoBehaviour
{
	GameObject mitocondrias;
	public GameObject[] mitocondriasCell;
	private ArrayList mitocondriasArrayList = new ArrayList ();

	// Use this for initialization
	void Start ()
	{
		mitocondrias = gameObject.transform.FindChild ("mitocondrias").gameObject;

		if (mitocondrias) {
			AddTagComponent (mitocondrias, "FlickerMitocondria");

		}
		
	}

	void AddTagComponent (GameObject myGameObject, string component)
	{
		int counterChildrens = 0;
		
		counterChildrens = myGameObject.transform.childCount;
		
		//tagging current gameObject
		if (myGameObject.renderer) {
			mitocondriasArrayList.Add (myGameObject);
			myGameObject.AddComponent (component);
		}
		
		//tagging inside gamobject
		while (counterChildrens > 0) {
			--counterChildrens;
			AddTagComponent (myGameObject.transform.GetChild (counterChildrens).gameObject, component);
		}

		// The array is rebuilt after every recursive call. The outermost call assigns last, so the
		// final value holds the full list.
		mitocondriasCell = mitocondriasArrayList.ToArray (typeof(GameObject)) as GameObject[];

	}
}
