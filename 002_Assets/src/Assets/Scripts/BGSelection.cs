/*
 * Draws a square selection icon over this object in screen space, shrinking it with camera
 * distance, and blinks it on request. Update projects the position each frame and recomputes the
 * icon size. OnGUI draws the icon while bgSelected is true, and also during a blink. The blink
 * coroutine starts when nanobots are selected and displayAimationGizmo is set; it disables this
 * object's BGOnMouse for about 2.5 seconds and re-enables it at the end.
 */
using UnityEngine;
using System.Collections;

public class BGSelection : MonoBehaviour
{
    public Texture2D gizmoSelect;

    public bool bgSelected = false;
    public bool displayAimationGizmo = false;
    public bool activeFunction = false;

    /// <summary>
    /// Side length of the icon in pixels; Update overwrites it whenever the object is in front of
    /// the camera.
    /// </summary>
    public float sizeGizmoAspect = 120.0f;
    public float cameraGizmoLimit = 130.0f;
    public float sizeGizmoLimit = 37.0f;

    private float currentRadius;
    private bool onGizmoLimit;
    private bool onColliderLimit;

    private Camera selbevelCamera;

    public Vector3 screenPosition = Vector3.zero;
    private float distance = 0.0f;

    private Selection selection;

    // Use this for initialization
    void Start()
    {

        selection = GameObject.Find("MouseControl").GetComponent(typeof(Selection)) as Selection;

        selbevelCamera = Camera.mainCamera;
    }

    // Update is called once per frame
    void Update()
    {

        distance = Vector3.Distance(this.transform.position, selbevelCamera.transform.position);
        screenPosition = selbevelCamera.WorldToScreenPoint(this.transform.position);
        // Converted to GUI's top-left origin.
        screenPosition.y = selbevelCamera.pixelHeight - screenPosition.y;

        if (screenPosition.z > 0.0f)
        {
            // Beyond 130 units the size holds at 37; closer in it grows inversely with distance,
            // e.g. at 65 units 130 * 37 / 65 = 74 pixels. At exactly 130 both rules give 37.
            if (distance > cameraGizmoLimit)
            {
                // onGizmoLimit limits the clamped assignment to the frame the limit is crossed.
                if (!onGizmoLimit)
                {
                    sizeGizmoAspect = sizeGizmoLimit;
                    onGizmoLimit = true;
                }
            }
            else
            {
                onGizmoLimit = false;
                sizeGizmoAspect = (cameraGizmoLimit * sizeGizmoLimit) / distance;
            }
        }

        if (selection.nanobotsSelected > 0 && displayAimationGizmo)
        {
            StartCoroutine(ActiveFunction());
            // Cleared at once, so each request starts a single blink.
            displayAimationGizmo = false;
        }



    }

    void OnGUI()
    {

        if (gizmoSelect == null)
        {
            return;
        }

        if (bgSelected)
        {

            // The icon is skipped while time is paused or the object is behind the camera; the
            // blink branch below checks neither.
            if (screenPosition.z > 0.0f && Time.timeScale != 0.0f)
            {

                GUI.depth = 101;
                GUI.DrawTexture(new Rect(screenPosition.x - sizeGizmoAspect / 2.0f,
                    screenPosition.y - sizeGizmoAspect / 2.0f, sizeGizmoAspect, sizeGizmoAspect), gizmoSelect,
                    ScaleMode.StretchToFill);
            }

        }

        if (activeFunction)
        {
            GUI.depth = 101;
            GUI.DrawTexture(new Rect(screenPosition.x - sizeGizmoAspect / 2.0f, 
                screenPosition.y - sizeGizmoAspect / 2.0f, sizeGizmoAspect, sizeGizmoAspect), gizmoSelect,
                ScaleMode.StretchToFill);
        }

    }

    IEnumerator ActiveFunction()
    {
        BGOnMouse bgOnMouse = gameObject.GetComponent(typeof(BGOnMouse)) as BGOnMouse;
        bgOnMouse.enabled = false;
        int repeticiones = 5;
        // Five toggles half a second apart (on, off, on, off, on), then the flag is forced off.
        for (int repeticion = 0; repeticion < repeticiones; repeticion++)
        {
            if (!activeFunction)
            {
                activeFunction = true;
            }
            else if (activeFunction)
            {
                activeFunction = false;
            }
            yield return new WaitForSeconds(0.5f);

        }
        activeFunction = false;
        bgOnMouse.enabled = true;
    }
}
