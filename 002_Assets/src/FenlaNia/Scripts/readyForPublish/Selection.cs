/*
 * Turns mouse clicks, drags and number keys into selection flags on scene objects and into orders
 * for selected nanobots. Each frame Update builds a ray from the cursor and, on a left click, runs
 * one Search method per target kind; each raycasts against its own layer mask, clears that kind's
 * flags in most cases and flags the object hit. A right click instead hands an ATP, glucose,
 * enemy, damaged organelle or molecule target to MoveNanobots for the selected nanobots. A left
 * drag draws a rectangle in OnGUI and, on release, SquareSelect marks nanobots inside it, with
 * nanobotsSelected kept in step by the select, unselect and count methods.
 */
using UnityEngine;

public class Selection : MonoBehaviour
{
    //General Selection
    private Ray mouseRay;
    /// <summary>
    /// Shared by every Search method; each raycast overwrites it, so its contents only mean
    /// something right after the call that filled it.
    /// </summary>
    private RaycastHit mouseHit;
    /// <summary>
    /// These fields hold the parent of the collider last hit for each target kind, because the
    /// colliders sit on children of the tagged objects; commandCenterSelected differs, being
    /// fetched once in Start and used as the reference a hit is compared with.
    /// </summary>
    private GameObject nanoBotSelected;
    private GameObject atpGroupSelected;
    private GameObject glucosaGroupSelected;
    private GameObject commandCenterSelected;
    private GameObject badGuySelected;
    private GameObject orgDamagedSelected;
    private GameObject moleculesGroupSelected;
    /// <summary>
    /// Selection component of that command center, read and written by the command center methods.
    /// </summary>
    private CCSelection ccSelection;
    /// <summary>
    /// Tracked from key down and key up events; when set, clicks and drags add to or toggle the
    /// nanobot selection instead of replacing it.
    /// </summary>
    private bool leftShiftPressed;
    /// <summary>
    /// Count of selected nanobots, zeroed or recounted by the unselect, hot select and square
    /// select paths and moved by one in SelectNanoBot.
    /// </summary>
    public int nanobotsSelected;
    /// <summary>
    /// True between a left press off the GUI and its release; OnGUI draws the drag rectangle only
    /// while it is set.
    /// </summary>
    private bool mouseButton_0_Pressed;

    //Square Selection
    public GUIStyle selectStyle;
    /// <summary>
    /// Drag corners in GUI space, origin at the top left, so y is the camera pixel height minus the
    /// mouse y. An initPoint of 0,0 marks that no drag is pending.
    /// </summary>
    public Vector3 initPoint;
    public Vector3 finalPoint;

    private MouseOnGUI mouseOnGUI;
    private MoveNanobots moveNanobots;

    /// <summary>
    /// Bit masks for Physics.Raycast, built in Start from layer names; several combine two layers
    /// so a nearer collider on the second layer can block the hit.
    /// </summary>
    private LayerMask layerMaskNanobots;
    private LayerMask layerMaskATP;
    private LayerMask layerMaskGlucosa;
    private LayerMask layerMaskCommandCenter;
    private LayerMask layerMaskBadGuys;
    private LayerMask layerMaskOrgDamaged;
    private LayerMask layerMaskMolecules;
    private Camera mainCamera;
    private VisorControl visorControl;
    /// <summary>
    /// Latch so the molecule groups are unselected once when the visor leaves molecule mode, not on
    /// every frame.
    /// </summary>
    private bool unselectOnceMolecules;
    private InfoLabelController infoLabelController;

    private LogicLevel logicLevel;

    private void Start()
    {
        // Every lookup in Start uses GameObject.Find by name, so each named object must be present
        // and active when this component starts, or the later field accesses fail.
        logicLevel = GameObject.Find("LogicLevelGO").GetComponent(typeof(LogicLevel)) as LogicLevel;

        //Capa del nanobot
        layerMaskNanobots = (1 << LayerMask.NameToLayer("Nanobots"));

        //Camara que visualiza el escen
        mainCamera = Camera.mainCamera;

        mouseOnGUI = GameObject.Find("GUI").GetComponent(typeof(MouseOnGUI)) as MouseOnGUI;

        //SPECIAL FUNCTIONS ********************************************
        moveNanobots = GameObject.Find("Nanobots").GetComponent(typeof(MoveNanobots)) as MoveNanobots;

        //Centro de comando
        commandCenterSelected = GameObject.Find("CommandCenter");
        ccSelection = commandCenterSelected.GetComponent(typeof(CCSelection)) as CCSelection;

        //One, Two, or Both!
        layerMaskATP = ((1 << LayerMask.NameToLayer("ATPGroup")) | (1 << LayerMask.NameToLayer("Navigation")));
        layerMaskGlucosa = ((1 << LayerMask.NameToLayer("GlucosaGroup")) | (1 << LayerMask.NameToLayer("Navigation")));
        // Nanobots are included so a nanobot in front of the command center is hit first; the
        // parent comparison in SearchCommandCenter then fails and the center is unselected.
        layerMaskCommandCenter = ((1 << LayerMask.NameToLayer("CommandCenter")) | (1 << LayerMask.NameToLayer("Nanobots")));
        layerMaskBadGuys = ((1 << LayerMask.NameToLayer("BadGuys")) | (1 << LayerMask.NameToLayer("Navigation")));
        layerMaskOrgDamaged = (1 << LayerMask.NameToLayer("OrganelleDamaged"));
        layerMaskMolecules = (1 << LayerMask.NameToLayer("Moleculas"));
        //***************************************************************

        //Visor
        visorControl = GameObject.Find("VisorControlGO").GetComponent(typeof(VisorControl)) as VisorControl;

        infoLabelController = GameObject.Find("CommonInfoController").GetComponent(typeof(InfoLabelController)) as InfoLabelController;

    }

