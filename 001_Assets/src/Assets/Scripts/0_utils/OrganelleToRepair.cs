/*
 * Stores one GameObject reference, nbConstructorRelated, for other code or the Inspector.
 */
using UnityEngine;

public class OrganelleToRepair : MonoBehaviour {

	public GameObject nbConstructorRelated;


}
