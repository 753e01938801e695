using System;
using UnityEngine;

public class StopAnimations : MonoBehaviour {
	
	private UnityEngine.Object[] animatedObjects;//Array that all the animations
	private GameObject animatedGO;
	private string nameObject;

	/// <summary>
	/// Runs once, so Animation components created after Start stay enabled. The component is
	/// disabled rather than stopped.
	/// </summary>
	void Start () {
		//Find animations
		animatedObjects = GameObject.FindObjectsOfType(typeof(Animation));
		//Stop one by one all the animations
		for (int i=0;i<animatedObjects.Length;i++){
			nameObject = animatedObjects[i].name;
			animatedGO = ((Animation)animatedObjects[i]).gameObject;
			if(animatedGO != null){
				animatedGO.animation.enabled = false;
			}
		}
	}
}