    private void Update()
    {

        //Cuando se presiona el left click, se crea un rayo en la direccion donde se este presionando en la pantalla
        mouseRay = mainCamera.ScreenPointToRay(Input.mousePosition);

        // A time scale of 0 is treated as paused: selection input, shift tracking and hot keys are
        // all skipped, while the molecule latch below still runs.
        if(Time.timeScale != 0)
        {
            if (Input.GetKeyDown(KeyCode.LeftShift))
            {
                leftShiftPressed = true;
            }

            if (Input.GetKeyUp(KeyCode.LeftShift))
            {
                leftShiftPressed = false;
            }

            // Each Search runs in turn on the same ray, so one click can select a nanobot and also
            // a target of another kind; the square-selection start point is recorded after these
            // calls in the same frame.
            if (Input.GetMouseButtonDown(0) && !mouseOnGUI.isMouseOnGUI)
            {
                SearchNanoBot();
                // false selects the clicked object; true, used for the right button, orders the
                // selected nanobots toward it.
                SearchATPGroup(false);
                SearchGlucosaGroup(false);
                SearchCommandCenter(false);
                SearchBadGuy(false);
                SearchOrgDamaged(false);

                // Molecule groups are only searched while the visor is in molecule mode.
                if (visorControl.eVisorSelected == VisorController.MOLECULE)
                {
                    SearchMoleculasGroup(false);
                }
            }

            // SearchNanoBot is not called here, so the nanobot selection survives a right click
            // and those nanobots receive the order.
            if (Input.GetMouseButtonDown(1) && !mouseOnGUI.isMouseOnGUI)
            {
                SearchATPGroup(true);
                SearchGlucosaGroup(true);
                SearchCommandCenter(true);
                SearchBadGuy(true);
                SearchOrgDamaged(true);
                
                if (visorControl.eVisorSelected == VisorController.MOLECULE)
                {
                    SearchMoleculasGroup(true);
                }
            }

            //Square Selection
            if (Input.GetMouseButtonDown(0) && !mouseOnGUI.isMouseOnGUI)
            {
                // Flip to GUI space: with a 600 pixel tall camera, a mouse y of 100 becomes 500.
                initPoint.x = Input.mousePosition.x;
                initPoint.y = mainCamera.pixelHeight - Input.mousePosition.y;
                mouseButton_0_Pressed = true;
            }

            // GetMouseButton is also true on the press frame, so finalPoint starts equal to
            // initPoint and OnGUI draws nothing until the mouse moves.
            if (Input.GetMouseButton(0))
            {
                finalPoint.x = Input.mousePosition.x;
                finalPoint.y = mainCamera.pixelHeight - Input.mousePosition.y;

            }

            if (Input.GetMouseButtonUp(0))
            {
                mouseButton_0_Pressed = false;

                // A start point with a zero coordinate is treated as no drag, matching the reset
                // below.
                if (initPoint.x != 0 && initPoint.y != 0)
                {
                    SquareSelect();
                }

                // Cleared on every release so the next release does not reuse an old start point.
                initPoint.x = 0; //reset
                initPoint.y = 0;
            }
            //End of Square Selection

            //Hot Selection
            if (Input.GetKeyDown(KeyCode.Alpha1))
            {
                // Keys 1, 2 and 3 select families 2, 3 and 1 in that order.
                HotSelectNanobot(2);  //En los enums cuentan las familias desde 1
            }
            if (Input.GetKeyDown(KeyCode.Alpha2))
            {
                HotSelectNanobot(3);
            }
            if (Input.GetKeyDown(KeyCode.Alpha3))
            {
                HotSelectNanobot(1);
            }
            //End of Hot Selection
        }
        //Conmutaciones varias************************************************
        //Conmutacion para el seleccionado de las moleculas
        if (visorControl.eVisorSelected != VisorController.MOLECULE && !unselectOnceMolecules)
        {
            UnselectAllMoleculasGroups();
            unselectOnceMolecules = true;
        }
        else if (visorControl.eVisorSelected == VisorController.MOLECULE && unselectOnceMolecules)
        {
            unselectOnceMolecules = false;
        }
    }

