/*
 * Draws one bar on the right panel, or three for type 7. Each bar is a background texture, a fill
 * texture and a shadowed white caption. Each Update reads percentages from the HealthProperties
 * component on "HealthGO" and turns them into fill widths. It then, in order, picks the bar
 * texture once, swaps fonts when the height changes, calls UpdateOnScreenChanged, updates the
 * blink flags and refreshes captions when the language changes. The blink coroutine started in
 * Start fades alpha in and out, and OnGUI applies that alpha only to the fill textures. Nothing is
 * drawn until SetBar has run with a non-null texture for the chosen type.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Xml;

public partial class CellHealthGUI : MonoBehaviour {
	
	public Texture image,
				  missionBar1,
				  missionBar2,
				  missionBar3,
				  missionBar4,
				  missionBar5,
				  missionBar6,
				  missionBar7a,
				  missionBar7b,
				  missionBar7c;
	private Texture currentBar;
	
	/// <summary>
	/// Base-layout placement measured from the right panel's origin. The three mission 7 rows share
	/// left, width and height, and sit 18 units above, level with and below the single bar's top of
	/// panelTop + 29.
	/// </summary>
	private float leftRedBkgr = PanelRightGUI.panelRight + 210,
				  topRedBkgr = PanelRightGUI.panelTop + 29,
				  widthRedBkgr = 180,
				  heightRedBkgr = 13,
				  newLeftRedBkgr,
				  newTopRedBkgr,
				  newWidthRedBkgr,
				  newHeightRedBkgr,
			
				  leftRedBkgr_7a = PanelRightGUI.panelRight + 210,
				  topRedBkgr_7a = PanelRightGUI.panelTop + 29-18,
				  widthRedBkgr_7a = 180,
				  heightRedBkgr_7a = 13,
				  newLeftRedBkgr_7a,
				  newTopRedBkgr_7a,
				  newWidthRedBkgr_7a,
				  newHeightRedBkgr_7a,
					 	  
				  leftRedBkgr_7b = PanelRightGUI.panelRight + 210,
				  topRedBkgr_7b = PanelRightGUI.panelTop + 29,
				  widthRedBkgr_7b = 180,
				  heightRedBkgr_7b = 13,
				  newLeftRedBkgr_7b,
			      newTopRedBkgr_7b,
			      newWidthRedBkgr_7b,
			      newHeightRedBkgr_7b,
			
			      leftRedBkgr_7c = PanelRightGUI.panelRight + 210,
				  topRedBkgr_7c = PanelRightGUI.panelTop + 29+18,
				  widthRedBkgr_7c = 180,
				  heightRedBkgr_7c = 13,
				  newLeftRedBkgr_7c,
			      newTopRedBkgr_7c,
			      newWidthRedBkgr_7c,
			      newHeightRedBkgr_7c;
	
	private float	newLeftRedBar,
					newTopRedBar,
					newWidthRedBar,
					newHeightRedBar,
					
					newLeftRedBar_7a,
					newTopRedBar_7a,
					newWidthRedBar_7a,
					newHeightRedBar_7a,
					
					newLeftRedBar_7b,
					newTopRedBar_7b,
					newWidthRedBar_7b,
					newHeightRedBar_7b,
					
					newLeftRedBar_7c,
					newTopRedBar_7c,
					newWidthRedBar_7c,
					newHeightRedBar_7c;
	
	private Rect redBkgrRect, 
				 redBarRect,
				 healthTextRect,
				 
				 redBarRect_alt;
	/// <summary>
	/// Recomputed every Update from the HealthProperties percentages, so these fills follow health
	/// changes frame by frame.
	/// </summary>
	private float widthRedBarDinamic,
				  widthRedBarDinamic_alt;
	
	private Rect redBkgrRect_7a, 
				 redBarRect_7a,
				 healthTextRect_7a;
	private float widthRedBarDinamic_7a;
	
	private Rect redBkgrRect_7b, 
				 redBarRect_7b,
				 healthTextRect_7b,
				 
				 redBarRect_7b_alt;
	private float widthRedBarDinamic_7b,
				  widthRedBarDinamic_7b_alt;
	
	private Rect redBkgrRect_7c, 
				 redBarRect_7c,
				 healthTextRect_7c;
	private float widthRedBarDinamic_7c;
	
	/// <summary>
	/// Two styles for one caption. The black alt style is drawn first, shifted one pixel right and
	/// up, then the white style over it, giving a drop shadow. ChangeFonts keeps both on the same
	/// font.
	/// </summary>
	private GUIStyle healthTextStyle = new GUIStyle(),
					  healthTextStyle_alt = new GUIStyle();
	
	private HealthProperties healthProperties;
	private Camera mainCamera;
	private AllFontsToGame allFontsToGame;
	private bool screenChanged;
	private float lastScreenSize,
				  screenHeight,
				  screenWidth;
	private Font currentFont;
	
	/// <summary>
	/// Captions start as a single space and are replaced by ActualiceData once a language is known;
	/// type 1 keeps a blank caption.
	/// </summary>
	private string health = " ",
				   health7a = " ",
				   health7b = " ",
				   health7c = " ";
	
	/// <summary>
	/// Blink state is split three ways: blinkController sets the flags, the blink coroutine
	/// animates alpha, and OnGUI applies alpha.
	/// </summary>
	private bool activeBlink;
	public bool fastBlink;
	private float alpha;
	//---------------------
	// LANGUAGE
	//---------------------
	private SelbevelLanguage currentLanguage;
	private bool langLoaded;
	private XmlNode infoNode;
	private string xmlTree;
	//---------------------
	// WIDESCREEN
	//---------------------
	private float reasonScr;
	
	// TYPE OF BAR
	public int type;
	
	/// <summary>
	/// Setting canSetBar requests one pass of SetBar, which clears it again; barSetted then stays
	/// true and gates all drawing.
	/// </summary>
	public bool canSetBar;
	private bool barSetted;
	
	
	void Start(){
		
		mainCamera = Camera.mainCamera;
		healthProperties = GameObject.Find("HealthGO").GetComponent(typeof(HealthProperties)) as HealthProperties;
		allFontsToGame = GameObject.Find("AllFonts").GetComponent(typeof(AllFontsToGame)) as AllFontsToGame;
		
		// HEALTH TEXT STYLE //
		healthTextStyle.wordWrap = true;
		healthTextStyle.clipping = TextClipping.Overflow;
		healthTextStyle.normal.textColor = Color.white;
		healthTextStyle.alignment = TextAnchor.LowerLeft;
		// HEALTH TEXT STYLE ALT //
		healthTextStyle_alt.wordWrap = true;
		healthTextStyle_alt.clipping = TextClipping.Overflow;
		healthTextStyle_alt.normal.textColor = Color.black;
		healthTextStyle_alt.alignment = TextAnchor.LowerLeft;
		
		//---------------------
		// LANGUAGE
		//---------------------
		xmlTree = "selbevel_language/info_common_game/cell_properties";
		//------------------
		StartCoroutine(blink());
	}
	
	void Update(){
		//---------------------
		// WIDESCREEN
		//---------------------
		reasonScr = 
			mainCamera.pixelHeight/GUIBaseResolution.HEIGHT;
		//------------------
		screenHeight = mainCamera.pixelHeight;
		// ChangeFonts reads screenHeight and screenWidth later in this same frame, so they must be
		// refreshed before it runs.
		screenWidth = mainCamera.pixelWidth;
		//--------//
		widthRedBarDinamic = 
			(healthProperties.healthPercent*newWidthRedBar)/100;
		// The alt width is the unfilled remainder. At healthPercent 40 and newWidthRedBar 180 the
		// fill is 40*180/100 = 72 and this is 108.
		widthRedBarDinamic_alt = 
			newWidthRedBar - widthRedBarDinamic;
		//--------//
		widthRedBarDinamic_7a = 
			(healthProperties.reticuleIntegrityPercent*newWidthRedBar)/100;
		//--------//
		widthRedBarDinamic_7b = 
			(healthProperties.toxinaResistencePercent*newWidthRedBar)/100;
		// Same remainder for the middle mission 7 row. Like the other mission 7 fills, it is
		// measured against newWidthRedBar rather than a row-specific width.
		widthRedBarDinamic_7b_alt = 
			newWidthRedBar - widthRedBarDinamic_7b;
		//--------//
		widthRedBarDinamic_7c = 
			(healthProperties.adnIntegrityPercent*newWidthRedBar)/100;
		
		SetBar();
		ChangeFonts();
		UpdateOnScreenChanged();
		blinkController();
		CheckLanguage();
	}
	
	/// <summary>
	/// Runs only when canSetBar is set, then clears it. A type outside 1 to 7 leaves currentBar as
	/// it was but still sets barSetted, so OnGUI draws only if a texture was assigned before. For
	/// type 7, currentBar matters only for OnGUI's null check, since that branch draws
	/// missionBar7a, 7b and 7c directly.
	/// </summary>
	void SetBar(){
		if(canSetBar){
			if(type == 1){
				currentBar = missionBar1;
			}
			else if(type == 2){
				currentBar = missionBar2;
			}
			else if(type == 3){
				currentBar = missionBar3;
			}
			else if(type == 4){
				currentBar = missionBar4;
			}
			else if(type == 5){
				currentBar = missionBar5;
			}
			else if(type == 6){
				currentBar = missionBar6;
			}
			else if(type == 7){
				currentBar = missionBar7a;
			}
			barSetted = true;
			canSetBar = false;
		}
	}
	
	/// <summary>
	/// Each branch draws backgrounds at full opacity, then fills with the blink alpha. It resets
	/// alpha to 1 before the captions, so text never fades.
	/// </summary>
	void OnGUI(){
		if(GUIProperties.ON_SCREEN && currentBar != null &&
			barSetted){
			GUI.depth = 0;
			
			// Type 3 fills redBarRect_alt instead of redBarRect; types 1, 2, 4, 5 and 6 share the
			// final else branch.
			if(type==3){
				GUI.DrawTexture(redBkgrRect,image,ScaleMode.StretchToFill);
				
				if(activeBlink){
					GUI.color = 
						new Color(GUI.color.r, GUI.color.g, GUI.color.b, alpha);
				}
				
				GUI.DrawTexture(redBarRect_alt,currentBar,ScaleMode.StretchToFill);

				GUI.color = 
					new Color(GUI.color.r, GUI.color.g, GUI.color.b, 1);
				// Shadow copy of the caption, one pixel right and one up, in the black alt style;
				// the white label drawn after it lands on top.
				Rect texWorldLabelR = 
					new Rect(healthTextRect.xMin+1,
							 healthTextRect.yMin-1,
							 healthTextRect.width,
							 healthTextRect.height);
				GUI.Label(texWorldLabelR,
						  health.ToUpper(),
						  healthTextStyle_alt);
				
				GUI.color = 
					new Color(GUI.color.r, GUI.color.g, GUI.color.b, 1);
				GUI.Label(healthTextRect,
						  health.ToUpper(),
						  healthTextStyle);
			}
			//---------------------
			// MISSION BAR 7
			//---------------------
			else if(type==7){
				GUI.DrawTexture(redBkgrRect_7a,image,ScaleMode.StretchToFill);
				GUI.DrawTexture(redBkgrRect_7b,image,ScaleMode.StretchToFill);
				GUI.DrawTexture(redBkgrRect_7c,image,ScaleMode.StretchToFill);
				
				if(activeBlink){
					GUI.color = 
						new Color(GUI.color.r, GUI.color.g, GUI.color.b, alpha);
				}
				
				// Only the middle row fills its alt rect; the top and bottom rows use their plain
				// rects.
				GUI.DrawTexture(redBarRect_7a,missionBar7a,ScaleMode.StretchToFill);
				GUI.DrawTexture(redBarRect_7b_alt,missionBar7b,ScaleMode.StretchToFill);
				GUI.DrawTexture(redBarRect_7c,missionBar7c,ScaleMode.StretchToFill);
				
				GUI.color = 
					new Color(GUI.color.r, GUI.color.g, GUI.color.b, 1);
				Rect texWorldLabelR_7a = 
					new Rect(healthTextRect_7a.xMin+1,
							 healthTextRect_7a.yMin-1,
							 healthTextRect_7a.width,
							 healthTextRect_7a.height);
				GUI.Label(texWorldLabelR_7a,
						  health7a.ToUpper(),
						  healthTextStyle_alt);
				
				Rect texWorldLabelR_7b = 
					new Rect(healthTextRect_7b.xMin+1,
							 healthTextRect_7b.yMin-1,
							 healthTextRect_7b.width,
							 healthTextRect_7b.height);
				GUI.Label(texWorldLabelR_7b,
						  health7b.ToUpper(),
						  healthTextStyle_alt);
					
				Rect texWorldLabelR_7c = 
					new Rect(healthTextRect_7c.xMin+1,
							 healthTextRect_7c.yMin-1,
							 healthTextRect_7c.width,
							 healthTextRect_7c.height);
				GUI.Label(texWorldLabelR_7c,
						  health7c.ToUpper(),
						  healthTextStyle_alt);
				
				GUI.color = 
					new Color(GUI.color.r, GUI.color.g, GUI.color.b, 1);
				GUI.Label(healthTextRect_7a,
						  health7a.ToUpper(),
						  healthTextStyle);
				GUI.Label(healthTextRect_7b,
						  health7b.ToUpper(),
						  healthTextStyle);
				GUI.Label(healthTextRect_7c,
						  health7c.ToUpper(),
						  healthTextStyle);
			}
			//---------------------
			// NOT MISSION BAR 7
			//---------------------
			else{
				GUI.DrawTexture(redBkgrRect,image,ScaleMode.StretchToFill);
				
				if(activeBlink){
					GUI.color = 
						new Color(GUI.color.r, GUI.color.g, GUI.color.b, alpha);
				}
				
				GUI.DrawTexture(redBarRect,currentBar,ScaleMode.StretchToFill);
				
				GUI.color = 
					new Color(GUI.color.r, GUI.color.g, GUI.color.b, 1);
				Rect texWorldLabelR = 
					new Rect(healthTextRect.xMin+1,
							 healthTextRect.yMin-1,
							 healthTextRect.width,
							 healthTextRect.height);
				GUI.Label(texWorldLabelR,
						  health.ToUpper(),
						  healthTextStyle_alt);
				
				GUI.color = 
					new Color(GUI.color.r, GUI.color.g, GUI.color.b, 1);
				GUI.Label(healthTextRect,
						  health.ToUpper(),
						  healthTextStyle);
			}
		}
		
	}
	
	/// <summary>
	/// On startup the first call only copies SelbevelLanguages.currentLang, and the second loads
	/// the captions. After that, captions reload whenever the global language differs from the
	/// stored one. While the global language stays none, nothing loads.
	/// </summary>
	void CheckLanguage(){
		if(currentLanguage == SelbevelLanguage.none){
			currentLanguage = SelbevelLanguages.currentLang;
		}
		else if(currentLanguage != SelbevelLanguage.none){
			if(!langLoaded){
				ActualiceData();
				langLoaded = true;
			}
		}
		if(langLoaded){
			// ActualiceData reads SelbevelLanguages.lang_current directly, so updating
			// currentLanguage after the reload does not affect which texts are read.
			if(currentLanguage != SelbevelLanguages.currentLang){
				ActualiceData();
				currentLanguage = SelbevelLanguages.currentLang;
			}
		}
	}
	
	/// <summary>
	/// Paths are XPath relative to the cell_properties node and 1-based, so type 2 reads bar[1]
	/// through to type 6 reading bar[5]. Type 7 fills its three captions from bar7[1] to bar7[3].
	/// Each path must exist, because InnerText is read straight off the SelectSingleNode result.
	/// ToString with a culture on a string returns the same text.
	/// </summary>
	public void ActualiceData(){
		infoNode = SelbevelLanguages.lang_current.SelectSingleNode(xmlTree);
		//---------------------
		// HEALTH TEXT
		//---------------------
		if(type == 1){
			health = " ";
		}
		else if(type == 2){
			health = infoNode
						.SelectSingleNode("bar[1]/lang")
						.InnerText.ToString(CultureInfo.InvariantCulture);
		}
		else if(type == 3){
			health = infoNode
						.SelectSingleNode("bar[2]/lang")
						.InnerText.ToString(CultureInfo.InvariantCulture);
		}
		else if(type == 4){
			health = infoNode
						.SelectSingleNode("bar[3]/lang")
						.InnerText.ToString(CultureInfo.InvariantCulture);
		}
		else if(type == 5){
			health = infoNode
						.SelectSingleNode("bar[4]/lang")
						.InnerText.ToString(CultureInfo.InvariantCulture);
		}
		else if(type == 6){
			health = infoNode
				.SelectSingleNode("bar[5]/lang")
					.InnerText.ToString(CultureInfo.InvariantCulture);
		}
		//---------------------
		// MISSION 7: HEALTH TEXT
		//---------------------
		else if(type == 7){
			health7a = infoNode
				.SelectSingleNode("bar7[1]/lang")
					.InnerText.ToString(CultureInfo.InvariantCulture);
			health7b = infoNode
				.SelectSingleNode("bar7[2]/lang")
					.InnerText.ToString(CultureInfo.InvariantCulture);
			health7c = infoNode
				.SelectSingleNode("bar7[3]/lang")
					.InnerText.ToString(CultureInfo.InvariantCulture);
		}
	}
	
	/// <summary>
	/// Acts only on frames where the camera height differs from the previous frame's. That includes
	/// the first frame, since lastScreenSize starts at 0. The height bracket picks an Arial size
	/// from allFontsToGame.arial; a 650-pixel-high view, for example, falls in 600 to 720 and gets
	/// arial[1]. Below 480 no bracket matches, and currentFont keeps its previous value, which is
	/// still applied.
	/// </summary>
	void ChangeFonts(){
		if(mainCamera.pixelHeight == lastScreenSize){
			screenChanged = false;
		}
		else{
			screenChanged = true;
		}
		lastScreenSize = mainCamera.pixelHeight;
		
		if(screenChanged){
			
			// APPLYING ARIAL FONTS //
			if(screenHeight >= 480 && screenHeight < 576){
				if(healthTextStyle.font != allFontsToGame.arial[0]){
					currentFont = allFontsToGame.arial[0];
				}
			}
			else if(screenHeight >= 576 && screenHeight < 600){
				if(healthTextStyle.font != allFontsToGame.arial[0]){
					currentFont = allFontsToGame.arial[0];
				}
			}
			else if(screenHeight >= 600 && screenHeight < 720){
				if(healthTextStyle.font != allFontsToGame.arial[1]){
					currentFont = allFontsToGame.arial[1];
				}
			}
			else if(screenHeight >= 720 && screenHeight < 768){
				if(healthTextStyle.font != allFontsToGame.arial[3]){
					currentFont = allFontsToGame.arial[2];
				}
			}
			else if(screenHeight >= 768 && screenHeight < 800){
				if(healthTextStyle.font != allFontsToGame.arial[4]){
					if(screenWidth == 1024){
						currentFont = allFontsToGame.arial[3];
					}
					else{
						currentFont = allFontsToGame.arial[3];
					}
				}
				else if(healthTextStyle.font != allFontsToGame.arial[6]){
					currentFont = allFontsToGame.arial[4];
				}
			}
			else if(screenHeight >= 800 && screenHeight < 864){
				if(healthTextStyle.font != allFontsToGame.arial[7]){
					currentFont = allFontsToGame.arial[5];
				}
			}
			else if(screenHeight >= 864 && screenHeight < 900){
				if(healthTextStyle.font != allFontsToGame.arial[8]){
					currentFont = allFontsToGame.arial[6];
				}
			}
			else if(screenHeight >= 900 && screenHeight < 960){
				if(healthTextStyle.font != allFontsToGame.arial[8]){
					currentFont = allFontsToGame.arial[6];
				}
			}
			else if(screenHeight >= 960 && screenHeight < 1024){
				if(healthTextStyle.font != allFontsToGame.arial[9]){
					currentFont = allFontsToGame.arial[7];
				}
			}
			else if(screenHeight >= 1024){
				if(healthTextStyle.font != allFontsToGame.arial[10]){
					currentFont = allFontsToGame.arial[8];
				}
			}
			
			// Both styles receive the same font so the black shadow lines up under the white text.
			healthTextStyle.font = currentFont;
			healthTextStyle_alt.font = currentFont;
		}
	}
	
	/// <summary>
	/// Updates the flags only when specialHealth is false. At or below 30 percent blinking starts,
	/// at or below 10 it speeds up, and each flag clears once health rises above its threshold.
	/// With specialHealth true, both flags keep their last values.
	/// </summary>
	void blinkController(){
		if(healthProperties.specialHealth == false){
			if(healthProperties.healthPercent <= 30){
				if(!activeBlink){
					activeBlink = true;
				}
			}
			else if(healthProperties.healthPercent > 30){
				if(activeBlink){
					activeBlink = false;
				}
			}
			
			if(healthProperties.healthPercent <= 10){
				if(!fastBlink){
					fastBlink = true;
				}
			}
			else if(healthProperties.healthPercent > 10){
				if(fastBlink){
					fastBlink = false;
				}
			}
		}
	}
	
	/// <summary>
	/// Runs for the component's lifetime. While activeBlink is set, each pass ramps alpha fully one
	/// way over blinkInterval (0.5 s, or 0.1 s with fastBlink). Mathf.Lerp clamps t, so every ramp
	/// ends at exactly 0 or 1 and the equality checks keep matching; alpha starts at 0, so the
	/// first ramp fades in. Example: interval 0.5 and a 0.1 s frame give timer 0.4, t 0.8, alpha
	/// 0.2. A ramp in progress finishes even if activeBlink clears.
	/// </summary>
	IEnumerator blink(){
		while(true){
			float blinkInterval = 1;
			while(activeBlink){
				if(!fastBlink){
					blinkInterval = 0.5f;
				}
				else{
					blinkInterval = 0.1f;
				}
				if(alpha == 0f){
					float timer = blinkInterval;
					float timerN = timer;
					while(timer > 0){
						timer -= Time.deltaTime;
						alpha = Mathf.Lerp(1, 0, timer/timerN);
						yield return 0;
					}
				}
				else if(alpha == 1f){
					float timer = blinkInterval;
					float timerN = timer;
					while(timer > 0){
						timer -= Time.deltaTime;
						alpha = Mathf.Lerp(0, 1, timer/timerN);
						yield return 0;
					}
				}
				yield return 0;
			}
			// While not blinking it rechecks only every 2 seconds, so blinking can start up to 2
			// seconds after activeBlink is set.
			yield return new WaitForSeconds(2);
		}
	}
}
