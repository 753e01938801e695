/*
 * Draws a style-textured button and each frame turns a left click inside it, or the S key, into
 * the turnDownBtn and turnDownBtnRepeat flags of the SelbevelCamera on the main camera. Start
 * sizes the button from its background texture, Update rebuilds btnRect before SpecialBtn
 * hit-tests it, and OnGUI only draws the button at that rectangle.
 */
using UnityEngine;

public class BorderTriangleGUIDown : MonoBehaviour
{
    public GUIStyle downBtn;
    private float width, height;
    private Rect btnRect;
    private float left = 487, top = 746;
    private float newLeft, newTop, newWidth, newHeight;
    private Camera mainCamera;
    private SelbevelCamera selbevelCamera;

    void Start()
    {
        this.mainCamera = Camera.mainCamera;
        selbevelCamera = this.mainCamera.GetComponent(typeof(SelbevelCamera)) as SelbevelCamera;

        // Set the width & height of the texture x 0.6
        width = downBtn.normal.background.width * 0.6f;
        height = downBtn.normal.background.height * 0.6f;
    }

    void Update()
    {
        this.UpdateOnScreenChanged();

        this.SpecialBtn();
    }

    void UpdateOnScreenChanged()
    {
        newLeft = left * this.mainCamera.pixelWidth / GUIBaseResolution.WIDTH;
        newTop = top * this.mainCamera.pixelHeight / GUIBaseResolution.HEIGHT;
        // Width and height scale by pixelHeight only, which keeps the texture's aspect ratio: a
        // 50-pixel texture is 30 after the 0.6 factor, and 60 on a screen twice the base height.
        newWidth = width * this.mainCamera.pixelHeight / GUIBaseResolution.HEIGHT;
        newHeight = height * this.mainCamera.pixelHeight / GUIBaseResolution.HEIGHT;

        btnRect = new Rect(newLeft, newTop, newWidth, newHeight);
    }

    void OnGUI()
    {
        if (!GUIProperties.ON_SCREEN)
            return;

        GUI.depth = 0;
        // The result is ignored because SpecialBtn detects presses, so this call only draws.
        if (GUI.Button(btnRect, string.Empty, downBtn))
        {
        }
    }

    void SpecialBtn()
    {
        if (!GUIProperties.ON_SCREEN)
            return;

        if (!GUIProperties.FUNCTIONS_ACTIVE)
            return;

        // Mouse y counts from the bottom of the screen and GUI y from the top, so y is flipped
        // with pixelHeight before the inclusive bounds test.
        if (Input.mousePosition.x >= btnRect.xMin && Input.mousePosition.x <= btnRect.xMax && this.mainCamera.pixelHeight - Input.mousePosition.y >= btnRect.yMin && this.mainCamera.pixelHeight - Input.mousePosition.y <= btnRect.yMax)
        {  
            // turnDownBtnRepeat latches on press and clears on any release, inside or outside the
            // rectangle, so a held click runs this branch only once.
            if (Input.GetMouseButtonDown(0) && !selbevelCamera.turnDownBtnRepeat)
            {
                selbevelCamera.turnDownBtn = false;
                selbevelCamera.turnDownBtnRepeat = true;

                SoundsFXUtil.fx_click02.audio.Play();
            }
            else if (Input.GetMouseButtonUp(0) && selbevelCamera.turnDownBtnRepeat)
                selbevelCamera.turnDownBtnRepeat = false;
        }
        else if (Input.GetMouseButtonUp(0) && selbevelCamera.turnDownBtnRepeat)
            selbevelCamera.turnDownBtnRepeat = false;

        if (Input.GetKeyDown(KeyCode.S) && !selbevelCamera.turnDownBtnRepeat)
        {
            selbevelCamera.turnDownBtn = false;
            selbevelCamera.turnDownBtnRepeat = true;
        }
        else if (Input.GetKeyUp(KeyCode.S) && selbevelCamera.turnDownBtnRepeat)
            selbevelCamera.turnDownBtnRepeat = false;
    }

}
