/*
 * Tracks which scene object or HUD element the info label should describe, as a set of public
 * flags that other scripts can read and set. Coroutines started once in Start poll tagged scene
 * objects and the command center, and raise a selection flag when that object's own selection
 * component reports it; most of them do so only when no competing flag is already up, and several
 * drop their flag once a nanobot flag is up. Every frame, Update clears all selection flags on a
 * left click, then runs the special-info, hover and default checks in that order. Hover or
 * special-info flags clear the selections in the same frame and pause most of the coroutines.
 * infoDefault is true only when nothing at all is flagged.
 */
using UnityEngine;
using System.Collections;

public class InfoLabelController : MonoBehaviour {

	
	/// <summary>
	/// Selection flags. The coroutines below set them true, and they are cleared together on a
	/// click, a hover, special info or UnselectAll. The nanobot flags are raised without checking
	/// any other flag.
	/// </summary>
	public bool nanobot_1_Selected;
	public bool nanobot_2_Selected;
	public bool nanobot_3_Selected;
	public bool bacteriaSelected;
	public bool virusSelected;
	public bool commandCenterSelected;
	public bool atpSelected;
	public bool glucosaSelected;
	public bool hdcarbonoSelected;
	public bool lipidoSelected;
	public bool proteinaSelected;
	public bool ribosomaSelected;
	public bool showObjetives;
	public bool canShowObjetives;

	
	/// <summary>
	/// Hover flags are never set true in this class. If any one of them is true, CheckSomeOnMouse
	/// clears every selection flag.
	/// </summary>
	public bool visor1OnMouse;
	public bool visor2OnMouse;
	public bool visor3OnMouse;
	public bool nanobotBtn1OnMouse;
	public bool nanobotBtn2OnMouse;
	public bool nanobotBtn3OnMouse;
	public bool nanobotBtnROnMouse;
	public bool ccEnergyOnMouse;
	public bool cellEnergyOnMouse;

	
	/// <summary>
	/// someOnMouse and specialInfo are recomputed each frame from the hover and special-info flags.
	/// While either is true, every polling coroutine except ShowLevelObjetives waits instead of
	/// polling.
	/// </summary>
	public bool someOnMouse;
	public bool anclajeCC;
	public bool glicolisis;
	public bool entradaGlucosa;
	public bool specialInfo;
	public bool infoDefault;

	
	/// <summary>
	/// These three hover flags count toward someOnMouse. They also block ShowLevelObjetives
	/// directly.
	/// </summary>
	public bool createVirusBtnOnMouse;
	public bool createBacteriaBtnOnMouse;
	public bool cleanBtnOnMouse;

	// Use this for initialization
	void Start () 
	{
		StartCoroutine(CheckNanobots());
		StartCoroutine(CheckCommandCenter());
		StartCoroutine(CheckATP());
		StartCoroutine(CheckGlucosa());
		StartCoroutine(CheckHDeCarbono());
		StartCoroutine(CheckLipido());
		StartCoroutine(CheckProteina());
		StartCoroutine(CheckRibosoma());
		StartCoroutine(ShowLevelObjetives());
		StartCoroutine(CheckBadGuys());
	}

	void Update()
	{
		// A left click clears every selection flag, including showObjetives. A coroutine may raise
		// its flag again on its next poll if the object's own component still reports it selected.
		if (Input.GetMouseButtonDown(0))
		{
			nanobot_1_Selected = false;
			nanobot_2_Selected = false;
			nanobot_3_Selected = false;
			bacteriaSelected = false;
			virusSelected = false;
			commandCenterSelected = false;
			atpSelected = false;
			glucosaSelected = false;
			hdcarbonoSelected = false;
			lipidoSelected = false;
			proteinaSelected = false;
			ribosomaSelected = false;
			showObjetives = false;
		}

		// The order matters. CheckSpecialInfo clears the hover flags before CheckSomeOnMouse reads
		// them, so special info wins over hover in the same frame. CheckInfoDefault then sees the
		// final state.
		CheckSpecialInfo();
		CheckSomeOnMouse();
		CheckInfoDefault();
	}


