/*
 * Fades a membrane material to transparent when the main camera is outside the cell, and makes it
 * opaque when the camera is inside. Once the level reports ready, Update caches the colour of the
 * VisorSwitchMaterial normal material. It then starts a coroutine that sets onCell once per
 * second, and Update reacts to that flag. onFadeOut is shared with FadeOut so that a second fade
 * cannot start while one is running.
 */
using UnityEngine;
using System.Collections;

public class MembranaTransControl : MonoBehaviour {
    Camera mainCamera;
    LayerMask layerMaskMembranaExt;
    bool onCell;
    float alpha;
    Material materialRelated;
    private Color currentColor;
    private float R, G, B;
    bool onFadeOut;

    private VisorControl visorControl;
    private VisorSwitchMaterial visorSwitchMaterial;
    bool normalVisor;
    MasterLevel masterLevel;
    bool varsInitialized;

    void Start () {
        this.masterLevel = GameObject.Find("MasterLevelGO").GetComponent(typeof(MasterLevel)) as MasterLevel;
        mainCamera = Camera.mainCamera;
        this.visorControl = GameObject.Find("VisorControlGO").GetComponent(typeof(VisorControl)) as VisorControl;
        this.visorSwitchMaterial = this.gameObject.GetComponent(typeof(VisorSwitchMaterial)) as VisorSwitchMaterial;
    }

    void Update () {
        if (!this.masterLevel.isLevelOk)
            return;

        // Setup waits for the first ready frame. R, G and B are kept so that later writes change
        // only alpha.
        if (!varsInitialized) {
            materialRelated = this.visorSwitchMaterial.normal;
            layerMaskMembranaExt = 1 << LayerMask.NameToLayer("Membrana_ext");
            currentColor = materialRelated.color;
            R = currentColor.r;
            G = currentColor.g;
            B = currentColor.b;
            alpha = currentColor.a;
            StartCoroutine(DetectIfIamInCell());
            varsInitialized = true;
        }

        // si vengo dentro de la celda aumento opacidad
        if (onCell && alpha != 1) {
            alpha = 1;
            materialRelated.color = new Color(R, G, B, alpha);
        } else if (!onCell && alpha != 0 && !onFadeOut) {
            StartCoroutine(FadeOut());
        }

        // normalVisor latches the change, so opacity is forced once when the visor value becomes
        // 0, not on every frame.
        if (!normalVisor && (int)this.visorControl.eVisorSelected == 0) {
            alpha = 1;
            materialRelated.color = new Color(R, G, B, alpha);
            normalVisor = true;
        } else if (normalVisor && (int)this.visorControl.eVisorSelected != 0) {
            normalVisor = false;
        }
        

	} 

    IEnumerator DetectIfIamInCell() {

        while (true) {
            float currentDistance = Vector3.Distance(this.mainCamera.transform.position, Vector3.zero);

            // Any Membrana_ext hit between the camera and the world origin means the camera is
            // outside; a clear line counts as inside.
            if (!Physics.Raycast(this.mainCamera.transform.position, (Vector3.zero - this.mainCamera.transform.position).normalized, currentDistance, (int)layerMaskMembranaExt)) {
                onCell = true;
            } else {
                onCell = false;
            }

            yield return new WaitForSeconds(1.0f);
        }

    }


    IEnumerator FadeOut() {
        onFadeOut = true;
        float TIME = 1;
        // The fade runs only from full opacity, e.g. 0.25 s into it alpha is 0.75; Lerp clamps the
        // final negative time to alpha 0.
        if (alpha == 1) {
            float time = TIME;
            float originalTime = time;
            while (time > 0) {
                time -= Time.deltaTime;
                alpha = Mathf.Lerp(0, 1, time / originalTime);
                materialRelated.color = new Color(R, G, B, alpha);
                yield return 0;
            }
        }
        yield return 0;
        materialRelated.color = new Color(R, G, B, alpha);
        onFadeOut = false;
    }
}
