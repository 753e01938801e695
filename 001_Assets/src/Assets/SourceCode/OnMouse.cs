/*
 * Turns the mouse into hover and drag-rectangle highlight flags for scene objects. Each frame
 * Update casts one ray from the main camera through the cursor and runs one raycast per object
 * kind, each against its own layer mask. When a hit's parent object has the expected tag and is
 * not already selected, its on-mouse flag is set; a miss clears that flag on every object of the
 * kind. While the left button is held off the GUI, the square methods test each object's
 * screenPosition against the rectangle spanned by initPoint and finalPoint. SetDragsPositions runs
 * last, so those tests use the points from the previous frame.
 */
using UnityEngine;

public class OnMouse : MonoBehaviour
{
	// Variables for Ray
	private Ray mouseRay;
	/// <summary>
	/// Every Search method in a frame reuses this ray and overwrites this hit, so a hit is only
	/// meaningful inside the method that made the raycast.
	/// </summary>
	private RaycastHit mouseHit;
	// GameObjects
	private GameObject nanoBotOnMouse;
	/// <summary>
	/// These hold the most recent parent object hit by each kind's raycast. They are per-frame
	/// scratch values and are never read outside the Search method that sets them.
	/// </summary>
	private GameObject atpGroupOnMouseGO;
	private GameObject glucosaGroupOnMouseGO;
	private GameObject commandCenterGO;
	private GameObject badGuyOnMouseGO;
	private GameObject orgDamagedOnMouseGO;
	private GameObject molecGroupOnMouseGO;
	// NanoBot script
	private NBOnMouse nbOnMouse;
	// ATP Group script
	private ATPGroupOnMouse atpGroupOnMouse;
	// Glucosa Group script
	private GlucosaGroupOnMouse glucosaGroupOnMouse;
	// Command Center script
	private CCOnMouse ccOnMouse;
	// Bad Guy script
	private BGOnMouse bgOnMouse;
	// Organelle 
	private OrganelleOnMouse organelleOnMouse;
	// Moleculas Group script
	private MoleculesGroupOnMouse moleculesGroupOnMouse;

	// NanoBot script
	private NBSelection nbSelection;
	// ATP Group script
	private ATPGroupSelection atpGroupSelection;
	// Glucosa Group script
	private GlucosaGroupSelection glucosaGroupSelection;
	// Command Center script
	private CCSelection ccSelection;
	// Bad Guy script
	private BGSelection bgSelection;
	// Organelle 
	private OrganelleSelection organelleSelection;
	// Moleculas Group script
	private MoleculesGroupSelection moleculesGroupSelection; 

	// Variables for Drags
	private Vector3 initPoint = new Vector3();
	/// <summary>
	/// These are the drag rectangle corners in pixels with y measured down from the top of the
	/// camera view, because the mouse y is flipped against pixelHeight. Outside a drag both points
	/// are equal.
	/// </summary>
	private Vector3 finalPoint = new Vector3();
	// Mouse on GUI
	private MouseOnGUI mouseOnGUI;

	// Layers Mask
	private LayerMask layerMaskNanobots;
	/// <summary>
	/// Each mask has a single bit set for its named layer. NameToLayer returns -1 for an unknown
	/// name, and in C# 1 &lt;&lt; -1 gives bit 31, so a misspelled layer name silently targets
	/// layer 31.
	/// </summary>
	private LayerMask layerMaskATP;
	private LayerMask layerMaskGlucosa;
	private LayerMask layerMaskCommandCenter;
	private LayerMask layerMaskBadGuys;
	private LayerMask layerMaskOrgDamaged;
    private LayerMask layerMaskMolecules;

    /// <summary>
    /// This is cached once in Start from Camera.mainCamera. It supplies both the cursor ray and
    /// pixelHeight for the y flip.
    /// </summary>
    private Camera selbevelCamera;
    /// <summary>
    /// Update reads this to decide whether molecule groups take part in hovering at all.
    /// </summary>
    private VisorControl visorControl;