	/// <summary>
	/// Each pass polls every nanobot and raises the flag for family index 1, 2 or 3 of any selected
	/// one. Other indices are ignored. No flag is cleared here, so several nanobot flags can be up
	/// at once.
	/// </summary>
	IEnumerator CheckNanobots ()
	{
		while(true)
		{
			GameObject[] nanobots = GameObject.FindGameObjectsWithTag("nanobotTag");
			NBSelection nbSel;
			NBProperties nbProp;

			for(int i=0; i<nanobots.Length; i++)
			{
				nbSel = nanobots[i].GetComponent(typeof(NBSelection)) as NBSelection;
				nbProp = nanobots[i].GetComponent(typeof(NBProperties)) as NBProperties;

				if(nbSel.nanoBotSelected)
				{
					if(nbProp.nanofamilyIndex == 1)
					{
						nanobot_1_Selected = true;
					}
					if(nbProp.nanofamilyIndex == 2)
					{
						nanobot_2_Selected = true;
					}
					if(nbProp.nanofamilyIndex == 3)
					{
						nanobot_3_Selected = true;
					}
				}
			}

			// Yields one frame, then waits frame by frame while hover or special info is active,
			// as the other polling coroutines also do. This keeps flags from being raised while
			// Update is clearing them.
			yield return 1;

			while(someOnMouse||specialInfo)
			{
				yield return 0;
			}
		}
	}


	/// <summary>
	/// Family index 1 sets virusSelected and index 2 sets bacteriaSelected. This happens only when
	/// no nanobot, ATP, glucosa, objectives or command center flag is up; the molecule flags are
	/// not checked.
	/// </summary>
	IEnumerator CheckBadGuys ()
	{
		while(true)
		{
			GameObject[] badGuys = GameObject.FindGameObjectsWithTag("badGuyTag");
			BGSelection bgSel;
			BGProperties bgProp;

			for(int i=0; i<badGuys.Length; i++)
			{
				bgSel = badGuys[i].GetComponent(typeof(BGSelection)) as BGSelection;
				bgProp = badGuys[i].GetComponent(typeof(BGProperties)) as BGProperties;

				if(bgSel.bgSelected && !nanobot_1_Selected && !nanobot_2_Selected && !nanobot_3_Selected && !atpSelected && !glucosaSelected && !showObjetives && !commandCenterSelected)
				{
					if(bgProp.familyIndex == 1)
					{
						virusSelected = true;
					}
					if(bgProp.familyIndex == 2)
					{
						bacteriaSelected = true;
					}
				}
			}

			yield return 1;

			while(someOnMouse||specialInfo)
			{
				yield return 0;
			}
		}
	}


	IEnumerator CheckCommandCenter ()
	{
		// The lookup by name runs once, before the loop, and every later pass reuses this
		// component.
		GameObject cc = GameObject.Find("CommandCenter");
		CCSelection cmdCenterSel = cc.GetComponent(typeof(CCSelection)) as CCSelection;

		while(true)
		{
			// Raised only when every other selection flag is down. A nanobot flag forces it back
			// off. Otherwise it keeps its value, so it stays up until a click, a hover or special
			// info clears it.
			if(cmdCenterSel.commandCenterSelected && !nanobot_1_Selected && !nanobot_2_Selected && !nanobot_3_Selected && !atpSelected && !glucosaSelected && !showObjetives && !bacteriaSelected && !virusSelected && !hdcarbonoSelected && !lipidoSelected &&!proteinaSelected && !ribosomaSelected)
			{
				commandCenterSelected = true;
			}
			else if(nanobot_1_Selected || nanobot_2_Selected || nanobot_3_Selected)
			{
				commandCenterSelected = false;
			}

			yield return 1;

			while(someOnMouse||specialInfo)
			{
				yield return 0;
			}
		}
	}

	/// <summary>
	/// Within each pass, the nanobot check runs after the raise on every group, so a nanobot flag
	/// wins even when an ATP group is selected. With no tagged groups the loop does nothing and the
	/// flag keeps its value.
	/// </summary>
	IEnumerator CheckATP ()
	{
		while(true)
		{
			GameObject[] atpGroup = GameObject.FindGameObjectsWithTag("atpGroupTag");
			ATPGroupSelection atpSel;

			for(int i=0; i<atpGroup.Length; i++)
			{
				atpSel = atpGroup[i].GetComponent(typeof(ATPGroupSelection)) as ATPGroupSelection;
	
				if(atpSel.atpGroupSelected && !nanobot_1_Selected && !nanobot_2_Selected && !nanobot_3_Selected && !glucosaSelected && !commandCenterSelected && !showObjetives && !bacteriaSelected && !virusSelected && !hdcarbonoSelected && !lipidoSelected && !proteinaSelected && !ribosomaSelected)
				{
					atpSelected = true;
				}
				if(nanobot_1_Selected || nanobot_2_Selected || nanobot_3_Selected)
				{
					atpSelected = false;
				}
			}

			yield return 1;

			while(someOnMouse||specialInfo)
			{
				yield return 0;
			}
		}

	}

