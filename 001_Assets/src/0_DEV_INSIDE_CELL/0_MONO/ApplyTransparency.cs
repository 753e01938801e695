/*
 * Fades an object's rim light and then its opacity as the camera comes closer, and restores the
 * original look as the camera moves away. LateUpdate initialises on the first frame the game is
 * playable, then measures camera distance each frame and picks one of four bands. Beyond
 * limitDistanceToFade the original shader and colors are used; next comes a rim-light fade; then
 * the alpha shader with falling opacity; and below the last point an alpha of 0.01. The
 * isCurrentShader, isCurrentColor and isTransparent flags record what is applied, so shader swaps
 * and color resets are not repeated every frame.
 */
using Bidimensional;
using UnityEngine;
using Stealth;


public class ApplyTransparency : MonoBehaviour {
	
	public Transform targetCamera; //cameraObject
	public bool isGolgi = false; //bool isGolgi
	private float intervalPoint1; //normal_point
	private float intervalPoint2; //normal_point2
	private float distance; //distance camera-object
	private float alphaSteps;
	public float limitDistanceToFade = 30f;
	public float rimLightInterval = 5f;
	public float alphaInterval = 5f;
	private float rimLightSteps; //cueva rimlight
	private Color normalColorFade;
	private Color currentNormalColor;
	private Color rimColorFade;
	private Color currentRimColor;
	private float currentRimColorR;
	private float currentRimColorG;
	private float currentRimColorB;
	private Shader currentShader;
	private Shader alphaShader;
	private bool isCurrentColor = false;
	private bool isCurrentShader = false;
	private bool isTransparent = false;
	private bool varsStarted = false;
	public bool onCameraFocus = false;
	public bool imChildren = false;

	void StartVars(){
		if (!DebugTransparency.USE_TRANSPARENCY_ORG)
			return;

		if(!targetCamera){
			targetCamera = Camera.mainCamera.transform;
		}
		
		// With the defaults 30, 5 and 5, intervalPoint1 is 25 and intervalPoint2 is 20. The rim
		// therefore fades between 30 and 25, and the alpha between 25 and 20.
		intervalPoint1 = (limitDistanceToFade - rimLightInterval);
		intervalPoint2 = (limitDistanceToFade - (rimLightInterval + alphaInterval));
		
		
		currentNormalColor = renderer.material.color;	
		// The original color is stored fully opaque, so restoring it undoes any fade.
		currentNormalColor.a = 1f;
		renderer.material.color = currentNormalColor;
		
		currentRimColor = renderer.material.GetColor("_RimColor");

		currentRimColorR = renderer.material.GetColor("_RimColor").r;
		currentRimColorG = renderer.material.GetColor("_RimColor").g;
		currentRimColorB = renderer.material.GetColor("_RimColor").b;

		currentShader = renderer.material.shader;
		
		// A shader level above 10 selects the first alpha shader and otherwise the alpha diffuse
		// one. The choice also changes the alpha math below.
		if( SystemInfo.graphicsShaderLevel > 10 )
			alphaShader = Shader.Find("Custom/Vertex Lit with Z");
		else{
			alphaShader = Shader.Find("Custom/AlphaDiffuse");
		}
		
		if (!imChildren) {
			distance = Vector3.Distance (targetCamera.transform.position, this.transform.position); //distance camera-object
		} else {
			distance = Vector3.Distance (targetCamera.transform.position, this.transform.parent.transform.position); //distance camera-object
		}
		
		// Starting beyond the fade limit marks the original look as applied. Otherwise the flags
		// stay false, and the first band reached sets the shader and colors.
		if (distance > limitDistanceToFade) {
			isCurrentColor = true;
			isCurrentShader = true;
			isTransparent = false;
		}
	}
	
