/*
 * Decides which info subject is active by copying selection state from scene objects into public
 * flags. Start launches polling coroutines for nanobots, enemies, the command center, ATP,
 * glucose, four molecule tags and the level objectives. Most of them raise their own flag only
 * while the competing flags are false, so the first subject marked keeps its place until something
 * clears it. Update clears all selections on a left click, lets special info and then UI hover
 * wipe selections, and finally sets infoDefault when nothing at all is active. The hover and
 * special flags are never set true in this class; here they are only read or reset.
 */
using UnityEngine;
using System.Collections;

public class InfoLabelController : MonoBehaviour
{
    /// <summary>
    /// Selection flags are raised by the coroutines and cleared by Update, CheckSomeOnMouse,
    /// CheckSpecialInfo and UnselectAll; the nanobot flags are never cleared by a coroutine.
    /// </summary>
    public bool nanobot_1_Selected = false;
    public bool nanobot_2_Selected = false;
    public bool nanobot_3_Selected = false;
    public bool bacteriaSelected = false;
    public bool virusSelected = false;
    public bool commandCenterSelected = false;
    public bool atpSelected = false;
    public bool glucosaSelected = false;
    public bool hdcarbonoSelected = false;
    public bool lipidoSelected = false;
    public bool proteinaSelected = false;
    public bool ribosomaSelected = false;
    /// <summary>
    /// showObjetives is recomputed every frame by ShowLevelObjetives, while canShowObjetives is
    /// only read in this class.
    /// </summary>
    public bool showObjetives = false;
    public bool canShowObjetives = false;
    /// <summary>
    /// Hover flags: if any of these nine is true, CheckSomeOnMouse clears every selection.
    /// </summary>
    public bool visor1OnMouse = false;
    public bool visor2OnMouse = false;
    public bool visor3OnMouse = false;
    public bool nanobotBtn1OnMouse = false;
    public bool nanobotBtn2OnMouse = false;
    public bool nanobotBtn3OnMouse = false;
    public bool nanobotBtnROnMouse = false;
    public bool ccEnergyOnMouse = false;
    public bool cellEnergyOnMouse = false;
    /// <summary>
    /// Derived each Update from the hover flags; while true, the polling coroutines stop polling.
    /// </summary>
    public bool someOnMouse = false;
    /// <summary>
    /// If any of these three is true, specialInfo becomes true and selections and hover flags are
    /// wiped.
    /// </summary>
    public bool anclajeCC = false;
    public bool glicolisis = false;
    public bool entradaGlucosa = false;
    public bool specialInfo = false;
    public bool infoDefault = false;

    /// <summary>
    /// Each coroutine loops forever, so it polls for the whole life of the component.
    /// </summary>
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
	
	void Update ()
	{
        // A left click deselects everything; a coroutine raises its flag again on its next poll if
        // its source component still reports a selection.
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

        // The order matters: CheckSpecialInfo clears the hover flags before CheckSomeOnMouse reads
        // them, so special info wins over hover and someOnMouse ends false in that frame;
        // CheckInfoDefault runs last and sees the final state.
        CheckSpecialInfo();
        CheckSomeOnMouse();
        CheckInfoDefault();
    }



    IEnumerator CheckNanobots()
    {
        while (true)
        {
            GameObject[] nanobotsLocal;
            // The tag lookup runs on every poll, so nanobots added or removed later are picked up.
            nanobotsLocal = GameObject.FindGameObjectsWithTag("nanobotTag");
            for (int i = 0; i < nanobotsLocal.Length; i++)
            {
                NBSelection nbSelection = nanobotsLocal[i].GetComponent(typeof(NBSelection)) as NBSelection;
                NBProperties nbProperties = nanobotsLocal[i].GetComponent(typeof(NBProperties)) as NBProperties;
                // This only raises flags, so two families can be true together when nanobots of
                // both are selected; a family index outside 1 to 3 is ignored.
                if(nbSelection.nanoBotSelected) 
                {
                    if (nbProperties.nanofamilyIndex == 1)
                    {
                        nanobot_1_Selected = true;
                    }
                    if (nbProperties.nanofamilyIndex == 2)
                    {
                        nanobot_2_Selected = true;
                    }
                    if (nbProperties.nanofamilyIndex == 3)
                    {
                        nanobot_3_Selected = true;
                    }
                }
            }
		    // Unity treats a yielded plain number like null, so the loop resumes on the next frame
		    // rather than after two seconds.
		    yield return 2;
            // While a hover or special info is active, polling waits here, so no flag is raised
            // again over the state those paths just cleared.
            while (someOnMouse || specialInfo)
            {
                yield return 0;
            }
		}
	}

