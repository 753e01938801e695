/*
 * Stores this object's eOrganelleType value and has no behaviour of its own.
 */
using UnityEngine;

public class OrganelleType : MonoBehaviour {
	
	public eOrganelleType organelleType;
}
