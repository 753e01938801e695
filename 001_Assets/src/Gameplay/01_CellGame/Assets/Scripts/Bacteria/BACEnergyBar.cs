using UnityEngine;

/// <summary>
/// Holds only inspector-set data and has no behaviour of its own.
/// </summary>
public class BACEnergyBar : MonoBehaviour {
	
	public Texture2D eBarStatic;
	public Texture2D eBar;
	
	public float energy;
	public float maxEnergy;
	
}//end public class BACEnergyBar : MonoBehaviour.
