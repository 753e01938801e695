/*
 * Draws a style-textured button near the top of the screen and each frame turns a left click
 * inside it, or the W key, into the turnUpBtn and turnUpBtnRepeat flags of the SelbevelCamera on
 * the main camera. Start sizes the button from its texture, Update rebuilds btnRect before
 * SpecialBtn hit-tests it, and OnGUI only draws the button there.
 */
using UnityEngine;

public class BorderTriangleGUITop : MonoBehaviour {

    public GUIStyle topBtn;
    private float width, height;
    private Rect btnRect;
    private float left = 487, top = 5;
    
    private float newLeft, newTop, newWidth, newHeight;
    private Camera mainCamera;
    private SelbevelCamera selbevelCamera;

    void Start()
    {
        this.mainCamera = Camera.mainCamera;
        selbevelCamera = this.mainCamera.GetComponent(typeof(SelbevelCamera)) as SelbevelCamera;

        // Set the width & height of the texture x 0.6
        width = topBtn.normal.background.width * 0.6f;
        height = topBtn.normal.background.height * 0.6f;
    }

    void Update()
    {
        this.UpdateOnScreenChanged();
        this.SpecialBtn();
    }

    void UpdateOnScreenChanged()
    {
        // left scales with screen width but the size scales with screen height, so on a wider
        // screen the left edge moves proportionally while the button keeps its size.
        newLeft = left * this.mainCamera.pixelWidth / GUIBaseResolution.WIDTH;
        newTop = top * this.mainCamera.pixelHeight / GUIBaseResolution.HEIGHT;
        newWidth = width * this.mainCamera.pixelHeight / GUIBaseResolution.HEIGHT;
        newHeight = height * this.mainCamera.pixelHeight / GUIBaseResolution.HEIGHT;

        btnRect = new Rect(newLeft, newTop, newWidth, newHeight);
    }

    void OnGUI()
    {
        if (!GUIProperties.ON_SCREEN)
            return;

        GUI.depth = 0;
        if (GUI.Button(btnRect, string.Empty, topBtn))
        {
        }
    }

    void SpecialBtn()
    {
        if (!GUIProperties.ON_SCREEN)
            return;

        if (!GUIProperties.FUNCTIONS_ACTIVE)
            return;

        if (Input.mousePosition.x >= btnRect.xMin && Input.mousePosition.x <= btnRect.xMax && this.mainCamera.pixelHeight - Input.mousePosition.y >= btnRect.yMin && this.mainCamera.pixelHeight - Input.mousePosition.y <= btnRect.yMax)
        {
            // turnUpBtnRepeat latches on press and clears on any release, inside or outside the
            // rectangle, so a held click sets turnUpBtn false only once.
            if (Input.GetMouseButtonDown(0) && !selbevelCamera.turnUpBtnRepeat)
            {
                selbevelCamera.turnUpBtn = false;
                selbevelCamera.turnUpBtnRepeat = true;

                SoundsFXUtil.fx_click02.audio.Play();
            }
            else if (Input.GetMouseButtonUp(0) && selbevelCamera.turnUpBtnRepeat)
                selbevelCamera.turnUpBtnRepeat = false;
        }
        else if (Input.GetMouseButtonUp(0) && selbevelCamera.turnUpBtnRepeat)
            selbevelCamera.turnUpBtnRepeat = false;

        // W feeds the same latch without playing the click sound.
        if (Input.GetKeyDown(KeyCode.W) && !selbevelCamera.turnUpBtnRepeat)
        {
            selbevelCamera.turnUpBtn = false;
            selbevelCamera.turnUpBtnRepeat = true;
        }
        else if (Input.GetKeyUp(KeyCode.W) && selbevelCamera.turnUpBtnRepeat)
            selbevelCamera.turnUpBtnRepeat = false;
    }
}