    /// <summary>
    /// Tries a physics hit first and, if the ray meets no nanobot collider, tests the cursor
    /// against each nanobot's gizmoRect screen rectangle. Without shift, any click that lands on no
    /// nanobot clears the whole nanobot selection and zeroes the count.
    /// </summary>
    private void SearchNanoBot()
    {
        bool nanobotClicked = false;

        //Si el mouse esta encima de los nanobots (Usar capas para esto y pasar como parametro la capa de los nanobots)
        if (Physics.Raycast(mouseRay, out mouseHit, NBProperties.switchToGUIDistanceCamera, layerMaskNanobots))
        {
            nanoBotSelected = mouseHit.collider.transform.parent.gameObject;

            if (nanoBotSelected != null && nanoBotSelected.tag == "nanobotTag")
            {
                SelectNanoBot(nanoBotSelected);
                nanobotClicked = true;
            }
            else if (!leftShiftPressed)
            {
                //Deselecciona todos los nanobots
                UnselectAllNanoBots();
                nanobotsSelected = 0;
            }
        }
        else
        {
            // gizmoRect is compared in GUI space, hence the flipped y below; the first nanobot
            // whose rectangle contains the cursor wins and the loop stops.
            GameObject[] nanobots = GameObject.FindGameObjectsWithTag("nanobotTag");

            foreach (GameObject nanobot in nanobots)
            {
                NBUbication nanoUbicationInfo = nanobot.GetComponent(typeof(NBUbication)) as NBUbication;

                if (Input.mousePosition.x >= nanoUbicationInfo.gizmoRect.xMin)
                {
                    if (Input.mousePosition.x <= nanoUbicationInfo.gizmoRect.xMax)
                    {
                        if (mainCamera.pixelHeight - Input.mousePosition.y >= nanoUbicationInfo.gizmoRect.yMin)
                        {
                            if (mainCamera.pixelHeight - Input.mousePosition.y <= nanoUbicationInfo.gizmoRect.yMax)
                            {
                                SelectNanoBot(nanobot);
                                nanobotClicked = true;
                                break;
                            }
                        }
                    }
                }
            }

            if (!nanobotClicked && !leftShiftPressed)
            {
                //Deselecciona todos los nanobots
                UnselectAllNanoBots();
                nanobotsSelected = 0;

            }
        }

        // Catches every path where nothing was picked, including a physics hit whose parent is not
        // tagged as a nanobot.
        if (!leftShiftPressed && !nanobotClicked)
        {
            UnselectAllNanoBots();
            nanobotsSelected = 0;
        }
    }

    /// <summary>
    /// Toggles one nanobot by shift and the current count. Without shift: an unselected bot becomes
    /// the only selection (count 1); clicking the sole selected bot clears everything (count 0);
    /// clicking a selected bot while others are selected keeps only that one (count 1). With shift
    /// the bot's flag flips and the count moves by one, so 3 selected plus a shift-click on a
    /// fourth gives 4. The sound and the logic notification follow in every case.
    /// </summary>
    private void SelectNanoBot(GameObject nanobot)
    {
        NBSelection nanobotSel = nanobot.GetComponent(typeof(NBSelection)) as NBSelection;

        //mouse izquierdo presionado, la tecla shift no esta presionada y no tengo ningun nanobot seleccionado
        if (!nanobotSel.nanoBotSelected && !leftShiftPressed)
        {
            nanobotsSelected = 0;
            UnselectAllNanoBots();

            nanobotSel.nanoBotSelected = true;

            nanobotsSelected++;
        }
        //mouse izquierdo presionado, la tecla shift no esta presionada y si tengo un nanobot seleccionado
        else if (nanobotSel.nanoBotSelected && !leftShiftPressed && nanobotsSelected == 1)
        {
            //Si toco un nano bot seleccionado y no tengo shift presionado deselecciono el mismo
            UnselectAllNanoBots();
            nanobotSel.nanoBotSelected = false;
            nanobotsSelected = 0;
        }
        //toco un nano bot seleccionado y no tengo shift presionado deselecciono el mismo pero tengo mas nanobots seleccionados
        else if (nanobotSel.nanoBotSelected && !leftShiftPressed && nanobotsSelected > 1)
        {
            UnselectAllNanoBots();
            nanobotSel.nanoBotSelected = true;
            nanobotsSelected = 1;
        }

        // mouse izquierdo y shift presionados al mismo tiempo
        if (!nanobotSel.nanoBotSelected && leftShiftPressed)
        {
            nanobotsSelected++;
            nanobotSel.nanoBotSelected = true;

        }
        //mouse izquierdo y shift pressed and selecteds
        else if (nanobotSel.nanoBotSelected && leftShiftPressed)
        {
            nanobotsSelected--;
            nanobotSel.nanoBotSelected = false;
        }

        //Sound FX
        SoundsFXUtil.fx_selectNanobot[Random.Range(0, 3)].audio.Play();
        logicLevel.dLOGIC_GAME("nanobotselected");
    }

