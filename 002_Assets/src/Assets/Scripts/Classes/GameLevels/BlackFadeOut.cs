/*
 * Covers the screen with a black texture that fades from opaque to clear once MasterLevel reports
 * the level is ready, then destroys its own object.
 */
using UnityEngine;
using System.Collections;

public class BlackFadeOut : MonoBehaviour {
	
    public Texture2D background;
    private Rect screenRect;
    private MasterLevel masterLevel;
    private bool masterLevelChecked;
    public int depth = -100;
    private float alpha = 1.0f;
    public float timeAlpha = 1.0f;


    void Start() {
        masterLevel = GameObject.Find("MasterLevelGO").GetComponent(typeof(MasterLevel)) as MasterLevel;
        // One pixel of overhang on each side keeps the screen edges covered. The rectangle is
        // fixed in Start and does not follow later resizes.
        screenRect = new Rect(-1, -1, Camera.mainCamera.pixelWidth + 2, Camera.mainCamera.pixelHeight + 2);
    }

    void Update() {
		
        if(!masterLevel.isLevelOk) {
            return;
        }
		
        if(!masterLevelChecked) {
            StartCoroutine(ModifyAlpha());
            masterLevelChecked = true;
        }
    }

    void OnGUI() {
        GUI.depth = depth;
        GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, alpha);
        GUI.DrawTexture(screenRect, background, ScaleMode.StretchToFill);
    }

    private IEnumerator ModifyAlpha() {
        float time = timeAlpha;
        float originalTime = time;
        while(time > 0) {
            time = time - Time.deltaTime;
            // t falls from 1 to 0 and alpha equals t, so the overlay fades out over timeAlpha
            // seconds and is exactly 0 on the last step.
            alpha = Mathf.Lerp(0.0f, 1.0f, time / originalTime);
            yield return 0; 
        }

        Destroy(gameObject);
    }	
}
