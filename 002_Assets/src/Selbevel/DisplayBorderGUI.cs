/*
 * Draws a frame inset from the screen edges by a margin derived from
 * SelbevelCamera.borderActionCons. When activeBlink is set, it overlays a slightly larger
 * borderHelper frame whose alpha a coroutine fades in and out. Update recomputes the margin and
 * borderRect each frame from the camera's pixel size, and OnGUI reads them together with alpha.
 */
using UnityEngine;
using System.Collections;

public class DisplayBorderGUI : MonoBehaviour
{
    public GUIStyle theGUI;
    private float borderWidthAction;
    private float borderActionCons;
    private Camera selbevelCamera;

    public GUIStyle borderHelper;
    public bool activeBlink;
    private float alpha;

    public Rect borderRect;

    private void Start()
    {
        this.selbevelCamera = Camera.mainCamera;
        this.borderActionCons = SelbevelCamera.borderActionCons - 5;

        StartCoroutine(this.blink());
    }

    private void Update()
    {
        // The margin scales with screen height against a 768-pixel base: a constant of 20 gives 20
        // pixels at 768 high and 40 at 1536.
        this.borderWidthAction = this.selbevelCamera.pixelHeight * this.borderActionCons / (float)768;
        this.borderRect = new Rect(this.borderWidthAction, this.borderWidthAction, this.selbevelCamera.pixelWidth - (2 * this.borderWidthAction), this.selbevelCamera.pixelHeight - (2 * this.borderWidthAction));
    }

    private void OnGUI()
    {
        if (!GUIProperties.ON_SCREEN)
            return;

        GUI.Label(this.borderRect, string.Empty, theGUI);

        if (activeBlink)
        {
            GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, alpha);
            GUI.Label(new Rect(this.borderWidthAction - 2, this.borderWidthAction - 2, this.selbevelCamera.pixelWidth - (2 * this.borderWidthAction) + 4, this.selbevelCamera.pixelHeight - (2 * this.borderWidthAction) + 4), string.Empty, borderHelper);
        }
    }

    private IEnumerator blink()
    {
        float TIME = 0.4f;
        while (true)
        {
            while (activeBlink)
            {
                // The exact comparisons work because Mathf.Lerp clamps its t, so once time passes
                // zero alpha lands on exactly 1 or 0. Each fade lasts 0.4 seconds, and a fade that
                // has started finishes even if activeBlink turns off.
                if (alpha == 0f)
                {
                    float time = TIME;
                    float originalTime = time;
                    while (time > 0f)
                    {
                        time -= Time.deltaTime;
                        alpha = Mathf.Lerp(1, 0, time / originalTime);

                        yield return 0;
                    }
                }
                else if (alpha == 1f)
                {
                    float time = TIME;
                    float originalTime = time;
                    while (time > 0f)
                    {
                        time -= Time.deltaTime;
                        alpha = Mathf.Lerp(0, 1, time / originalTime);

                        yield return 0;
                    }
                }
                yield return 0;
            }
            // While blinking is off the flag is rechecked only every 2 seconds, so a blink can
            // start up to 2 seconds late.
            yield return new WaitForSeconds(2f);
        }
    }
}
