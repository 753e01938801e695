using UnityEngine;
using System.Collections;

public class SetOrgLifePropertie : MonoBehaviour {
	
	private GameObject rlisos;
	private GameObject rugosos;
	private GameObject golgis;
	private GameObject mitocondrias;
	private GameObject nucleo;
	/// <summary>
	/// Holds only the objects that got OrganelleLife, in visit order.
	/// </summary>
	public ArrayList gameObjectsRelateds=new ArrayList();
	// Use this for initialization
	void Start () {
		// Each named child must exist, because FindChild returns null and .gameObject is read at
		// once.
		rlisos = gameObject.transform.FindChild("rlisos").gameObject;
		rugosos = gameObject.transform.FindChild("rugosos").gameObject;
		golgis = gameObject.transform.FindChild("golgis").gameObject;
		mitocondrias = gameObject.transform.FindChild("mitocondrias").gameObject;
		nucleo = gameObject.transform.FindChild("nucleo_p_01").gameObject;
		// Add organelle tag to the children of each of this game object.
		if(rlisos){
			AddTagComponent(rlisos,"OrganelleLife");
		}
		if(rugosos){
			AddTagComponent(rugosos,"OrganelleLife");
		}
		if(golgis){
			AddTagComponent(golgis,"OrganelleLife");
		}
		if(mitocondrias){
			AddTagComponent(mitocondrias,"OrganelleLife");
		}
		if(nucleo){
			AddTagComponent(nucleo,"OrganelleLife");
		}
		
		// Runs after the OrganelleLife pass, so every object that qualified gets both components.
		if(rlisos){
			AddTagComponent(rlisos,"DamageOrganelleEffect");
		}
		if(rugosos){
			AddTagComponent(rugosos,"DamageOrganelleEffect");
		}
		if(golgis){
			AddTagComponent(golgis,"DamageOrganelleEffect");
		}
		if(mitocondrias){
			AddTagComponent(mitocondrias,"DamageOrganelleEffect");
		}
		if(nucleo){
			AddTagComponent(nucleo,"DamageOrganelleEffect");
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	/**
		Recursive function used to add the OrganelleLife comprant to all the children created inside kkariotin. We want to check if this organelle is not bellow a pivot or belongs to an ATPGroup or different to an ATP who doesn't have colliders.
	*/
	private void AddTagComponent(GameObject myGameObject,string component){
		int count=0;
		//Get the quantity of the children of this game object.
		count = myGameObject.transform.childCount;
		//Check that myGameOBject is an organelle and it has not a Pivot as a parent, neither It's an ATPGroup or an ATP game object.
		if(myGameObject.collider && myGameObject.name!="pivot" && myGameObject.layer!=LayerMask.NameToLayer("ATP") && myGameObject.layer!=LayerMask.NameToLayer("ATPGroup")){
			if(string.Compare("OrganelleLife",component)==0){
				gameObjectsRelateds.Add(myGameObject);
			}
			// Adds the component by its type name.
			myGameObject.AddComponent(component);
			}	
		
		//Recursive function to get the rest of the children of the actual game object.
		while(count>0){
			count--;
			AddTagComponent(myGameObject.transform.GetChild(count).gameObject,component);
			
		}
			
	}
}
