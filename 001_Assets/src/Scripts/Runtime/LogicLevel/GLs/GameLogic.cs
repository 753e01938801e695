using UnityEngine;

/// <summary>
/// Base for the GL steps: input names the event that triggers a step, and output names the event it
/// forwards.
/// </summary>
public class GameLogic : MonoBehaviour {

	/// <summary>
	/// Once true, the step ignores its input until loop clears it.
	/// </summary>
	public bool active_gl;			// atributo que testa se eh a primeira vez de execucao
	public string input;			// evento de entrada interna da GameLogic
	public string output;			// evento de saida do GameLogic
	public bool loop;				// informar se deve executar em loop ou nao		
	
	void Start () {
		
	}
	
	void Update () {
	
	}
	
}
