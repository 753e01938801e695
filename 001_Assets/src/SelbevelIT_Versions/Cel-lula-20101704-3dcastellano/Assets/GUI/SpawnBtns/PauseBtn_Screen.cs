using UnityEngine;

// The other half of PauseBtn: its image button and label at the top right, scaled with the screen's height.
public partial class PauseBtn : MonoBehaviour 
{
	void UpdateOnScreenChanged()
	{
		newRight = right * reasonScr;
		newTop = top * reasonScr;
		newWidth = width * reasonScr;
		newHeight = heightImg * reasonScr;
		
		leftImg = mainCamera.pixelWidth - (newRight + newWidth);
		topImg = newTop;
		newLeftImg = leftImg;
		newTopImg = topImg;
		newWidthImg = widthImg * reasonScr;
		newHeightImg = heightImg * reasonScr;
		buttonRectImg = new Rect(newLeftImg, newTopImg, newWidthImg, newHeightImg);
		
		topLabel = top;
		newLeftLabel = leftImg + leftLabel * reasonScr;
		newTopLabel = topLabel * reasonScr;
		newWidthLabel = widthLabel * reasonScr;
		newHeightLabel = heightLabel * reasonScr;
		buttonRectLabel = new Rect(newLeftLabel, newTopLabel, newWidthLabel, newHeightLabel);
	}
}
