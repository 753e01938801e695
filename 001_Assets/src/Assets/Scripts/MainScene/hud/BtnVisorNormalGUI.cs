using UnityEngine;
using System.Collections;

public partial class BtnVisorNormalGUI : MonoBehaviour 
{
	public GUIStyle buttonStyle;
    public Texture unAvailableBtn;
	
	//Rectangles de los botones.
	public Rect buttonRect;
	
	//Distintos tamaños y posiciones.
	private float newLeft;
	private float newTop;
	private float newWidth;
	private float newHeight;
	/// <summary>
	/// This is read once when the component is created, so later changes to PanelLeftGUI.panelLeft
	/// are not seen. At 341 it sits 78 px left of the molecules button.
	/// </summary>
	private float left = PanelLeftGUI.panelLeft + 341;
	private float top = PanelLeftGUI.panelTop + 2;
	private float width =38;
	private float height = 38;
	
	public bool unAvailable = false;	
	private VisorControl visorControl;
	private	InfoLabelController infoLabelController;
	private MouseOnGUI mouseOnGUI;
	private Camera mainCamera;	
	
	public Texture helper;
	public bool activeBlink;
	private float alpha;
	
	private LogicLevel logicLevel; //LOGICA
	
	/// <summary>
	/// MÃ©todos que se llaman cuando inicia la escena
	/// </summary>
	void Start()
	{
		
		logicLevel = GameObject.Find("LogicLevelGO").GetComponent( typeof( LogicLevel )) as LogicLevel; //LOGICA
		
		mainCamera = Camera.mainCamera;
		mouseOnGUI = GameObject.Find("GUI").GetComponent(typeof(MouseOnGUI)) as MouseOnGUI;
		visorControl = GameObject.Find("VisorControlGO").GetComponent(typeof(VisorControl)) as VisorControl;
		infoLabelController = GameObject.Find("CommonInfoController").GetComponent(typeof(InfoLabelController)) as InfoLabelController;
		StartCoroutine(blink());
		
	}
	
	/// <summary>
	/// MÃ©todos que se llama en cada frame
	/// </summary>
	void Update()
	{	
		UpdateOnScreenChanged();
		CheckOnMouse();
		
	}
	
	
	///<summary>
	///MÃ©todos llamado cada vez que es necesario dibujar la GUI
	///</summary>
	void OnGUI()
	{
		
		if( !GUIProperties.ON_SCREEN) {return;}
		GUI.depth = 0;
		GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b,1); //Ojo con esto ....
		
		if( !unAvailable)
		{
			if(GUI.Button( buttonRect, "", buttonStyle) )
			{
				// The click sound plays even when this visor is already active or functions are
				// disabled.
				SoundsFXUtil.fx_click02.audio.Play();
				if(!visorControl.visorNormalActive && GUIProperties.FUNCTIONS_ACTIVE)
				{
					visorControl.visorSelected = 1;
					visorControl.changed = true;
					logicLevel.dLOGIC_GAME("clickvisor01"); //LOGICA
				}
			}
		}else
		{
			GUI.DrawTexture( buttonRect, unAvailableBtn, ScaleMode.StretchToFill );
		}
		
		if(activeBlink)
		{
			GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b,alpha);
			GUI.DrawTexture( buttonRect, helper, ScaleMode.StretchToFill );
		}
		
	}
	
	/// <summary>
	/// Chequea si el mouse est? sobre el bot?n y ajusta los estados en consecuencia
	/// </summary>
	private void CheckOnMouse()
	{
		
		// GUI rects count y from the top and Input.mousePosition counts from the bottom, hence the
		// flip by pixelHeight.
		if((Input.mousePosition.x >= buttonRect.xMin) && 
			Input.mousePosition.x <= buttonRect.xMax &&
			(mainCamera.pixelHeight - Input.mousePosition.y) >= buttonRect.yMin &&
			(mainCamera.pixelHeight - Input.mousePosition.y) <= buttonRect.yMax)
		{
			// Both flags are rewritten every frame, so they only reflect the current mouse
			// position.
			infoLabelController.visor1OnMouse = true;
			mouseOnGUI.visor1OnMouse = true;
		}else
		{		
			infoLabelController.visor1OnMouse = false;
			mouseOnGUI.visor1OnMouse = false;
		}
		
	}
	
	//Funcion para el blink del boton y el helper
    IEnumerator blink()
	{
		float blinkTime = 0.5f;
		
	   while(true)
       	{
			// The inner fade loops do not recheck activeBlink. Switching it off mid-fade still
			// finishes that fade at 0 or 1.
			while(activeBlink)
			{
				if(alpha == 0.0f)
				{
					float time = blinkTime;
					while(time > 0.0f)
					{
						time -= Time.deltaTime;
						alpha = Mathf.Lerp(1.0f,0.0f , time/blinkTime);
						yield return 0;
					}
				}else if(alpha == 1.0f)
				{
					float time = blinkTime;
					while(time > 0.0f)
					{
						time -= Time.deltaTime;
						alpha = Mathf.Lerp(0.0f,1.0f , time/blinkTime);
						yield return 0;
					}
				}
				yield return 0;	
			}
			yield return new WaitForSeconds(2);
        }
	
    }
	
}
