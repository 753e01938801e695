/*
 * Draws a blinking marker texture above and slightly left of the "GUIBtnNormal" button, following
 * that button's rectangle. Update rescales and places the rect from the screen height, a coroutine
 * sets the alpha, and OnGUI draws the texture with both.
 */
using System.Collections;
using UnityEngine;

public class ArrowVisorNormalGUIH : MonoBehaviour
{
    //FIELDS =====================================
    public Texture gizmoSelect;
    private Rect relatedRect;
    private Rect theRect;
    private float alpha;
    private Camera mainCamera;
    private BtnVisorNormalGUI btnVisorNormalGUI;

    //REASON COMMON
    private float reasonScr;
    private float sizeAspect = 0.5f;

    //START ======================================
    void Start()
    {
        mainCamera = Camera.mainCamera;
        btnVisorNormalGUI = GameObject.Find("GUIBtnNormal").GetComponent(typeof(BtnVisorNormalGUI)) as BtnVisorNormalGUI;
        relatedRect = btnVisorNormalGUI.buttonRect;
        StartCoroutine(Blink());
    }

    void Update()
    {
        // Ratio of camera height to the base GUI height; for example, at twice the base height the
        // offsets below become 16 and 200 pixels and the texture is drawn at its own size.
        reasonScr = mainCamera.pixelHeight / GUIBaseResolution.HEIGHT;
        relatedRect = btnVisorNormalGUI.buttonRect;
        theRect = new Rect(relatedRect.xMin - 8f * reasonScr, relatedRect.yMin - 100f * reasonScr, sizeAspect * gizmoSelect.width * reasonScr, sizeAspect * gizmoSelect.height * reasonScr);
    }

    //ON GUI ==========================================
    void  OnGUI(){

        if (!GUIProperties.ON_SCREEN) return;

        GUI.color = new Color( GUI.color.r, GUI.color.g, GUI.color.b, alpha );
        GUI.depth = 100;

        GUI.DrawTexture(theRect, gizmoSelect, ScaleMode.StretchToFill);

    }

    private IEnumerator Blink(){
        float blinkTime = 0.5f;
        while(enabled){
            // Lerp clamps its fraction, so each half-second fade ends on exactly 1 or 0, which
            // keeps these equality checks alternating fade-in and fade-out.
            if(alpha == 0){
                float effectTime = blinkTime;
                while(effectTime > 0){
                    effectTime -= Time.deltaTime;
                    alpha = Mathf.Lerp(1, 0, effectTime/blinkTime);
                    yield return 0;
                }
            }else if(alpha == 1){
                float effectTime = blinkTime;
                while(effectTime > 0){
                    effectTime -= Time.deltaTime;
                    alpha = Mathf.Lerp(0, 1, effectTime/blinkTime);
                    yield return 0;
                }
            }
            yield return 0;
        }
        yield return new WaitForSeconds(2);
    }
}
