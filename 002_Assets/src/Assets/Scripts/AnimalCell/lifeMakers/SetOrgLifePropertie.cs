/*
 * On start, finds five named child groups and walks each group with all its descendants. Every
 * object that has a collider, is not named "pivot" and is not on the ATP or ATPGroup layers gets
 * an OrganelleLife component. The same objects then get a DamageOrganelleEffect component. Objects
 * are recorded in gameObjectsRelateds only during the OrganelleLife pass, so each qualifying
 * object appears once.
 */
using UnityEngine;
using System.Collections;

public class SetOrgLifePropertie : MonoBehaviour
{
	GameObject rlisos;
	GameObject rugosos;
	GameObject golgis;
	GameObject mitocondrias;
	GameObject nucleo;

	public ArrayList gameObjectsRelateds = new ArrayList ();

	void Start ()
	{

		rlisos = gameObject.transform.FindChild ("rlisos").gameObject;
		rugosos = gameObject.transform.FindChild ("rugosos").gameObject;
		golgis = gameObject.transform.FindChild ("golgis").gameObject;
		mitocondrias = gameObject.transform.FindChild ("mitocondrias").gameObject;
		nucleo = gameObject.transform.FindChild ("nucleo_p_01").gameObject;
	
		if (rlisos) {
		
			AddTagComponent (rlisos, "OrganelleLife");
		}
		if (rugosos) {
		
			AddTagComponent (rugosos, "OrganelleLife");
		}
		if (golgis) {
		
			AddTagComponent (golgis, "OrganelleLife");
		}
		if (mitocondrias) {
		
			AddTagComponent (mitocondrias, "OrganelleLife");
		}
		if (nucleo) {
		
			AddTagComponent (nucleo, "OrganelleLife");
		}

		// The DamageOrganelleEffect pass starts only after every group has received OrganelleLife.
		if (rlisos) {
			AddTagComponent (rlisos, "DamageOrganelleEffect");
		}
		if (rugosos) {
			AddTagComponent (rugosos, "DamageOrganelleEffect");
		}
		if (golgis) {
			AddTagComponent (golgis, "DamageOrganelleEffect");
		}
		if (mitocondrias) {
			AddTagComponent (mitocondrias, "DamageOrganelleEffect");
		}
		if (nucleo) {
			AddTagComponent (nucleo, "DamageOrganelleEffect");
		}


	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

	void AddTagComponent (GameObject myGameObject, string component)
	{
		int counterChildrens = 0;
		
		counterChildrens = myGameObject.transform.childCount;
		
		//tagging current gameObject
		if (myGameObject.collider
		    && myGameObject.name != "pivot"
		    && myGameObject.layer != LayerMask.NameToLayer ("ATP")
		    && myGameObject.layer != LayerMask.NameToLayer ("ATPGroup")) {

			// Only the OrganelleLife pass records the object; the second pass would otherwise add
			// it twice.
			if (string.Compare ("OrganelleLife", component) == 0)
				gameObjectsRelateds.Add (myGameObject);

			myGameObject.AddComponent (component);
		}
		
		//tagging inside gamobject
		while (counterChildrens > 0) {
			--counterChildrens;
			AddTagComponent (myGameObject.transform.GetChild (counterChildrens).gameObject, component);
		}
	}
}
