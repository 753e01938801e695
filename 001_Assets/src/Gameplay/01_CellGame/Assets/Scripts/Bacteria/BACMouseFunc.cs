using UnityEngine;

public class BACMouseFunc : MonoBehaviour {
	
	//PRIVATE
	private Material currentNormal;
	private Material currentEnergy;
	private Material currentMolecular;
	
	//PUBLIC
	public Material mouseNormal;
	public Material mouseEnergy;
	public Material mouseMolecular; 
	 
	//MATERIALES ACTUALES
	private Material currentMatNoMouse;
	private Material currentMatMouse;
	
	//VISOR CHANGE MATERIALS
	private VisorSwitchMaterial visorSwitchMaterial;
	/// <summary>
	/// Starts at 0, which matches no visor, so the first Update always picks a material pair.
	/// </summary>
	private int currentVisor;
	
	//BACTERIA ON MOUSE GLOW
	private BGOnMouse bgOnMouse;
	
	//BACTERIA SELECTED
	private BGSelection bgSelection;
	private bool onMouse;
	private bool selected;

// Use this for initialization
	void Start () {
		
		
		// Components are fetched once. If any is missing, Update throws on every frame.
		visorSwitchMaterial = gameObject.GetComponent( typeof(VisorSwitchMaterial) ) as VisorSwitchMaterial;
		bgOnMouse = transform.parent.parent.GetComponent(typeof(BGOnMouse)) as BGOnMouse;
		bgSelection = transform.parent.parent.GetComponent(typeof(BGSelection)) as BGSelection;
		
		
		currentNormal = visorSwitchMaterial.normal;
		currentEnergy = visorSwitchMaterial.energy;
		currentMolecular = visorSwitchMaterial.molecular;
		
	}//end void Start ().
	
	// Update is called once per frame
	void Update () {
		
		//CUANDO CAMBIA VISOR, CAMBIA MATERIAL
		CurrectCurrentMat();

		
		//EL MATERIAL DEL OBJETO DEBE CAMBIAR PARA QUE APAREZCA BRILLO MOUSE O SELECCIÓN
		CheckMouse();
		
	}//end void Update ().
	
	void CurrectCurrentMat(){
		
		// Compares visor numbers rather than materials, so a change is detected even when two
		// visors share the same material.
		if( currentVisor != visorSwitchMaterial.actualVisor && visorSwitchMaterial.actualVisor==1 ){
			currentVisor = 1;
			currentMatNoMouse = currentNormal;
			currentMatMouse = mouseNormal;			
		} else if( currentVisor != visorSwitchMaterial.actualVisor && visorSwitchMaterial.actualVisor==2 ){
			currentVisor = 2;
			currentMatNoMouse = currentEnergy;
			currentMatMouse = mouseEnergy;
		} else if( currentVisor != visorSwitchMaterial.actualVisor && visorSwitchMaterial.actualVisor==3 ){
			currentVisor = 3;
			currentMatNoMouse = currentMolecular;
			currentMatMouse = mouseMolecular;
		}//end if.
		
	}//end void CurrectCurrentMat.
	
	void CheckMouse(){
			//cuando está encima la bacteria y no se había activado el mouse enter para cambiar a su material correspondiente...
			if( onMouse != bgOnMouse.bgOnMouse && bgOnMouse.bgOnMouse ){
				onMouse = true;
				//CAMBIO A MATERIAL DE MOUSE ENCIMA
				renderer.material = currentMatMouse;
				
				//cuando sale de encima y no se había desactivado el mouse exit para cambiar a su material correspondiente...
			} else if( onMouse != bgOnMouse.bgOnMouse && !bgOnMouse.bgOnMouse ){
				onMouse = false;
				//CAMBIO A MATERIAL INICIAL (O DE SELECCIONADA SI LO ESTÁ)
				renderer.material = bgSelection.bgSelected ? currentMatMouse : currentMatNoMouse;
			}//end  if.
			
			
			//cuando la bacteria está seleccionada y no se había activado el brillo de seleccionada...
			if( selected != bgSelection.bgSelected && bgSelection.bgSelected && !bgOnMouse.bgOnMouse ){
				selected = true;
				//CAMBIO A MATERIAL DE MOUSE SELECCIONADA
				renderer.material = currentMatMouse;
				
				//cuando no está seleccionada pero si se había activado el brillo de seleccionada...
			} else if( selected != bgSelection.bgSelected && !bgSelection.bgSelected && !bgOnMouse.bgOnMouse ){
				selected = false;
				//CAMBIO A MATERIAL INICIAL
				renderer.material = currentMatNoMouse;
			}//end  if.
	}//end void CheckMouse.
	
}//end public class BACMouseFunc : MonoBehaviour.