    /// <summary>
    /// Public, so other components can clear the nanobot selection; it also zeroes the count.
    /// </summary>
    public void UnselectAllNanoBots()
    {
        GameObject[] nanobots = GameObject.FindGameObjectsWithTag("nanobotTag");

        foreach (GameObject nanobot in nanobots)
        {
            NBSelection nanobotSel = nanobot.GetComponent(typeof(NBSelection)) as NBSelection;
            nanobotSel.nanoBotSelected = false;
        }

        nanobotsSelected = 0;
    }
    
    /// <summary>
    /// Replaces the selection with every nanobot whose nanofamilyIndex equals familyIndex.
    /// localSelected counts just this call's matches, so the info label flag, sound and
    /// notification follow only when the family has at least one bot; for families 1 to 3 the info
    /// labels are cleared even when none match.
    /// </summary>
    private void HotSelectNanobot(int familyIndex)
    {
        //Unselect all the nanobots
        UnselectAllNanoBots();

        //Search all nanobots with the especific familyIndex
        GameObject[] nanobots = GameObject.FindGameObjectsWithTag("nanobotTag");
        int localSelected = 0;

        for (int i = 0; i < nanobots.Length; i++)
        {
            NBProperties nanobot = nanobots[i].GetComponent(typeof(NBProperties)) as NBProperties;

            if (nanobot.nanofamilyIndex == familyIndex)
            {
                NBSelection selection = nanobots[i].GetComponent(typeof(NBSelection)) as NBSelection;
                selection.nanoBotSelected = true;
                
                localSelected++;
                nanobotsSelected++;
            }
        }
        
        if(familyIndex == 1)
        {
            infoLabelController.UnselectAll();
            
            if(localSelected > 0)
            {
                 infoLabelController.nanobot_1_Selected = true;
            }
        }
        else if(familyIndex == 2)
        {
            infoLabelController.UnselectAll();
            
            if(localSelected > 0)
            {
                 infoLabelController.nanobot_2_Selected = true;
            }
        }
        else if(familyIndex == 3)
        {
            infoLabelController.UnselectAll();
            
            if(localSelected > 0)
            {
                 infoLabelController.nanobot_3_Selected = true;
            }
              
        }
        
        if (localSelected > 0)
        {
            //Sound
            SoundsFXUtil.fx_selectNanobot[Random.Range(0, 3)].audio.Play();
            logicLevel.dLOGIC_GAME("nanobotselected");
        }

    }

    /// <summary>
    /// Left click selects the ATP group under the cursor; right click passes it to MoveNanobots for
    /// the selected nanobots. A miss, a Navigation hit or an untagged parent clears the ATP
    /// selections and passes (false, null) to MoveNanobots.
    /// </summary>
    private void SearchATPGroup(bool specialFunction)
    {
        //Busco el grupo de ATP
        if (Physics.Raycast(mouseRay, out mouseHit, Mathf.Infinity, layerMaskATP))
        {
            atpGroupSelected = mouseHit.collider.transform.parent.gameObject;

            if (atpGroupSelected != null)
            {
                if (atpGroupSelected.tag == "atpGroupTag")
                {
                    // Clearing first means the group reaches SelectATPGroup unselected, so a left
                    // click always selects it and plays the sound, and this class leaves at most
                    // one ATP group selected.
                    UnselectAllATPGroups();
                    SelectATPGroup(atpGroupSelected, specialFunction);
                }
                else
                {
                    UnselectAllATPGroups();
                    moveNanobots.CallNanoBotsSelectedsToCollectATP(false, null);
                }
            }
            else
            {
                UnselectAllATPGroups();
                moveNanobots.CallNanoBotsSelectedsToCollectATP(false, null);
            }
        }
        else
        {
            UnselectAllATPGroups();
            moveNanobots.CallNanoBotsSelectedsToCollectATP(false, null);
        }
    }

    /// <summary>
    /// On a right click the group stays unselected, since the caller just cleared it; only the
    /// gizmo flag is set after the group is passed to MoveNanobots.
    /// </summary>
    private void SelectATPGroup(GameObject atpGroup, bool specialFunction)
    {
        ATPGroupSelection atpSel = atpGroup.GetComponent(typeof(ATPGroupSelection)) as ATPGroupSelection;

        //mouse izquierdo presionado y no se tiene ningun atpGroup seleccionado
        if (!atpSel.atpGroupSelected && !specialFunction)
        {
            atpSel.atpGroupSelected = true;

            //Sound
            SoundsFXUtil.fx_selectMol.audio.Play();
        }
        //mouse derecho presionado
        else if (specialFunction)
        {
            moveNanobots.CallNanoBotsSelectedsToCollectATP(true, atpGroup);
            atpSel.displayAimationGizmo = true;
        }
    }

