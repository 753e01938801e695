/*
 * At start, finds every Animation, assets included, looks up a scene object with the same name,
 * and disables the Animation on that object if one is found.
 */
using UnityEngine;
using System.Xml.XPath;

public class StopAnimations : MonoBehaviour {

    private Object[] animatedObjects;
    private GameObject animatedGO;
    private string nameObject;


    private void Start() {

        animatedObjects = Object.FindObjectsOfTypeIncludingAssets(typeof(Animation));

        for (int i = 0; i < animatedObjects.Length; i++) {

            nameObject = animatedObjects[i].name;
            animatedGO = GameObject.Find(nameObject);

            if (animatedGO != null) {
                animatedGO.animation.enabled = false;
            }
        }
    }
}
