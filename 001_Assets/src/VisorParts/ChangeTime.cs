using UnityEngine;

public class ChangeTime : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

		// Plus raises the scale by 1 per press, up to 20. A paused scale of 0 is never raised.
		if(Time.timeScale >= 1f && Time.timeScale < 20f) {
			if(Input.GetKeyDown(KeyCode.KeypadPlus)) {
				Time.timeScale ++;
			}
		}
		// Minus resets the scale to 1, even while paused.
		if(Input.GetKeyDown(KeyCode.KeypadMinus)) {
			Time.timeScale = 1;
		}
	}
}
