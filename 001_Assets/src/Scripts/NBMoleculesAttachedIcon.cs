/*
 * Draws above this object an icon matching the tag of the molecule it carries, while
 * NBtoCollectMolecules reports withMolecules and the object is on the "Nanobots" layer. Update
 * picks the texture and projects the position; OnGUI draws it at 0.3 scale and 0.8 alpha.
 */
using UnityEngine;

public class NBMoleculesAttachedIcon : MonoBehaviour {

	public Texture2D[] icons; 
	private Texture2D icon; 
	private float sizeAspect = 0.3f;
	private float alpha = 0.8f;
	private NBtoCollectMolecules nbToCollectMolecules;
	private Rect positionAndSize;
	private Vector3 screenPos;
	private float screenPosX;
	private float screenPosY;
	private Camera mainCamera;
	
	void Start () {
		mainCamera = Camera.mainCamera;
		nbToCollectMolecules = gameObject.GetComponent(typeof(NBtoCollectMolecules)) as NBtoCollectMolecules;
	}
	
	void Update () {
		if(nbToCollectMolecules.moleculesClone == null){
			return;
		}
		try{
		// Tags map to icons slots 0, 1 and 2. Any exception here is caught, and an unmatched tag
		// leaves icon unchanged.
		if(nbToCollectMolecules.moleculesClone.tag == "hdecarbonoTag"){
			icon = icons[0];
		}else if(nbToCollectMolecules.moleculesClone.tag == "lipidoTag"){
			icon = icons[1];
		}else if(nbToCollectMolecules.moleculesClone.tag == "proteinaTag"){
			icon = icons[2];
		}
		}catch{
				
		};
		// icon stays null until a known tag has been seen; after that it keeps the last chosen
		// texture.
		if(icon == null){
			return;
		}
		
		screenPos = mainCamera.WorldToScreenPoint(transform.position);
		screenPosX = screenPos.x - icon.width * sizeAspect/2;
		screenPosY = mainCamera.pixelHeight - screenPos.y - icon.height * sizeAspect * 1.5f;
	}
	
	void OnGUI () {
		if(icon == null){
			return;
		}
		if(nbToCollectMolecules.moleculesClone == null){
			return;
		}
		if(nbToCollectMolecules.withMolecules && gameObject.layer == LayerMask.NameToLayer("Nanobots")){
			if (screenPos.z >= 0){
				GUI.color = new Color (GUI.color.r, GUI.color.g, GUI.color.b, alpha);
				GUI.depth = 100;
				positionAndSize.Set(screenPosX , screenPosY, icon.width * sizeAspect, icon.height * sizeAspect);
				GUI.DrawTexture(positionAndSize, icon);
			}
		}
	}
}