    private void UnselectAllATPGroups()
    {
        GameObject[] atpGroups = GameObject.FindGameObjectsWithTag("atpGroupTag");

        foreach (GameObject atpGroup in atpGroups)
        {
            ATPGroupSelection atpSel = atpGroup.GetComponent(typeof(ATPGroupSelection)) as ATPGroupSelection;
            atpSel.atpGroupSelected = false;
        }
    }
    
    /// <summary>
    /// Same pattern as SearchATPGroup, with the glucose tag, mask, selection component and
    /// MoveNanobots call.
    /// </summary>
    private void SearchGlucosaGroup(bool specialFunction)
    {
        //Busco el grupo de glucosa
        if (Physics.Raycast(mouseRay, out mouseHit, Mathf.Infinity, layerMaskGlucosa))
        {
            glucosaGroupSelected = mouseHit.collider.transform.parent.gameObject;

            if (glucosaGroupSelected != null)
            {
                if (glucosaGroupSelected.tag == "glucosaGroupTag")
                {
                    UnselectAllGlucosaGroups();
                    SelectGlucosaGroup(glucosaGroupSelected, specialFunction);
                }
                else
                {
                    UnselectAllGlucosaGroups();
                    moveNanobots.CallNanoBotsSelectedsToCollectGlucosa(false, null);
                }
            }
            else
            {
                UnselectAllGlucosaGroups();
                moveNanobots.CallNanoBotsSelectedsToCollectGlucosa(false, null);
            }
        }
        else
        {
            UnselectAllGlucosaGroups();
            moveNanobots.CallNanoBotsSelectedsToCollectGlucosa(false, null);
        }
    }
    
    private void SelectGlucosaGroup(GameObject glucosaGroup, bool specialFunction)
    {
        GlucosaGroupSelection glucosaSel = glucosaGroup.GetComponent(typeof(GlucosaGroupSelection)) as GlucosaGroupSelection;

        //mouse izquierdo presionado y no se tiene ningun grupo de glucosa seleccionado
        if (!glucosaSel.glucosaGroupSelected && !specialFunction)
        {
            glucosaSel.glucosaGroupSelected = true;

            //Sound
            SoundsFXUtil.fx_selectMol.audio.Play();
        }
        //mouse derecho presionado
        else if (specialFunction)
        {
            moveNanobots.CallNanoBotsSelectedsToCollectGlucosa(true, glucosaGroup);
            glucosaSel.displayAimationGizmo = true;
        }
    }

    private void UnselectAllGlucosaGroups()
    {
        GameObject[] glucosaGroups = GameObject.FindGameObjectsWithTag("glucosaGroupTag");

        foreach (GameObject glucosaGroup in glucosaGroups)
        {
            GlucosaGroupSelection glucosaSel = glucosaGroup.GetComponent(typeof(GlucosaGroupSelection)) as GlucosaGroupSelection;
            glucosaSel.glucosaGroupSelected = false;
        }
    }

    /// <summary>
    /// Only the command center found in Start can be selected; the hit's parent is compared with
    /// that reference rather than checked by tag.
    /// </summary>
    private void SearchCommandCenter(bool specialFunction)
    {
        if (Physics.Raycast(mouseRay, out mouseHit, Mathf.Infinity, layerMaskCommandCenter))
        {
            if (mouseHit.collider.transform.parent.gameObject == commandCenterSelected)
            {
                UnselectCommandCenter();
                SelectCommandCenter(specialFunction);
            }
            else
            {
                UnselectCommandCenter();
            }
        }
        else
        {
            UnselectCommandCenter();
        }
    }

    /// <summary>
    /// The caller always unselects first, so a left click always selects and plays the sound; a
    /// right click only raises the gizmo flag and passes nothing to MoveNanobots.
    /// </summary>
    private void SelectCommandCenter(bool specialFunction)
    {
        if (!ccSelection.commandCenterSelected && !specialFunction)
        {
            //Sound
            SoundsFXUtil.fx_selectCC.audio.Play();

            ccSelection.commandCenterSelected = true;
        }
        else if (specialFunction)
        {
            ccSelection.displayAimationGizmo = true;
        }
    }

    private void UnselectCommandCenter()
    {
        ccSelection.commandCenterSelected = false;
    }

