/*
 * Fades an object as the camera comes close. Beyond limitDistanceToFade it keeps its own shader
 * and colour. In the first rimLightInterval band inside that limit the rim light dims linearly,
 * and in the next alphaInterval band it switches to an alpha shader and fades its alpha. Closer
 * still it is almost invisible. LateUpdate does nothing until
 * DebugTransparency.USE_TRANSPARENCY_ORG and MasterGame.gameIsOkToPlay allow it; it then runs
 * StartVars once to capture the original shader and colours and to subscribe to visor events. The
 * isCurrentShader, isCurrentColor and isTransparent flags record which state is applied, so each
 * switch happens only once.
 */
using UnityEngine;

public class ApplyTransparency : MonoBehaviour {
	
	public Transform targetCamera;
	public float limitDistanceToFade = 30; //a partir de esta distancia a la c√°mara el objeto es transparente
	public float rimLightInterval = 5; // intervalo para que se aplique rim light 
	public float alphaInterval = 5; //intervalo para que se aplique alpha
	/// <summary>
	/// On shader levels of 10 or lower, the faded alpha is divided by 3.5 when this is set.
	/// </summary>
	public bool isGolgi;
	
	/// <summary>
	/// Distance at which the rim band ends and the alpha band begins; the defaults give 30 - 5 =
	/// 25.
	/// </summary>
	float intervalPoint1;
	/// <summary>
	/// Distance at which the alpha band ends; the defaults give 30 - (5 + 5) = 20.
	/// </summary>
	float intervalPoint2;
	float distance;
	float alphaSteps;
	float rimLightSteps;
	Color normalColorFade;
	Color currentNormalColor;
	Color rimColorFade;
	Color currentRimColor;
	/// <summary>
	/// The rim channels are stored separately so the fade scales from the original values rather
	/// than from the already faded colour.
	/// </summary>
	float currentRimColorR;
	float currentRimColorG;
	float currentRimColorB;
	Shader currentShader;
	Shader alphaShader;
	/// <summary>
	/// isCurrentShader means the original shader is applied, isCurrentColor means the original
	/// colours are applied, and isTransparent means the nearest state was applied.
	/// </summary>
	bool isCurrentColor;
	bool isCurrentShader;
	bool isTransparent;
	bool varsStarted;
	
	//public on inicio que limita una func interna
	public bool onCameraFocus;
	/// <summary>
	/// When set, distances are measured to the parent's position, so a child part fades together
	/// with its parent.
	/// </summary>
	public bool imChildren;
	
	VisorControl visorControl;
	
	
	/// <summary>
	/// Runs once, from the first LateUpdate that passes both gates.
	/// </summary>
	void StartVars() {
            if (!DebugTransparency.USE_TRANSPARENCY_ORG)
            {
                return;
            }

        
		if(!targetCamera) { //por defecto la c√°mara principal
			targetCamera = Camera.mainCamera.transform;	
		}
		
		visorControl = GameObject.Find("VisorControlGO").GetComponent(typeof(VisorControl)) as VisorControl;
		// Subscribes to visor changes so the captured original shader follows the visor's material
		// swaps.
		visorControl.dVisor += new dKEvents(HandlerEvent);
		
		
		intervalPoint1 = limitDistanceToFade - rimLightInterval;
		intervalPoint2 = limitDistanceToFade - (rimLightInterval + alphaInterval);
		
		// Forces full opacity, so the stored colour is an opaque restore target.
		currentNormalColor = renderer.material.color;
		currentNormalColor.a = 1;
		renderer.material.color = currentNormalColor;
		
		currentRimColor = renderer.material.GetColor("_RimColor");
		currentRimColorR = renderer.material.GetColor("_RimColor").r;
		currentRimColorG = renderer.material.GetColor("_RimColor").g;
		currentRimColorB = renderer.material.GetColor("_RimColor").b;
		
		currentShader = renderer.material.shader;
                if (SystemInfo.graphicsShaderLevel > 10)
                {
                    alphaShader = Shader.Find("Custom/Vertex Lit with Z");
                }
                else
                {
                    alphaShader = Shader.Find("Custom/AlphaDiffuse");
                }
			
		if (!imChildren) {
			distance = Vector3.Distance(targetCamera.transform.position,transform.position);
		}
		else {
			distance = Vector3.Distance(targetCamera.transform.position,transform.parent.transform.position);
		}
		// Otherwise all three flags stay false, and the band checks treat the shader and colour as
		// already changed.
		if(distance > limitDistanceToFade) {
			isCurrentColor = true;
			isCurrentShader = true;
			isTransparent = false;
		}
	}
	
