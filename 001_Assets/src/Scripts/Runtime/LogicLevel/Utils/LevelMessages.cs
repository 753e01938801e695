using UnityEngine;

/// <summary>
/// Keeps a reference to the message object currently shown in the level.
/// </summary>
public class LevelMessages : MonoBehaviour {

	public GameObject currentMessage;	// Referencia da Gameobject de mensagem atual
	
}
