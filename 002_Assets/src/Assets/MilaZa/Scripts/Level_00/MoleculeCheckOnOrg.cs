/*
 * Shows a 20 by 20 pixel ok or fail icon centred on the object while the molecule visor is
 * selected. Update projects the position and records the distance and visor state. OnGUI draws
 * macroOk when ok is set, and macroFail otherwise.
 */
using UnityEngine;

public class MoleculeCheckOnOrg : MonoBehaviour {

    public Texture2D macroOk;
    public Texture2D macroFail;
    float width = 20f;
    float height = 20f;
    public bool ok;
    Rect imageRect;
    float cameraLimit = 90;
    private Vector3 screenPosition;
    private float distance;
    private Camera mainCamera;
    private VisorControl visorControl;
    private bool showChecks;

    void Start() {
        this.visorControl = GameObject.Find("VisorControlGO").GetComponent(typeof(VisorControl)) as VisorControl;
        this.mainCamera = Camera.mainCamera;
    }

    void Update() {
        distance = Vector3.Distance(this.gameObject.transform.position, mainCamera.transform.position);

        screenPosition = mainCamera.WorldToScreenPoint(this.gameObject.transform.position);
        // Screen y is flipped because GUI rectangles start at the top left.
        screenPosition.y = mainCamera.pixelHeight - screenPosition.y;
        imageRect = new Rect(screenPosition.x - width / 2, screenPosition.y - height / 2, width, height);

        if (this.visorControl.eVisorSelected == VisorController.MOLECULE) {
            showChecks = true;
        } else {
            showChecks = false;
        }
    }

    void OnGUI () {
        // The icon is hidden beyond 90 units from the camera, behind it (z at or below 0), or
        // under any other visor.
        if (distance > cameraLimit ||
            screenPosition.z <= 0 ||
            !showChecks) {
            return;
        }

        GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, 0.8f);
        GUI.depth = 100;

        if (ok) {
            GUI.DrawTexture(imageRect, macroOk, ScaleMode.StretchToFill);
        } else {
            GUI.DrawTexture(imageRect, macroFail, ScaleMode.StretchToFill);
        }
    }
}
