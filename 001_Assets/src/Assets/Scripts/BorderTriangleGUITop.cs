/*
 * Top-arrow version of the border buttons: it draws the topBtn button and translates a left-mouse
 * press inside btnRect, or the W key, into the turnUpBtn and turnUpBtnRepeat flags of the main
 * camera's SelbevelCamera. A press writes false to turnUpBtn and true to turnUpBtnRepeat, and the
 * matching release writes false to turnUpBtnRepeat. UpdateOnScreenChanged is called every frame
 * before SpecialBtn. GUIProperties.ON_SCREEN gates both drawing and input, and
 * GUIProperties.FUNCTIONS_ACTIVE gates input only.
 */
using UnityEngine;

public partial class BorderTriangleGUITop : MonoBehaviour
{
    public GUIStyle topBtn;
    
    private float left = 487.0f;
    private float top = 5.0f;
    private float width;
    private float height;
    
    private Rect btnRect;
    
    private float newLeft;
    private float newTop;
    private float newWidth;
    private float newHeight;
    
    private Camera mainCamera;
    private SelbevelCamera selbevelCamera;
    
    void Start()
    {
        mainCamera = Camera.mainCamera;
        selbevelCamera = mainCamera.GetComponent(typeof(SelbevelCamera)) as SelbevelCamera;
        
        // Width and height are 0.6 times the background texture, e.g. a 50 px wide texture gives
        // 30 px; Start needs that texture assigned in the style.
        width = topBtn.normal.background.width * 0.6f;
        height = topBtn.normal.background.height * 0.6f;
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
        
        // A lower GUI.depth is drawn above OnGUI output from scripts with a higher depth.
        GUI.depth = 0;
        
        if (GUI.Button(btnRect, "", topBtn))
        {
            
        }
    }
    
    private void SpecialBtn()
    {
        if (!GUIProperties.ON_SCREEN)
            return;
        if (!GUIProperties.FUNCTIONS_ACTIVE)
            return;
        
        if (Input.mousePosition.x >= btnRect.xMin && Input.mousePosition.x <= btnRect.xMax &&
            mainCamera.pixelHeight - Input.mousePosition.y >= btnRect.yMin && mainCamera.pixelHeight - Input.mousePosition.y <= btnRect.yMax)
        {
            if (Input.GetMouseButtonDown(0) && !selbevelCamera.turnUpBtnRepeat)
            {
                selbevelCamera.turnUpBtn = false;
                selbevelCamera.turnUpBtnRepeat = true;
                SoundsFXUtil.fx_click02.audio.Play();
            }
            else if (Input.GetMouseButtonUp(0) && selbevelCamera.turnUpBtnRepeat)
            {
                selbevelCamera.turnUpBtnRepeat = false;
            }
        }
        else if (Input.GetMouseButtonUp(0) && selbevelCamera.turnUpBtnRepeat)
        {
            selbevelCamera.turnUpBtnRepeat = false;
        }
        
        if (Input.GetKeyDown(KeyCode.W) && !selbevelCamera.turnUpBtnRepeat)
        {
            selbevelCamera.turnUpBtn = false;
            selbevelCamera.turnUpBtnRepeat = true;
        }
        else if (Input.GetKeyUp(KeyCode.W) && selbevelCamera.turnUpBtnRepeat)
        {
            selbevelCamera.turnUpBtnRepeat = false;
        }
    }
}
