using UnityEngine;

/// <summary>
/// Chequea la capacidad del grupo de azucar y destruye el GO si no contiene la capacidad necesaria
/// </summary>
public class GlucosaGroupProperties : MonoBehaviour {
	
	/// <summary>
	/// (Para el Cachefisicas En Ver Goal) Posicion y Normal del grupo de glucosa.
	/// </summary>
	public Vector3 myPosition, myNormal;
	
	/// <summary>
	/// Activa Chequea la capacidad del grupo de azucar y destruye el GO si tiene 0, se activa en el script InitMoleculesOnCell
	/// </summary>
	public bool canCheckCapacitie;
	
	private void Update () {
		// Stays false until InitGlucosasOnCell has filled the group with molecules.
		if (!canCheckCapacitie)	return;

		if (this.gameObject.tag == "glucosaGroupTag"){
			// Only exactly one remaining child triggers destruction. A group with zero children is
			// kept.
			if (this.gameObject.transform.childCount == 1) Destroy(this.gameObject);
		}
	}
}