	/// <summary>
	/// Follows the same pattern as CheckATP, for groups tagged for glucosa and the glucosaSelected
	/// flag.
	/// </summary>
	IEnumerator CheckGlucosa ()
	{
		while(true)
		{
			GameObject[] glucosaGroup = GameObject.FindGameObjectsWithTag("glucosaGroupTag");
			GlucosaGroupSelection glucosaSel;

			for(int i=0; i<glucosaGroup.Length; i++)
			{
				glucosaSel = glucosaGroup[i].GetComponent(typeof(GlucosaGroupSelection)) as GlucosaGroupSelection;

				if(glucosaSel.glucosaGroupSelected && !nanobot_1_Selected && !nanobot_2_Selected && !nanobot_3_Selected && !atpSelected && !commandCenterSelected && !showObjetives && !bacteriaSelected && !virusSelected && !hdcarbonoSelected && !lipidoSelected && !proteinaSelected && !ribosomaSelected)
				{
					glucosaSelected = true;
				}
				if(nanobot_1_Selected || nanobot_2_Selected || nanobot_3_Selected)
				{
					glucosaSelected = false;
				}
			}

			yield return 1;

			while(someOnMouse||specialInfo)
			{
				yield return 0;
			}
		}

	}

	/// <summary>
	/// The molecule coroutines share MoleculesGroupSelection and differ only in their tag, their
	/// flag and which flag they leave out of the exclusion list. Because each one excludes the
	/// other molecule flags, once one molecule flag is up the others cannot rise until it is
	/// cleared.
	/// </summary>
	IEnumerator CheckHDeCarbono ()
	{
		while(true)
		{
			GameObject[] molGroup = GameObject.FindGameObjectsWithTag("hdecarbonoGroupTag");
			MoleculesGroupSelection molGroupSel;

			for(int i=0; i<molGroup.Length; i++)
			{
				molGroupSel = molGroup[i].GetComponent(typeof(MoleculesGroupSelection)) as MoleculesGroupSelection;
				
				if(molGroupSel.moleculesGroupSelected && !nanobot_1_Selected && !nanobot_2_Selected && !nanobot_3_Selected && !glucosaSelected && !atpSelected && !commandCenterSelected && !showObjetives && !bacteriaSelected && !virusSelected && !lipidoSelected && !proteinaSelected && !ribosomaSelected)
				{
					hdcarbonoSelected = true;
				}
				if(nanobot_1_Selected || nanobot_2_Selected || nanobot_3_Selected)
				{
					hdcarbonoSelected = false;
				}
			}

			yield return 1;

			while(someOnMouse||specialInfo)
			{
				yield return 0;
			}
		}
	}

	/// <summary>
	/// Uses the same pattern as CheckHDeCarbono, with the lipido tag and flag.
	/// </summary>
	IEnumerator CheckLipido ()
	{
		while(true)
		{
			GameObject[] molGroup = GameObject.FindGameObjectsWithTag("lipidoGroupTag");
			MoleculesGroupSelection molGroupSel;
			
			for(int i=0; i<molGroup.Length; i++)
			{
				molGroupSel = molGroup[i].GetComponent(typeof(MoleculesGroupSelection)) as MoleculesGroupSelection;
				
				if(molGroupSel.moleculesGroupSelected && !nanobot_1_Selected && !nanobot_2_Selected && !nanobot_3_Selected && !glucosaSelected && !atpSelected && !commandCenterSelected && !showObjetives && !bacteriaSelected && !virusSelected && !hdcarbonoSelected && !proteinaSelected && !ribosomaSelected)
				{
					lipidoSelected = true;
				}
				if(nanobot_1_Selected || nanobot_2_Selected || nanobot_3_Selected)
				{
					lipidoSelected = false;
				}
			}
			yield return 1;

			while(someOnMouse||specialInfo)
			{
				yield return 0;
			}
		}
	}
	
