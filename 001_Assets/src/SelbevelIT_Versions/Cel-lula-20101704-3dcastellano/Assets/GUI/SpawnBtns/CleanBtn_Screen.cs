using UnityEngine;

// The other half of CleanBtn: its button on the left panel, scaled with the screen's height.
public partial class CleanBtn : MonoBehaviour 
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
