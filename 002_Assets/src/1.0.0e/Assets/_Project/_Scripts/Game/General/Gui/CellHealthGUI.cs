/*
 * Draws one health bar, or for type 7 three stacked bars, placed from the right edge of the screen
 * and scaled by screen height, each with a shadowed caption read from the language XML. Update
 * reads percentages from the HealthProperties component on HealthGO and derives fill widths. It
 * then calls SetBar, ChangeFonts, UpdateOnScreenChanged, blinkController and CheckLanguage in that
 * order, and OnGUI only draws the rects and strings those steps leave in fields. The blink
 * coroutine started in Start animates alpha while blinkController keeps activeBlink on, and OnGUI
 * applies that alpha to the bar fill only. Nothing draws until something outside sets canSetBar so
 * that SetBar can pick a texture for type.
 */
using System.Collections;
using System.Globalization;
using System.Xml;
using UnityEngine;

public class CellHealthGUI : MonoBehaviour 
{
	/// <summary>
	/// Background texture stretched over every background box, behind the coloured fill.
	/// </summary>
	public Texture image;
	/// <summary>
	/// Fill texture chosen by SetBar; OnGUI draws nothing while it is null, and for type 7 it only
	/// gates drawing because the 7a, 7b and 7c textures are drawn directly.
	/// </summary>
	private Texture currentBar;
	public Texture missionBar1;
	public Texture missionBar2;
	public Texture missionBar3;
	public Texture missionBar4;
	public Texture missionBar5;
	public Texture missionBar6;
	public Texture missionBar7a;
	public Texture missionBar7b;
	public Texture missionBar7c;
	private float newLeftRedBkgr;
	private float newTopRedBkgr;
	private float newWidthRedBkgr;
	private float newHeightRedBkgr;
	private float newLeftRedBar;
	private float newTopRedBar;
	private float newWidthRedBar;
	private float newHeightRedBar;
	private Rect redBkgrRect;
	private Rect redBarRect;
	private Rect healthTextRect;
	private Rect redBarRect_alt;
	/// <summary>
	/// Filled width in pixels for healthPercent; the _alt width is the rest of the inner bar, so
	/// the two always add up to newWidthRedBar.
	/// </summary>
	private float widthRedBarDinamic;
	private float widthRedBarDinamic_alt;
	private float newLeftRedBkgr_7a;
	private float newTopRedBkgr_7a;
	private float newWidthRedBkgr_7a;
	private float newHeightRedBkgr_7a;
	private float newLeftRedBar_7a;
	private float newTopRedBar_7a;
	private float newWidthRedBar_7a;
	private float newHeightRedBar_7a;
	private Rect redBkgrRect_7a;
	private Rect redBarRect_7a;
	private Rect healthTextRect_7a;
	private float widthRedBarDinamic_7a;
	private float newLeftRedBkgr_7b;
	private float newTopRedBkgr_7b;
	private float newWidthRedBkgr_7b;
	private float newHeightRedBkgr_7b;
	private float newLeftRedBar_7b;
	private float newTopRedBar_7b;
	private float newWidthRedBar_7b;
	private float newHeightRedBar_7b;
	private Rect redBkgrRect_7b;
	private Rect redBarRect_7b;
	private Rect redBarRect_7b_alt;
	private Rect healthTextRect_7b;
	private float widthRedBarDinamic_7b;
	private float widthRedBarDinamic_7b_alt;
	private float newLeftRedBkgr_7c;
	private float newTopRedBkgr_7c;
	private float newWidthRedBkgr_7c;
	private float newHeightRedBkgr_7c;
	private float newLeftRedBar_7c;
	private float newTopRedBar_7c;
	private float newWidthRedBar_7c;
	private float newHeightRedBar_7c;
	private Rect redBkgrRect_7c;
	private Rect redBarRect_7c;
	private Rect healthTextRect_7c;
	private float widthRedBarDinamic_7c;
	private HealthProperties healthProperties;
	private Camera mainCamera;
	private AllFontsToGame allFontsToGame;
	private bool screenChanged;
	private float lastScreenSize;
	private float screenHeight;
	private float screenWidth;
	private Font currentFont;
	private bool activeBlink;
	public bool fastBlink;
	/// <summary>
	/// Opacity written by the blink coroutine, swinging between exactly 0 and 1.
	/// </summary>
	private float alpha;
	private SelbevelLanguage currentLanguage;
	private bool langLoaded;
	private XmlNode infoNode;
	private string xmlTree;
	/// <summary>
	/// Current camera height divided by GUIBaseResolution.HEIGHT; every base-unit position and size
	/// is multiplied by it.
	/// </summary>
	private float reasonScr;
	/// <summary>
	/// Picks texture, caption and layout: 1 to 6 draw one bar, with 3 drawn as the lost part, and 7
	/// draws three bars.
	/// </summary>
	public int type;
	/// <summary>
	/// Raised from outside to ask for a one-shot texture pick; SetBar clears it again.
	/// </summary>
	public bool canSetBar;
	private bool barSetted;
	private GUIStyle healthTextStyle = new GUIStyle();
	private GUIStyle healthTextStyle_alt = new GUIStyle();
	/// <summary>
	/// Base-unit offsets measured back from the right edge of the screen; the _7a and _7c sets sit
	/// 18 units above and below the middle bar.
	/// </summary>
	private float leftRedBkgr = PanelRightGUI.panelRight + 210;
	private float topRedBkgr = PanelRightGUI.panelTop + 29;
	private float widthRedBkgr = 180;
	private float heightRedBkgr = 13;
	private float leftRedBkgr_7a = PanelRightGUI.panelRight + 210;
	private float topRedBkgr_7a = PanelRightGUI.panelTop + 29 - 18;
	private float widthRedBkgr_7a = 180;
	private float heightRedBkgr_7a = 13;
	private float leftRedBkgr_7b = PanelRightGUI.panelRight + 210;
	private float topRedBkgr_7b = PanelRightGUI.panelTop + 29;
	private float widthRedBkgr_7b = 180;
	private float heightRedBkgr_7b = 13;
	private float leftRedBkgr_7c = PanelRightGUI.panelRight + 210;
	private float topRedBkgr_7c = PanelRightGUI.panelTop + 29 + 18;
	private float widthRedBkgr_7c = 180;
	private float heightRedBkgr_7c = 13;
	/// <summary>
	/// Captions hold a single space until ActualiceData fills them from the language file.
	/// </summary>
	private string health = " ";
	private string health7a = " ";
	private string health7b = " ";
	private string health7c = " ";
	
