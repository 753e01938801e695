/*
 * Draws a border label at borderRect and, while activeBlink is set, a helper frame faded by the
 * alpha that the blink coroutine, started in Start, swings between 0 and 1 in 0.4 s steps. Nothing
 * draws while GUIProperties.ON_SCREEN is false.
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
    private float alpha = 0.0f;

    public Rect borderRect;

	// Use this for initialization
	void Start ()
    {
        selbevelCamera = Camera.mainCamera;

        borderActionCons = SelbevelCamera.borderActionCons - 5;

        StartCoroutine(blink());
	}

    void OnGUI()
    {
        if (!GUIProperties.ON_SCREEN) // when given the word to close the "sight"...
            return;

        GUI.Label(borderRect, "", theGUI);

        if (activeBlink)
        {
            Color guiColor = GUI.color;
            guiColor = new Color(guiColor.r, GUI.color.g, GUI.color.b, alpha);
            GUI.color = guiColor;
            {
                // The frame is inset by borderWidthAction per side, then grown 2 px each way: 20
                // on a 1024 x 768 camera gives (18, 18, 988, 732).
                Rect helperRect = new Rect(borderWidthAction - 2, borderWidthAction - 2, selbevelCamera.pixelWidth - 2 * borderWidthAction + 4, selbevelCamera.pixelHeight - 2 * borderWidthAction + 4);

                GUI.Label(helperRect, "", borderHelper);
            }
        }
        
    }

    private IEnumerator blink()
    {
        while (true)
        {
            float duration = 0.4f;
            while (activeBlink) // fade openning
            {
                // Exact 0 and 1 tests work because Mathf.Lerp clamps t, so each fade ends exactly
                // at 1 (fade-in) or 0 (fade-out).
                if (alpha == 0f)
                {
                    for (float ft = duration; ft > 0f; )
                    {
                        ft -= Time.deltaTime;
                        alpha = Mathf.Lerp(1f, 0f, ft / duration);
                        yield return 0;
                    }
                }
                else if (alpha == 1f)
                {
                    for (float ft = duration; ft > 0f; )
                    {
                        ft -= Time.deltaTime;
                        alpha = Mathf.Lerp(0f, 1f, ft / duration);
                        yield return 0;
                    }
                }

                yield return 0;
            }

            // A fade already begun finishes even if activeBlink clears, and once the flag is off
            // it is rechecked only every 2 s.
            yield return new WaitForSeconds(2);
        }
    }
}
