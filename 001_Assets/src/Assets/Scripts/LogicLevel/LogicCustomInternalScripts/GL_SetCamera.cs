public class GL_SetCamera : GameLogic
{
	public bool enableCamera = false;
	LogicLevel logicLevel;
	
	// Use this for initialization
	void Start () 
	{
		logicLevel = UnityEngine.GameObject.Find("LogicLevelGO").GetComponent(typeof(LogicLevel)) as LogicLevel;
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}
	
	//eventInput is the input Param, p.e. "intro" == input
	public void HandlerEvent(string eventInput)
	{
		if(eventInput == input && active_gl == false)
		{
			SetCamera();
			
			if(output != "" && output != " " && output != "  ")
			{
				logicLevel.dLOGIC_GAME(output);
			}
			
			if(loop == false)
			{
				active_gl = true;
			}
		}
		
	}
	
	void SetCamera()
	{
		// Sets SelbevelCamera on the main camera to enableCamera every time this fires, so false
		// turns it off rather than leaving it as it was.
		SelbevelCamera cameraKok = (SelbevelCamera)UnityEngine.Camera.mainCamera.GetComponent(typeof(SelbevelCamera));
		
		cameraKok.enabled = enableCamera;
	}
}
