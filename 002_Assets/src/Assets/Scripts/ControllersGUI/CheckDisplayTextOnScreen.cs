using UnityEngine;

/// <summary>
/// Holds one flag; this component never sets or reads it itself.
/// </summary>
public class CheckDisplayTextOnScreen : MonoBehaviour {

    public bool someInfoOnScreen;
	
}
