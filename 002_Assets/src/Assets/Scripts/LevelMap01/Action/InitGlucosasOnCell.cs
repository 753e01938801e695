using UnityEngine;

/// <summary>
/// Inicializa el glucogeno dentro de los grupos creados, asigna layer, tags, densidad y otras caracteristicas.
/// Destruye los Gameobjects posiciones de azucar que se activan sobre la celula
/// </summary>
public class InitGlucosasOnCell : MonoBehaviour {

	/// <summary>
	/// Cantidad de moleculas en cada grupo
	/// </summary>
	private int densidad = 40;
	
	/// <summary>
	/// Radio del grupo de azucar.
	/// </summary>
	private float radioEsferaDensidad = 2f;
	
	/// <summary>
	/// Group y molecula base de azucar.
	/// </summary>
	private GameObject moleculeGroup;
	private GameObject molecule;
	
	/// <summary>
	/// GlucosaGroupProperties script en el grupo de azucar
	/// </summary>
	private GlucosaGroupProperties glucosaGroupProperties;
	
	/// <summary>
	/// MasterLevel script.
	/// </summary>
	private MasterLevel masterLevel;
	
	/// <summary>
	/// Boolenao que se activa cuando ya se instanciaron todos los grupos de azucar
	/// </summary>
	private bool initialized;

	private void Start () {
		masterLevel = GameObject.Find("MasterLevelGO").GetComponent(typeof(MasterLevel)) as MasterLevel;
	}	
	
	private void Update () {
		// Runs once, on the first frame the level reports isLevelOk.
		if (masterLevel.isLevelOk && !initialized){
			initialized = true;

			// Scene objects found by name serve as templates and must exist.
			moleculeGroup 		= GameObject.Find("GlucosaGroup_GO");
			molecule 			= GameObject.Find("Glucosa_GO");
			
			while (gameObject.transform.FindChild("Position_Glucosa") != null)  CreateGroup(gameObject.transform.FindChild("Position_Glucosa").gameObject);
		}
	}
	
	/// <summary>
	/// Crea el grupo de azucar y sus moleculas que lo componen y elimina el GO posicion
	/// </summary>
	private void CreateGroup (GameObject positionGO){
		GameObject groupGO = Instantiate (moleculeGroup, positionGO.transform.position , positionGO.transform.rotation) as GameObject;
		groupGO.transform.parent = positionGO.transform.parent;

		groupGO.tag = "glucosaGroupTag";
		// The layer is set before molecules are added, so the molecules keep the Glucosa layer.
		GameObjectsUtils.SetGOAndChildrensToLayer(LayerMask.NameToLayer("GlucosaGroup"), groupGO);

		CreateMolecule (groupGO);
		// DestroyImmediate removes the position at once, so the loop's FindChild finds the next
		// one. A deferred Destroy would return the same child again.
		DestroyImmediate(positionGO);
		
		glucosaGroupProperties = groupGO.GetComponent(typeof(GlucosaGroupProperties)) as GlucosaGroupProperties;
		glucosaGroupProperties.canCheckCapacitie = true;
	}
	
	/// <summary>
	/// Crea las moleculas dentro del grupo de azucar
	/// </summary>
	private void CreateMolecule (GameObject groupGO){
		// The <= gives densidad + 1 molecules: 41 for 40, scattered within radius 2 of the group
		// centre.
		for (int i = 0; i <= densidad; i++) {
			Vector3 positionRandom = Random.insideUnitSphere * radioEsferaDensidad + groupGO.transform.position;
			GameObject moleculeGO = Instantiate (molecule, positionRandom, groupGO.transform.rotation) as GameObject;
			moleculeGO.transform.parent = groupGO.transform;
			
			moleculeGO.tag = "glucosaTag";
			GameObjectsUtils.SetGOAndChildrensToLayer(LayerMask.NameToLayer("Glucosa"), moleculeGO);
		}
	}
}
