/*
 * Shows the credits screen of the main menu, but only displays the credits when the credits text
 * in the current language file matches a list built into the code. Start gathers scene references,
 * fills the built-in lists through MyCredits and sets up the label styles. Each Update then loads
 * or reloads the XML credits when the language is first known or changes, running CheckCredits,
 * ActualiceData and CheckMatching in that order. It also swaps fonts when the camera height
 * changes and handles Escape. OnGUI draws only while the main menu is on the CREDITS screen,
 * showing either the credits or an error notice depending on the stored match result.
 */
using UnityEngine;
using System.Collections;
using System.Xml;
using System.Xml.XPath;
using System.IO;


	public partial class Cinematic_Credits : MonoBehaviour {
		
				public Texture separationLine;
				public Texture baseScoresTexture;
	

				private Camera mainCamera;

				public GUIStyle labelTitleStyle;
				public GUIStyle labelSubTitleStyle;
				public GUIStyle btnStyle;

				/// <summary>
				/// Body text style, built in code rather than set in the Inspector; Start gives it
				/// wrapping, overflow, white text and top-centred alignment.
				/// </summary>
				GUIStyle labelStyle = new GUIStyle ();
				/// <summary>
				/// Back button caption; ActualiceData replaces it with the btn[1]/lang text of the
				/// credits node, and it is upper-cased when drawn.
				/// </summary>
				string btnBack=" ";


				// values from XML File

				private SelbevelLanguage currentLanguage;
				/// <summary>
				/// Set once the XML credits have been read for the first time; OnGUI draws nothing
				/// until then.
				/// </summary>
				bool langLoaded;

				/// <summary>
				/// The credits element selected with xmlTree from SelbevelLanguages.lang_current;
				/// CheckCredits and ActualiceData each select it again.
				/// </summary>
				XmlNode infoNode;
				private string  xmlTree;

				/// <summary>
				/// Credits read from the XML, one entry per title, subtitle or text element;
				/// CheckCredits sizes these arrays and ActualiceData fills them in document order.
				/// </summary>
				private string[] title ;
				private string[] subTitle ;
				private string[] text ;

				/// <summary>
				/// Reference credits built by MyCredits. CheckMatching compares them with the XML
				/// arrays, and OnGUI draws its labels from these lists, not from the XML arrays.
				/// </summary>
				System.Collections.ArrayList titleArray = new System.Collections.ArrayList();
				System.Collections.ArrayList subTitleArray = new System.Collections.ArrayList();
				System.Collections.ArrayList textArray = new System.Collections.ArrayList();
		
		

				/*******************************
				*** REESCALADO DE FUENTES *******
				*******************************/

				private AllFontsToGame allFontsToGame;

				/// <summary>
				/// True only on a frame in which the camera height differs from the height seen on
				/// the previous ChangeFonts call.
				/// </summary>
				private bool screenChanged ;



				private Font currentTitleFont;

				private Font currentSubTitleFont;

				private Font currentFont ;

				/// <summary>
				/// Offsets added to the height band's base index in allFontsToGame.arial, so titles
				/// use a font 5 entries further along than body text and subtitles 3 entries
				/// further along.
				/// </summary>
				private int increaseTitleFont = 5;
				private int increaseSubTitleFont = 3;

				private int increaseFont = 0 ;

				/// <summary>
				/// Starting at 0 makes the first ChangeFonts call always pick fonts.
				/// </summary>
				private float lastScreenSize = 0;

				private float screenHeight;

				/// <summary>
				/// Camera height divided by GUIBaseResolution.HEIGHT, refreshed every Update before
				/// UpdateOnScreenChanged runs.
				/// </summary>
				private float reasonSrc;




		



				float fixPositionVert= 50.0f;


				// CREDITOS


				bool bCreditsChecked ;

				/// <summary>
				/// Kind of each child of the credits element in document order (0 title, 1
				/// subtitle, 2 text), filled by CheckCreditsOrder.
				/// </summary>
				int[] creditsOrder;

				// MARCO Y BASE DEL RECUADRO
	
			
					float baseTop, baseWidth = 586.0f, baseHeight = 768.0f;
					float newBaseLeft, newBaseTop, newBaseWidth, newBaseHeight;
	
					Rect baseRect;
	
				// LINEA SEPARADORA

					float lineLeft = 71.0f, lineTop = 0.0f, lineWidth = 440.0f, lineHeight = 1.0f;
					float newlineLeft, newlineTop, newlineWidth, newlineHeight;
		
					Rect lineRect;
					Rect[] lineRect_Rep;

				// TITULO

					float lblTitleLeft = 50.0f, lblTitleTop = 0.0f, lblTitleWidth = 500.0f, lblTitleHeight = 25.0f;
					float newLblTitleLeft, newLblTitleTop, newLblTitleWidth, newLblTitleHeight;
		
					Rect lblTitleRect;
					Rect[] lblTitleRects;

				// SUB TITULO

					float lblSubTitleLeft = 50.0f, lblSubTitleTop = 0.0f, lblSubTitleWidth = 500.0f, lblSubTitleHeight = 25.0f;
					float newLblSubTitleLeft, newLblSubTitleTop, newLblSubTitleWidth, newLblSubTitleHeight;
		
					Rect lblSubTitleRect;
					Rect[] lblSubTitleRects;
	
				// TEXTO
	
					float lblTextLeft = 50.0f, lblTextTop = 0.0f, lblTextWidth = 500.0f, lblTextHeight = 25.0f;
					float newLblTextLeft, newLblTextTop, newLblTextWidth, newLblTextHeight;
		
					Rect lblTextRect;
					Rect[] lblTextRects;
	
				// BOTON VOLVER AL MAIN MENU
	
					float backBtnLeft = 250.0f, backBtnTop = 710.0f, backBtnWidth = 100.0f, backBtnHeight = 25.0f;
		
					float newbackBtnLeft, newbackBtnTop, newbackBtnWidth, newbackBtnHeight;
		
					Rect backBtnRect;
	
			
				/// <summary>
				/// Holds the shared MENUSCREEN value; this component reads it to decide whether to
				/// draw and writes it to go back to the main menu.
				/// </summary>
				MainMenu mainMenu;

				/// <summary>
				/// Result of the last CheckMatching call; OnGUI uses it to choose between the
				/// credits view and the error notice.
				/// </summary>
				bool bIsCreditsMatch ;

	
	
	// ***************************************************
	// *********** METODOS DE UNITY ***********************
	// ***************************************************
	

		void Start ()	
		{
					// Both lookups need objects named MenuBtnsGO and AllFonts in the scene; if
					// either is absent, GameObject.Find returns null and the GetComponent call
					// throws.
					mainMenu = GameObject.Find ("MenuBtnsGO").GetComponent( typeof( MainMenu ) ) as MainMenu;	
	
						mainCamera = Camera.mainCamera;

						allFontsToGame = GameObject.Find ("AllFonts").GetComponent( typeof( AllFontsToGame ) ) as AllFontsToGame;

						// XPath from the document root to the credits element, evaluated against
						// SelbevelLanguages.lang_current.
						xmlTree = "selbevel_language/credits";


						// The reference lists are filled once here, before any Update can call
						// CheckMatching.
						MyCredits() ;
	
					labelStyle.wordWrap  = true;//include white space
		
					labelStyle.clipping = TextClipping.Overflow ;

					labelStyle.normal.textColor = Color.white;
					labelStyle.alignment = TextAnchor.UpperCenter;
		
	
				// The title and subtitle styles come from the Inspector; only wrapping, clipping
				// and alignment are set, so their colours stay as configured.
				labelSubTitleStyle.wordWrap  = true;//include white space
		
					labelSubTitleStyle.clipping = TextClipping.Overflow ;

					labelSubTitleStyle.alignment = TextAnchor.UpperCenter;
				
	
				labelTitleStyle.wordWrap  = true;//include white space
		
					labelTitleStyle.clipping = TextClipping.Overflow ;

					labelTitleStyle.alignment = TextAnchor.UpperCenter;
				
	
				btnStyle.wordWrap  = true;//include white space
		
					// Unlike the labels, the button text is clipped to its rect.
					btnStyle.clipping = TextClipping.Clip ;

					btnStyle.normal.textColor = Color.white;
					btnStyle.alignment = TextAnchor.UpperCenter;
		

			
		}	



	//METODO DE CHEQUEO DE ORDEN EN XML

		void CheckCredits ()
		{
			// Cleared first and set again only after every array has been reallocated, so if a
			// step throws, OnGUI keeps skipping the credits.
			bCreditsChecked = false ;
	
			infoNode = SelbevelLanguages.lang_current.SelectSingleNode(xmlTree);

			// SE CHEQUEAN MATCHS QUE EXISTAN EN EL XML

				int tempQty = infoNode.SelectNodes("title").Count;
				// Each content array and its rect array get the same length, the count of matching
				// direct children; OnGUI loops over the rect arrays, so that count decides how
				// many labels of each kind are drawn.
				title = new string[tempQty];
				lblTitleRects = new Rect[tempQty];

				tempQty = infoNode.SelectNodes("subtitle").Count;
				subTitle = new string[tempQty];
				lblSubTitleRects = new Rect[tempQty];


				tempQty = infoNode.SelectNodes("text").Count;
				text = new string[tempQty];
				lblTextRects = new Rect[tempQty];

			// SE INICIALIZA EL ORDEN DE CREDITOS

				creditsOrder = new int[title.Length+subTitle.Length+text.Length];

				bCreditsChecked = true ;

			// Needs creditsOrder already sized, since its length bounds the walk.
			CheckCreditsOrder ();

			
			




		}



		void CheckCreditsOrder ()
		{
			// Reads the language file again from SelbevelLanguages.currentPath instead of using
			// the in-memory lang_current document.
			XPathDocument xmlDom = new XPathDocument(SelbevelLanguages.currentPath);
			XPathNavigator xmlNav_child_01;
	
			
	               //Se crea un Procesador con la ruta al XML.
			xmlNav_child_01 = xmlDom.CreateNavigator();
	

				
			xmlNav_child_01.MoveToRoot();
	
			// The first move enters the document element and the second its first child; siblings
			// are then skipped until one is named credits.
			xmlNav_child_01.MoveToFirstChild();
			xmlNav_child_01.MoveToFirstChild();

				while( xmlNav_child_01.Name != "credits" )
				{
					xmlNav_child_01.MoveToNext();
				}

			// Steps into the credits element's first child; the loop then takes one sibling per
			// slot, in document order.
			xmlNav_child_01.MoveToFirstChild();

				for(int pirulin = 0 ; pirulin<creditsOrder.Length ; pirulin+=1)
				{


					if(xmlNav_child_01.Name == "title")
					{
						creditsOrder[pirulin] = 0 ;
					}

					if(xmlNav_child_01.Name == "subtitle")
					{
						creditsOrder[pirulin] = 1 ;
					}

					if(xmlNav_child_01.Name == "text")
					{
						creditsOrder[pirulin] = 2 ;
					}


					xmlNav_child_01.MoveToNext();
				}


	
		}






	
		void Update () 
		{
					reasonSrc = mainCamera.pixelHeight / GUIBaseResolution.HEIGHT ;

					// screenHeight is set here so that ChangeFonts reads this frame's height later
					// in the same Update.
					screenHeight = mainCamera.pixelHeight ;
			
					UpdateOnScreenChanged();
	
						CheckLanguage ();
	
						ChangeFonts ();
	
					// Runs every frame whatever MENUSCREEN holds, so Escape sets MAIN_MENU from
					// any screen while this component is enabled.
					ScapeOption () ;


		}




	
		void OnGUI ()
		{
			// Together, these guards make the credits draw only on the CREDITS screen, and only
			// after the XML has been loaded and sized at least once.
			if(mainMenu.MENUSCREEN != eMenu.CREDITS)
				{
					return ;
				}

			if(!langLoaded)
				{
					return ;
				}

			if(!bCreditsChecked)
			{
				return ;
			}
	


			if(bIsCreditsMatch)
			{			

							// Lower GUI.depth values draw on top, so -200 keeps this panel above
							// GUI drawn at higher depths.
							GUI.depth = -200 ;
	
							// MARCO DE CREDITOS
	
								GUI.DrawTexture(baseRect, baseScoresTexture, ScaleMode.StretchToFill);
	
							// TODOS LOS TITULOS 

								for(int pirulin = 0 ; pirulin<lblTitleRects.Length ; pirulin+=1)
								{
									// Indexes the built-in list by the XML count. When
									// bIsCreditsMatch is true the counts are equal, so the index
									// stays in range and the text shown equals the XML text.
									GUI.Label(lblTitleRects[pirulin], titleArray[pirulin].ToString(), labelTitleStyle);
								}

							// TODOS LOS SUBTITULOS

								for(int pirulin = 0 ; pirulin<lblSubTitleRects.Length ; pirulin+=1)
								{
									GUI.Label(lblSubTitleRects[pirulin], subTitleArray[pirulin].ToString(), labelSubTitleStyle);
								}

							// TODOS LOS TEXTOS

								for(int pirulin = 0 ; pirulin<lblTextRects.Length ; pirulin+=1)
								{
									GUI.Label(lblTextRects[pirulin], textArray[pirulin].ToString(), labelStyle);
								}
	

							// LINEAS SEPARADORAS

							for(int uno = 0 ; uno< lineRect_Rep.Length ; uno+=1)
							{
								GUI.DrawTexture(lineRect_Rep[uno], separationLine, ScaleMode.StretchToFill);
							}

	
							// BOTON VOLVER
	
								if(GUI.Button(backBtnRect, btnBack.ToUpper(), btnStyle))	
								{
							
									// Switching MENUSCREEN ends this view; the first guard stops
									// drawing from the next OnGUI call.
									SoundsUtils.Play("Mouse_click01_snd");

									mainMenu.MENUSCREEN = eMenu.MAIN_MENU;							
								}


			}
			else
			{
									GUI.depth = -200 ;
	
							// MARCO DE CREDITOS
	
								GUI.DrawTexture(baseRect, baseScoresTexture, ScaleMode.StretchToFill);


										// Setting yMin moves the top edge while yMax stays put, so
										// the same rect is reused with a lower top for the second
										// message.
										lblTitleRect.yMin = 10.0f ;

									// TITULO
									
										GUI.Label(lblTitleRect, " - ERROR ON CREDITS MATCHING - ", labelTitleStyle);


										lblTitleRect.yMin = 110.0f ;

									// TITULO
									
										GUI.Label(lblTitleRect, "No está permitido alterar los creditos.", labelTitleStyle);

			
			}




		}

	
	// OPCIONES ESC

		void ScapeOption ()
		{
				if( Input.GetKeyDown(KeyCode.Escape) )
				{			
					mainMenu.MENUSCREEN = eMenu.MAIN_MENU ;	
				}
		}	
	
	
	// RECONOCIMIENTO DEL IDIOMA

		void CheckLanguage ()
		{
	
			
					// currentLanguage starts at the enum's 0 value. The first branch only copies
					// SelbevelLanguages.currentLang, and the XML is loaded on a later Update once
					// the copied value is nonzero.
					if( (int)currentLanguage == 0 )
					{
						currentLanguage = SelbevelLanguages.currentLang ;
					}
					else if( ((int)currentLanguage != 0) && ( !langLoaded ) )
					{
						// TRAE DATOS DESDE XML
						
										CheckCredits ();

						// The order matters: CheckCredits sizes the arrays that ActualiceData
						// fills, and CheckMatching compares the filled arrays.
						ActualiceData ();

						bIsCreditsMatch = CheckMatching();
	
						langLoaded = true ;
					}	
	
			
				// After the first load, a change of SelbevelLanguages.currentLang rebuilds and
				// rechecks the credits. The new language is recorded last, so if a step throws,
				// the reload is attempted again next frame.
				if(langLoaded && (currentLanguage != SelbevelLanguages.currentLang))
				{			
								CheckCredits ();

						ActualiceData ();


						bIsCreditsMatch = CheckMatching();

						// MARCO EL NUEVO IDIOMA
					currentLanguage = SelbevelLanguages.currentLang ;
				}
	


		}

	
		void ActualiceData ()
		{
						// TRAE DATOS DESDE XML
						
						infoNode = SelbevelLanguages.lang_current.SelectSingleNode(xmlTree);


					// XPath positions start at 1, hence pirulin+1: slot 0 reads title[1]/lang.
					// Each element needs a lang child, otherwise SelectSingleNode returns null and
					// reading InnerText throws.
					for(int pirulin = 0 ; pirulin < title.Length ; pirulin+=1)
					{	
							title[pirulin] = infoNode.SelectSingleNode("title["+(pirulin+1)+"]/lang").InnerText.ToString(System.Globalization.CultureInfo.InvariantCulture);
					}

					for(int pirulin = 0 ; pirulin < subTitle.Length ; pirulin+=1)
					{	
							subTitle[pirulin] = infoNode.SelectSingleNode("subtitle["+(pirulin+1)+"]/lang").InnerText.ToString(System.Globalization.CultureInfo.InvariantCulture);
					}


					for(int pirulin = 0 ; pirulin < text.Length ; pirulin+=1)
					{
							text[pirulin] = infoNode.SelectSingleNode("text["+(pirulin+1)+"]/lang").InnerText.ToString(System.Globalization.CultureInfo.InvariantCulture);
					}


	
			
					// The back caption comes from the first btn element of the credits node.
					btnBack = infoNode.SelectSingleNode("btn[1]/lang").InnerText.ToString(System.Globalization.CultureInfo.InvariantCulture) ; 
	

		}


	// MODIFICAR FUENTES

		void ChangeFonts ()
		{



			// BASE CONTROL PARA LA ALTURA
	
			if(mainCamera.pixelHeight == lastScreenSize)
			{
				screenChanged = false ;
			}	
			else
			{
				screenChanged = true ;
			}	
	


			lastScreenSize = mainCamera.pixelHeight ;
	
	

			// Fonts are reassigned only on a frame whose height differs from the last one.
			if(!screenChanged)
			{
				return ;
			}
	
			
			// Each band of screen heights picks a base index n: body text uses arial[n +
			// increaseFont], subtitles arial[n + 3] and titles arial[n + 5]. For example, a 700
			// pixel height falls in 600 to 720, so n = 3, giving titles arial[8], subtitles
			// arial[6] and body arial[3]. The band for 1024 and up uses n = 10, so arial needs at
			// least 16 entries.
			if ((screenHeight >= 480) && (screenHeight < 576) && ((labelStyle.font != allFontsToGame.arial[1]))) 
			{ 
	
					currentTitleFont = allFontsToGame.arial[1+increaseTitleFont];
					currentSubTitleFont = allFontsToGame.arial[1+increaseSubTitleFont];
					currentFont = allFontsToGame.arial[1+increaseFont]; 
	
		
			} 
			else 
			if ((screenHeight >= 576) && (screenHeight < 600) && ((labelStyle.font != allFontsToGame.arial[2]))) 
			{  
	
					currentTitleFont = allFontsToGame.arial[2+increaseTitleFont];
					currentSubTitleFont = allFontsToGame.arial[2+increaseSubTitleFont];
					currentFont = allFontsToGame.arial[2+increaseFont];  
	
			}
			else
				if ((screenHeight >= 600) && (screenHeight < 720) && ((labelStyle.font != allFontsToGame.arial[3]))) 
				{  

						currentTitleFont = allFontsToGame.arial[3+increaseTitleFont];
						currentSubTitleFont = allFontsToGame.arial[3+increaseSubTitleFont];
						currentFont = allFontsToGame.arial[3+increaseFont]; 
					
				} 
				else
					if ((screenHeight >= 720) && (screenHeight < 768) && ((labelStyle.font != allFontsToGame.arial[5]))) 
					{  

							currentTitleFont = allFontsToGame.arial[5+increaseTitleFont];
							currentSubTitleFont = allFontsToGame.arial[5+increaseSubTitleFont];
							currentFont = allFontsToGame.arial[5+increaseFont]; 
						
					} 
					else
						if ((screenHeight >= 768) && (screenHeight < 800) && ((labelStyle.font != allFontsToGame.arial[6]))) 
						{  

								currentTitleFont = allFontsToGame.arial[6+increaseTitleFont];
								currentSubTitleFont = allFontsToGame.arial[6+increaseSubTitleFont];
								currentFont = allFontsToGame.arial[6+increaseFont]; 
							
						} 
						else
							if ((screenHeight >= 800) && (screenHeight < 864) && ((labelStyle.font != allFontsToGame.arial[7]))) 
							{  

									currentTitleFont = allFontsToGame.arial[7+increaseTitleFont];
									currentSubTitleFont = allFontsToGame.arial[7+increaseSubTitleFont];
									currentFont = allFontsToGame.arial[7+increaseFont]; 
								
							} 
							else
								if ((screenHeight >= 864) && (screenHeight < 900) && ((labelStyle.font != allFontsToGame.arial[8]))) 
								{  

										currentTitleFont = allFontsToGame.arial[8+increaseTitleFont];
										currentSubTitleFont = allFontsToGame.arial[8+increaseSubTitleFont];
										currentFont = allFontsToGame.arial[8+increaseFont]; 
									
								} 
								else
									if ((screenHeight >= 900) && (screenHeight < 960) && ((labelStyle.font != allFontsToGame.arial[8]))) 
									{  

											// This band reuses n = 8, so heights from 864 to 959
											// all get the same fonts.
											currentTitleFont = allFontsToGame.arial[8+increaseTitleFont];
											currentSubTitleFont = allFontsToGame.arial[8+increaseSubTitleFont];
											currentFont = allFontsToGame.arial[8+increaseFont]; 
										
									} 
									else
										if ((screenHeight >= 960) && (screenHeight < 1024) && ((labelStyle.font != allFontsToGame.arial[9]))) 
										{  

												currentTitleFont = allFontsToGame.arial[9+increaseTitleFont];
												currentSubTitleFont = allFontsToGame.arial[9+increaseSubTitleFont];
												currentFont = allFontsToGame.arial[9+increaseFont]; 
											
										} 
										else
											 if ((screenHeight >= 1024) && ((labelStyle.font != allFontsToGame.arial[10]))) 
											{ 
													currentTitleFont = allFontsToGame.arial[10+increaseTitleFont];
													currentSubTitleFont = allFontsToGame.arial[10+increaseSubTitleFont];
													currentFont = allFontsToGame.arial[10+increaseFont]; 
												
											}

	
			
										// Heights under 480 match no band, and a band whose body
										// font is already on labelStyle is skipped. In both cases
										// the fonts chosen last time (null before any match) are
										// reapplied here; the button shares the body font.
										labelTitleStyle.font = currentTitleFont ;
											labelSubTitleStyle.font = currentSubTitleFont ;
												labelStyle.font = currentFont ;
											btnStyle.font = currentFont ;

		}

	
		void MyCredits ()
					{
						// Each list grows in call order, so an entry's position in its own list
						// must match the position of the same element kind in the XML (6 titles, 6
						// subtitles and 19 texts here). The interleaving of calls across lists
						// does not affect the comparison.
						titleArray.Add("Instituto Demo y Laboratorio Muestra") ;
						subTitleArray.Add("Idea original, Concepto, Evaluación pedagógica y Difusión") ;
						
						textArray.Add("Laura Méndez") ;
						textArray.Add("Andrés Rojas") ;
						textArray.Add("Felipe Ortiz") ;
						textArray.Add("Carla Vega") ;
						textArray.Add("Diego Fuentes") ;
						textArray.Add("Paula Soto") ;
						textArray.Add("Elena Morales") ;
						textArray.Add("Hugo Silva") ;

						titleArray.Add("Desarrollado por Estudio Demo") ;
						subTitleArray.Add("Diseño") ;
						
						textArray.Add("Raúl Paredes") ;

						subTitleArray.Add("Programación") ;
						
						textArray.Add("Martín Lagos") ;

						subTitleArray.Add("Arte 2D") ;
						
						textArray.Add("Javier Pino") ;

						subTitleArray.Add("Arte 3D") ;
						
						textArray.Add("Nicolás Reyes") ;

						subTitleArray.Add("Animación") ;
						
						textArray.Add("Simón Araya") ;


						titleArray.Add("Ilustraciones Cómic") ;

						textArray.Add("Lucía Navarro") ;

						textArray.Add("Sofía Campos") ;

						titleArray.Add("Colaboradores") ;

						textArray.Add("Manuel Ibáñez") ;
	
						textArray.Add("Escuela Demo, Comuna Norte") ;
	
						textArray.Add("Escuela Muestra, Comuna Sur") ;
	

						titleArray.Add("Music by music.example") ;
						titleArray.Add("FONDEF") ;
	
						textArray.Add("Desarrollado gracias al aporte del Fondo de Desarrollo Científico y Tecnológico FONDEF ") ;
	


					}

	
		bool CheckMatching()
				{
					// Starts true and any failed check clears it; no check returns early, so every
					// comparison still runs.
					bool bCreditsCheck = true ;

	

					// TOTALIDAD DE LOS ARREGLOS

							if( title.Length != titleArray.Count )
							{
								bCreditsCheck = false ;
							}

							if( subTitle.Length != subTitleArray.Count )
							{
								bCreditsCheck = false ;
							}

							if( text.Length != textArray.Count )
							{
								bCreditsCheck = false ;
							}



					// CONTENIDO DE LA TOTALIDAD DE LOS ARREGLOS

							for(int pirulin = 0 ; pirulin<titleArray.Count && pirulin<title.Length ; pirulin+=1)
							{
								// Each loop stops at the shorter of its two lengths, so a count
								// mismatch, which has already failed above, never indexes past
								// either array; for example, 5 XML titles against 6 built-in ones
								// compares only the first 5. String == is an exact ordinal
								// comparison, so a changed space or accent also fails.
								if( titleArray[pirulin].ToString() != title[pirulin] )
								{
									bCreditsCheck = false ;
								}
							}


							for(int pirulin = 0 ; pirulin<subTitleArray.Count && pirulin<subTitle.Length ; pirulin+=1)
							{
								if( subTitleArray[pirulin].ToString() != subTitle[pirulin] )
								{
									bCreditsCheck = false ;
								}
							}


							for(int pirulin = 0 ; pirulin<textArray.Count && pirulin<text.Length ; pirulin+=1)
							{
								if( textArray[pirulin].ToString() != text[pirulin] )
								{
									bCreditsCheck = false ;
								}
							}



		

					return bCreditsCheck ;

				}
}