	/// <summary>
	/// Every lookup here is by scene name or tag, so the GUI, CommandCenter and VisorControlGO
	/// objects must exist when Start runs, or Update will hit null references. The command center
	/// scripts are cached once because SearchCommandCenter and SquareOnMouseForCommandCenter only
	/// ever handle this single object.
	/// </summary>
	void Start ()
	{
		selbevelCamera = Camera.mainCamera;
		// Mouse on GUI
		mouseOnGUI = GameObject.Find("GUI").GetComponent(typeof(MouseOnGUI)) as MouseOnGUI;
		// Command Center
		commandCenterGO = GameObject.Find("CommandCenter");
		ccOnMouse = commandCenterGO.GetComponent(typeof(CCOnMouse)) as CCOnMouse;
		ccSelection = commandCenterGO.GetComponent(typeof(CCSelection)) as CCSelection;

		// The layer names used here must match the project's layer settings exactly. Each hover
		// raycast only sees colliders on its own layer.
		layerMaskNanobots = 1 << LayerMask.NameToLayer("Nanobots");
		layerMaskATP = 1 << LayerMask.NameToLayer("ATPGroup");
		layerMaskGlucosa = 1 << LayerMask.NameToLayer("GlucosaGroup");
		layerMaskCommandCenter = 1 << LayerMask.NameToLayer("CommandCenter");
		layerMaskBadGuys = 1 << LayerMask.NameToLayer("BadGuys");
		layerMaskOrgDamaged = 1 << LayerMask.NameToLayer("OrganelleDamaged");
		layerMaskMolecules = 1 << LayerMask.NameToLayer("Moleculas");

        // Visor Control
        visorControl = GameObject.Find("VisorControlGO").GetComponent(typeof(VisorControl)) as VisorControl;
	}

	/// <summary>
	/// The order matters. Hover searches run first and may clear every flag of a kind. The
	/// rectangle tests then overwrite flags for objects that are not selected. The drag points are
	/// updated last.
	/// </summary>
	void Update ()
	{
		// One ray per frame serves every hover search below.
		mouseRay = selbevelCamera.ScreenPointToRay(Input.mousePosition);

		SearchNanoBot ();
		SearchATPGroup();
		SearchGlucosaGroup();
		SearchCommandCenter ();
		SearchBadGuys ();
		SearchOrganelle ();	

        // Molecule groups only respond to hovering while the molecule visor is active. In other
        // visor modes their flags are neither set nor cleared here and keep whatever value they
        // last had.
        if (visorControl.eVisorSelected == VisorController.MOLECULE)
        {
            SearchMoleculas();
        }

		// Organelles and molecule groups have no rectangle test, so dragging never highlights
		// them. On the press frame both points are still equal from the last release, so none of
		// the four strict quadrant branches matches and no flag changes.
		if (Input.GetMouseButton(0) && !mouseOnGUI.isMouseOnGUI) 
		{
				SquareOnMouseForNanoBots();
				SquareOnMouseForATPGroups();
				SquareOnMouseForGlucosaGroups();
				SquareOnMouseForCommandCenter();
				SquareOnMouseForBadGuys();

		}

		// This must run after the rectangle tests, so those tests always work with the corners
		// recorded in the previous frame.
		SetDragsPositions();
	}

	/// <summary>
	/// Records the drag rectangle in y-down pixels. For example, with pixelHeight 600, a cursor at
	/// (100, 450) is stored as (100, 150).
	/// </summary>
	private void SetDragsPositions()
	{
		// GetMouseButton is also true on the press frame, so this branch must come first.
		// Otherwise the press frame would move finalPoint while keeping an old initPoint.
		if(Input.GetMouseButtonDown(0))
		{
			initPoint.x = Input.mousePosition.x;
			initPoint.y = selbevelCamera.pixelHeight - Input.mousePosition.y;

			finalPoint.x = Input.mousePosition.x;
			finalPoint.y = selbevelCamera.pixelHeight - Input.mousePosition.y;
		}
		else if(Input.GetMouseButton(0))
		{
			// While dragging, only the far corner follows the cursor and the press point stays
			// fixed.
			finalPoint.x = Input.mousePosition.x;
			finalPoint.y = selbevelCamera.pixelHeight - Input.mousePosition.y;
		}
		else if(Input.GetMouseButtonUp(0))
		{
			// On release both corners collapse onto the cursor. The rectangle then has zero size,
			// so the next press starts with no quadrant branch matching.
			initPoint.x = Input.mousePosition.x;
			initPoint.y = selbevelCamera.pixelHeight - Input.mousePosition.y;
			finalPoint.x = Input.mousePosition.x;
			finalPoint.y = selbevelCamera.pixelHeight - Input.mousePosition.y;
		}
	}

	//////////////////////////////////////////////////////////////////////////////////////
	//NanoBots
	//////////////////////////////////////////////////////////////////////////////////////
	
