/*
 * Draws an energy bar anchored above a mitochondrion while the energy visor is selected. While
 * TransformGlucosaToATP is enabled, Update projects the object to screen space. It turns that
 * component's timesPassed of 0, 1 or 2 into a fill of 0, 50 or 100. It also checks for occlusion
 * and rebuilds the frame and fill rectangles. OnGUI only draws what Update prepared. All sizes
 * scale with the camera's pixel height divided by GUIBaseResolution.HEIGHT.
 */
using UnityEngine;

public class MitocondriaEnergyBar : MonoBehaviour {

    public Texture2D eBarStatic;
    public Texture2D eBar;

    float eBarStaticWidth = 80;
    float eBarStaticHeight = 10;

    float energy;
    float maxEnergy;

    TransformGlucosaToATP transformGlucosaToATP;

    float alpha = 1;
    bool alphaChanged = true;

    float reasonScr;
    Camera mainCamera;
    Vector3 screenPosition;

    float neweBarStaticLeft, neweBarStaticTop, neweBarStaticWidth, neweBarStaticHeight;
    Rect eBarStaticRect;

    float neweBarLeft, neweBarTop, neweBarWidth, neweBarHeight;
    Rect eBarRect;
    private float distance;
    private LayerMask layerMask;
    VisorControl visorControl;
    bool onEnergyVisor;
    private bool initialized;
	// Use this for initialization
	void Start () {
        this.mainCamera = Camera.mainCamera;
        transformGlucosaToATP = this.gameObject.GetComponent(typeof(TransformGlucosaToATP)) as TransformGlucosaToATP;
        visorControl = GameObject.Find("VisorControlGO").GetComponent(typeof(VisorControl)) as VisorControl;
	}
	
	// Update is called once per frame
	void Update () {
        if (!this.transformGlucosaToATP.enabled) {
            return;
        }

        distance = Vector3.Distance(transform.position, this.mainCamera.transform.position);
        layerMask = 1 << LayerMask.NameToLayer("Navigation");
        screenPosition = this.mainCamera.WorldToScreenPoint(transform.position);

        // Screen points start at the bottom left and GUI rectangles at the top left, so y is
        // flipped. z keeps the depth that OnGUI uses to skip objects behind the camera.
        screenPosition = new Vector3(screenPosition.x, this.mainCamera.pixelHeight - screenPosition.y, screenPosition.z);
        reasonScr = this.mainCamera.pixelHeight / GUIBaseResolution.HEIGHT;

        maxEnergy = 100.0f;

        if (this.transformGlucosaToATP.timesPassed == 0) {
            energy = 0.0f;
        } else if (this.transformGlucosaToATP.timesPassed == 1) {
            energy = 50.0f;
        } else if (this.transformGlucosaToATP.timesPassed == 2) {
            energy = 100.0f;
        }

        CheckFrontOfCamera();
        UpdateOnScreenChanged();
	}

    /// <summary>
    /// With reasonScr 2 the frame is 160 by 20 pixels, centred horizontally and 100 pixels above
    /// the object. At energy 50 the fill is inset 1 pixel on each side and is (160 - 2) * 0.5 = 79
    /// pixels wide.
    /// </summary>
    void UpdateOnScreenChanged() {
        neweBarStaticWidth = eBarStaticWidth * reasonScr;
        neweBarStaticHeight = eBarStaticHeight * reasonScr;
        neweBarStaticLeft = screenPosition.x - neweBarStaticWidth / 2;
        neweBarStaticTop = screenPosition.y - 50.0f * reasonScr;

        eBarStaticRect = new Rect(neweBarStaticLeft, neweBarStaticTop, neweBarStaticWidth, neweBarStaticHeight);

        neweBarWidth = (neweBarStaticWidth - 2.0f) * (energy / maxEnergy);
        neweBarHeight = neweBarStaticHeight - 2.0f;
        neweBarLeft = neweBarStaticLeft + 1.0f;
        neweBarTop = neweBarStaticTop + 1.0f;
        eBarRect = new Rect(neweBarLeft, neweBarTop, neweBarWidth, neweBarHeight);

    }

    void OnGUI() {
        if (!GUIProperties.ON_SCREEN) {
            return;
        }

        if (!this.transformGlucosaToATP.enabled) {
            return;
        }

        // A depth of zero or less means the object is behind the camera, where the projected
        // position is not usable.
        if (this.screenPosition.z <= 0.0f) {
            return;
        }

        if (visorControl.eVisorSelected == VisorController.ENERGY) {
            GUI.depth = 10;
            GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, alpha);
            GUI.DrawTexture(eBarStaticRect, eBarStatic, ScaleMode.StretchToFill);
            GUI.DrawTexture(eBarRect, eBar, ScaleMode.StretchToFill);
        }
    }

    /// <summary>
    /// alphaChanged true means the bar is opaque, and each block raycasts only for the opposite
    /// state. A Navigation-layer hit between the object and the camera drops alpha to 0.3, and a
    /// clear line restores 1.
    /// </summary>
    void CheckFrontOfCamera() {
        // si no esta detras de algo y esta con alpha menor a 1
        if (!alphaChanged) {
            if (!Physics.Raycast(transform.position, (this.mainCamera.transform.position - transform.position).normalized, distance, (int)layerMask)) {
                alpha = 1.0f;
                alphaChanged = true;
            }
        }

        //si esta detras de algo y esta con alpha 1
        if (alphaChanged) {
            if (Physics.Raycast(transform.position, (this.mainCamera.transform.position - transform.position).normalized, distance, (int)layerMask)) {
                alpha = 0.3f;
                alphaChanged = false;
            }
        }
    }
}
