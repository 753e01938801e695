/*
 * Graph node id of an objective marker, shown by ShowObjetives.
 */
using UnityEngine;

public class NodeObjetiveId : MonoBehaviour {

	public int nodeId;

}
