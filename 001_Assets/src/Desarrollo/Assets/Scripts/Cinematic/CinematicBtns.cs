/*
 * Draws back and forward buttons over the cinematic and steps the shared CinematicControl's
 * counter when one is clicked, setting nextPressed so its sequence moves on. Each frame Update
 * reads the scale ratio and the cinematic's image rect, then records whether the mouse is over
 * either button so CinematicControl can ignore that same click.
 */
using UnityEngine;

public partial class CinematicBtns : MonoBehaviour {
	
	public GUIStyle BtnBack;
	public GUIStyle BtnForward;
	
	private CinematicControl cinematicControl;
	
	//Buttons variables
	private float commonMargins = 5f;
	private float backBtnWidth = 50f;
	private float backBtnHeight = 50f;
	private float forwBtnWidth = 50f;
	private float forwBtnHeight = 50f;
	
	private Camera mainCamera;
	private float reasonScr;
	private Rect baseRect;
	
	private float newCommonMargins;
	private float newbackBtnLeft;
	private float newbackBtnTop;
	private float newbackBtnWidth;
	private float newbackBtnHeight;
	private Rect backBtnRect;	
	private float newforwBtnLeft;
	private float newforwBtnTop;
	private float newforwBtnWidth;
	private float newforwBtnHeight;
	private Rect forwBtnRect;
	
	
	void Start () {		
		
		mainCamera = Camera.mainCamera;
		
		// Needs a scene object named "Cinematic" carrying CinematicControl; without it this stays
		// null and every later frame throws.
		cinematicControl = GameObject.Find("Cinematic").GetComponent(typeof(CinematicControl)) as CinematicControl;
		
	}
	
	void Update () {
		
		reasonScr = mainCamera.pixelHeight/GUIBaseResolution.HEIGHT;
		baseRect = cinematicControl.imageRect;
		
		UpdateOnScreenChanged();
		
		CheckOnMouse();
		
	}
	
	void OnGUI () {
		
		if(!cinematicControl.canShowGUI){
			return;
		}
		
		
		// Make the buttons!
	    GUI.depth = -10;
		// Both buttons are hidden during a fade, and back is hidden on the first image.
		if(cinematicControl.counter > 0 && !cinematicControl.onFading){
			if(GUI.Button (backBtnRect, "", BtnBack)){
				//Game goes back in a prev note
				if(cinematicControl.counter>0){
					cinematicControl.counter--;
					cinematicControl.nextPressed = true;
				}
			}
		}
		
		// Forward may raise counter to images.Length, which ends CinematicController's loop and
		// loads the next level.
		if(cinematicControl.counter < cinematicControl.images.Length && !cinematicControl.onFading){
			if(GUI.Button (forwBtnRect, "", BtnForward)){
				cinematicControl.counter++;
				cinematicControl.nextPressed = true;

			}
		}
			
	}
	
	// It makes if the Mouse is on the rectangle of the button, cancelating the next and rewind events on the cinematic, avoiding mis-interaction.
	void CheckOnMouse(){
		
		// Input.mousePosition measures y up from the bottom while GUI rects measure down from the
		// top, so y is flipped with pixelHeight: on a 768-pixel camera, mouse y 700 becomes 68.
		if((Input.mousePosition.x >= backBtnRect.xMin) && (Input.mousePosition.x <= backBtnRect.xMax) && (mainCamera.pixelHeight - Input.mousePosition.y >= backBtnRect.yMin) && (mainCamera.pixelHeight - Input.mousePosition.y <= backBtnRect.yMax)){
			cinematicControl.mouseOnBackBtn=true;
		}
		else{
			cinematicControl.mouseOnBackBtn=false;
		}
		
		if((Input.mousePosition.x >= forwBtnRect.xMin) && (Input.mousePosition.x <= forwBtnRect.xMax) && (mainCamera.pixelHeight - Input.mousePosition.y >= forwBtnRect.yMin) && (mainCamera.pixelHeight - Input.mousePosition.y <= forwBtnRect.yMax)){
			cinematicControl.mouseOnForwBtn=true;
		}
		else{
			cinematicControl.mouseOnForwBtn=false;
		}
		
	}
	
	
	
}
