using UnityEngine;

// The other half of PauseGame: the pause label in the middle of the screen, scaled with the screen's height.
public partial class PauseGame : MonoBehaviour 
{
	void UpdateOnScreenChanged()
	{
		newpauseWidth = pauseWidth * reasonScr;
		newpauseHeight = pauseHeight * reasonScr;
		newpauseLeft = (mainCamera.pixelWidth - newpauseWidth) / 2;
		newpauseTop = (mainCamera.pixelHeight - newpauseHeight) / 2;
		pauseRect = new Rect(newpauseLeft, newpauseTop, newpauseWidth, newpauseHeight);
	}
}