	private void SearchNanoBot()
	{
		// Unlike the other kinds, this ray is limited to NBProperties.switchToGUIDistanceCamera,
		// so a nanobot farther than that from the camera is never hovered.
		if (Physics.Raycast(mouseRay, out mouseHit, NBProperties.switchToGUIDistanceCamera, layerMaskNanobots))
		{
			// The collider sits on a child object, and the flag scripts are looked up on its
			// parent.
			nanoBotOnMouse = mouseHit.collider.transform.parent.gameObject;
			
			// A hit on the Nanobots layer whose parent lacks nanobotTag counts as a miss and
			// clears every nanobot.
			if (nanoBotOnMouse != null && nanoBotOnMouse.tag == "nanobotTag")
			{
				nbOnMouse = nanoBotOnMouse.GetComponent(typeof(NBOnMouse)) as NBOnMouse;
				nbSelection = nanoBotOnMouse.GetComponent(typeof(NBSelection)) as NBSelection;

				// A selected nanobot keeps its flag as it is, so hovering never changes it.
				if(!nbSelection.nanoBotSelected)
				{
					nbOnMouse.nanoBotOnMouse = true;
				}
			}
			else 
			{
				// Both the wrong-tag case and the no-hit case clear the hover flag on all tagged
				// nanobots.
				UnselectAllNanoBots ();
			}
		}
		else 
		{
			UnselectAllNanoBots ();
		}
	}
	
	/// <summary>
	/// Sets nanoBotOnMouse to false on every object tagged nanobotTag, selected or not. It reuses
	/// the nbOnMouse field as its loop variable.
	/// </summary>
	private void UnselectAllNanoBots()
	{
		// FindGameObjectsWithTag searches the scene on every call, and this can run every frame.
		// Each tagged object must carry an NBOnMouse component.
		GameObject[] arrNanobots = GameObject.FindGameObjectsWithTag ("nanobotTag");
		
		for (int i = 0; i < arrNanobots.Length; i++) 
		{
			nbOnMouse = arrNanobots[i].GetComponent(typeof(NBOnMouse)) as NBOnMouse;
			nbOnMouse.nanoBotOnMouse = false;
		}
	}
	
	/// <summary>
	/// Decides for each unselected nanobot whether its screenPosition lies inside the drag
	/// rectangle and sets the flag to match.
	/// </summary>
	private void SquareOnMouseForNanoBots()
	{
		GameObject[] arrNanobots = GameObject.FindGameObjectsWithTag ("nanobotTag");
		
		// These locals hide the fields of the same name, so this loop never changes the references
		// used by the hover code.
		NBSelection nbSelection;
		NBOnMouse nbOnMouse;
		
		for (int i = 0; i < arrNanobots.Length; i ++) 
		{
			nbSelection = arrNanobots[i].GetComponent(typeof(NBSelection)) as NBSelection;
			nbOnMouse = arrNanobots[i].GetComponent(typeof(NBOnMouse)) as NBOnMouse;

			// Objects whose screenPosition.z is not positive, and objects already selected, are
			// skipped and keep their flag. screenPosition is compared directly with the y-down
			// corners, so it must use the same pixel convention.
			if(nbSelection.screenPosition.z > 0 && !nbSelection.nanoBotSelected)
			{
				// The four branches cover the four drag directions, so the bounds always go from
				// the smaller to the larger coordinate. If the x or y values of the two corners
				// are equal, no branch matches and all flags stay as they were.
				if(initPoint.x < finalPoint.x && initPoint.y < finalPoint.y)
				{
					if(nbSelection.screenPosition.x >= initPoint.x && nbSelection.screenPosition.x <= finalPoint.x
					   && nbSelection.screenPosition.y >= initPoint.y && nbSelection.screenPosition.y <= finalPoint.y)
					{
						nbOnMouse.nanoBotOnMouse = true;
					}
					else 
					{
						nbOnMouse.nanoBotOnMouse = false;
					}
				}
				else if(initPoint.x > finalPoint.x && initPoint.y < finalPoint.y)
				{
					// Dragging left and down, for example from (100, 50) to (40, 200): an object
					// at (70, 120) passes because 40 ≤ 70 ≤ 100 and 50 ≤ 120 ≤ 200.
					if(nbSelection.screenPosition.x <= initPoint.x && nbSelection.screenPosition.x >= finalPoint.x
					   && nbSelection.screenPosition.y >= initPoint.y && nbSelection.screenPosition.y <= finalPoint.y)
					{
						nbOnMouse.nanoBotOnMouse = true;
					}
					else 
					{
						nbOnMouse.nanoBotOnMouse = false;
					}
				}
				else if(initPoint.x > finalPoint.x && initPoint.y > finalPoint.y)
				{
					// In this branch the drag went up and to the left, so finalPoint is the
					// smaller corner on both axes.
					if(nbSelection.screenPosition.x <= initPoint.x && nbSelection.screenPosition.x >= finalPoint.x
					   && nbSelection.screenPosition.y <= initPoint.y && nbSelection.screenPosition.y >= finalPoint.y)
					{
						nbOnMouse.nanoBotOnMouse = true;
					}
					else 
					{
						nbOnMouse.nanoBotOnMouse = false;
					}
				}
				else if(initPoint.x < finalPoint.x && initPoint.y > finalPoint.y)
				{
					// In this branch the drag went right and up, so x grows from initPoint while y
					// shrinks toward finalPoint.
					if(nbSelection.screenPosition.x >= initPoint.x && nbSelection.screenPosition.x <= finalPoint.x
					   && nbSelection.screenPosition.y <= initPoint.y && nbSelection.screenPosition.y >= finalPoint.y)
					{
						nbOnMouse.nanoBotOnMouse = true;
					}
					else 
					{
						nbOnMouse.nanoBotOnMouse = false;
					}
				}
			}
		}
	}
	