	//-----
	
	void Start () 
	{
		mainCamera = Camera.mainCamera;
		// HealthGO and AllFonts must exist with these components when this starts, since Update
		// uses both references without checks.
		healthProperties = GameObject.Find("HealthGO").GetComponent(typeof(HealthProperties)) as HealthProperties;
		allFontsToGame = GameObject.Find("AllFonts").GetComponent(typeof(AllFontsToGame)) as AllFontsToGame;
		
		healthTextStyle.wordWrap = true;
		healthTextStyle.clipping = TextClipping.Overflow;
		healthTextStyle.normal.textColor = Color.white;
		healthTextStyle.alignment = TextAnchor.LowerLeft;
		
		// Black copy of the caption style, drawn under the white one as a shadow.
		healthTextStyle_alt.wordWrap = true;
		healthTextStyle_alt.clipping = TextClipping.Overflow;
		healthTextStyle_alt.normal.textColor = Color.black;
		healthTextStyle_alt.alignment = TextAnchor.LowerLeft;
		
		xmlTree = "selbevel_language/info_common_game/cell_properties";
		StartCoroutine(blink());
	}
	
	//-----
	
	void Update () 
	{
		reasonScr = mainCamera.pixelHeight / GUIBaseResolution.HEIGHT;
		screenHeight = mainCamera.pixelHeight;
		screenWidth = mainCamera.pixelWidth;
		
		// newWidthRedBar is set later in this frame by UpdateOnScreenChanged, so these widths use
		// the previous frame's layout and are 0 on the first frame; e.g. inner width 178 at 40%
		// gives 71.2 filled and 106.8 for _alt.
		widthRedBarDinamic = healthProperties.healthPercent * newWidthRedBar / 100;
		widthRedBarDinamic_alt = newWidthRedBar - widthRedBarDinamic;
		widthRedBarDinamic_7a = healthProperties.reticuleIntegrityPercent * newWidthRedBar / 100;
		widthRedBarDinamic_7b = healthProperties.toxinaResistencePercent * newWidthRedBar / 100;
		widthRedBarDinamic_7b_alt = newWidthRedBar - widthRedBarDinamic_7b;
		widthRedBarDinamic_7c = healthProperties.adnIntegrityPercent * newWidthRedBar / 100;
		
		// Order matters: ChangeFonts reads screenHeight and screenWidth set above, and
		// UpdateOnScreenChanged builds rects from the widths computed above.
		SetBar();
		ChangeFonts();
		UpdateOnScreenChanged();
		blinkController();
		CheckLanguage();
	}
	
