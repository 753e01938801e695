using UnityEngine;

// Stands on each virus path: the path that runs the other way, handed by AppearVirus to VIRMultiply.
public class SplinePathInverseRelated : MonoBehaviour {
	public GameObject wayRelated;
}