	//////////////////////////////////////////////////////////////////////////////////////
	//ATP Group
	//////////////////////////////////////////////////////////////////////////////////////
	
	private void SearchATPGroup()
	{
		// The ATP, glucose, bad guy, organelle and molecule raycasts have no distance limit. They
		// follow the same hit, tag and selected pattern as the nanobot search.
		if (Physics.Raycast(mouseRay,out mouseHit,Mathf.Infinity,layerMaskATP)) 
		{
			atpGroupOnMouseGO = mouseHit.collider.transform.parent.gameObject;
			
			// The tag check guards against a parent on the ATPGroup layer that is not an ATP
			// group.
			if (atpGroupOnMouseGO != null && atpGroupOnMouseGO.tag == "atpGroupTag")
			{
				atpGroupOnMouse = atpGroupOnMouseGO.GetComponent(typeof(ATPGroupOnMouse)) as ATPGroupOnMouse;
				atpGroupSelection = atpGroupOnMouseGO.GetComponent(typeof(ATPGroupSelection)) as ATPGroupSelection;

				if(!atpGroupSelection.atpGroupSelected)
				{
					atpGroupOnMouse.atpGroupOnMouse = true;
				}
			}
			else 
			{
				UnselectAllATPGroups ();
			}
		}
		else 
		{
			UnselectAllATPGroups ();
		}
	}
	
	private void UnselectAllATPGroups()
	{
		GameObject[] arrATPGroup = GameObject.FindGameObjectsWithTag ("atpGroupTag");
		
		for (int i = 0; i < arrATPGroup.Length; i++) 
		{
			atpGroupOnMouse = arrATPGroup[i].GetComponent(typeof(ATPGroupOnMouse)) as ATPGroupOnMouse;
			atpGroupOnMouse.atpGroupOnMouse = false;
		}
	}
	
	/// <summary>
	/// This is the same four-quadrant rectangle test as for nanobots, applied to objects tagged
	/// atpGroupTag and their ATPGroupSelection screenPosition.
	/// </summary>
	private void SquareOnMouseForATPGroups()
	{
		GameObject[] arrATPGroup = GameObject.FindGameObjectsWithTag ("atpGroupTag");
		
		ATPGroupSelection atpGroupSelection;
		ATPGroupOnMouse atpGroupOnMouse;
		
		for (int i = 0; i < arrATPGroup.Length; i ++) 
		{
			atpGroupSelection = arrATPGroup[i].GetComponent(typeof(ATPGroupSelection)) as ATPGroupSelection;
			atpGroupOnMouse = arrATPGroup[i].GetComponent(typeof(ATPGroupOnMouse)) as ATPGroupOnMouse;

			// ATP groups that are selected, or whose screenPosition.z is not positive, keep their
			// flag.
			if(atpGroupSelection.screenPosition.z > 0 && !atpGroupSelection.atpGroupSelected)
			{
				if(initPoint.x < finalPoint.x && initPoint.y < finalPoint.y)
				{
					if(atpGroupSelection.screenPosition.x >= initPoint.x && atpGroupSelection.screenPosition.x <= finalPoint.x
					   && atpGroupSelection.screenPosition.y >= initPoint.y && atpGroupSelection.screenPosition.y <= finalPoint.y)
					{
						atpGroupOnMouse.atpGroupOnMouse = true;
					}
					else 
					{
						atpGroupOnMouse.atpGroupOnMouse = false;
					}
				}
				else if(initPoint.x > finalPoint.x && initPoint.y < finalPoint.y)
				{
					if(atpGroupSelection.screenPosition.x <= initPoint.x && atpGroupSelection.screenPosition.x >= finalPoint.x
					   && atpGroupSelection.screenPosition.y >= initPoint.y && atpGroupSelection.screenPosition.y <= finalPoint.y)
					{
						atpGroupOnMouse.atpGroupOnMouse = true;
					}
					else 
					{
						atpGroupOnMouse.atpGroupOnMouse = false;
					}
				}
				else if(initPoint.x > finalPoint.x && initPoint.y > finalPoint.y)
				{
					if(atpGroupSelection.screenPosition.x <= initPoint.x && atpGroupSelection.screenPosition.x >= finalPoint.x
					   && atpGroupSelection.screenPosition.y <= initPoint.y && atpGroupSelection.screenPosition.y >= finalPoint.y)
					{
						atpGroupOnMouse.atpGroupOnMouse = true;
					}
					else 
					{
						atpGroupOnMouse.atpGroupOnMouse = false;
					}
				}
				else if(initPoint.x < finalPoint.x && initPoint.y > finalPoint.y)
				{
					if(atpGroupSelection.screenPosition.x >= initPoint.x && atpGroupSelection.screenPosition.x <= finalPoint.x
					   && atpGroupSelection.screenPosition.y <= initPoint.y && atpGroupSelection.screenPosition.y >= finalPoint.y)
					{
						atpGroupOnMouse.atpGroupOnMouse = true;
					}
					else 
					{
						atpGroupOnMouse.atpGroupOnMouse = false;
					}
				}
			}
		}
	}
	
