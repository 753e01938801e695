/*
 * Once canCheckCapacitie is set, destroys its group when the tag equals tagRelated and only one
 * child remains.
 */
using UnityEngine;

public class MoleculesGroupProperties : MonoBehaviour {
    public string tagRelated;
    public bool canCheckCapacitie;
    // Update is called once per frame
	void Update () {
        if (!canCheckCapacitie) {
            return;
        }
        if (this.gameObject.tag == tagRelated && this.gameObject.transform.childCount == 1) {
            Destroy(this.gameObject);
        }
	}
}