    /// <summary>
    /// Like the ATP search, but when the ray hits no enemy or Navigation collider it falls back to
    /// the screen rectangles of enemies with familyIndex 1, so crowded enemies whose colliders are
    /// missed can still be picked by their label.
    /// </summary>
    private void SearchBadGuy(bool specialFunction)
    {
        // se selecciona con el click si la partecilla tiene su propio collider
        if (Physics.Raycast(mouseRay, out mouseHit, Mathf.Infinity, layerMaskBadGuys))
        {
            badGuySelected = mouseHit.collider.transform.parent.gameObject;
            if (badGuySelected != null)
            {
                if (badGuySelected.tag == "badGuyTag")
                {
                    UnselectAllBadGuys();
                    SelectBadGuy(badGuySelected, specialFunction);
                }
                else
                {
                    UnselectAllBadGuys();
                    moveNanobots.CallNanobotsToAttack(false, null);
                }
            }
            else
            {
                UnselectAllBadGuys();
                moveNanobots.CallNanobotsToAttack(false, null);
            }
        }
        //Problema cuando hay muchos virus muy juntos no se detectan los colliders, por lo que se hace un chequeo. 
        else if (!Physics.Raycast(mouseRay, out mouseHit, Mathf.Infinity, layerMaskBadGuys))
        {
            //hace el chequeo con el area del texto parecido al collider y se chequea el rango en los tres ejes en el area del texto 

            GameObject[] badGuys = GameObject.FindGameObjectsWithTag("badGuyTag");
            bool viruslabelClicked = false;

            foreach (GameObject badGuy in badGuys)
            {
                BGProperties bgProperties = badGuy.GetComponent(typeof(BGProperties)) as BGProperties;
                // Only family 1 enemies are tested against a VIRUbication rectangle; other
                // families are skipped in this fallback.
                if (bgProperties.familyIndex == 1)
                {
                    VIRUbication virusUbicationInfo = badGuy.GetComponent(typeof(VIRUbication)) as VIRUbication;

                    if (Input.mousePosition.x >= virusUbicationInfo.gizmoRect.xMin)
                    {
                        if (Input.mousePosition.x <= virusUbicationInfo.gizmoRect.xMax)
                        {
                            if (mainCamera.pixelHeight - Input.mousePosition.y >= virusUbicationInfo.gizmoRect.yMin)
                            {
                                if (mainCamera.pixelHeight - Input.mousePosition.y <= virusUbicationInfo.gizmoRect.yMax)
                                {
                                    UnselectAllBadGuys();
                                    SelectBadGuy(badGuy, specialFunction);
                                    viruslabelClicked = true;
                                    break;
                                }
                            }
                        }
                    }
                }
            }

            // No label under the cursor is handled like a ray miss: enemy selections cleared and
            // (false, null) passed to MoveNanobots.
            if (!viruslabelClicked)
            {
                UnselectAllBadGuys();
                moveNanobots.CallNanobotsToAttack(false, null);
            }
        }
        else
        {
            UnselectAllBadGuys();
            moveNanobots.CallNanobotsToAttack(false, null);
        }
    }

    /// <summary>
    /// A left-click selection plays a sound by family, 1 or 2; enemies of any other family are
    /// selected silently.
    /// </summary>
    private void SelectBadGuy(GameObject badGuy, bool specialFunction)
    {
        BGSelection badGuySel = badGuy.GetComponent(typeof(BGSelection)) as BGSelection;
        BGProperties badGuyProp = badGuy.GetComponent(typeof(BGProperties)) as BGProperties;

        //mouse izquierdo presionado y no se tiene ningun enemigo seleccionado
        if (!badGuySel.bgSelected && !specialFunction)
        {
            if (badGuyProp.familyIndex == 1)
            {
                //virus
                SoundsFXUtil.fx_selectVir.audio.Play();
            }
            if (badGuyProp.familyIndex == 2)
            {
                //bacteria
                SoundsFXUtil.fx_selectBac.audio.Play();
            }

            badGuySel.bgSelected = true;
        }
        //mouse derecho presionado
        else if (specialFunction)
        {
            moveNanobots.CallNanobotsToAttack(true, badGuy);
            badGuySel.displayAimationGizmo = true;
        }
    }

    private void UnselectAllBadGuys()
    {
        GameObject[] badGuys = GameObject.FindGameObjectsWithTag("badGuyTag");

        foreach (GameObject badGuy in badGuys)
        {
            BGSelection badGuySel = badGuy.GetComponent(typeof(BGSelection)) as BGSelection;
            badGuySel.bgSelected = false;
        }
    }
   
    /// <summary>
    /// Same pattern as the ATP search; selecting a damaged organelle plays no sound, and a right
    /// click passes it to MoveNanobots through CallNanobotsToRepair.
    /// </summary>
    private void SearchOrgDamaged(bool specialFunction)
    {
        if (Physics.Raycast(mouseRay, out mouseHit, Mathf.Infinity, layerMaskOrgDamaged))
        {
            orgDamagedSelected = mouseHit.collider.transform.parent.gameObject;

            if (orgDamagedSelected != null)
            {
                if (orgDamagedSelected.tag == "organelleDamagedTag")
                {
                    UnselectAllOrgDamaged();
                    SelectOrgDamaged(orgDamagedSelected, specialFunction);
                }
                else
                {
                    UnselectAllOrgDamaged();
                    moveNanobots.CallNanobotsToRepair(false, null);
                }
            }
            else
            {
                UnselectAllOrgDamaged();
                moveNanobots.CallNanobotsToRepair(false, null);
            }
        }
        else
        {
            UnselectAllOrgDamaged();
            moveNanobots.CallNanobotsToRepair(false, null);
        }
    }

