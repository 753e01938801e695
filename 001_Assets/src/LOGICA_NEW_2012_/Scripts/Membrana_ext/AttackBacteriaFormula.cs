/*
 * Turns attacking bacteria into damage on HealthProperties. One coroutine counts, once a second,
 * the badGuyTag objects with familyIndex 2 whose BACAttackCell has imAttackNow set. A second
 * coroutine reads that shared count each second and subtracts from health and toxin resistance.
 * CheckBacterias is started first and runs to its first yield at once, so the count exists before
 * the first damage tick.
 */
using UnityEngine;
using System.Collections;

public class AttackBacteriaFormula : MonoBehaviour {
	
	private GameObject[] bacteriasUnderAttack;
	private int totalBacteriasUnderAttack;
	
	private int damage = 3;
	
	void Start(){
		
		//update de dmg en routine
		StartCoroutine(CheckBacterias());	
		StartCoroutine(DamageFormula());
	}

	void Update(){

	    
	}
	

	IEnumerator CheckBacterias(){ //check al inicio y despues cada 1 segundo
	    
		while(true) {
			// The count is rebuilt from zero on each pass, so destroyed bacteria drop out within a
			// second.
			int count = 0;
			bacteriasUnderAttack = GameObject.FindGameObjectsWithTag("badGuyTag");
			
			for (int i = 0; i < bacteriasUnderAttack.Length;i++) {
					BGProperties bg_Script = bacteriasUnderAttack[i].GetComponent(typeof(BGProperties)) as BGProperties;
					//si el objeto es una bacteria!!
					if(bg_Script.familyIndex == 2) {
						
						BACAttackCell attackCell_Script = bacteriasUnderAttack[i].GetComponent(typeof(BACAttackCell)) as BACAttackCell;
						
						if(attackCell_Script.imAttackNow)
							count++;
					}
			}
			
			totalBacteriasUnderAttack = count;
			yield return new WaitForSeconds(1);
		}
	    
	}
	
	IEnumerator DamageFormula(){
		
		HealthProperties health_Script = null;
		
		while(true) {
			
			//damage segun bacterias atacando!!
			health_Script = GameObject.Find("HealthGO").GetComponent(typeof(HealthProperties))as HealthProperties;
			
			// One to three attackers cost damage (3) per second, four or more cost 6, and none
			// cost nothing. Once health falls below 0, the loop ends and yield break stops the
			// coroutine for good: health 10 with two attackers goes 10, 7, 4, 1, -2 and stops.
			while(health_Script.healthCurrentPoints >= 0) {
			if(totalBacteriasUnderAttack == 1) {
					health_Script.healthCurrentPoints -= 1*(damage);
					health_Script.toxinaResistenceCurrentPoints -= 1*(damage);
				}
				
				else if(totalBacteriasUnderAttack == 2) {
					health_Script.healthCurrentPoints -= 1*(damage);
					health_Script.toxinaResistenceCurrentPoints -= 1*(damage);
				}
				
				else if(totalBacteriasUnderAttack == 3) {
					health_Script.healthCurrentPoints -= 1*(damage);
					health_Script.toxinaResistenceCurrentPoints -= 1*(damage);
				}
				
				else if (totalBacteriasUnderAttack >= 4){
					health_Script.healthCurrentPoints -= 2*(damage);
					health_Script.toxinaResistenceCurrentPoints -= 2*(damage);
				}
				
				yield return new WaitForSeconds(1);
			}
			
			yield break;
		}
	}
	
}