    IEnumerator CheckBadGuys()
    {
        while (true)
        {
            GameObject[] badGuysLocal;
            badGuysLocal = GameObject.FindGameObjectsWithTag("badGuyTag");
            for (int i = 0; i < badGuysLocal.Length; i++)
            {
                BGSelection bgSelection = badGuysLocal[i].GetComponent(typeof(BGSelection)) as BGSelection;
                BGProperties bgProperties = badGuysLocal[i].GetComponent(typeof(BGProperties)) as BGProperties;
                // This guard yields only to the nanobot, ATP, glucose, objectives and
                // command-center flags; the four molecule flags are not checked here. A
                // familyIndex of 1 marks a virus and 2 marks a bacterium.
                if (bgSelection.bgSelected && !nanobot_1_Selected && !nanobot_2_Selected && !nanobot_3_Selected && !atpSelected && !glucosaSelected && !showObjetives && !commandCenterSelected)
                {
                    if (bgProperties.familyIndex == 1)
                    {
                        virusSelected = true;
                    }
                    if (bgProperties.familyIndex == 2)
                    {
                        bacteriaSelected = true;
                    }
                }
            }
		    yield return 2;
            while (someOnMouse || specialInfo)
            {
                yield return 0;
            }
		}
	}

    IEnumerator CheckCommandCenter()
    {
        // The lookup happens once, so an object named CommandCenter with a CCSelection must exist
        // when this coroutine starts.
        GameObject commandCenter = GameObject.Find("CommandCenter");
		CCSelection ccSelection = commandCenter.GetComponent(typeof(CCSelection))as CCSelection;
        while (true)
        {
            // Every other selection flag blocks this one. The else branch clears the flag only
            // when a nanobot is selected, so the flag stays true after the command center stops
            // reporting a selection until something else clears it.
            if(ccSelection.commandCenterSelected && !nanobot_1_Selected && !nanobot_2_Selected && !nanobot_3_Selected && !atpSelected && !glucosaSelected && !showObjetives && !bacteriaSelected && !virusSelected && !hdcarbonoSelected && !lipidoSelected && !proteinaSelected && !ribosomaSelected)
            {
                commandCenterSelected = true;
            }
			else if(nanobot_1_Selected ||nanobot_2_Selected || nanobot_3_Selected)
            {
				commandCenterSelected = false;
            }
		    yield return 2;
            while (someOnMouse || specialInfo)
            {
                yield return 0;
            }
		}
	}

	IEnumerator CheckATP()
    {
        while(true)
        {
            GameObject[] atpGroupLocal;
            atpGroupLocal = GameObject.FindGameObjectsWithTag("atpGroupTag");
            // The else-if runs inside the loop, so clearing needs at least one ATP group to exist;
            // when none is found, atpSelected keeps its value.
            for (int i = 0; i < atpGroupLocal.Length; i++)
            {
                ATPGroupSelection atpGroupSelection = atpGroupLocal[i].GetComponent(typeof(ATPGroupSelection)) as ATPGroupSelection;
                // Example: with glucosaSelected true and no nanobot selected, a selected ATP group
                // fails the guard and the else-if does not run, so atpSelected stays as it was.
                if (atpGroupSelection.atpGroupSelected && !nanobot_1_Selected && !nanobot_2_Selected && !nanobot_3_Selected && !glucosaSelected && !commandCenterSelected && !showObjetives && !bacteriaSelected && !virusSelected && !hdcarbonoSelected && !lipidoSelected && !proteinaSelected && !ribosomaSelected)
                {
                    atpSelected = true;
                }
                else if (nanobot_1_Selected || nanobot_2_Selected || nanobot_3_Selected)
                {
                    atpSelected = false;
                }
            }
            yield return 2;
            while (someOnMouse || specialInfo)
            {
                yield return 0;
            }
        }
    }