    private void SelectOrgDamaged(GameObject orgDamaged, bool specialFunction)
    {
        OrganelleSelection orgDamagedSel = orgDamaged.GetComponent(typeof(OrganelleSelection)) as OrganelleSelection;

        //mouse izquierdo presionado y no se tiene ningun organelo seleccionado
        if (!orgDamagedSel.organelleSelected && !specialFunction)
        {
            orgDamagedSel.organelleSelected = true;
        }
        //mouse derecho presionado
        else if (specialFunction)
        {
            moveNanobots.CallNanobotsToRepair(true, orgDamaged);
            orgDamagedSel.displayAimationGizmo = true;
        }
    }

    private void UnselectAllOrgDamaged()
    {
        GameObject[] orgDamaged = GameObject.FindGameObjectsWithTag("organelleDamagedTag");

        foreach (GameObject org in orgDamaged)
        {
            OrganelleSelection orgDamagedSel = org.GetComponent(typeof(OrganelleSelection)) as OrganelleSelection;
            orgDamagedSel.organelleSelected = false;
        }
    }

    /// <summary>
    /// No tag test: any parent of a collider on the molecules layer is taken as a group, and it
    /// must carry a MoleculesGroupSelection.
    /// </summary>
    private void SearchMoleculasGroup(bool specialFunction)
    {
        //Busco el grupo de moleculas
        if (Physics.Raycast(mouseRay, out mouseHit, Mathf.Infinity, layerMaskMolecules))
        {
            moleculesGroupSelected = mouseHit.collider.transform.parent.gameObject;

            if (moleculesGroupSelected != null)
            {
                UnselectAllMoleculasGroups();
                SelectMoleculasGroup(moleculesGroupSelected, specialFunction);
            }
            else
            {
                UnselectAllMoleculasGroups();
                moveNanobots.CallNanoBotsSelectedsToCollectMolecules(false, null);
            }
        }
        else
        {
            UnselectAllMoleculasGroups();
            moveNanobots.CallNanoBotsSelectedsToCollectMolecules(false, null);
        }
    }

    private void SelectMoleculasGroup(GameObject moleculasGroup, bool specialFunction)
    {
        MoleculesGroupSelection moleculesSel = moleculasGroup.GetComponent(typeof(MoleculesGroupSelection)) as MoleculesGroupSelection;

        //mouse izquierdo presionado y no se tiene ningun grupo de moleculas seleccionado
        if (!moleculesSel.moleculesGroupSelected && !specialFunction)
        {
            moleculesSel.moleculesGroupSelected = true;

            //Sound
            SoundsFXUtil.fx_selectMol.audio.Play();
        }
        //mouse derecho presionado
        else if (specialFunction)
        {
            moveNanobots.CallNanoBotsSelectedsToCollectMolecules(true, moleculasGroup);
            moleculesSel.displayAimationGizmo = true;
        }

    }

    /// <summary>
    /// Molecule groups are spread over four tags, each cleared in turn.
    /// </summary>
    private void UnselectAllMoleculasGroups()
    {
        UnselectAllMoleculasRelateds("hdecarbonoGroupTag");
        UnselectAllMoleculasRelateds("lipidoGroupTag");
        UnselectAllMoleculasRelateds("proteinaGroupTag");
        UnselectAllMoleculasRelateds("ribosomaGroupTag");
    }

    /// <summary>
    /// Each object with the given tag must carry a MoleculesGroupSelection.
    /// </summary>
    private void UnselectAllMoleculasRelateds(string tagRelated)
    {
        GameObject[] moleculasRelateds = GameObject.FindGameObjectsWithTag(tagRelated);

        foreach (GameObject molRel in moleculasRelateds)
        {
            MoleculesGroupSelection moleRelSel = molRel.GetComponent(typeof(MoleculesGroupSelection)) as MoleculesGroupSelection;
            moleRelSel.moleculesGroupSelected = false;
        }
    }

    /// <summary>
    /// Draws the drag outline as four one-pixel labels styled by selectStyle, only while the left
    /// button is held and the corners differ.
    /// </summary>
    private void OnGUI()
    {
        if (mouseButton_0_Pressed)
        {
            if (initPoint != finalPoint)
            {
                GUI.depth = 103;
                // Widths and heights are finalPoint minus initPoint and turn negative when
                // dragging left or up, for example 200 - 300 = -100.
                GUI.Label(new Rect(initPoint.x, initPoint.y, finalPoint.x - initPoint.x, 1), string.Empty, selectStyle);

                GUI.depth = 103;
                GUI.Label(new Rect(initPoint.x, initPoint.y, 1, finalPoint.y - initPoint.y), string.Empty, selectStyle);

                GUI.depth = 103;
                GUI.Label(new Rect(initPoint.x, finalPoint.y, finalPoint.x - initPoint.x, 1), string.Empty, selectStyle);

                GUI.depth = 103;
                GUI.Label(new Rect(finalPoint.x, initPoint.y, 1, finalPoint.y - initPoint.y), string.Empty, selectStyle);
            }
        }
    }

