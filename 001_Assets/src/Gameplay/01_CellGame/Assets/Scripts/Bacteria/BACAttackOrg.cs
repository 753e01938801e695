using UnityEngine;
using System.Collections;

public class BACAttackOrg : MonoBehaviour {
	
	private GameObject[] organelleToAttack;
	private bool listDone;
	private SetOrgLifePropertie setOrgLifePropertie;
	private bool startInflictDamage;
	private float inflictRadius = 50.0f;
	
	
	// Use this for initialization
	void Start () {
		setOrgLifePropertie = GameObject.Find("Cell").GetComponent(typeof(SetOrgLifePropertie)) as SetOrgLifePropertie;
	}//end void Start().
	
	// Update is called once per frame
	void Update () {
		
		if( setOrgLifePropertie.gameObjectsRelateds.Count>0 && !listDone){
			
			// Snapshot taken once, on the first frame the related list is non-empty. Objects added
			// to gameObjectsRelateds later are never attacked.
			organelleToAttack = setOrgLifePropertie.gameObjectsRelateds.ToArray( typeof( GameObject ) ) as GameObject[];
			
			listDone = true;
		}//end  if( gameObjectsRelateds.Count>0 && !listDone).
		
		if(!listDone){ return; }//end  !listDone.
		
		if(!startInflictDamage){
			// The flag makes sure only one damage loop is ever started.
			StartCoroutine( InflictDamage() );
			
			startInflictDamage= true;
		}//end  !startInflictDamage
		
	}//end void Update ().
	
	
	/// <summary>
	/// Runs until the coroutine is stopped. Once a second, every organelle within inflictRadius
	/// loses one life point, so ten seconds in range costs ten points.
	/// </summary>
	IEnumerator InflictDamage (){
		while(true){
		
			for(int i=0; i<organelleToAttack.Length; i++){
				
				//ORGANELLE IS IN RANGE!
				if( Vector3.Distance( transform.position, organelleToAttack[i].transform.position ) < inflictRadius ){
					OrganelleLife orgLife = organelleToAttack[i].GetComponent(typeof(OrganelleLife)) as OrganelleLife;
					DamageOrganelleEffect damageOrganell = organelleToAttack[i].GetComponent(typeof(DamageOrganelleEffect)) as DamageOrganelleEffect;
					
					damageOrganell.receiveDamage = true;
					orgLife.lifePoint--;
				}//end  if.
			}//end  for.
			
			
			yield return new WaitForSeconds (1);
		}
	}//end IEnumerator InflictDamage ().
	
}//end public class BACAttackOrg : MonoBehaviour.
