/*
 * Right-arrow counterpart: draws the rightBtn button and feeds a left-mouse press over btnRect, or
 * the D key, into the main camera's SelbevelCamera through turnRightBtn and turnRightBtnRepeat.
 * Pressing clears turnRightBtn and raises turnRightBtnRepeat, and a release lowers
 * turnRightBtnRepeat again. Each Update runs UpdateOnScreenChanged, then SpecialBtn. Drawing
 * requires GUIProperties.ON_SCREEN; input requires it and GUIProperties.FUNCTIONS_ACTIVE.
 */
using UnityEngine;

public partial class BorderTriangleGUIRight : MonoBehaviour {

    public GUIStyle rightBtn;

    private float right = 5.0f;
    private float top = 359.0f;
    private float width;
    private float height;

    private Rect btnRect;

    private float newRight;
    private float newTop;
    private float newWidth;
    private float newHeight;

    private Camera mainCamera;
    private SelbevelCamera selbevelCamera;

	void Start ()
    {
        mainCamera = Camera.mainCamera;
        // The main camera must carry a SelbevelCamera, since SpecialBtn reads and writes this
        // field without a null check.
        selbevelCamera = mainCamera.GetComponent(typeof(SelbevelCamera)) as SelbevelCamera;

        width = rightBtn.normal.background.width * 0.6f;
        height = rightBtn.normal.background.height * 0.6f;
    }
	
	void Update()
    {
        UpdateOnScreenChanged();
        SpecialBtn();
    }

    void OnGUI()
    {
        if (!GUIProperties.ON_SCREEN) // when given the word to close the "sight"...
            return;
        
        GUI.depth = 0;
        
        if (GUI.Button(btnRect, "", rightBtn))
        {

        }
    }

    private void SpecialBtn()
    {
        if (!GUIProperties.ON_SCREEN)
            return;
        if (!GUIProperties.FUNCTIONS_ACTIVE)
            return;

        // The test is inclusive on all four edges and flips mouse y into GUI space, e.g.
        // pixelHeight 600 and mouse y 550 give GUI y 50.
        if (Input.mousePosition.x >= btnRect.xMin && Input.mousePosition.x <= btnRect.xMax &&
            mainCamera.pixelHeight - Input.mousePosition.y >= btnRect.yMin && mainCamera.pixelHeight - Input.mousePosition.y <= btnRect.yMax)
        {
            if (Input.GetMouseButtonDown(0) && !selbevelCamera.turnRightBtnRepeat)
            {
                selbevelCamera.turnRightBtn = false;
                selbevelCamera.turnRightBtnRepeat = true;
                SoundsFXUtil.fx_click02.audio.Play();
            }
            else if (Input.GetMouseButtonUp(0) && selbevelCamera.turnRightBtnRepeat)
            {
                selbevelCamera.turnRightBtnRepeat = false;
            }
        }
        else if (Input.GetMouseButtonUp(0) && selbevelCamera.turnRightBtnRepeat)
        {
            selbevelCamera.turnRightBtnRepeat = false;
        }

        // The D key mirrors the mouse path but plays no click sound.
        if (Input.GetKeyDown(KeyCode.D) && !selbevelCamera.turnRightBtnRepeat)
        {
            selbevelCamera.turnRightBtn = false;
            selbevelCamera.turnRightBtnRepeat = true;
        }
        else if (Input.GetKeyUp(KeyCode.D) && selbevelCamera.turnRightBtnRepeat)
        {
            selbevelCamera.turnRightBtnRepeat = false;
        }
    }
}