	//////////////////////////////////////////////////////////////////////////////////////
	//Glucosa Group
	//////////////////////////////////////////////////////////////////////////////////////
	
	private void SearchGlucosaGroup()
	{
		// A hit only counts when the collider's parent carries glucosaGroupTag.
		if (Physics.Raycast(mouseRay, out mouseHit, Mathf.Infinity, layerMaskGlucosa))
		{
			glucosaGroupOnMouseGO = mouseHit.collider.transform.parent.gameObject;
			
			if (glucosaGroupOnMouseGO != null && glucosaGroupOnMouseGO.tag == "glucosaGroupTag")
			{
				glucosaGroupOnMouse = glucosaGroupOnMouseGO.GetComponent(typeof(GlucosaGroupOnMouse)) as GlucosaGroupOnMouse;
				glucosaGroupSelection = glucosaGroupOnMouseGO.GetComponent(typeof(GlucosaGroupSelection)) as GlucosaGroupSelection;

				if(!glucosaGroupSelection.glucosaGroupSelected) 
				{
					glucosaGroupOnMouse.glucosaGroupOnMouse = true;
				}
			}
			else 
			{
				UnselectAllGlucosaGroups();
			}
		}
		else 
		{
			UnselectAllGlucosaGroups();
		}
	}
	
	private void UnselectAllGlucosaGroups()
	{
		GameObject[] arrGlucosaGroup = GameObject.FindGameObjectsWithTag ("glucosaGroupTag");
		
		for (int i = 0; i < arrGlucosaGroup.Length; i++) 
		{
			glucosaGroupOnMouse = arrGlucosaGroup[i].GetComponent(typeof(GlucosaGroupOnMouse)) as GlucosaGroupOnMouse;
			glucosaGroupOnMouse.glucosaGroupOnMouse = false;
		}
	}

	/// <summary>
	/// This is the same four-quadrant rectangle test again, for glucose groups.
	/// </summary>
	private void SquareOnMouseForGlucosaGroups()
	{
		GameObject[] arrGlucosaGroup = GameObject.FindGameObjectsWithTag ("glucosaGroupTag");
		
		GlucosaGroupSelection glucosaGroupSelection;
		GlucosaGroupOnMouse glucosaGroupOnMouse;
		
		for (int i = 0; i < arrGlucosaGroup.Length; i ++) 
		{
			glucosaGroupSelection = arrGlucosaGroup[i].GetComponent(typeof(GlucosaGroupSelection)) as GlucosaGroupSelection;
			glucosaGroupOnMouse = arrGlucosaGroup[i].GetComponent(typeof(GlucosaGroupOnMouse)) as GlucosaGroupOnMouse;

			if(glucosaGroupSelection.screenPosition.z > 0 && !glucosaGroupSelection.glucosaGroupSelected)
			{
				if(initPoint.x < finalPoint.x && initPoint.y < finalPoint.y)
				{
					if(glucosaGroupSelection.screenPosition.x >= initPoint.x && glucosaGroupSelection.screenPosition.x <= finalPoint.x
					   && glucosaGroupSelection.screenPosition.y >= initPoint.y && glucosaGroupSelection.screenPosition.y <= finalPoint.y)
					{
						glucosaGroupOnMouse.glucosaGroupOnMouse = true;
					}
					else 
					{
						glucosaGroupOnMouse.glucosaGroupOnMouse = false;
					}
				}
				else if(initPoint.x > finalPoint.x && initPoint.y < finalPoint.y)
				{
					if(glucosaGroupSelection.screenPosition.x <= initPoint.x && glucosaGroupSelection.screenPosition.x >= finalPoint.x
					   && glucosaGroupSelection.screenPosition.y >= initPoint.y && glucosaGroupSelection.screenPosition.y <= finalPoint.y)
					{
						glucosaGroupOnMouse.glucosaGroupOnMouse = true;
					}
					else 
					{
						glucosaGroupOnMouse.glucosaGroupOnMouse = false;
					}
				}
				else if(initPoint.x > finalPoint.x && initPoint.y > finalPoint.y)
				{
					if(glucosaGroupSelection.screenPosition.x <= initPoint.x && glucosaGroupSelection.screenPosition.x >= finalPoint.x
					   && glucosaGroupSelection.screenPosition.y <= initPoint.y && glucosaGroupSelection.screenPosition.y >= finalPoint.y)
					{
						glucosaGroupOnMouse.glucosaGroupOnMouse = true;
					}
					else 
					{
						glucosaGroupOnMouse.glucosaGroupOnMouse = false;
					}
				}
				else if(initPoint.x < finalPoint.x && initPoint.y > finalPoint.y)
				{
					if(glucosaGroupSelection.screenPosition.x >= initPoint.x && glucosaGroupSelection.screenPosition.x <= finalPoint.x
					   && glucosaGroupSelection.screenPosition.y <= initPoint.y && glucosaGroupSelection.screenPosition.y >= finalPoint.y)
					{
						glucosaGroupOnMouse.glucosaGroupOnMouse = true;
					}
					else 
					{
						glucosaGroupOnMouse.glucosaGroupOnMouse = false;
					}
				}
			}
		}
	}
	
