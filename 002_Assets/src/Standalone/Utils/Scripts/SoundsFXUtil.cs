/*
 * Exposes this object's child sound objects as static fields, so other code can reach each effect
 * without holding a reference to this component. Start looks up each child by its exact name and
 * stores its GameObject. Until then the single fields hold null and the arrays hold null slots.
 * Several effects come as arrays of variants rather than single objects.
 */
using UnityEngine;

public class SoundsFXUtil : MonoBehaviour {

	/// <summary>
	/// Because the fields are static, the Start of a second instance overwrites them with that
	/// instance's own children.
	/// </summary>
	static public GameObject fx_click01=null;
	static public GameObject fx_click02=null;
	static public GameObject fx_click03=null;
	static public GameObject fx_healthAlarm=null;
	
	/// <summary>
	/// Slots 0 to 2 are filled in Start, so the array sizes must match the number of children
	/// looked up there.
	/// </summary>
	static public GameObject []fx_kickNucleo=new GameObject[3];
	static public GameObject []fx_moveNanobot=new GameObject[2];
	
	static public GameObject fx_recycleNanobot=null;
	
	static public GameObject []fx_selectNanobot=new GameObject[3];
	static public GameObject fx_selectCC=null;
	static public GameObject fx_selectBac=null;
	static public GameObject fx_selectVir=null;
	static public GameObject fx_selectMol=null;
	
	static public GameObject fx_virusAlarm=null;
	static public GameObject fx_msgNormal=null;
	
	static public GameObject fx_msgTutorial=null;
	
	static public GameObject fx_errorSkill=null;
	
	static public GameObject fx_activeVisor=null;
	
	static public GameObject fx_win=null;
	static public GameObject fx_loose=null;
	
	// Use this for initialization
	void Start () {
		
		// FindChild searches only direct children by name. A missing child makes it return null,
		// and reading .gameObject then throws, which stops Start and leaves the later fields
		// unset.
		fx_click01=transform.FindChild("GUI_Click01_snd").gameObject;
		fx_click02=transform.FindChild("GUI_Click02_snd").gameObject;
		fx_click03=transform.FindChild("GUI_Click03_snd").gameObject;
		fx_healthAlarm=transform.FindChild("GUI_HealthAlarm_snd").gameObject;
		
		fx_kickNucleo[0]=transform.FindChild("Kick_Nucleo01_snd").gameObject;
		fx_kickNucleo[1]=transform.FindChild("Kick_Nucleo02_snd").gameObject;
		fx_kickNucleo[2]=transform.FindChild("Kick_Nucleo03_snd").gameObject;
		
		fx_moveNanobot[0]=transform.FindChild("NB_Move01_snd").gameObject;
		fx_moveNanobot[1]=transform.FindChild("NB_Move02_snd").gameObject;
		
		fx_recycleNanobot=transform.FindChild("NB_Recycle_snd").gameObject;
		
		fx_selectNanobot[0]=transform.FindChild("NB_Selected1_snd").gameObject;
		fx_selectNanobot[1]=transform.FindChild("NB_Selected2_snd").gameObject;
		fx_selectNanobot[2]=transform.FindChild("NB_Selected3_snd").gameObject;
		
		fx_selectCC=transform.FindChild("CC_Selected_snd").gameObject;
		fx_selectBac=transform.FindChild("Bac_Selected_snd").gameObject;
		fx_selectVir=transform.FindChild("Vir_Selected_snd").gameObject;
		fx_selectMol=transform.FindChild("Mol_Selected_snd").gameObject;
		
		fx_virusAlarm=transform.FindChild("GUI_VirusAlarm_snd").gameObject;
		fx_msgNormal=transform.FindChild("GUI_ShowInfo_snd").gameObject;
		
		fx_msgTutorial=transform.FindChild("GUI_ShowInfoTuto_snd").gameObject;
		
		fx_errorSkill=transform.FindChild("Error_Skill_snd").gameObject;
		
		fx_activeVisor=transform.FindChild("GUI_ActiveVisor_snd").gameObject;
	
		fx_win=transform.FindChild("KK_Win_snd").gameObject;
		fx_loose=transform.FindChild("KK_Loose_snd").gameObject;
		
	}
	
}
