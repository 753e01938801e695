using UnityEngine;

public class DebugTransparency : MonoBehaviour 
{
    public bool useTransparency = true;
    public static bool USE_TRANSPARENCY_ORG = true;

    //Local
    private bool initMode;

	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
        // The inspector value is copied to the static flag only once, on the first Update.
        if (!initMode)
        {
            USE_TRANSPARENCY_ORG = useTransparency;

            initMode = true;
        }
	    
	}
}
