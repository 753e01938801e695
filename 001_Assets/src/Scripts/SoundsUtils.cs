using UnityEngine;

public class SoundsUtils : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	/// <summary>
	/// Throws if no object has this name or if the object has no audio source.
	/// </summary>
	public static void Play(string gameObjectSound){
		GameObject gO = GameObject.Find(gameObjectSound);
		gO.audio.Play();
	}
}
