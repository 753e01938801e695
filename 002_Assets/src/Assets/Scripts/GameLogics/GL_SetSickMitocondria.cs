using UnityEngine;

/// <summary>
/// Gl que nos permitirá crear una mitocondria enferma con los parámetros puestos en el editor por el level desenfermanada mediante la destrucción
/// de los cometas a través de las plataformas de entropía.
/// </summary>
public class GL_SetSickMitocondria : GameLogic 
{
	/// <summary>
	/// The valid range is 1 to 9. Other values make the GL do nothing, but the handler still sends
	/// output.
	/// </summary>
	public int mitocondriaId;
	
	private LogicLevel logicLevel;
	
	void Start ()
	{	
		//Conseguimos el script de LogicLevel
		logicLevel = GameObject.Find("LogicLevelGO").GetComponent(typeof(LogicLevel)) as LogicLevel;
	}
	
	void Update ()
	{
	
	}
	
	//----------------------------------------------------------//
	
	/// <summary>
	/// Almacenamos el evento lanzado desde el Level que produce el gameLogic, tambien relanzamos un evento maquetado
	/// para los gameLogic subsecuentes si es que existen
	/// </summary>
	/// <param name='eventInput'>
	/// Event input.
	/// </param>
	//----------------------------------------------------------//
	public void HandlerEvent(string eventInput) 
	{
		if (eventInput == input && !active_gl)
		{
			SetSickMitocondria();
			
			if (output != string.Empty && output != " " && output != "  ") //Si el string lanzado en el evento tiene contenido..
			{
				//..invocamos el evento cuyo nombre es el string que el gameLogic tiene en su atributo.
				logicLevel.dLOGIC_GAME(output); 
			}
			
			if (!loop) 
			{	
				active_gl = true;
			}
		}
	}
	
