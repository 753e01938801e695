/*
 * Places back and forward buttons in the bottom corners of CinematicControl's image rect, scaled
 * to screen height, and lets them step CinematicControl.counter. Update recomputes the scale and
 * rects every frame, then writes hover flags back to CinematicControl. OnGUI draws the buttons
 * only while canShowGUI is true and no fade is running. A click changes counter and sets
 * nextPressed.
 */
using UnityEngine;

public class CinematicBtns : MonoBehaviour
{
	/// <summary>
	/// These sizes are in pixels at GUIBaseResolution.HEIGHT and are multiplied by reasonScr.
	/// </summary>
	private float commonMargins = 5;
	private float backBtnWidth = 50;
	private float backBtnHeight = 50;
	private float forwBtnWidth = 50;
	private float forwBtnHeight = 50;

	public GUIStyle BtnBack;
	public GUIStyle BtnForward;

	private CinematicControl cinematicControl;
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

	void Start ()
	{
		mainCamera = Camera.mainCamera;
		cinematicControl = GameObject.Find ("Cinematic").GetComponent (typeof(CinematicControl)) as CinematicControl;
	}

	// Update is called once per frame
	void Update ()
	{
		// For example, a view twice the base height gives a ratio of 2, so buttons become 100 px
		// with a 10 px margin.
		reasonScr = mainCamera.pixelHeight / GUIBaseResolution.HEIGHT;
		baseRect = cinematicControl.imageRect;
		
		UpdateOnScreenChanged ();
		CheckOnMouse ();
	}
	
	private void UpdateOnScreenChanged ()
	{	
		
		newCommonMargins = commonMargins * reasonScr;
		newbackBtnWidth = backBtnWidth * reasonScr;
		newbackBtnHeight = backBtnHeight * reasonScr;
		newbackBtnLeft = baseRect.xMin + newCommonMargins;
		// Bottom-left inside the image. With ratio 1 and image yMax 700, the top is 700 - (50 + 5)
		// = 645.
		newbackBtnTop = baseRect.yMax - (newbackBtnHeight + newCommonMargins);
		backBtnRect = new Rect (newbackBtnLeft, newbackBtnTop, newbackBtnWidth, newbackBtnHeight);
		
		newforwBtnWidth = forwBtnWidth * reasonScr;
		newforwBtnHeight = forwBtnHeight * reasonScr;
		// Bottom-right inside the image, inset by the same margin.
		newforwBtnLeft = baseRect.xMax - (newforwBtnWidth + newCommonMargins);
		newforwBtnTop = baseRect.yMax - (newforwBtnHeight + newCommonMargins);
		forwBtnRect = new Rect (newforwBtnLeft, newforwBtnTop, newforwBtnWidth, newforwBtnHeight);
	}

	
	void OnGUI ()
	{
		if (!cinematicControl.canShowGUI) {
			return;
		}
		// A lower GUI.depth is drawn on top, so these buttons sit above GUI drawn at higher
		// depths.
		GUI.depth = -10;
		// No back button on the first image, when counter is 0.
		if (cinematicControl.counter > 0 && !cinematicControl.onFading) {
			if (GUI.Button (backBtnRect, string.Empty, BtnBack)) {
				if (cinematicControl.counter > 0) {
					cinematicControl.counter--;
					cinematicControl.nextPressed = true;
				}
			}
		}
		// The forward button stays available on the last image, so counter can reach
		// images.Length.
		if (cinematicControl.counter < cinematicControl.images.Length && !cinematicControl.onFading) {
			if (GUI.Button (forwBtnRect, string.Empty, BtnForward)) {
				cinematicControl.counter++;
				cinematicControl.nextPressed = true;
			}
		}
		
	}

	/// <summary>
	/// Input.mousePosition measures y from the bottom, so it is flipped with pixelHeight to match
	/// the top-origin button rects. Edges count as inside. Every failed test writes false, so a
	/// flag clears as soon as the mouse leaves its button.
	/// </summary>
	private void CheckOnMouse ()
	{
		if (Input.mousePosition.x >= backBtnRect.xMin) {
			if (Input.mousePosition.x <= backBtnRect.xMax) {
				if (mainCamera.pixelHeight - Input.mousePosition.y >= backBtnRect.yMin) {
					if (mainCamera.pixelHeight - Input.mousePosition.y <= backBtnRect.yMax) {
						cinematicControl.mouseOnBackBtn = true;
						
					} else {
						cinematicControl.mouseOnBackBtn = false;
					}
				} else {
					cinematicControl.mouseOnBackBtn = false;
				}
			} else {
				cinematicControl.mouseOnBackBtn = false;
			}
		} else {
			cinematicControl.mouseOnBackBtn = false;
		}
		
		if (Input.mousePosition.x >= forwBtnRect.xMin) {
			if (Input.mousePosition.x <= forwBtnRect.xMax) {
				if (mainCamera.pixelHeight - Input.mousePosition.y >= forwBtnRect.yMin) {
					if (mainCamera.pixelHeight - Input.mousePosition.y <= forwBtnRect.yMax) {
						cinematicControl.mouseOnForwBtn = true;
						
					} else {
						cinematicControl.mouseOnForwBtn = false;
					}
				} else {
					cinematicControl.mouseOnForwBtn = false;
				}
			} else {
				cinematicControl.mouseOnForwBtn = false;
			}
		} else {
			cinematicControl.mouseOnForwBtn = false;
		}
	}

}