	//-----
	
	void SetBar()
	{
		// Picks once per request; a type outside 1 to 7 leaves currentBar unchanged but still
		// marks the bar as set.
		if (!canSetBar) return;
		
		switch (type)
		{
			case 1: currentBar = missionBar1; break;
			case 2: currentBar = missionBar2; break;
			case 3: currentBar = missionBar3; break;
			case 4: currentBar = missionBar4; break;
			case 5: currentBar = missionBar5; break;
			case 6: currentBar = missionBar6; break;
			case 7: currentBar = missionBar7a; break;
		}
		barSetted = true;
		canSetBar = false;
	}
	
	//-----
	
	void UpdateOnScreenChanged()
	{
		newTopRedBkgr = topRedBkgr * reasonScr;
		newWidthRedBkgr = widthRedBkgr * reasonScr;
		// Left x counts back from the right edge: with reasonScr 1.5 the width 180 becomes 270,
		// and the box's right side sits leftRedBkgr times 1.5 pixels from the screen's right edge.
		newLeftRedBkgr = mainCamera.pixelWidth - (leftRedBkgr * reasonScr + newWidthRedBkgr);
		newHeightRedBkgr = heightRedBkgr * reasonScr;
		redBkgrRect = new Rect(newLeftRedBkgr, newTopRedBkgr, newWidthRedBkgr, newHeightRedBkgr);
		
		// The inner bar is inset by 1 pixel on every side of the background, so it is 2 pixels
		// narrower and shorter.
		newTopRedBar = newTopRedBkgr + 1;
		newWidthRedBar = newWidthRedBkgr - 2;
		newLeftRedBar = newLeftRedBkgr + 1;
		newHeightRedBar = newHeightRedBkgr - 2;
		redBarRect = new Rect(newLeftRedBar, newTopRedBar, widthRedBarDinamic, newHeightRedBar);
		// Its x works out to newLeftRedBar plus widthRedBarDinamic, so this rect covers the lost
		// part anchored at the right; with 178 inner width at 40% it starts 71.2 in and is 106.8
		// wide.
		redBarRect_alt = new Rect(
			                   newLeftRedBar + (newWidthRedBar - widthRedBarDinamic_alt),
			                   newTopRedBar,
			                   widthRedBarDinamic_alt,
			                   newHeightRedBar);
		healthTextRect = new Rect(newLeftRedBar + 1, newTopRedBar, newWidthRedBar, newHeightRedBar);
		
		newTopRedBkgr_7a = topRedBkgr_7a * reasonScr;
		newWidthRedBkgr_7a = widthRedBkgr_7a * reasonScr;
		newLeftRedBkgr_7a = mainCamera.pixelWidth - (leftRedBkgr_7a * reasonScr + newWidthRedBkgr_7a);
		newHeightRedBkgr_7a = heightRedBkgr_7a * reasonScr;
		redBkgrRect_7a = new Rect(newLeftRedBkgr_7a, newTopRedBkgr_7a, newWidthRedBkgr_7a, newHeightRedBkgr_7a);
		
		newTopRedBar_7a = newTopRedBkgr_7a + 1;
		newWidthRedBar_7a = newWidthRedBkgr_7a - 2;
		newLeftRedBar_7a = newLeftRedBkgr_7a + 1;
		newHeightRedBar_7a = newHeightRedBkgr_7a - 2;
		redBarRect_7a = new Rect(newLeftRedBar_7a, newTopRedBar_7a, widthRedBarDinamic_7a, newHeightRedBar_7a);
		// Captions of the three-bar layout sit 1 pixel above their inner bar.
		healthTextRect_7a = new Rect(newLeftRedBar_7a, newTopRedBar_7a - 1, newWidthRedBar_7a, newHeightRedBar_7a);
		
		newTopRedBkgr_7b = topRedBkgr_7b * reasonScr;
		newWidthRedBkgr_7b = widthRedBkgr_7b * reasonScr;
		newLeftRedBkgr_7b = mainCamera.pixelWidth - (leftRedBkgr_7b * reasonScr + newWidthRedBkgr_7b);
		newHeightRedBkgr_7b = heightRedBkgr_7b * reasonScr;
		redBkgrRect_7b = new Rect(newLeftRedBkgr_7b, newTopRedBkgr_7b, newWidthRedBkgr_7b, newHeightRedBkgr_7b);
		
		newTopRedBar_7b = newTopRedBkgr_7b + 1;
		newWidthRedBar_7b = newWidthRedBkgr_7b - 2;
		newLeftRedBar_7b = newLeftRedBkgr_7b + 1;
		newHeightRedBar_7b = newHeightRedBkgr_7b - 2;
		redBarRect_7b = new Rect(newLeftRedBar_7b, newTopRedBar_7b, widthRedBarDinamic_7b, newHeightRedBar_7b);
		// Same right-anchored remainder as redBarRect_alt, built from the toxina percentage.
		redBarRect_7b_alt = new Rect(
			                   redBarRect_7b.xMin + (newWidthRedBar_7b - widthRedBarDinamic_7b_alt),
			                   newTopRedBar_7b,
			                   widthRedBarDinamic_7b_alt,
			                   newHeightRedBar_7b);
		healthTextRect_7b = new Rect(newLeftRedBar_7b, newTopRedBar_7b - 1, newWidthRedBar_7b, newHeightRedBar_7b);
		
		newTopRedBkgr_7c = topRedBkgr_7c * reasonScr;
		newWidthRedBkgr_7c = widthRedBkgr_7c * reasonScr;
		newLeftRedBkgr_7c = mainCamera.pixelWidth - (leftRedBkgr_7c * reasonScr + newWidthRedBkgr_7c);
		newHeightRedBkgr_7c = heightRedBkgr_7c * reasonScr;
		redBkgrRect_7c = new Rect(newLeftRedBkgr_7c, newTopRedBkgr_7c, newWidthRedBkgr_7c, newHeightRedBkgr_7c);
		
		newTopRedBar_7c = newTopRedBkgr_7c + 1;
		newWidthRedBar_7c = newWidthRedBkgr_7c - 2;
		newLeftRedBar_7c = newLeftRedBkgr_7c + 1;
		newHeightRedBar_7c = newHeightRedBkgr_7c - 2;
		redBarRect_7c = new Rect(newLeftRedBar_7c, newTopRedBar_7c, widthRedBarDinamic_7c, newHeightRedBar_7c);
		healthTextRect_7c = new Rect(newLeftRedBar_7c, newTopRedBar_7c - 1, newWidthRedBar_7c, newHeightRedBar_7c);
	}
	
