/*
 * Plays one of the two laser sounds under "3dsounds", chosen at random, on any frame where
 * playSoundAttack has been set; the flag is then cleared, so each request plays at most once.
 */
using UnityEngine;
using System.Collections;

public class NBFireSoundControl : MonoBehaviour
{
	
	GameObject sounds3d;
	
	GameObject[] fireSound = new GameObject [2];
	
	public bool playSoundAttack;
		
	
	void Start (){
		sounds3d = transform.FindChild("3dsounds").gameObject;
		
		fireSound[0] = sounds3d.transform.FindChild("NB_Laser1_snd").gameObject;
		fireSound[1] = sounds3d.transform.FindChild("NB_Laser2_snd").gameObject;
		
		StartCoroutine("PlayFireSound");
	}
	
	
	void Update (){
		
	}
	
	IEnumerator PlayFireSound (){
		while(true){
			if(playSoundAttack){
				// The integer overload returns 0 or 1.
				fireSound[Random.Range(0,2)].audio.Play();
			}
			
			playSoundAttack = false;
			
			yield return 0;
		}
	}

}
