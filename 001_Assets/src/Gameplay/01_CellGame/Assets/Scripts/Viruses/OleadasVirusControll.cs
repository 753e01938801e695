using UnityEngine;

/// <summary>
/// Shared wave state. AppearVirus sets endOleada when a wave has finished spawning.
/// </summary>
public class OleadasVirusControll : MonoBehaviour {
	
	public int oleadaActual;
	
	public bool endOleada;
	
	//HUD
	public int oleadasTotales;
	public int virusesTotalCurrentOleada;
	public int virusesKilledCurrentOleada;
	
	//Viruses with faces sad and happy.
	public int virusesClones;
	public int virusesRezagados;
	
}//end public class OleadasVirusControll : MonoBehaviour.