	/// <summary>
	/// Runs after all Update calls of the frame, so the distance reflects the camera's final
	/// position for that frame.
	/// </summary>
	void LateUpdate() {
            if (!DebugTransparency.USE_TRANSPARENCY_ORG)
            {
                return;
            }

        
		if (!MasterGame.gameIsOkToPlay ) {
			return;
		}
		
		
		if(!varsStarted) {
			StartVars();
			varsStarted = true;
		}
		
		
		// Fading pauses while onCameraFocus is set or while no camera is known.
		if (targetCamera && !onCameraFocus) {
			
			//desde la c√°mara al objeto
			if (!imChildren) {
				distance = Vector3.Distance(targetCamera.transform.position,transform.position);
			}
			else { //filtro para desde la c√°mara a las partes internas del objeto
				distance = Vector3.Distance(targetCamera.transform.position,transform.parent.transform.position);
			}
			
			
            //si est√° m√°s alejado de lo previsto	
            if (distance > limitDistanceToFade) {
				if (!isCurrentShader) {
					renderer.material.shader = currentShader;
					isCurrentShader = true;
				}
				if (!isCurrentColor) {
					renderer.material.color = currentNormalColor;
					renderer.material.SetColor ("_RimColor",currentRimColor);
					isCurrentColor = true;
				}
				// Coming back from the nearest state restores shader and colours in one step.
				if (isTransparent) {
					renderer.material.shader = currentShader;
					renderer.material.color = currentNormalColor;
					renderer.material.SetColor ("_RimColor",currentRimColor);
					isTransparent = false;
				}
			}
			
			//punto 1
			if (distance <= limitDistanceToFade && distance >= intervalPoint1) {
				if (!isCurrentShader) {
					renderer.material.shader = currentShader;
					isCurrentShader = true;
				}
				if (!isCurrentColor) {
					renderer.material.color = currentNormalColor;
					renderer.material.SetColor ("_RimColor",rimColorFade);
					isCurrentColor = true;
				}
				if (isCurrentColor) {
					// The rim factor falls from 1 at the limit to 0 at intervalPoint1. With the
					// defaults, at 27.5 units it is (27.5 - 25) / 5 = 0.5 of the original rim
					// colour.
					rimLightSteps = (distance - intervalPoint1) / rimLightInterval;
					if (renderer.material.HasProperty("_RimColor") ) {
						rimColorFade = renderer.material.GetColor("_RimColor");				
						rimColorFade.r = currentRimColorR * rimLightSteps;
						rimColorFade.g = currentRimColorG * rimLightSteps;
						rimColorFade.b = currentRimColorB * rimLightSteps;
						renderer.material.SetColor("_RimColor",rimColorFade);
					}
				}
			}
			
			//punto 2
			if(distance < intervalPoint1 && distance >= intervalPoint2) {
				// Entering the alpha band switches the shader once and zeroes the rim colour.
				if (isCurrentShader) {
					renderer.material.shader = alphaShader;
					isCurrentShader = false;
				}
				if (isCurrentColor) {
					rimColorFade = renderer.material.GetColor ("_RimColor");
					rimColorFade.r = 0;
					rimColorFade.g = 0;
					rimColorFade.b = 0;
					renderer.material.SetColor ("_RimColor",rimColorFade);
					normalColorFade  = renderer.material.color;
					renderer.material.color = normalColorFade;
					isCurrentColor = false;
				}
				if (!isCurrentColor) {
					// Alpha falls from 1 at intervalPoint1 to 0 at intervalPoint2. With the
					// defaults, at 22 units it is (22 - 20) / 5 = 0.4, or 0.4 / 3.5 ≈ 0.11 for a
					// golgi on a low shader level.
					alphaSteps = (distance - intervalPoint2) / alphaInterval;								
					normalColorFade  = renderer.material.color;
                    
                    if (SystemInfo.graphicsShaderLevel > 10)
                    {
                        normalColorFade.a = alphaSteps;
                    }
                    else
                    {
                        if (isGolgi)
                        {
                            normalColorFade.a = alphaSteps / 3.5F;
                        }
                        else
                        {
                            normalColorFade.a = alphaSteps;
                        }
                    }

					renderer.material.color =  normalColorFade;
				}
			}
			
			//punto 3
			if(distance < intervalPoint2 && !isTransparent) {
				// Applied only while isTransparent is false, and only the far band clears that
				// flag.
				renderer.material.shader = alphaShader;
				rimColorFade = renderer.material.GetColor ("_RimColor");
				rimColorFade.r = 0;
				rimColorFade.g = 0;
				rimColorFade.b = 0;
				renderer.material.SetColor ("_RimColor",rimColorFade);
				normalColorFade  = renderer.material.color;
				normalColorFade.a = 0.01F;
				renderer.material.color = normalColorFade;
				isTransparent = true;
			}
			
		} //fin de validaci√≥n de c√°mara
	}
	
	
	
	/// <summary>
	/// For each of the three visor events, the renderer's current shader is captured again as the
	/// one to restore, so the fade does not undo a visor swap.
	/// </summary>
	public void HandlerEvent(string eventInput) { 
		if (eventInput == KK_Events.VISOR_NORMAL) {
			currentShader = renderer.material.shader;
		}
		else if (eventInput == KK_Events.VISOR_ENERGY) {
			currentShader = renderer.material.shader;
		}
		else if (eventInput == KK_Events.VISOR_MOLECULE) {
			currentShader = renderer.material.shader;
		}	
	}
}
