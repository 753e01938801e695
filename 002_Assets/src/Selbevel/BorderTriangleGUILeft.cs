/*
 * Draws a style-textured button near the left edge and each frame turns a left click inside it, or
 * the A key, into the turnLeftBtn and turnLeftBtnRepeat flags of the SelbevelCamera on the main
 * camera. Start sizes the button from its background texture, Update rebuilds btnRect before
 * SpecialBtn hit-tests it, and OnGUI only draws the button at that rectangle.
 */
using UnityEngine;

public class BorderTriangleGUILeft : MonoBehaviour {

    public GUIStyle leftBtn;
    private float width, height;
    private Rect btnRect;
    private float left = 5, top = 359;

    private float newLeft, newTop, newWidth, newHeight;
    private Camera mainCamera;

    private SelbevelCamera selbevelCamera;

    void Start()
    {
        this.mainCamera = Camera.mainCamera;
        selbevelCamera = this.mainCamera.GetComponent(typeof(SelbevelCamera)) as SelbevelCamera;
        // Set the width & height of the texture x 0.6
        width = leftBtn.normal.background.width * 0.6f;
        height = leftBtn.normal.background.height * 0.6f;
    }

    void Update()
    {
        this.UpdateOnScreenChanged();
        this.SpecialBtn();
    }

    void UpdateOnScreenChanged()
    {
        // The left offset scales by pixelHeight rather than pixelWidth, so on a wider screen of
        // the same height the button stays the same distance from the left edge.
        newLeft = left * this.mainCamera.pixelHeight / GUIBaseResolution.HEIGHT;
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

        // Only draws the button; presses are handled in SpecialBtn.
        if (GUI.Button(btnRect, string.Empty, leftBtn))
        {
        }

    }

    void SpecialBtn()
    {
        if (!GUIProperties.ON_SCREEN)
            return;

        if (!GUIProperties.FUNCTIONS_ACTIVE)
            return;

        // Flips mouse y, which counts from the bottom, into GUI space, which counts from the top,
        // before the inclusive bounds test.
        if (Input.mousePosition.x >= btnRect.xMin && Input.mousePosition.x <= btnRect.xMax && this.mainCamera.pixelHeight - Input.mousePosition.y >= btnRect.yMin && this.mainCamera.pixelHeight - Input.mousePosition.y <= btnRect.yMax)
        {
            // turnLeftBtnRepeat latches on press and clears on a release anywhere, so a held click
            // sets turnLeftBtn false only once; the click sound plays only on the mouse path.
            if (Input.GetMouseButtonDown(0) && !selbevelCamera.turnLeftBtnRepeat)
            {
                selbevelCamera.turnLeftBtn = false;
                selbevelCamera.turnLeftBtnRepeat = true;

                SoundsFXUtil.fx_click02.audio.Play();
            }
            else if (Input.GetMouseButtonUp(0) && selbevelCamera.turnLeftBtnRepeat)
                selbevelCamera.turnLeftBtnRepeat = false;
        }
        else if (Input.GetMouseButtonUp(0) && selbevelCamera.turnLeftBtnRepeat)
            selbevelCamera.turnLeftBtnRepeat = false;


        if (Input.GetKeyDown(KeyCode.A) && !selbevelCamera.turnLeftBtnRepeat)
        {
            selbevelCamera.turnLeftBtn = false;
            selbevelCamera.turnLeftBtnRepeat = true;
        }
        else if (Input.GetKeyUp(KeyCode.A) && selbevelCamera.turnLeftBtnRepeat)
            selbevelCamera.turnLeftBtnRepeat = false;
    }
}
