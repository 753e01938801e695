/*
 * Shared wave state: AppearVirus sets endOleada, and VIRMultiply increments
 * virusesTotalCurrentOleada.
 */
using UnityEngine;

public class OleadasVirusControll : MonoBehaviour {

	public int oleadaActual;
	public bool endOleada;
	public int oleadasTotales;
	public int virusesTotalCurrentOleada;
	public int virusesKilledCurrentOleada;
	public int virusesClones = 0;
    public int virusesRezagados = 0;
}
