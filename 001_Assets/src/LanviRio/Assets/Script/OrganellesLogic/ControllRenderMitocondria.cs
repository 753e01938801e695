using UnityEngine;

public class ControllRenderMitocondria : MonoBehaviour {
	
	public TransformGlucosaToATP transformGlucosaToATP;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		ControlRendering();
	}
	
	
	/// <summary>
	/// Touches the renderer only when it disagrees with onGlicolisis, so the mitochondria shows
	/// exactly while glycolysis runs.
	/// </summary>
	private void ControlRendering(){
		
		if(transformGlucosaToATP.onGlicolisis && !gameObject.renderer.enabled){
			gameObject.renderer.enabled = true;
		}else if(!transformGlucosaToATP.onGlicolisis && gameObject.renderer.enabled){
			gameObject.renderer.enabled = false;
		}
	}

}
