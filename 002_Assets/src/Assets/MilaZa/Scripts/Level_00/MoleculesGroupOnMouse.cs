/*
 * Draws a hover gizmo over a molecule group while moleculesGroupOnMouse is set. It uses the size
 * and screen position that MoleculesGroupSelection computes, copied each frame.
 */
using UnityEngine;

public class MoleculesGroupOnMouse : MonoBehaviour {

    public bool moleculesGroupOnMouse;
    public Texture2D gizmoOnMouse;

    float sizeGizmoAspect;
    MoleculesGroupSelection moleculesGroupSelection;
    Vector3 screenPosition;

	// Use this for initialization
	void Start () {
        moleculesGroupSelection = this.gameObject.GetComponent(typeof(MoleculesGroupSelection)) as MoleculesGroupSelection;
	}
	
	// Update is called once per frame
	void Update () {
        sizeGizmoAspect = moleculesGroupSelection.sizeGizmoAspect;
        screenPosition = moleculesGroupSelection.screenPosition;
    }

    void OnGUI() {
        // Skipped behind the camera and while Time.timeScale is 0.
        if (moleculesGroupOnMouse && screenPosition.z > 0 && Time.timeScale != 0) {
            GUI.depth = 102;
            GUI.DrawTexture(new Rect(screenPosition.x - sizeGizmoAspect / 2, screenPosition.y - sizeGizmoAspect / 2, sizeGizmoAspect, sizeGizmoAspect), gizmoOnMouse, ScaleMode.StretchToFill);
        }

    }
}
