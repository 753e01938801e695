using UnityEngine;

public class DebugTransparency : MonoBehaviour {

    //Configuration
    public bool useTransparency = true;
    public static bool USE_TRANSPARENCY_ORG = true;

    private bool initMode = false;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        
        //Switch to enable transparency
        if (!initMode)
        {
            USE_TRANSPARENCY_ORG = useTransparency;
            initMode = true;
        }
	}
}