	/// <summary>
	/// Uses the same pattern as CheckHDeCarbono, with the proteina tag and flag.
	/// </summary>
	IEnumerator CheckProteina ()
	{
		while(true)
		{
			GameObject[] molGroup = GameObject.FindGameObjectsWithTag("proteinaGroupTag");
			MoleculesGroupSelection molGroupSel;
			
			for(int i=0; i<molGroup.Length; i++)
			{
				molGroupSel = molGroup[i].GetComponent(typeof(MoleculesGroupSelection)) as MoleculesGroupSelection;
				
				if(molGroupSel.moleculesGroupSelected && !nanobot_1_Selected && !nanobot_2_Selected && !nanobot_3_Selected && !glucosaSelected && !atpSelected && !commandCenterSelected && !showObjetives && !bacteriaSelected && !virusSelected && !hdcarbonoSelected && !lipidoSelected && !ribosomaSelected)
				{
					proteinaSelected = true;
				}
				if(nanobot_1_Selected || nanobot_2_Selected || nanobot_3_Selected)
				{
					proteinaSelected = false;
				}
			}
			yield return 1;

			while(someOnMouse||specialInfo)
			{
				yield return 0;
			}
		}
	}

	/// <summary>
	/// Uses the same pattern as CheckHDeCarbono, with the ribosoma tag and flag.
	/// </summary>
	IEnumerator CheckRibosoma ()
	{
		while(true)
		{
			GameObject[] molGroup = GameObject.FindGameObjectsWithTag("ribosomaGroupTag");
			MoleculesGroupSelection molGroupSel;
			
			for(int i=0; i<molGroup.Length; i++)
			{
				molGroupSel = molGroup[i].GetComponent(typeof(MoleculesGroupSelection)) as MoleculesGroupSelection;
				
				if(molGroupSel.moleculesGroupSelected && !nanobot_1_Selected && !nanobot_2_Selected && !nanobot_3_Selected && !glucosaSelected && !atpSelected && !commandCenterSelected && !showObjetives && !bacteriaSelected && !virusSelected && !hdcarbonoSelected && !lipidoSelected && !proteinaSelected)
				{
					ribosomaSelected = true;
				}
				if(nanobot_1_Selected || nanobot_2_Selected || nanobot_3_Selected)
				{
					ribosomaSelected = false;
				}
			}
			yield return 1;

			while(someOnMouse||specialInfo)
			{
				yield return 0;
			}
		}
	}

	/// <summary>
	/// Unlike the other coroutines, this one recomputes its flag every frame and does not pause for
	/// hover or special info. The flag is false whenever canShowObjetives is off, any selection
	/// flag is up, someOnMouse is true, or one of the three create/clean hover flags is set.
	/// </summary>
	IEnumerator ShowLevelObjetives ()
	{
		while(true)
		{
			if(canShowObjetives && !nanobot_1_Selected && !nanobot_2_Selected && !nanobot_3_Selected && !atpSelected && !glucosaSelected && !commandCenterSelected && !someOnMouse && !bacteriaSelected && !virusSelected && !hdcarbonoSelected && !lipidoSelected && !proteinaSelected && !ribosomaSelected && !createVirusBtnOnMouse && !createBacteriaBtnOnMouse && !cleanBtnOnMouse)
			{
				showObjetives = true;
			}
			else
			{
				showObjetives = false;
			}
				
			
			yield return 0;
		}
	}

	/// <summary>
	/// Any one of the twelve hover flags clears all selection flags and sets someOnMouse. When none
	/// is set, someOnMouse drops and the paused coroutines resume on their next frame.
	/// </summary>
	void CheckSomeOnMouse()
	{
		if (visor1OnMouse || visor2OnMouse	|| visor3OnMouse || nanobotBtn1OnMouse || nanobotBtn2OnMouse || nanobotBtn3OnMouse	|| nanobotBtnROnMouse || ccEnergyOnMouse || cellEnergyOnMouse || createBacteriaBtnOnMouse || createVirusBtnOnMouse || cleanBtnOnMouse)
		{
			nanobot_1_Selected = false;
			nanobot_2_Selected = false;
			nanobot_3_Selected = false;
			bacteriaSelected = false;
			virusSelected = false;
			commandCenterSelected = false;
			atpSelected = false;
			glucosaSelected = false;
			hdcarbonoSelected = false;
			lipidoSelected = false;
			proteinaSelected = false;
			ribosomaSelected = false;
			showObjetives = false;
			someOnMouse = true;
		}
		else
		{
			someOnMouse = false;
		}
	}

