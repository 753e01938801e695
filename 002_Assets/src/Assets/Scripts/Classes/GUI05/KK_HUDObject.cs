/*
 * Draws a texture as a HUD element, anchored to the left or right screen edge. Its position is
 * given in base-resolution units and scaled each frame by camera height over the base height. The
 * size comes from the texture in Awake unless overrideSize supplies it. Optional coroutines slide
 * the element sideways: AnimationIn eases it from an offset into place, and AnimationOut, which
 * Update starts once bUseAnimationOut is true, eases it away and then disables the component. Both
 * coroutines write dynamicTranslate, which UpdateOnScreenChanged scales into the rectangle.
 */
using UnityEngine;
using System.Collections;

public class KK_HUDObject : MonoBehaviour {

    private float lastHeight;
    private float reasonScr;
    public float pctSize = 1.0f;
    public float myAlpha = 1.0f;
    public float leftPos;
    public float topPos;
    public bool bRelativeToRight;
    public float rightPos;
    private float myWidth;
    private float myHeight;
    public bool overrideSize;
    public float myOvrWidth;
    public float myOvrHeight;
    public int myDepth;

    public GUIStyle hudObj;
    public Rect rect;

    private float newLeftPos;
    private float newRightPos;
    private float newTopPos;
    private float newWidth;
    private float newHeight;

    //transition
    public bool bUseAnimationIn;
    public float secondsIn;
    public float translateDistanceXIn;

    public bool bUseAnimationOut;
    private bool bAnimOutUsed;
    public float secondsOut;
    public float translateDistanceXOut;

    private float dynamicTranslate;
    private float newTranslateX;


    void Awake() {
        if(hudObj.normal.background) {
            myWidth = hudObj.normal.background.width;
            myHeight = hudObj.normal.background.height;
        }

        if(overrideSize) {
            OverrideMySize();
        }
    }
	
    private void OverrideMySize() {
        myWidth = myOvrWidth;
        myHeight = myOvrHeight;
    }
	
    void Start() {
        if(bUseAnimationIn) {
            bAnimOutUsed = false;
            StartCoroutine(AnimationIn());
        }				
    }
	
    void Update() {

        // bAnimOutUsed stays true once it is set, so the out animation starts at most once for
        // this component.
        if(!bAnimOutUsed && bUseAnimationOut) {
            StartCoroutine(AnimationOut());
            bAnimOutUsed = true;
        }
		
        // Object has not background
        if(!hudObj.normal.background) {
            return;
        }

        // Check size Screen
        CheckCurrentScr();
    }
	
    private void CheckCurrentScr() {

        // Current size
        lastHeight = Camera.mainCamera.pixelHeight;
	
        // Difference relative to base resolution
        reasonScr = lastHeight / GUIBaseResolution.HEIGHT;
	
        // Check and update all values
        UpdateOnScreenChanged();

        // Override My Size
        if(overrideSize) {
            OverrideMySize();
        }
    }
	
    private void UpdateOnScreenChanged() {

        newLeftPos = leftPos * reasonScr;
        newTopPos = topPos * reasonScr;
        newRightPos = rightPos * reasonScr;
        // pctSize scales on top of the screen factor. For example, 0.5 at twice the base height
        // keeps the texture's native pixel size.
        newWidth = myWidth * reasonScr * pctSize;
        newHeight = myHeight * reasonScr * pctSize;
	
        if(bUseAnimationIn) {
            newTranslateX = dynamicTranslate * reasonScr;
        }
		
        if(bUseAnimationOut) {
            newTranslateX = dynamicTranslate * reasonScr;
        }
		
        if(!bRelativeToRight) {
            rect = new Rect(newLeftPos + newTranslateX, newTopPos, newWidth, newHeight);
        }
        else {
            // With right anchoring, the offset is measured from the right edge. With a 1024-pixel
            // camera, rightPos 10, width 100 and no translate, x is 914; a positive translate
            // moves the element left.
            rect = new Rect(Camera.mainCamera.pixelWidth - (newRightPos + newWidth + newTranslateX), newTopPos, newWidth, newHeight);
        }
    }

    private void OnGUI() {
		
        // Object has not background
        if(!hudObj.normal.background) {
            return;
        }
		
        GUI.depth = myDepth;
        GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, myAlpha);
        GUI.DrawTexture(rect, hudObj.normal.background, ScaleMode.StretchToFill);
    }

    private IEnumerator AnimationIn() {

        // Time
        float originalTime = secondsIn;
        float time = originalTime;
        float destinationPos = translateDistanceXIn;

        while(time > 0) {
            time = time - Time.deltaTime;
            // t runs from 1 to 0, so the offset starts at translateDistanceXIn and shrinks to
            // zero. Example: with secondsIn 1 and a distance of 100, the offset is 75 after 0.25
            // s. Lerp clamps the last step to 0, so the element ends at its resting place.
            dynamicTranslate = Mathf.Lerp(0f, destinationPos, time / originalTime);
            yield return 0;
        }

        dynamicTranslate = 0f;
        bUseAnimationIn = false;
    }
	
	
    private IEnumerator AnimationOut() {

        // Time
        float originalTime = secondsOut;
        float time = originalTime;
        float destinationPos = translateDistanceXOut;
			
        while(time > 0) {
            time = time - Time.deltaTime;
            // Here t also runs from 1 to 0, but the end points are swapped, so the offset grows
            // from 0 to translateDistanceXOut over secondsOut.
            dynamicTranslate = Mathf.Lerp(destinationPos, 0f, time / originalTime);
            yield return 0;
        }

        dynamicTranslate = newLeftPos;
        bUseAnimationOut = false;
        // A disabled MonoBehaviour receives no Update or OnGUI calls, so the element stops being
        // drawn.
        enabled = false;
    }
}
