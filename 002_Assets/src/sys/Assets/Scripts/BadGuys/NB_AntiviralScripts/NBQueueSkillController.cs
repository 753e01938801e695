/*
 * Gate shared by skill scripts on the same object: after a skill clears canExecSkill, the
 * coroutine reopens it once executionTimeSkill (1 second) has passed.
 */
using UnityEngine;
using System.Collections;

public class NBQueueSkillController : MonoBehaviour {
	
	public bool canExecSkill = true;
	
	float executionTimeSkill = 0.50f * 2.0f;
	
	void Start (){
		StartCoroutine("CheckCanExecSkill");
	}
	
	
	IEnumerator CheckCanExecSkill (){
		while(true){
			if(!canExecSkill){
				yield return new WaitForSeconds(executionTimeSkill);
				canExecSkill = true;
			}
			
			yield return 0;
		}
	}
}
