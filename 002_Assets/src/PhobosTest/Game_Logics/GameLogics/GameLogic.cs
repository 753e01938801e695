using UnityEngine;

public class GameLogic : MonoBehaviour {
	
	/// <summary>
	/// While true, subclasses ignore their input; they clear it again only when loop is true.
	/// </summary>
	public bool active_gl;
	
	public string input;
	public string output;
	
	public bool loop;
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
