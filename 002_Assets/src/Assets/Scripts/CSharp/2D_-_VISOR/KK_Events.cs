/*
 * Event-name strings that VisorControl passes to its dVisor delegate, one for each visor mode.
 */
using UnityEngine;

public class KK_Events{
	
	public static string VISOR_GRAY = "visorGrayEvent";
	public static string VISOR_NORMAL = "visorNormalEvent";
	public static string VISOR_ENERGY = "visorEnergyEvent";

	public static string VISOR_MOLECULE = "visorMoleculeEvent";
	
	public KK_Events () {}
}