	//-----
	
	void OnGUI ()
	{
		// Skips drawing while the GUI is hidden globally or before SetBar has run with a texture.
		if (!GUIProperties.ON_SCREEN || currentBar == null || !barSetted) return;
		GUI.depth = 0;
		
		if (type == 3)
		{
			GUI.DrawTexture (redBkgrRect, image, ScaleMode.StretchToFill);
			// Blink alpha applies only to the fill; colour goes back to opaque before the
			// captions.
			if (activeBlink) GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, alpha);
			GUI.DrawTexture (redBarRect_alt, currentBar, ScaleMode.StretchToFill);
			
			GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, 1);
			// Shadow first so the white caption is drawn over it.
			DrawShadowLabel(healthTextRect, health);
			GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, 1);
			GUI.Label(healthTextRect, health.ToUpper(), healthTextStyle);
		}
		else if (type == 7)
		{
			GUI.DrawTexture (redBkgrRect_7a, image, ScaleMode.StretchToFill);
			GUI.DrawTexture (redBkgrRect_7b, image, ScaleMode.StretchToFill);
			GUI.DrawTexture (redBkgrRect_7c, image, ScaleMode.StretchToFill);
			if (activeBlink) GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, alpha);
			// 7a and 7c show the filled part while 7b shows the remainder, as type 3 does.
			GUI.DrawTexture (redBarRect_7a, missionBar7a, ScaleMode.StretchToFill);
			GUI.DrawTexture (redBarRect_7b_alt, missionBar7b, ScaleMode.StretchToFill);
			GUI.DrawTexture (redBarRect_7c, missionBar7c, ScaleMode.StretchToFill);
			
			GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, 1);
			DrawShadowLabel(healthTextRect_7a, health7a);
			DrawShadowLabel(healthTextRect_7b, health7b);
			DrawShadowLabel(healthTextRect_7c, health7c);
			GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, 1);
			GUI.Label(healthTextRect_7a, health7a.ToUpper(), healthTextStyle);
			GUI.Label(healthTextRect_7b, health7b.ToUpper(), healthTextStyle);
			GUI.Label(healthTextRect_7c, health7c.ToUpper(), healthTextStyle);
		}
		else
		{
			GUI.DrawTexture (redBkgrRect, image, ScaleMode.StretchToFill);
			if (activeBlink) GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, alpha);
			GUI.DrawTexture (redBarRect, currentBar, ScaleMode.StretchToFill);
			
			GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, 1);
			DrawShadowLabel(healthTextRect, health);
			GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, 1);
			GUI.Label(healthTextRect, health.ToUpper(), healthTextStyle);
		}
	}
	
	//-----
	
	void DrawShadowLabel(Rect textRect, string text)
	{
		// Black copy placed 1 pixel right of and 1 pixel above the caption rect.
		GUI.Label(new Rect(
			                   textRect.xMin + 1,
			                   textRect.yMin - 1,
			                   textRect.width,
			                   textRect.height), text.ToUpper(), healthTextStyle_alt);
	}
	
	//-----
	
	void CheckLanguage()
	{
		// The first call only records the language; the next loads captions, and later calls
		// reload whenever SelbevelLanguages.currentLang differs from the recorded one. Loading
		// waits while currentLang equals the default value.
		if (currentLanguage == default(SelbevelLanguage)) currentLanguage = SelbevelLanguages.currentLang;
		else if (!langLoaded)
		{
			ActualiceData();
			langLoaded = true;
		}
		
		if (langLoaded && currentLanguage != SelbevelLanguages.currentLang)
		{
			ActualiceData();
			currentLanguage = SelbevelLanguages.currentLang;
		}
	}
	
	//-----
	
	public void ActualiceData()
	{
		// Public so captions can be reloaded from outside; type 1 gets a blank caption, types 2 to
		// 6 read bar[1] to bar[5], since XPath counts from 1, and type 7 reads three bar7 entries.
		// Other types leave captions unchanged.
		infoNode = SelbevelLanguages.lang_current.SelectSingleNode(xmlTree);
		
		switch (type)
		{
			case 1: health = " "; break;
			case 2: health = ReadLang("bar[1]/lang"); break;
			case 3: health = ReadLang("bar[2]/lang"); break;
			case 4: health = ReadLang("bar[3]/lang"); break;
			case 5: health = ReadLang("bar[4]/lang"); break;
			case 6: health = ReadLang("bar[5]/lang"); break;
			case 7:
				health7a = ReadLang("bar7[1]/lang");
				health7b = ReadLang("bar7[2]/lang");
				health7c = ReadLang("bar7[3]/lang");
				break;
		}
	}
	
	//-----
	
	string ReadLang(string path)
	{
		// Each path must exist under infoNode, because SelectSingleNode returns null for a missing
		// node and this line then throws.
		return infoNode.SelectSingleNode(path).InnerText.ToString(CultureInfo.InvariantCulture);
	}
	
	//-----
	
	void ChangeFonts()
	{
		// Runs only when camera height changed since the last call; the first call always runs
		// because lastScreenSize starts at 0.
		screenChanged = mainCamera.pixelHeight != lastScreenSize;
		lastScreenSize = mainCamera.pixelHeight;
		if (!screenChanged) return;
		
		Font[] arial = allFontsToGame.arial;
		Font font = healthTextStyle.font;
		
		// Below 480 no branch matches, so currentFont keeps its previous value, null on the first
		// run, and that value is still assigned to both styles.
		if (screenHeight >= 480 && screenHeight < 576 && font != arial[0]) currentFont = arial[0];
		else if (screenHeight >= 576 && screenHeight < 600 && font != arial[0]) currentFont = arial[0];
		else if (screenHeight >= 600 && screenHeight < 720 && font != arial[1]) currentFont = arial[1];
		else if (screenHeight >= 720 && screenHeight < 768 && font != arial[3]) currentFont = arial[2];
		else if (screenHeight >= 768 && screenHeight < 800 && font != arial[4])
		{
			if (screenWidth == 1024) currentFont = arial[3];
			else currentFont = arial[3];
		}
		else if (screenHeight >= 768 && screenHeight < 800 && font != arial[6]) currentFont = arial[4];
		else if (screenHeight >= 800 && screenHeight < 864 && font != arial[7]) currentFont = arial[5];
		else if (screenHeight >= 864 && screenHeight < 900 && font != arial[8]) currentFont = arial[6];
		else if (screenHeight >= 900 && screenHeight < 960 && font != arial[8]) currentFont = arial[6];
		else if (screenHeight >= 960 && screenHeight < 1024 && font != arial[9]) currentFont = arial[7];
		else if (screenHeight >= 1024 && font != arial[10]) currentFont = arial[8];
		
		// The shadow style gets the same font so it lines up with the white caption.
		healthTextStyle.font = currentFont;
		healthTextStyle_alt.font = currentFont;
	}
	
	//-----
	
	void blinkController()
	{
		// In special-health mode the flags are left as they are here.
		if (healthProperties.specialHealth) return;
		
		// Blinks at or below 30% and blinks fast at or below 10%; each flag changes only when its
		// threshold is crossed.
		if (healthProperties.healthPercent <= 30 && !activeBlink) activeBlink = true;
		else if (healthProperties.healthPercent > 30 && activeBlink) activeBlink = false;

		if (healthProperties.healthPercent <= 10 && !fastBlink) fastBlink = true;
		else if (healthProperties.healthPercent > 10 && fastBlink) fastBlink = false;
	}
	
	//-----
	
	private IEnumerator blink()
	{
		// Each pass fades alpha from 0 to 1 or from 1 to 0 over 0.5 s, or 0.1 s when fastBlink is
		// set.
		float TIME = 1;
		while (true)
		{
			while (activeBlink)
			{
				TIME = fastBlink ? 0.1f : 0.5f;
				float time;
				float originalTime;
				if (alpha == 0)
				{
					time = TIME;
					originalTime = time;
					while (time > 0)
					{
						time -= Time.deltaTime;
						// Lerp clamps t, so once time drops below 0 alpha lands exactly on 1 here,
						// or on 0 below, and the equality checks pick the next direction; e.g.
						// TIME 0.5 after 0.2 s gives t 0.6 and alpha 0.4.
						alpha = Mathf.Lerp(1, 0, time / originalTime);
						yield return 0;
					}
				}
				else if (alpha == 1)
				{
					time = TIME;
					originalTime = time;
					while (time > 0)
					{
						time -= Time.deltaTime;
						alpha = Mathf.Lerp(0, 1, time / originalTime);
						yield return 0;
					}
				}
				yield return 0;
			}
			// A fade in progress finishes even if activeBlink turns off; while it is off the loop
			// waits 2 s between checks, so blinking may start up to 2 s after the threshold is
			// crossed.
			yield return new WaitForSeconds(2f);
		}
	}
}