	/// <summary>
	/// Crea y setea todas las propiedades de la mitocondria enferma junto con una mitocondria transparente superpuesta para hacer más realista
	/// el efecto de enfermedad.
	/// </summary>
	private void SetSickMitocondria()
	{
		// Child names are built as "_0" plus the id. For example, id 3 finds mitocondria_p_03,
		// which is why only single-digit ids are accepted.
		if (mitocondriaId < 1 || mitocondriaId > 9) return;
		
		GameObject mitocondrias = GameObject.Find("mitocondrias"); //GO padre de las mitocondrias
		
		// This is an existing scene object, not a new instance, so every change below stays on
		// that mitocondria for the rest of the scene.
		GameObject mitocondriaPremade = mitocondrias.transform.FindChild("mitocondria_p_0" + mitocondriaId).gameObject; //mitocondria sana (cambiará de material)
		
		// The low-material component goes on an existing scene object here, while the other GLs
		// add it to a fresh instance.
		if (MasterGame.LOW_MODE){
			mitocondriaPremade.AddComponent(typeof(SetLowMaterialOnInstantiated));
		}
		
		GameObject mitocondria = mitocondriaPremade.transform.FindChild("mitocondria_0" + mitocondriaId).gameObject; //GO que contiene el render que mostraremos
		
		TransformGlucosaToATP transGlucosaToATP = mitocondriaPremade.GetComponent(typeof(TransformGlucosaToATP)) as TransformGlucosaToATP; //script que nos atiende la entropía
		transGlucosaToATP.enabled = true;
		
		transGlucosaToATP.mitocondriaRender = mitocondria; //indicamos cuál es la mitocondria sana
		
		VisorSwitchMaterial visorSwitchMaterial = mitocondriaPremade.GetComponent(typeof(VisorSwitchMaterial)) as VisorSwitchMaterial; //le pasamos el minLvlEnergy del script de entropía
		
		visorSwitchMaterial.energy = transGlucosaToATP.minLvlEnergy;
		
		mitocondria.AddComponent(typeof(FlickerMitocondria)); //script que hace un flicker en la mitocondria
		
		GameObject mitocondriaTransPremade = Instantiate(Resources.Load("cell/mitocondria_trans")) as GameObject; //Instancia de la mitocondria transparente
		
		if (MasterGame.LOW_MODE){
			mitocondriaTransPremade.AddComponent(typeof(SetLowMaterialOnInstantiated));
		}
		
		transGlucosaToATP.mitocondriaTransRelated = mitocondriaTransPremade; //indicamos acá la mitocondria con la que estará linkada la mitocondria que tiene el script de la entropía
		
		// All four overlay parts must be direct children with these names in the mitocondria_trans
		// prefab.
		GameObject membranaInteriorTrans = mitocondriaTransPremade.transform.FindChild("into_mitocondria").gameObject; //localizamos los GameObjet que queremos modificar a medida que la entropía disminuye
		
		GameObject membranaCresta1 = mitocondriaTransPremade.transform.FindChild("mito_mem_in").gameObject; //mismo caso que en línea antes
		
		GameObject marcoMembran = mitocondriaTransPremade.transform.FindChild("in_out_mito").gameObject; //mismo caso que en línea antes
		
		GameObject membranaCresta2 = mitocondriaTransPremade.transform.FindChild("mito_mem_out").gameObject; //mismo caso que en línea antes
		
		// Only the first two overlay parts are wired to the entropy script through
		// VisorSwitchMaterial. All four get ControllRenderMitocondria.
		transGlucosaToATP.visorSwitchMaterialMT01 = membranaInteriorTrans.GetComponent(typeof(VisorSwitchMaterial)) as VisorSwitchMaterial; //establecemos en el GO el script visorSwitchMaterial
		
		transGlucosaToATP.visorSwitchMaterialMT02 = membranaCresta1.GetComponent(typeof(VisorSwitchMaterial)) as VisorSwitchMaterial; //establecemos en el GO el script visorSwitchMaterial
		
		ControllRenderMitocondria controllRenderMito = membranaInteriorTrans.AddComponent(typeof(ControllRenderMitocondria)) as ControllRenderMitocondria; //añado este script que se encarga de parar el render en cuanto la transparencia es 0%
		controllRenderMito.transformGlucosaToATP = transGlucosaToATP;
		
		controllRenderMito = membranaCresta1.AddComponent(typeof(ControllRenderMitocondria)) as ControllRenderMitocondria; //lo mismo de arriba en este caso para el sigiente GO
		controllRenderMito.transformGlucosaToATP = transGlucosaToATP; //indicamos el GO que contiene el script de entropía para que desde este se pueda activar o desactivar el render
		
		controllRenderMito = marcoMembran.AddComponent(typeof(ControllRenderMitocondria)) as ControllRenderMitocondria; //mismo caso que arriba
		controllRenderMito.transformGlucosaToATP = transGlucosaToATP;
		
		controllRenderMito= membranaCresta2.AddComponent(typeof(ControllRenderMitocondria)) as ControllRenderMitocondria; //mismo caso que arriba
		controllRenderMito.transformGlucosaToATP = transGlucosaToATP;
		
		// The overlay is a root object while the healthy one sits under mitocondrias. Position and
		// rotation are world values, and scale is the local one.
		mitocondriaTransPremade.transform.position = mitocondriaPremade.transform.position; //ajustamos la posición de la mitocondria transparente a la posición de la sana para que parezca un solo GO
		
		mitocondriaTransPremade.transform.rotation = mitocondriaPremade.transform.rotation; //mimsa cuestión de la línea de arriba
		
		mitocondriaTransPremade.transform.localScale = mitocondriaPremade.transform.localScale; //mimsa cuestión de la línea de arriba
		
		GameObjectsUtils.ActivateGORendersIncludeChildrens(mitocondriaTransPremade, false); //lo primero que hacemos es desactivar los renders de la mitocondria transparente para que no se pueda ver 100% al ser instanciada.
		
		GameObject atpPart = mitocondriaPremade.transform.FindChild("ATP").gameObject; //GO que queremos destruir de la mitocondria ya que no la utilizamos.
		
		// Destroy takes effect at the end of the frame, so ATP still exists for the rest of this
		// call.
		Destroy(atpPart);//se destruye
		
	}
}
