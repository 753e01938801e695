/*
 * Draws an energy bar in screen space above this object while it is hovered, selected, or within
 * ten seconds of an energy change. Each frame Update projects the position to GUI coordinates,
 * copies BGProperties.lifePoints into energy, sets the bar's transparency with a ray toward the
 * camera, and rebuilds the two rectangles that OnGUI draws. A frame-by-frame coroutine compares
 * energy across frames and starts a ten-second display timer when it changes.
 */
using UnityEngine;
using System.Collections;

public class BACEnergyBar : MonoBehaviour {
    
 	BGProperties bgProperties;
 	public float energy;
 	public float maxEnergy;
 	
    public Texture2D eBarStatic;
    public Texture2D eBar;

    /// <summary>
    /// Frame size in base-resolution pixels; it is multiplied by reasonScr every frame.
    /// </summary>
    float eBarStaticWidth = 120;
    float eBarStaticHeight = 10;
 	
 	float neweBarStaticWidth;
 	float neweBarStaticHeight;
 	float neweBarStaticLeft;
 	float neweBarStaticTop;
 	
 	Rect eBarStaticRect;
 	
 	float neweBarWidth;
 	float neweBarHeight;
 	float neweBarLeft;
 	float neweBarTop;
 	
 	float alpha = 1.0f;
    /// <summary>
    /// True while alpha is 1; it lets CheckFrontOfCamera cast only the ray that could change the
    /// state.
    /// </summary>
    bool alphaChanged = true;
 	
 	Rect eBarRect;
 	
 	float distance;
 	LayerMask layerMask;

    float reasonScr;

 	Camera mainCamera;
 	Vector3 screenPosition;
    BGOnMouse bgOnMouse;
    BGSelection bgSelected;

    bool onMouse = false;
    bool selected = false;
    bool onDamaged = false;

    bool initialized = false;
 	
    // Use this for initialization
    void Start()
    {
        mainCamera = Camera.mainCamera;
        bgProperties = gameObject.GetComponent(typeof(BGProperties)) as BGProperties;
        bgOnMouse = gameObject.GetComponent(typeof(BGOnMouse)) as BGOnMouse;
        bgSelected = gameObject.GetComponent(typeof(BGSelection)) as BGSelection;

    }
    // Update is called once per frame
    void Update()
    {
        if(!initialized)
        {
            // The flag keeps this to a single watcher coroutine.
            StartCoroutine(OnDamagedCheck());
            initialized = true;
        }

        distance = Vector3.Distance(transform.position, mainCamera.transform.position);
        layerMask = 1 << LayerMask.NameToLayer("Navigation");

        screenPosition = mainCamera.WorldToScreenPoint(this.gameObject.transform.position);
        // WorldToScreenPoint measures y from the bottom, while GUI rectangles measure it from the
        // top.
        screenPosition = new Vector3(screenPosition.x, mainCamera.pixelHeight - screenPosition.y, screenPosition.z);

        // Scales the bar with screen height; e.g. a ratio of 1.5 gives a 180 by 15 frame.
        reasonScr = mainCamera.pixelHeight / GUIBaseResolution.HEIGHT;

        energy = bgProperties.lifePoints;

        onMouse = bgOnMouse.bgOnMouse;
        selected = bgSelected.bgSelected;

        CheckFrontOfCamera();

        UpdateOnScreenChanged();
    }

    void UpdateOnScreenChanged()
    {
        neweBarStaticWidth = eBarStaticWidth * reasonScr;
        neweBarStaticHeight = eBarStaticHeight * reasonScr;
        neweBarStaticLeft = screenPosition.x - neweBarStaticWidth / 2.0f;
        // The frame is centred on the projected x and its top sits 50 scaled pixels above the
        // projected point.
        neweBarStaticTop = screenPosition.y - 50.0f * reasonScr;

        eBarStaticRect = new Rect(neweBarStaticLeft, neweBarStaticTop, neweBarStaticWidth, neweBarStaticHeight);

        // The fill is inset 1 pixel on each side and its width follows the energy fraction; e.g.
        // at ratio 1, energy 50 of 100 gives (120 - 2) * 0.5 = 59 pixels. Energy above maxEnergy
        // draws past the frame.
        neweBarWidth = (neweBarStaticWidth - 2.0f) * (energy / maxEnergy);
        neweBarHeight = neweBarStaticHeight - 2.0f;
        neweBarLeft = neweBarStaticLeft + 1;
        neweBarTop = neweBarStaticTop + 1;

        eBarRect = new Rect(neweBarLeft, neweBarTop, neweBarWidth, neweBarHeight);
    }
    
    void OnGUI()
    {
        if(!GUIProperties.ON_SCREEN)
        {
            return;
        }
        
        // A z of zero or less means the object is behind the camera.
        if (screenPosition.z <= 0.0f)
        {
            return;
        }
        if(onMouse || selected || onDamaged)
        {
            // Depth 10 is lower than the 100 and 101 used by the marker scripts, so Unity draws
            // this bar on top of them.
            GUI.depth = 10;

            GUI.color = new Color(GUI.color.r,GUI.color.g,GUI.color.b,alpha);
    
    		GUI.DrawTexture(eBarStaticRect,eBarStatic,ScaleMode.StretchToFill);
    		GUI.DrawTexture(eBarRect,eBar,ScaleMode.StretchToFill);
        }
        
    }

    /// <summary>
    /// Dims the bar to 0.3 while a Navigation-layer collider lies between the object and the
    /// camera, and restores 1 when the line clears.
    /// </summary>
    void CheckFrontOfCamera()
    {
        if (!alphaChanged)
        {
            if (!Physics.Raycast(transform.position, (mainCamera.transform.position - transform.position).normalized, distance, layerMask))
            {
                alpha = 1.0f;
                alphaChanged = true;
            }
        }

        if (alphaChanged)
        {
            if (Physics.Raycast(transform.position, (mainCamera.transform.position - transform.position).normalized, distance, layerMask))
            {
                alpha = 0.3f;
                alphaChanged = false;
            }
        }
    }

    IEnumerator OnDamagedCheck()
    {
        while(true)
        {
            // Energy is sampled before a one-frame yield and compared after it, so any change
            // counts, a rise as well as a drop.
            float currentEnergy = energy;

            yield return 1;

            if (currentEnergy != energy && !onDamaged)
            {
                StartCoroutine(OnDamagedTimer());
                // While onDamaged is true no new timer starts, so further changes within the ten
                // seconds do not extend the display.
                onDamaged = true;
            }

        }
    }

    IEnumerator OnDamagedTimer()
    {
        yield return new WaitForSeconds(10);
        onDamaged = false;
    }

    
	
}
