/*
 * When F5 is pressed, casts a ray from the mouse through the main camera, reaching up to 200
 * units, and rewinds the Animation on the hit collider's parent.
 */
using UnityEngine;
using System.Xml.XPath;

public class AnimationRewind : MonoBehaviour {

    private Ray mouseRay;
    private RaycastHit mouseHit;


    private void Start() {

    }


    private void LateUpdate() {

        if (Input.GetKeyDown(KeyCode.F5)) {

            mouseRay = Camera.mainCamera.ScreenPointToRay(Input.mousePosition);
            if (Physics.Raycast(mouseRay, out mouseHit, 200.0f)) {

                // Only the parent's Animation is checked, not the one on the hit object itself.
                if (mouseHit.collider.transform.parent.animation) {
                    mouseHit.collider.transform.parent.animation.Rewind();
                }
            }
        }
    }
}