    /// <summary>
    /// Sets, or without shift clears, the flag of each tested nanobot by whether its screen
    /// position lies between the two drag corners, then recounts the selection.
    /// </summary>
    private void SquareSelect()
    {
        GameObject[] nanobots = GameObject.FindGameObjectsWithTag("nanobotTag");

        foreach (GameObject item in nanobots)
        {
            NBSelection nanobotSel = item.GetComponent(typeof(NBSelection)) as NBSelection;

            // Only bots with a positive screenPosition.z are tested; the rest keep their flag.
            if (nanobotSel.screenPosition.z > 0)
            {
                // The four branches cover the four drag directions so the bounds test works from
                // whichever corner the drag began; for a drag from (100, 100) to (50, 200), the
                // second branch keeps bots with x from 50 to 100 and y from 100 to 200. Corners
                // with equal x or equal y match no branch and change no flag.
                if (initPoint.x < finalPoint.x && initPoint.y < finalPoint.y)
                {
                    if (nanobotSel.screenPosition.x >= initPoint.x &&
                        nanobotSel.screenPosition.x <= finalPoint.x &&
                         nanobotSel.screenPosition.y >= initPoint.y &&
                         nanobotSel.screenPosition.y <= finalPoint.y)
                    {
                        nanobotSel.nanoBotSelected = true;
                    }
                    else if (!leftShiftPressed)
                    {
                        nanobotSel.nanoBotSelected = false;
                    }
                }

                else if (initPoint.x > finalPoint.x && initPoint.y < finalPoint.y)
                {
                    if (nanobotSel.screenPosition.x <= initPoint.x &&
                        nanobotSel.screenPosition.x >= finalPoint.x &&
                         nanobotSel.screenPosition.y >= initPoint.y &&
                         nanobotSel.screenPosition.y <= finalPoint.y)
                    {
                        nanobotSel.nanoBotSelected = true;
                    }
                    else if (!leftShiftPressed)
                    {
                        nanobotSel.nanoBotSelected = false;
                    }
                }

                else if (initPoint.x > finalPoint.x && initPoint.y > finalPoint.y)
                {
                    if (nanobotSel.screenPosition.x <= initPoint.x &&
                        nanobotSel.screenPosition.x >= finalPoint.x &&
                         nanobotSel.screenPosition.y <= initPoint.y &&
                         nanobotSel.screenPosition.y >= finalPoint.y)
                    {
                        nanobotSel.nanoBotSelected = true;
                    }
                    else if (!leftShiftPressed)
                    {
                        nanobotSel.nanoBotSelected = false;
                    }
                }

                else if (initPoint.x < finalPoint.x && initPoint.y > finalPoint.y)
                {
                    if (nanobotSel.screenPosition.x >= initPoint.x &&
                        nanobotSel.screenPosition.x <= finalPoint.x &&
                         nanobotSel.screenPosition.y <= initPoint.y &&
                         nanobotSel.screenPosition.y >= finalPoint.y)
                    {
                        nanobotSel.nanoBotSelected = true;
                    }
                    else if (!leftShiftPressed)
                    {
                        nanobotSel.nanoBotSelected = false;
                    }
                }
            }
        }

        // Also runs after a plain click, since the corners then match; no flag changes, but the
        // recount, clears and sound in CountTotalNanobotsSelecteds still follow.
        CountTotalNanobotsSelecteds();
    }

    /// <summary>
    /// Recounts from the flags rather than the running count. When any bot is selected, ATP,
    /// glucose and command center selections are cleared, the logic level is notified and a
    /// selection sound plays; enemy, organelle and molecule selections are left as they are.
    /// </summary>
    private void CountTotalNanobotsSelecteds()
    {
        GameObject[] nanobots = GameObject.FindGameObjectsWithTag("nanobotTag");

        nanobotsSelected = 0;

        foreach (GameObject nanobot in nanobots)
        {
            NBSelection nanobotSel = nanobot.GetComponent(typeof(NBSelection)) as NBSelection;

            if (nanobotSel.nanoBotSelected)
            {
                nanobotsSelected++;
            }
        }

        if (nanobotsSelected > 0)
        {
            UnselectAllATPGroups();
            UnselectAllGlucosaGroups();
            UnselectCommandCenter();
            logicLevel.dLOGIC_GAME("nanobotselected");
            
            SoundsFXUtil.fx_selectNanobot[Random.Range(0, 3)].audio.Play();
        }
    }
}