    IEnumerator CheckGlucosa()
    {
        while (true)
        {
            GameObject[] glucosaGroupLocal;
            glucosaGroupLocal = GameObject.FindGameObjectsWithTag("glucosaGroupTag");
            for (int i = 0; i < glucosaGroupLocal.Length; i++)
            {
                GlucosaGroupSelection glucosaGroupSelection = glucosaGroupLocal[i].GetComponent(typeof(GlucosaGroupSelection)) as GlucosaGroupSelection;
                // Same pattern as CheckATP, with the roles of ATP and glucose swapped in the
                // guard.
                if (glucosaGroupSelection.glucosaGroupSelected && !nanobot_1_Selected && !nanobot_2_Selected && !nanobot_3_Selected && !atpSelected && !commandCenterSelected && !showObjetives && !bacteriaSelected && !virusSelected && !hdcarbonoSelected && !lipidoSelected && !proteinaSelected && !ribosomaSelected)
                {
                    glucosaSelected = true;
                }
                else if (nanobot_1_Selected || nanobot_2_Selected || nanobot_3_Selected)
                {
                    glucosaSelected = false;
                }
            }
            yield return 2;
            while (someOnMouse || specialInfo)
            {
                yield return 0;
            }
        }
    }

    IEnumerator CheckHDeCarbono()
    {
        while (true)
        {
            GameObject[] moleculaGroupLocal;
            // The four molecule coroutines read the same MoleculesGroupSelection component and are
            // told apart only by tag; each guard leaves out its own flag.
            moleculaGroupLocal = GameObject.FindGameObjectsWithTag("hdecarbonoGroupTag");
            for (int i = 0; i < moleculaGroupLocal.Length; i++)
            {
                MoleculesGroupSelection moleculaGroupSelection = moleculaGroupLocal[i].GetComponent(typeof(MoleculesGroupSelection)) as MoleculesGroupSelection;
                if (moleculaGroupSelection.moleculesGroupSelected && !nanobot_1_Selected && !nanobot_2_Selected && !nanobot_3_Selected && !glucosaSelected && !atpSelected && !commandCenterSelected && !showObjetives && !bacteriaSelected && !virusSelected && !lipidoSelected && !proteinaSelected && !ribosomaSelected)
                {
                    hdcarbonoSelected = true;
                }
                else if (nanobot_1_Selected || nanobot_2_Selected || nanobot_3_Selected)
                {
                    hdcarbonoSelected = false;
                }
            }
            yield return 2;
            while (someOnMouse || specialInfo)
            {
                yield return 0;
            }
        }
    }

    IEnumerator CheckLipido()
    {
        while (true)
        {
            GameObject[] moleculaGroupLocal;
            // Lipid groups, with the same guard and the same nanobot-only clearing as
            // CheckHDeCarbono.
            moleculaGroupLocal = GameObject.FindGameObjectsWithTag("lipidoGroupTag");
            for (int i = 0; i < moleculaGroupLocal.Length; i++)
            {
                MoleculesGroupSelection moleculaGroupSelection = moleculaGroupLocal[i].GetComponent(typeof(MoleculesGroupSelection)) as MoleculesGroupSelection;
                if (moleculaGroupSelection.moleculesGroupSelected && !nanobot_1_Selected && !nanobot_2_Selected && !nanobot_3_Selected && !glucosaSelected && !atpSelected && !commandCenterSelected && !showObjetives && !bacteriaSelected && !virusSelected && !hdcarbonoSelected && !proteinaSelected && !ribosomaSelected)
                {
                    lipidoSelected = true;
                }
                else if (nanobot_1_Selected || nanobot_2_Selected || nanobot_3_Selected)
                {
                    lipidoSelected = false;
                }
            }
            yield return 2;
            while (someOnMouse || specialInfo)
            {
                yield return 0;
            }
        }
    }

    IEnumerator CheckProteina()
    {
        while (true)
        {
            GameObject[] moleculaGroupLocal;
            // Protein groups, following the same molecule pattern.
            moleculaGroupLocal = GameObject.FindGameObjectsWithTag("proteinaGroupTag");
            for (int i = 0; i < moleculaGroupLocal.Length; i++)
            {
                MoleculesGroupSelection moleculaGroupSelection = moleculaGroupLocal[i].GetComponent(typeof(MoleculesGroupSelection)) as MoleculesGroupSelection;
                if (moleculaGroupSelection.moleculesGroupSelected && !nanobot_1_Selected && !nanobot_2_Selected && !nanobot_3_Selected && !glucosaSelected && !atpSelected && !commandCenterSelected && !showObjetives && !bacteriaSelected && !virusSelected && !hdcarbonoSelected && !lipidoSelected && !ribosomaSelected)
                {
                    proteinaSelected = true;
                }
                else if (nanobot_1_Selected || nanobot_2_Selected || nanobot_3_Selected)
                {
                    proteinaSelected = false;
                }
            }
            yield return 2;
            while (someOnMouse || specialInfo)
            {
                yield return 0;
            }
        }
    }