	void LateUpdate () {

		if (!DebugTransparency.USE_TRANSPARENCY_ORG)
			return;

		if(!MasterGame.gameIsOkToPlay)
			return;

		if (!varsStarted) {
			StartVars ();
			varsStarted = true;
		}
		
		
		// While onCameraFocus is set, the material is left exactly as it is.
		if (targetCamera && !onCameraFocus) {
			if (!imChildren) {
				distance = Vector3.Distance (targetCamera.transform.position, this.transform.position); //distance camera-object
			} else {
				distance = Vector3.Distance (targetCamera.transform.position, this.transform.parent.transform.position); //distance camera-object
			}
							
			if (distance > limitDistanceToFade) {
				if (!isCurrentShader) {
					renderer.material.shader = currentShader;
					isCurrentShader = true;
				}

				if (!isCurrentColor) {
					renderer.material.color = currentNormalColor;
					renderer.material.SetColor ("_RimColor", currentRimColor);
					isCurrentColor = true;
				}

				if (isTransparent) {
					renderer.material.shader = currentShader;
					renderer.material.color = currentNormalColor;
					renderer.material.SetColor ("_RimColor", currentRimColor);
					isTransparent = false;
				}
			}
			
			if (distance <= limitDistanceToFade && distance >= intervalPoint1) {
							
				if (!isCurrentShader) {
					renderer.material.shader = currentShader;	
					isCurrentShader = true;
				}
				// The block below overwrites the rim color set here in the same frame.
				if (!isCurrentColor) {
					renderer.material.color = currentNormalColor;	
					renderer.material.SetColor ("_RimColor", rimColorFade);	
					isCurrentColor = true;
				}
			
				if (isCurrentColor) {
					// The factor runs from 1 at the fade limit to 0 at intervalPoint1. At distance
					// 27.5 with the defaults it is 0.5, which halves each rim channel.
					rimLightSteps = (distance - intervalPoint1) / rimLightInterval;
					rimColorFade = renderer.material.GetColor ("_RimColor");
					rimColorFade.r = currentRimColorR * rimLightSteps;
					rimColorFade.g = currentRimColorG * rimLightSteps;	
					rimColorFade.b = currentRimColorB * rimLightSteps;
					renderer.material.SetColor ("_RimColor", rimColorFade);		
				}		
			}
					
			if (distance < intervalPoint1 && distance >= intervalPoint2) {

				if (isCurrentShader) {
					renderer.material.shader = alphaShader;
					isCurrentShader = false;
				}
				if (isCurrentColor) {
					rimColorFade = renderer.material.GetColor ("_RimColor");
					rimColorFade.r = 0f;
					rimColorFade.g = 0f;	
					rimColorFade.b = 0f;
					renderer.material.SetColor ("_RimColor", rimColorFade);	
					normalColorFade = renderer.material.color;
					renderer.material.color = normalColorFade;
					isCurrentColor = false;			
				}
							
				if (!isCurrentColor) {
					// The factor runs from 1 at intervalPoint1 to 0 at intervalPoint2. At distance
					// 22 with the defaults it is 0.4, or about 0.11 for Golgi on low shader
					// levels.
					alphaSteps = (distance - intervalPoint2) / alphaInterval;
					normalColorFade = renderer.material.color;
					
					if (SystemInfo.graphicsShaderLevel > 10) {
						normalColorFade.a = alphaSteps;
					} else if (isGolgi) {
						normalColorFade.a = (alphaSteps) / 3.5f;
					} else {
						normalColorFade.a = (alphaSteps);
					}
					
					renderer.material.color = normalColorFade;
				}	
					
					
			}
					
			// This is applied once on entering the closest band; isTransparent is cleared only
			// beyond the fade limit.
			if (distance < intervalPoint2 && !isTransparent) {
					
				renderer.material.shader = alphaShader;
				rimColorFade = renderer.material.GetColor ("_RimColor");
				rimColorFade.r = 0f;
				rimColorFade.g = 0f;	
				rimColorFade.b = 0f;
				renderer.material.SetColor ("_RimColor", rimColorFade);	
				normalColorFade = renderer.material.color;
				normalColorFade.a = 0.01f;
				renderer.material.color = normalColorFade;
				isTransparent = true;
					
			}
		}
	}
}
