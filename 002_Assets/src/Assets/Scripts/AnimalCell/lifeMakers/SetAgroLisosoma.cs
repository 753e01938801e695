/*
 * On start, finds the child named "lisosomas". Each of its direct children, not deeper
 * descendants, gets an AgroLisosoma component and the agroLisosomaTag tag and is stored in
 * lisosomas.
 */
using UnityEngine;

public class SetAgroLisosoma : MonoBehaviour
{
	GameObject lisosomaParent;
	public GameObject[] lisosomas;

	// Use this for initialization
	void Start ()
	{
		
		lisosomaParent = gameObject.transform.FindChild ("lisosomas").gameObject;
		lisosomas = new GameObject[lisosomaParent.transform.childCount];
		for (int i=0; i< lisosomas.Length; i++) {
			lisosomas [i] = lisosomaParent.transform.GetChild (i).gameObject;
			lisosomas [i].AddComponent ("AgroLisosoma");
			lisosomas [i].tag = "agroLisosomaTag";
		}
	}

}