	//////////////////////////////////////////////////////////////////////////////////////
	//Command Center
	//////////////////////////////////////////////////////////////////////////////////////
	
	private void SearchCommandCenter()
	{
		// There is only one command center, so a hit is accepted by comparing the hit's parent
		// with the cached object instead of checking a tag.
		if (Physics.Raycast(mouseRay,out mouseHit,Mathf.Infinity,layerMaskCommandCenter)) 
		{
			// A hit on the CommandCenter layer whose parent is some other object counts as a miss.
			if(mouseHit.collider.transform.parent.gameObject == commandCenterGO)
			{
				if(!ccSelection.commandCenterSelected)
				{
					ccOnMouse.commandCenterOnMouse = true;
				}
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
	/// Only the cached command center is cleared. No scene search happens here.
	/// </summary>
	private void UnselectCommandCenter()
	{
		ccOnMouse.commandCenterOnMouse = false;
	}

	/// <summary>
	/// The rectangle test runs on the single cached command center instead of looping over tagged
	/// objects.
	/// </summary>
	private void SquareOnMouseForCommandCenter()
	{
		// A selected command center, or one whose screenPosition.z is not positive, keeps its
		// flag.
		if(ccSelection.screenPosition.z > 0 && !ccSelection.commandCenterSelected)
		{
			if(initPoint.x < finalPoint.x && initPoint.y < finalPoint.y)
			{
				if(ccSelection.screenPosition.x >= initPoint.x && ccSelection.screenPosition.x <= finalPoint.x
				   && ccSelection.screenPosition.y >= initPoint.y && ccSelection.screenPosition.y <= finalPoint.y)
				{
					ccOnMouse.commandCenterOnMouse = true;
				}
				else 
				{
					ccOnMouse.commandCenterOnMouse = false;
				}
			}
			else if(initPoint.x > finalPoint.x && initPoint.y < finalPoint.y)
			{
				if(ccSelection.screenPosition.x <= initPoint.x && ccSelection.screenPosition.x >= finalPoint.x
				   && ccSelection.screenPosition.y >= initPoint.y && ccSelection.screenPosition.y <= finalPoint.y)
				{
					ccOnMouse.commandCenterOnMouse = true;
				}
				else 
				{
					ccOnMouse.commandCenterOnMouse = false;
				}
			}
			else if(initPoint.x > finalPoint.x && initPoint.y > finalPoint.y)
			{
				if(ccSelection.screenPosition.x <= initPoint.x && ccSelection.screenPosition.x >= finalPoint.x
				   && ccSelection.screenPosition.y <= initPoint.y && ccSelection.screenPosition.y >= finalPoint.y)
				{
					ccOnMouse.commandCenterOnMouse = true;
				}
				else 
				{
					ccOnMouse.commandCenterOnMouse = false;
				}
			}
			else if(initPoint.x < finalPoint.x && initPoint.y > finalPoint.y)
			{
				if(ccSelection.screenPosition.x >= initPoint.x && ccSelection.screenPosition.x <= finalPoint.x
				   && ccSelection.screenPosition.y <= initPoint.y && ccSelection.screenPosition.y >= finalPoint.y)
				{
					ccOnMouse.commandCenterOnMouse = true;
				}
				else 
				{
					ccOnMouse.commandCenterOnMouse = false;
				}
			}
		}
	}
	
	//////////////////////////////////////////////////////////////////////////////////////
	//Bad Guys
	//////////////////////////////////////////////////////////////////////////////////////
	
	private void SearchBadGuys()
	{
		// A hit only counts when the collider's parent carries badGuyTag.
		if (Physics.Raycast(mouseRay, out mouseHit, Mathf.Infinity, layerMaskBadGuys))
		{
			badGuyOnMouseGO = mouseHit.collider.transform.parent.gameObject;
			
			if (badGuyOnMouseGO != null && badGuyOnMouseGO.tag == "badGuyTag")
			{
				bgOnMouse = badGuyOnMouseGO.GetComponent(typeof(BGOnMouse)) as BGOnMouse;
				bgSelection = badGuyOnMouseGO.GetComponent(typeof(BGSelection)) as BGSelection;

				// Unlike the other kinds, the flag is written only when it is currently false.
				if(!bgSelection.bgSelected && !bgOnMouse.bgOnMouse)
				{
					bgOnMouse.bgOnMouse = true;
				}
			}
			else 
			{
				UnselectAllBadGuys();
			}
		}
		else 
		{
			UnselectAllBadGuys();
		}
	}
	
	/// <summary>
	/// Writes false only to bad guys whose flag is currently true, so a flag that is already clear
	/// is not assigned again.
	/// </summary>
	private void UnselectAllBadGuys()
	{
		GameObject[] arrBadGuys = GameObject.FindGameObjectsWithTag ("badGuyTag");
		
		for (int i = 0; i < arrBadGuys.Length; i++) 
		{
			bgOnMouse = arrBadGuys[i].GetComponent(typeof(BGOnMouse)) as BGOnMouse;

			// Skipping the write when the flag is already false is the only difference from the
			// other clear-all methods.
			if(bgOnMouse.bgOnMouse)
			{
				bgOnMouse.bgOnMouse = false;
			}
		}
	}
	
	/// <summary>
	/// This is the same four-quadrant rectangle test as the others, for objects tagged badGuyTag.
	/// </summary>
	private void SquareOnMouseForBadGuys()
	{
		GameObject[] arrBadGuys = GameObject.FindGameObjectsWithTag ("badGuyTag");
		
		BGSelection bgSelection;
		BGOnMouse bgOnMouse;
		
		for (int i = 0; i < arrBadGuys.Length; i ++) 
		{
			bgSelection = arrBadGuys[i].GetComponent(typeof(BGSelection)) as BGSelection;
			bgOnMouse = arrBadGuys[i].GetComponent(typeof(BGOnMouse)) as BGOnMouse;

			// Selected bad guys, and those whose screenPosition.z is not positive, keep their
			// flag.
			if(bgSelection.screenPosition.z > 0 && !bgSelection.bgSelected)
			{
				if(initPoint.x < finalPoint.x && initPoint.y < finalPoint.y)
				{
					if(bgSelection.screenPosition.x >= initPoint.x && bgSelection.screenPosition.x <= finalPoint.x
					   && bgSelection.screenPosition.y >= initPoint.y && bgSelection.screenPosition.y <= finalPoint.y)
					{
						bgOnMouse.bgOnMouse = true;
					}
					else 
					{
						bgOnMouse.bgOnMouse = false;
					}
				}
				else if(initPoint.x > finalPoint.x && initPoint.y < finalPoint.y)
				{
					if(bgSelection.screenPosition.x <= initPoint.x && bgSelection.screenPosition.x >= finalPoint.x
					   && bgSelection.screenPosition.y >= initPoint.y && bgSelection.screenPosition.y <= finalPoint.y)
					{
						bgOnMouse.bgOnMouse = true;
					}
					else 
					{
						bgOnMouse.bgOnMouse = false;
					}
				}
				else if(initPoint.x > finalPoint.x && initPoint.y > finalPoint.y)
				{
					if(bgSelection.screenPosition.x <= initPoint.x && bgSelection.screenPosition.x >= finalPoint.x
					   && bgSelection.screenPosition.y <= initPoint.y && bgSelection.screenPosition.y >= finalPoint.y)
					{
						bgOnMouse.bgOnMouse = true;
					}
					else 
					{
						bgOnMouse.bgOnMouse = false;
					}
				}
				else if(initPoint.x < finalPoint.x && initPoint.y > finalPoint.y)
				{
					if(bgSelection.screenPosition.x >= initPoint.x && bgSelection.screenPosition.x <= finalPoint.x
					   && bgSelection.screenPosition.y <= initPoint.y && bgSelection.screenPosition.y >= finalPoint.y)
					{
						bgOnMouse.bgOnMouse = true;
					}
					else 
					{
						bgOnMouse.bgOnMouse = false;
					}
				}
			}
		}
	}

	//////////////////////////////////////////////////////////////////////////////////////
	//Organelle
	//////////////////////////////////////////////////////////////////////////////////////
	
	private void SearchOrganelle()
	{
		// Only colliders on the OrganelleDamaged layer are tested, and the parent must carry
		// organelleDamagedTag.
		if (Physics.Raycast(mouseRay, out mouseHit, Mathf.Infinity, layerMaskOrgDamaged))
		{
			orgDamagedOnMouseGO = mouseHit.collider.transform.parent.gameObject;
			
			if (orgDamagedOnMouseGO != null && orgDamagedOnMouseGO.tag == "organelleDamagedTag")
			{
				organelleOnMouse = orgDamagedOnMouseGO.GetComponent(typeof(OrganelleOnMouse)) as OrganelleOnMouse;
				organelleSelection = orgDamagedOnMouseGO.GetComponent(typeof(OrganelleSelection)) as OrganelleSelection;

				if(!organelleSelection.organelleSelected)
				{
					organelleOnMouse.organelleOnMouse = true;
				}
			}
			else 
			{
				UnselectAllOrganelle();
			}
		}
		else 
		{
			UnselectAllOrganelle();
		}
	}
	
	/// <summary>
	/// Clears the hover flag on every object tagged organelleDamagedTag.
	/// </summary>
	private void UnselectAllOrganelle()
	{
		GameObject[] arrOrganelle = GameObject.FindGameObjectsWithTag ("organelleDamagedTag");
		
		for (int i = 0; i < arrOrganelle.Length; i++) 
		{
			organelleOnMouse = arrOrganelle[i].GetComponent(typeof(OrganelleOnMouse)) as OrganelleOnMouse;
			organelleOnMouse.organelleOnMouse = false;
		}
	}

    //////////////////////////////////////////////////////////////////////////////////////
    //Molecules
    //////////////////////////////////////////////////////////////////////////////////////

    private void SearchMoleculas()
    {
        // Unlike the other searches, this one checks no tag. Any hit parent on the Moleculas layer
        // must carry both molecule group scripts.
        if (Physics.Raycast(mouseRay, out mouseHit, Mathf.Infinity, layerMaskMolecules))
        {
            molecGroupOnMouseGO = mouseHit.collider.transform.parent.gameObject;

            // Because no tag is checked, the clear branch here only runs when there is no hit at
            // all.
            if (molecGroupOnMouseGO != null)
            {
                moleculesGroupOnMouse = molecGroupOnMouseGO.GetComponent(typeof(MoleculesGroupOnMouse)) as MoleculesGroupOnMouse;
                moleculesGroupSelection = molecGroupOnMouseGO.GetComponent(typeof(MoleculesGroupSelection)) as MoleculesGroupSelection;

                if (!moleculesGroupSelection.moleculesGroupSelected)
                {
                    moleculesGroupOnMouse.moleculesGroupOnMouse = true;
                }
            }
            else
            {
                UnselectAllMoleculasGroups();
            }
        }
        else
        {
            UnselectAllMoleculasGroups();
        }
    }

    /// <summary>
    /// Clearing reaches only objects carrying one of these four tags. A molecule group on the
    /// Moleculas layer under any other tag is never reset here.
    /// </summary>
    private void UnselectAllMoleculasGroups() 
    {
        UnselectAllMoleculasRelateds("hdecarbonoGroupTag");
        UnselectAllMoleculasRelateds("lipidoGroupTag");
        UnselectAllMoleculasRelateds("proteinaGroupTag");
        UnselectAllMoleculasRelateds("ribosomaGroupTag");
    }

    /// <summary>
    /// Clears moleculesGroupOnMouse on every object with the given tag. It reuses the
    /// moleculesGroupOnMouse field as its loop variable.
    /// </summary>
    private void UnselectAllMoleculasRelateds(string tagRelated)
    {
        // A tag with no objects in the scene gives an empty array, so nothing happens for it. Each
        // object found must have a MoleculesGroupOnMouse component.
        GameObject[] arrHdeGroup = GameObject.FindGameObjectsWithTag(tagRelated);

        for (int i = 0; i < arrHdeGroup.Length; i++)
        {
            moleculesGroupOnMouse = arrHdeGroup[i].GetComponent(typeof(MoleculesGroupOnMouse)) as MoleculesGroupOnMouse;
            moleculesGroupOnMouse.moleculesGroupOnMouse = false;
        }
    }
}
