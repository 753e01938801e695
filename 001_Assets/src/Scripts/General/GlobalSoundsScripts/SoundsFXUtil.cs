/*
 * Fills shared static references to sound-effect child objects so that any script can reach them
 * through the class without a lookup. Start finds each child of this transform by its exact name.
 * The fields stay null until that Start has run, so callers must not use them before then.
 */
using UnityEngine;

public class SoundsFXUtil : MonoBehaviour
{

	/// <summary>
	/// The array lengths match the children assigned in Start: three kick sounds, two move sounds
	/// and three select sounds.
	/// </summary>
	public static GameObject[] fx_kickNucleo = new GameObject[3];
	public static GameObject[] fx_moveNanobot = new GameObject[2];
	public static GameObject[] fx_selectNanobot = new GameObject[3];
	public static GameObject fx_click01, fx_click02, fx_click03, fx_healthAlarm, fx_recycleNanobot, fx_selectCC, fx_selectBac, fx_selectVir;
	public static GameObject fx_selectMol, fx_virusAlarm, fx_msgNormal, fx_msgTutorial, fx_errorSkill, fx_activeVisor, fx_win, fx_loose;
	
	/// <summary>
	/// The fields are static and shared, so if several instances exist, the last one to run Start
	/// decides the references.
	/// </summary>
	void Start ()
	{
		// If a child is missing or renamed, FindChild returns null and reading gameObject throws,
		// which leaves every later field unassigned.
		fx_click01 = transform.FindChild ("GUI_Click01_snd").gameObject;
		fx_click02 = transform.FindChild ("GUI_Click02_snd").gameObject;
		fx_click03 = transform.FindChild ("GUI_Click03_snd").gameObject;
		fx_healthAlarm = transform.FindChild ("GUI_HealthAlarm_snd").gameObject;
		
		fx_kickNucleo [0] = transform.FindChild ("Kick_Nucleo01_snd").gameObject;
		fx_kickNucleo [1] = transform.FindChild ("Kick_Nucleo02_snd").gameObject;
		fx_kickNucleo [2] = transform.FindChild ("Kick_Nucleo03_snd").gameObject;
		
		fx_moveNanobot [0] = transform.FindChild ("NB_Move01_snd").gameObject;
		fx_moveNanobot [1] = transform.FindChild ("NB_Move02_snd").gameObject;
		
		fx_recycleNanobot = transform.FindChild ("NB_Recycle_snd").gameObject;
		
		fx_selectNanobot [0] = transform.FindChild ("NB_Selected1_snd").gameObject;
		fx_selectNanobot [1] = transform.FindChild ("NB_Selected2_snd").gameObject;
		fx_selectNanobot [2] = transform.FindChild ("NB_Selected3_snd").gameObject;

		fx_selectCC = transform.FindChild ("CC_Selected_snd").gameObject;
		fx_selectBac = transform.FindChild ("Bac_Selected_snd").gameObject;
		fx_selectVir = transform.FindChild ("Vir_Selected_snd").gameObject;
		fx_selectMol = transform.FindChild ("Mol_Selected_snd").gameObject;

		fx_virusAlarm = transform.FindChild ("GUI_VirusAlarm_snd").gameObject;
		fx_msgNormal = transform.FindChild ("GUI_ShowInfo_snd").gameObject;
		fx_msgTutorial = transform.FindChild ("GUI_ShowInfoTuto_snd").gameObject;
		fx_errorSkill = transform.FindChild ("Error_Skill_snd").gameObject;

		fx_activeVisor = transform.FindChild ("GUI_ActiveVisor_snd").gameObject;
		
		fx_win = transform.FindChild ("KK_Win_snd").gameObject;
		fx_loose = transform.FindChild ("KK_Loose_snd").gameObject;

	}

}