    IEnumerator CheckRibosoma()
    {
        while (true)
        {
            GameObject[] moleculaGroupLocal;
            // Ribosome groups, the last of the four molecule coroutines.
            moleculaGroupLocal = GameObject.FindGameObjectsWithTag("ribosomaGroupTag");
            for (int i = 0; i < moleculaGroupLocal.Length; i++)
            {
                MoleculesGroupSelection moleculaGroupSelection = moleculaGroupLocal[i].GetComponent(typeof(MoleculesGroupSelection)) as MoleculesGroupSelection;
                if (moleculaGroupSelection.moleculesGroupSelected && !nanobot_1_Selected && !nanobot_2_Selected && !nanobot_3_Selected && !glucosaSelected && !atpSelected && !commandCenterSelected && !showObjetives && !bacteriaSelected && !virusSelected && !hdcarbonoSelected && !lipidoSelected && !proteinaSelected)
                {
                    ribosomaSelected = true;
                }
                else if (nanobot_1_Selected || nanobot_2_Selected || nanobot_3_Selected)
                {
                    ribosomaSelected = false;
                }
            }
            yield return 2;
            while (someOnMouse || specialInfo)
            {
                yield return 0;
            }
        }
    }

    IEnumerator ShowLevelObjetives()
    {
        while (true)
        {
            // Recomputed every frame without the hover pause; the objectives show only when
            // canShowObjetives is set, no selection flag is true and nothing is hovered.
            if (!canShowObjetives || nanobot_1_Selected || nanobot_2_Selected || nanobot_3_Selected || atpSelected || glucosaSelected || commandCenterSelected || someOnMouse || bacteriaSelected || virusSelected || hdcarbonoSelected || lipidoSelected || proteinaSelected || ribosomaSelected)
            {
                showObjetives = false;
            }
            else
            {
                showObjetives = true;
            }
            yield return 0;
        }
    }

    void CheckSomeOnMouse()
    {
        // Hovering any listed UI element wipes all selections, and someOnMouse stays true, pausing
        // the polling, until every hover flag is false.
        if (visor1OnMouse || visor2OnMouse || visor3OnMouse || nanobotBtn1OnMouse || nanobotBtn2OnMouse || nanobotBtn3OnMouse || nanobotBtnROnMouse || ccEnergyOnMouse || cellEnergyOnMouse)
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

    void CheckSpecialInfo()
    {
        // Special info also clears the hover flags. specialInfo stays true while any of the three
        // flags is set, and UnselectAll is the only method in this class that resets them.
        if (anclajeCC || glicolisis || entradaGlucosa)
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
            specialInfo = true;
        }
        else
        {
            specialInfo = false;
        }
    }

    /// <summary>
    /// Resets the inputs only; someOnMouse, specialInfo and infoDefault are recomputed in the next
    /// Update, and canShowObjetives is left untouched.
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
    }

    void CheckInfoDefault()
    {
        // infoDefault is true only when all 25 listed selection, objectives, hover and special
        // flags are false.
        if (!nanobot_1_Selected && !nanobot_2_Selected && !nanobot_3_Selected && !bacteriaSelected && !virusSelected && !commandCenterSelected && !atpSelected && !glucosaSelected && !hdcarbonoSelected && !lipidoSelected && !proteinaSelected && !ribosomaSelected && !showObjetives && !visor1OnMouse && !visor2OnMouse && !visor3OnMouse && !nanobotBtn1OnMouse && !nanobotBtn2OnMouse && !nanobotBtn3OnMouse && !nanobotBtnROnMouse && !ccEnergyOnMouse && !cellEnergyOnMouse && !anclajeCC && !glicolisis && !entradaGlucosa)
        {
            infoDefault = true;
        }
        else
        {
            infoDefault = false;
        }
    }
}
