/*
 * Draws a blinking texture on the immediate-mode GUI, placed above the point where this object
 * projects onto the main camera. Update converts the position to GUI coordinates and measures the
 * distance to the camera. It also uses raycasts to track whether Navigation-layer geometry lies
 * between the object and the camera. OnGUI draws only after the first Update, when the point is in
 * front of the camera and at least cameraLimit away. Blink, started in Start, animates the alpha.
 */
using UnityEngine;
using System.Collections;

public class ArrowGUIH : MonoBehaviour
{
    //FIELDS =====================================
    public Texture gizmoSelect;
    private Vector3 screenPosition;
    private float distance;
    /// <summary>
    /// Minimum world distance to the camera for drawing; when the camera is closer than 10 units,
    /// the marker is hidden.
    /// </summary>
    private float cameraLimit = 10;
    private float screenPosX;
    private float screenPosY;
    private bool frontCameraGizmos = true;
    private bool onFront;
    /// <summary>
    /// Set by the first Update, so OnGUI never draws with positions that have not been computed
    /// yet.
    /// </summary>
    private bool initializedVars;
    /// <summary>
    /// Starts at 1, so the first blink phase fades out.
    /// </summary>
    private float alpha = 1;
    private LayerMask layerMask;
    private Camera mainCamera;

    //REASON COMMON
    private float reasonScr;
    private float sizeAspect = 0.5f;

    //START ======================================
    void Start()
    {
        // Bit mask that selects only the Navigation layer for the raycasts.
        layerMask = 1 << LayerMask.NameToLayer("Navigation");
        mainCamera = Camera.mainCamera;
        StartCoroutine(Blink());
    }

    //UPDATE =====================================
    void Update()
    {
        reasonScr = mainCamera.pixelHeight / GUIBaseResolution.HEIGHT;
        distance = Vector3.Distance (transform.position, mainCamera.transform.position);
        screenPosition = mainCamera.WorldToScreenPoint(transform.position);
        // WorldToScreenPoint measures y from the bottom, while GUI rectangles measure it from the
        // top, hence the flip.
        screenPosition.y = mainCamera.pixelHeight - screenPosition.y;
        // Shift left by half the drawn width to centre the icon horizontally on the point.
        screenPosX = screenPosition.x - ((gizmoSelect.width*sizeAspect*reasonScr)/2.0f);
        // Lift the icon by 1.2525 times its drawn height so it sits above the point; at a drawn
        // height of 32 pixels that is about 40 pixels.
        screenPosY = screenPosition.y - ((gizmoSelect.height*sizeAspect*reasonScr)*1.2525f );

        if (!initializedVars){
            initializedVars = true;
        }

        CheckFrontOfCamera();

    }

    //ON GUI ==========================================
    void  OnGUI(){

        if (!initializedVars) return;

        // Negative z means the point is behind the camera.
        if ((screenPosition.z >= 0) && frontCameraGizmos && distance >= cameraLimit){
            GUI.color = new Color( GUI.color.r, GUI.color.g, GUI.color.b, alpha );
            GUI.depth = 100;
            GUI.DrawTexture(new Rect(screenPosX, screenPosY, gizmoSelect.width * sizeAspect * reasonScr, gizmoSelect.height * sizeAspect * reasonScr), gizmoSelect, ScaleMode.StretchToFill);
        }
    }

    /// <summary>
    /// Casts from the object toward the camera over exactly the distance between them, against the
    /// Navigation layer only. onFront becomes true when nothing blocks that line and false when
    /// something does. Each branch casts only when the flag could change, and the early return
    /// skips the second cast in the frame the flag turns true.
    /// </summary>
    private void CheckFrontOfCamera(){
        if (!onFront){
            if (!Physics.Raycast (transform.position, (mainCamera.transform.position - transform.position).normalized, distance, layerMask)){
                onFront = true;
                return;
            }
        }

        if (onFront){
            if (Physics.Raycast (transform.position, (mainCamera.transform.position - transform.position).normalized, distance, layerMask)){
                onFront = false;
            }
        }
    }

    private IEnumerator Blink(){
        float blinkTime = 0.5f;
        while(enabled){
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
