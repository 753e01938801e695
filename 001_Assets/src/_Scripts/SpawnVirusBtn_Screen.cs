using UnityEngine;

// The other half of SpawnVirusBtn: its button on the left panel, scaled with the screen's height.
public partial class SpawnVirusBtn : MonoBehaviour 
{
	void UpdateOnScreenChanged()
	{
		newLeft = left * reasonScr;
		newTop = top * reasonScr;
		newWidth = width * reasonScr;
		newHeight = height * reasonScr;
		buttonRect = new Rect(newLeft, newTop, newWidth, newHeight);
	}
}
