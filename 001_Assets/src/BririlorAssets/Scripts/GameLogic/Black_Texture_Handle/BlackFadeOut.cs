/*
 * Waits for the level to report ready, then lowers the alpha of a texture drawn over screenRect
 * from 1 to 0 across timeAlpha seconds, then destroys its own object.
 */
using UnityEngine;
using System.Collections;

public class BlackFadeOut : MonoBehaviour 
{
	public Texture2D background;

	public int depth = -100;
	private Rect screenRect;

	public float timeAlpha = 1f;
	private float alpha = 1f;

	//action		
	private MasterLevel masterLevel;
	private bool masterLevelChecked;

	void Update()
	{
		//to load all dependences
		if(!masterLevel.isLevelOk)
			return;

		//Run one time
		if( !masterLevelChecked)
		{
			StartCoroutine( ModifyAlpha());
			masterLevelChecked = true;	
		}
	}
	
	void OnGUI()
	{
		//set depth
		GUI.depth = depth;
		
		Color tempAlpha = GUI.color;
		tempAlpha = new Color( tempAlpha.r, GUI.color.g, GUI.color.b, alpha);
		GUI.color = tempAlpha;

		//blackout image
		GUI.DrawTexture(screenRect, background, ScaleMode.StretchToFill);
	}
	

	IEnumerator ModifyAlpha()
	{
		float temp = timeAlpha;
		float totalTime = temp;
		while( temp > 0)
		{
			temp -= Time.deltaTime;
			// Lerp(0,1,t) equals t, so with timeAlpha 2, after 0.5 s temp is 1.5 and alpha is
			// 0.75; the last step clamps to 0.
			alpha = Mathf.Lerp( 0, 1 , temp / totalTime);
			yield return 0;
		}

		Destroy(gameObject);
	}
	

}
