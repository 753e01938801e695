using UnityEngine;
using System;

public class StatsFPS : MonoBehaviour
{
 
	public float updateInterval = 0.5f;
	private float accum = 0; // FPS accumulated over the interval
	private int frames = 0; // Frames drawn over the interval
	private float timeleft; // Left time for current interval
	private string format;
	private GUIStyle labelStyle = new GUIStyle ();
	private bool fpsIsActive;

	// Use this for initialization
	void Start ()
	{
		timeleft = updateInterval;  
	}

	// Update is called once per frame
	void Update ()
	{
		if(Input.GetKeyDown(KeyCode.F1)){
			if(!fpsIsActive){
				fpsIsActive = true;
			}else{
				fpsIsActive = false;			
			}
		}
		timeleft -= Time.deltaTime;
		// Adds this frame's rate, scaled by timeScale. At a steady 0.02 s per frame, each term is
		// 50. A timeScale of 0 reads as 0 fps.
		accum += Time.timeScale / Time.deltaTime;
		++frames;
		
		// Interval ended - update GUI text and start new interval
		if (timeleft <= 0) {
			// display two fractional digits (f2 format)
			float fps = accum / frames;
			format = System.String.Format ("{0:F2} fps", fps);
			
			// Below 10 fps shows red, 10 up to 30 shows yellow, and 30 or more shows green.
			if (fps < 10) {
				labelStyle.normal.textColor = Color.red;
			} else {
				if (fps < 30) {
					labelStyle.normal.textColor = Color.yellow;
				} else {
					labelStyle.normal.textColor = Color.green;
				}
			}
			timeleft = updateInterval;
			accum = 0.0f;
			frames = 0;
		}
	}

	void OnGUI ()
	{
		if(!fpsIsActive){
			return;
		}
		// format stays empty until the first interval ends.
		GUI.Label (new Rect (0, 0, 30, 20), format, labelStyle);
	}
}
