using UnityEngine;

public class CCOnMouse : MonoBehaviour {
    
    /// <summary>
    /// CCMouseFunc reads this every frame to switch to the hover material.
    /// </summary>
    public bool commandCenterOnMouse;
    
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	
	
}