	/// <summary>
	/// Any of the three special-info flags clears every selection and hover flag and sets
	/// specialInfo. Because the hover flags are cleared first, CheckSomeOnMouse later in the same
	/// Update sets someOnMouse false. The special-info flags themselves stay set; in this class
	/// only UnselectAll clears them.
	/// </summary>
	void CheckSpecialInfo()
	{

		if(anclajeCC || glicolisis || entradaGlucosa)
		{
			nanobot_1_Selected = false;
			nanobot_2_Selected = false;
			nanobot_3_Selected = false;
			bacteriaSelected = false;
			virusSelected = false;
			commandCenterSelected = false;
			atpSelected = false;
			glucosaSelected = false;
			hdcarbonoSelected = false;
			lipidoSelected = false;
			proteinaSelected = false;
			ribosomaSelected = false;
			showObjetives = false;
			visor1OnMouse = false;
			visor2OnMouse = false;
			visor3OnMouse = false;
			nanobotBtn1OnMouse = false;
			nanobotBtn2OnMouse = false;
			nanobotBtn3OnMouse = false;
			nanobotBtnROnMouse = false;
			ccEnergyOnMouse = false;
			cellEnergyOnMouse = false;
			createBacteriaBtnOnMouse = false;
			createVirusBtnOnMouse = false;
			cleanBtnOnMouse = false;
			specialInfo = true;
		}
		else
		{
			specialInfo = false;
		}
	}
	
	/// <summary>
	/// Public reset that clears selection, hover and special-info flags alike. It leaves
	/// canShowObjetives as it is. someOnMouse, specialInfo and infoDefault are recomputed by the
	/// next Update.
	/// </summary>
	public void UnselectAll()
	{
		nanobot_1_Selected = false;
		nanobot_2_Selected = false;
		nanobot_3_Selected = false;
		bacteriaSelected = false;
		virusSelected = false;
		commandCenterSelected = false;
		atpSelected = false;
		glucosaSelected = false;
		hdcarbonoSelected = false;
		lipidoSelected = false;
		proteinaSelected = false;
		ribosomaSelected = false;
		showObjetives = false;
		visor1OnMouse = false;
		visor2OnMouse = false;
		visor3OnMouse = false;
		nanobotBtn1OnMouse = false;
		nanobotBtn2OnMouse = false;
		nanobotBtn3OnMouse = false;
		nanobotBtnROnMouse = false;
		ccEnergyOnMouse = false;
		cellEnergyOnMouse = false;
		anclajeCC = false;
		glicolisis = false;
		entradaGlucosa = false;
		createBacteriaBtnOnMouse = false;
		createVirusBtnOnMouse = false;
		cleanBtnOnMouse = false;
	}

	/// <summary>
	/// True only when every selection, hover and special-info flag is down. For example, a single
	/// hover flag such as createVirusBtnOnMouse makes it false for that frame.
	/// </summary>
	void CheckInfoDefault()
	{
		if (!nanobot_1_Selected && !nanobot_2_Selected && !nanobot_3_Selected && !bacteriaSelected && !virusSelected && !commandCenterSelected && !atpSelected && !glucosaSelected && !hdcarbonoSelected && !lipidoSelected && !proteinaSelected && !ribosomaSelected && !showObjetives && !visor1OnMouse && !visor2OnMouse && !visor3OnMouse && !nanobotBtn1OnMouse && !nanobotBtn2OnMouse && !nanobotBtn3OnMouse && !nanobotBtnROnMouse && !ccEnergyOnMouse && !cellEnergyOnMouse && !anclajeCC && !glicolisis && !entradaGlucosa && !createBacteriaBtnOnMouse && !createVirusBtnOnMouse && !cleanBtnOnMouse) 
		{
			infoDefault = true;
		}
		else
		{
			infoDefault = false;
		}
	}
}
