// Unity's part of the player's units in every level: the nanobot templates and what makes, selects, moves and
// recycles their clones; the camera's rig, the visor's organelles, the HUD buttons' art and help labels, the tutorial helpers.
// Objects, names, tags, layers and inspector settings only: the scripts do the rest. Missing art is a blank placeholder.
using System;
using UnityEngine;

namespace SelbevelPlayer
{
	public static partial class Scenes
	{
		static partial void LevelUnits(int level)
		{
			CameraRig();
			CommandCenterParts();
			NanobotsParts();
			VisorOrganelles();
			HudButtons();
			HelpLabels();
			TutorialHelpers();
			// Only level 2 gets the fly-through objects; the other levels never make FlyIntro.
			if (level == 2) FlyIntro();
			// These particles get an emitter, an animator and a renderer, unlike the alcohol's,
			// which have no animator.
			Engine.Prefab("particles/nbappear_particles", () => Obj("nbappear_particles", null, typeof(ParticleEmitter), typeof(ParticleAnimator), typeof(ParticleRenderer)));
		}

		// The camera orbits its target (the cell's centre) and turns back to the fixed view that follows it, looking at the centre.
		private static void CameraRig()
		{
			GameObject system = GameObject.Find("Selbevel Camera System");
			GameObject target = Obj("SelbevelTarget", system);
			GameObject fix = Obj("SelbevelCameraFix", system, typeof(SelbevelCameraFix));
			// Its up starts along z, so the first view from above the command center has a defined roll.
			fix.transform.rotation = Quaternion.LookRotation(Vector3.down, Vector3.forward);
			// Main Camera must already carry SelbevelCamera; only its target and fixed view are
			// set here.
			SelbevelCamera camera = GameObject.Find("Main Camera").GetComponent<SelbevelCamera>();
			camera.target = target.transform;
			camera.fixCamera = fix.transform;
		}

		// The second mission opens with a flight round the cell (camerafly): the fly-through goes round its waypoints and the camera
		// follows it from behind, looking at the cell's centre, until the flight ends and the logic hands the camera back.
		private static void FlyIntro()
		{
			GameObject system = GameObject.Find("Selbevel Camera System");
			GameObject fly = Obj("FlyIntro", system);
			// There are four points 90° apart at height 40, each 120 units from the y axis.
			// Waypoint1, at 45°, is about (-84.9, 40, -84.9).
			for (int i = 0; i < 4; i++)
				Obj("Waypoint" + (i + 1), fly).transform.position = Quaternion.Euler(0f, 45f + i * 90f, 0f) * new Vector3(0f, 40f, -120f);
			GameObject flythrough = Obj("FlythroughController", fly);
			// The controller's object starts at Waypoint1, the first point of the loop.
			flythrough.transform.position = GameObject.Find("Waypoint1").transform.position;
			// The controller is made disabled, and SecondsForFullLoop sets one full loop to 6
			// seconds.
			Add<FlythoughController>(flythrough, f => f.SecondsForFullLoop = 6f).enabled = false;
			Add<SelbevelCameraSmooth>(GameObject.Find("Main Camera"), c =>
			{
				c.bezzierSystemFly = flythrough;
				c.lookAt = GameObject.Find("SelbevelTarget");
				c.distance = 10f;
				c.height = 5f;
			});
		}

		// The command center: its selection and hover, the nanobot maker (switched on when the level places the center), the collider
		// the clicks hit (a child, as the selection takes the hit collider's parent for the center; it encloses the center's own box,
		// so rays meet it first), the positions it can take, its skin per visor and its unfolding animation.
		private static void CommandCenterParts()
		{
			GameObject cc = GameObject.Find("CommandCenter");
			Add<CCSelection>(cc);
			Add<CCOnMouse>(cc);
			Add<CCMouseFunc>(cc);
			Add<MakeNanobot>(cc).enabled = false;
			Add<Animation>(cc).AddClip(new AnimationClip { name = "transformer", length = 2f }, "transformer");
			// The scene's CommandCenter must already carry VisorSwitchMaterial; only its four
			// materials are set here.
			VisorSwitchMaterial skin = cc.GetComponent<VisorSwitchMaterial>();
			skin.normal = Mat("cc_normal");
			skin.gray = Mat("cc_gray");
			skin.energy = Mat("cc_energy");
			skin.molecular = Mat("cc_molecular");
			GameObject bone = Obj("Bone06", cc, typeof(MeshRenderer));
			bone.transform.position = cc.transform.position;
			// Bone06 shares the skin's normal material object rather than a copy of it.
			bone.renderer.sharedMaterial = skin.normal;
			Solid("commandcenter_collider", cc, cc.transform.position, new Vector3(4f, 4f, 4f), "CommandCenter");
			Obj("NB_Created_snd", cc, typeof(AudioSource)).transform.position = cc.transform.position;
		}

		// The nanobots' parent moves, recycles and counts them; the templates the maker and the level clone stand in the precache,
		// out of the families' counts; the pivots the clones follow go under Pivots; the target sprites mark a move order.
		private static void NanobotsParts()
		{
			GameObject nanobots = GameObject.Find("Nanobots");
			Add<MoveNanobots>(nanobots);
			Add<RecycleNanobots>(nanobots);
			Add<NanobotsKilled>(nanobots);
			Obj("Pivots");

			GameObject precache = GameObject.Find("Precache");
			// Recycling gives back half the cost in each family: 30/15, 20/10 and 40/20 ATP
			// points.
			Nanobot(precache, 1, "Constructor", 30, 15);
			Nanobot(precache, 2, "Gatherer", 20, 10);
			Nanobot(precache, 3, "Hunter", 40, 20);

			GameObject targets = Obj("TargetSprites");
			Add<TargetSpriteAnimated>(Obj("TargetSprite_anim", targets), t => t.targetImg = Arts("target_anim_", 8)).enabled = false;
			Add<TargetSpriteNanobots>(Obj("TargetNBSprite", targets), t => t.gizmoSelect = Art("target_nanobots", 64, 64));
		}

		// One nanobot template: the parts every family has, then the family's own work (1 builds, 2 gathers, 3 hunts).
		private static GameObject Nanobot(GameObject parent, int family, string name, int cost, int recycle)
		{
			GameObject nb = Obj("Nanobot_" + family, parent);
			// Every template carries this tag, whatever its family.
			nb.tag = "nanobotPreCacheTag";
			nb.transform.position = parent.transform.position;
			Add<NBProperties>(nb, p =>
			{
				p.nanoName = name;
				// The family name is the name plus s; for example, Gatherer gives Gatherers.
				p.nanoFamilyName = name + "s";
				p.nanofamilyIndex = family;
				p.costATPPoints = cost;
				p.recycleATPPoints = recycle;
			});
			Add<NBSelection>(nb, s => s.gizmoSelect = Art("gizmo_nb_selected", 64, 64));
			Add<NBOnMouse>(nb, s => s.gizmoOnMouse = Art("gizmo_nb_onmouse", 64, 64));
			Add<NBSmoothMove>(nb);
			Add<NBGroupSystem>(nb);
			Add<NBAnimationControl>(nb, a =>
			{
				a.haveTaunt = true;
				a.haveBroken = true;
				// Construct, eat and fire are each set for one family only, while taunt and broken
				// are set for all.
				a.haveConstruct = family == 1;
				a.haveEat = family == 2;
				a.haveFire = family == 3;
				a.haveFireSkill = family == 3;
			});
			Add<NBRecycle>(nb);
			Add<NBOnCommandCenter>(nb);

			GameObject model = Obj("model", nb, typeof(MeshRenderer));
			Animation clips = Add<Animation>(model);
			// Every template gets all eight clips, whatever its family uses.
			foreach (string clip in new[] { "idle", "walk", "eat", "construct", "fire", "fireskill", "broken", "taunt" })
			{
				clips.AddClip(new AnimationClip { name = clip, length = 1f }, clip);
				// Only idle and walk loop. The indexer gives the AnimationState of the clip just
				// added.
				if (clip == "idle" || clip == "walk") clips[clip].wrapMode = WrapMode.Loop;
			}
			model.renderer.sharedMaterial = Mat("nanobot_" + family);
			Add<NBUbication>(nb, u =>
			{
				// Family 2 gives names such as gizmo_nb2_idle and gizmo_nb2_charge_walk.
				string gizmo = "gizmo_nb" + family + "_";
				u.imageIdle = Art(gizmo + "idle", 30, 30);
				u.imageWalk = Art(gizmo + "walk", 30, 30);
				u.imageGathIdle = Art(gizmo + "charge_idle", 30, 30);
				u.imageGathWalk = Art(gizmo + "charge_walk", 30, 30);
				u.imageHunterAttack1 = Art(gizmo + "attack1", 30, 30);
				u.imageHunterAttack2 = Art(gizmo + "attack2", 30, 30);
				u.imageConstWork1 = Art(gizmo + "work1", 30, 30);
				u.imageConstWork2 = Art(gizmo + "work2", 30, 30);
				u.rendererGORelated = model;
			});
			GameObject pivot = Obj("pivot", nb);
			Add<NBAirMove>(pivot, m => m.nanobotRelated = nb);
			// The collider the selection's ray hits: its parent is the nanobot.
			Add<BoxCollider>(Obj("nanobot_collider", nb), b => b.size = new Vector3(2f, 2f, 2f));

			// The final else takes every family but 1 and 2, so any other number gets the hunter's
			// parts.
			if (family == 1)
			{
				Add<NBDetectOrgDamaged>(nb);
				Add<NBRepairOrganelle>(nb);
				Obj("NB_RepairOrg_snd", nb, typeof(AudioSource));
			}
			else if (family == 2)
			{
				Add<NBToCollectATP>(nb);
				Add<NBToCollectGlucosa>(nb);
				Add<NBtoCollectMolecules>(nb);
				Add<NBSomeCharge>(nb);
				Add<NBToDeleteSomeCharge>(nb);
				Add<NBATPAttachedIcon>(nb);
				Add<NBGlucosaAttachedIcon>(nb);
				Add<NBMoleculesAttachedIcon>(nb);
				Obj("NB_Collect_snd", nb, typeof(AudioSource));
			}
			else
			{
				Add<LineRenderer>(nb);
				Add<NBLightningFire>(nb);
				Add<NBFireSoundControl>(nb);
				Add<NBQueueSkillController>(nb);
				Add<NBAttack>(nb);
				Add<NBAttackSkill_Antiviral>(nb);
				Add<NBAttackSkill_Antibiotic>(nb);
				GameObject sounds = Obj("3dsounds", nb);
				foreach (string s in new[] { "NB_Skill1_snd", "NB_Skill2_snd", "NB_Laser1_snd", "NB_Laser2_snd" }) Obj(s, sounds, typeof(AudioSource));
				foreach (string pill in new[] { "pildora_roja", "pildora_verde" })
				{
					GameObject p = Obj(pill, nb);
					// The pill's mesh starts hidden.
					Obj("Bone01", p, typeof(MeshRenderer)).renderer.enabled = false;
					Obj("SkillImpact_snd", p, typeof(AudioSource));
				}
			}
			// The true argument also takes inactive parts. Every part, the template itself
			// included, ends at the template's position, wherever Obj first put it.
			foreach (Transform t in nb.GetComponentsInChildren<Transform>(true)) t.position = nb.transform.position;
			return nb;
		}

		// Two organelles in the cell: solid on Navigation (moves go round them, clicks land on them), dressed for each visor, and
		// fading near the camera (the fade follows the visor's changes).
		private static void VisorOrganelles()
		{
			GameObject cell = GameObject.Find("Cell");
			// Both organelles are built the same way; only the name, place, box size and skin
			// prefix differ.
			Organelle("golgi_p_01", cell, new Vector3(18f, 2f, 8f), new Vector3(10f, 6f, 14f), "golgi");
			Organelle("reticulo_p_01", cell, new Vector3(-18f, -4f, -6f), new Vector3(12f, 8f, 10f), "reticulo");
		}

		private static void Organelle(string name, GameObject cell, Vector3 position, Vector3 size, string skin)
		{
			GameObject org = Solid(name, cell, position, size);
			// The renderer starts with a material named like the visor's normal one.
			org.renderer.sharedMaterial = Mat(skin + "_normal");
			Add<VisorSwitchMaterial>(org, v =>
			{
				v.normal = Mat(skin + "_normal");
				v.gray = Mat(skin + "_gray");
				v.energy = Mat(skin + "_energy");
				v.molecular = Mat(skin + "_molecular");
			});
			Add<ApplyTransparency>(org);
		}

		private static Material Mat(string name)
		{
			// Each call makes a new material, so two calls with one name give two objects that
			// share only the name.
			return new Material((Shader)null) { name = name };
		}

		/// <summary>
		/// Buttons default to 64 by 64 pixels of art.
		/// </summary>
		private static GUIStyle Style(string art, int width = 64, int height = 64)
		{
			GUIStyle style = new GUIStyle();
			style.normal.background = Art(art, width, height);
			return style;
		}

		// The HUD's panels and the art of the buttons that create, recycle, switch the visor and move the camera.
		private static void HudButtons()
		{
			GameObject hud = GameObject.Find("GUIOnGamePlay");
			Add<PanelLeftGUI>(Obj("GUIPanelLeft", hud), p => p.panelImage = Art("panel_left", 462, 155));
			Add<PanelRightGUI>(Obj("GUIPanelRight", hud), p => p.panelImage = Art("panel_right", 462, 155));

			// These components must already be on the scene's objects; only their art is set here.
			CreateNBConstructor constructor = GameObject.Find("GUICreation01").GetComponent<CreateNBConstructor>();
			constructor.buttonStyle = Style("btn_nb_constructor");
			constructor.unAvailableBtn = Art("btn_nb_constructor_off");
			constructor.helper = Art("btn_nb_constructor_blink");
			CreateNBGatherer gatherer = GameObject.Find("GUICreation02").GetComponent<CreateNBGatherer>();
			gatherer.buttonStyle = Style("btn_nb_gatherer");
			gatherer.unAvailableBtn = Art("btn_nb_gatherer_off");
			gatherer.helper = Art("btn_nb_gatherer_blink");
			CreateNBHunter hunter = GameObject.Find("GUICreation03").GetComponent<CreateNBHunter>();
			hunter.buttonStyle = Style("btn_nb_hunter");
			hunter.unAvailableBtn = Art("btn_nb_hunter_off");
			hunter.helper = Art("btn_nb_hunter_blink");
			RecycleNB recycle = GameObject.Find("GUIRecycle").GetComponent<RecycleNB>();
			recycle.buttonStyle = Style("btn_nb_recycle");
			recycle.unAvailableBtn = Art("btn_nb_recycle_off");
			recycle.helper = Art("btn_nb_recycle_blink");

			BtnVisorNormalGUI normal = GameObject.Find("GUIBtnNormal").GetComponent<BtnVisorNormalGUI>();
			normal.buttonStyle = Style("btn_visor_normal");
			normal.unAvailableBtn = Art("btn_visor_normal_off");
			normal.helper = Art("btn_visor_normal_blink");
			BtnVisorEnergyGUI energy = GameObject.Find("GUIBtnEnergy").GetComponent<BtnVisorEnergyGUI>();
			energy.buttonStyle = Style("btn_visor_energy");
			energy.unAvailableBtn = Art("btn_visor_energy_off");
			energy.helper = Art("btn_visor_energy_blink");
			BtnVisorMoleculesGUI molecules = GameObject.Find("GUIBtnMolecules").GetComponent<BtnVisorMoleculesGUI>();
			molecules.buttonStyle = Style("btn_visor_molecules");
			molecules.unAvailableBtn = Art("btn_visor_molecules_off");
			molecules.helper = Art("btn_visor_molecules_blink");

			AdjustCCCamera adjust = GameObject.Find("GUIAdjustCamera").GetComponent<AdjustCCCamera>();
			adjust.buttonStyle = Style("btn_cc_camera");
			adjust.helper = Art("btn_cc_camera_blink");

			GameObject border = GameObject.Find("GUIDisplayBorder");
			// Left and right are 60 by 100, while top and down have the sides swapped, 100 by 60.
			border.GetComponent<BorderTriangleGUILeft>().leftBtn = Style("btn_border_left", 60, 100);
			border.GetComponent<BorderTriangleGUIRight>().rightBtn = Style("btn_border_right", 60, 100);
			border.GetComponent<BorderTriangleGUITop>().topBtn = Style("btn_border_top", 100, 60);
			border.GetComponent<BorderTriangleGUIDown>().downBtn = Style("btn_border_down", 100, 60);
			DisplayBorderGUI display = border.GetComponent<DisplayBorderGUI>();
			display.theGUI = Style("display_border", 256, 256);
			display.borderHelper = Style("display_border_blink", 256, 256);
		}

		// The help labels in the info box: one for each button under the mouse and one for each selection.
		private static void HelpLabels()
		{
			GameObject info = GameObject.Find("GUICommonInfo");
			// All twelve labels go on the one info object and are added by type.
			foreach (Type t in new[] { typeof(InfoBtnNanobot1), typeof(InfoBtnNanobot2), typeof(InfoBtnNanobot3), typeof(InfoBtnNanobotR),
				typeof(InfoBtnVisor1), typeof(InfoBtnVisor2), typeof(InfoBtnVisor3), typeof(InfoNanobot1), typeof(InfoNanobot2),
				typeof(InfoNanobot3), typeof(InfoNanobotCombined), typeof(InfoCommandCenter) })
				info.AddComponent(t);
			// InfoLabelGUI must already be on GUICommonInfo.
			info.GetComponent<InfoLabelGUI>().image = Art("info_label_bkgr", 305, 130);
		}

		// What the tutorials switch on: the mouse and nanobot hints, the arrows over the buttons and over the nanobots (templates the
		// logic clones), and the blinking box round the screen. All off until a logic turns them on.
		private static void TutorialHelpers()
		{
			GameObject helpers = Obj("GUIHelpers");
			// The three mouse hints share the mouse_normal art at 128 by 128, and each has its own
			// click picture.
			Add<MouseLClickGUIH>(Obj("GUIHMouseLClick", helpers), h => { h.mouseClickImg = Art("mouse_lclick", 128, 128); h.mouseNormalImg = Art("mouse_normal", 128, 128); }).enabled = false;
			Add<MouseRClickGUIH>(Obj("GUIHMouseRClick", helpers), h => { h.mouseClickImg = Art("mouse_rclick", 128, 128); h.mouseNormalImg = Art("mouse_normal", 128, 128); }).enabled = false;
			Add<MouseRollGUIH>(Obj("GUIHMouseRoll", helpers), h => { h.mouseClickImg = Art("mouse_roll", 128, 128); h.mouseNormalImg = Art("mouse_normal", 128, 128); }).enabled = false;
			Add<NanobotSelectGUIH>(Obj("GUIHNBSelect", helpers), h => h.images = Arts("help_nb_select_", 2)).enabled = false;
			Add<NanobotMoveGUIH>(Obj("GUIHNBMove", helpers), h => h.images = Arts("help_nb_move_", 2)).enabled = false;
			// All five arrows use the same arrow_down art at 64 by 128.
			Add<ArrowVisorNormalGUIH>(Obj("GUIHArrowVisorNormalUP", helpers), h => h.gizmoSelect = Art("arrow_down", 64, 128)).enabled = false;
			Add<ArrowVisorEnergyGUIH>(Obj("GUIHArrowVisorEnergyUP", helpers), h => h.gizmoSelect = Art("arrow_down", 64, 128)).enabled = false;
			Add<ArrowVisorMoleculeGUIH>(Obj("GUIHArrowVisorMoleculeUP", helpers), h => h.gizmoSelect = Art("arrow_down", 64, 128)).enabled = false;
			Add<ArrowBtnGathGUIH>(Obj("GUIHArrowNanoDown", helpers), h => h.gizmoSelect = Art("arrow_down", 64, 128)).enabled = false;
			Add<ArrowGUIH>(Obj("GUIHArrowDown", helpers), h => h.gizmoSelect = Art("arrow_down", 64, 128)).enabled = false;
			// Arrow sizes differ by direction: up and down are 162 by 116, left and right 116 by
			// 162.
			Add<Arrow3DGUIH>(Obj("GUIHArrow3D", helpers), h =>
			{
				h.arrowNormal = Art("arrow3d_normal", 97, 148);
				h.arrowUp = Art("arrow3d_up", 162, 116);
				h.arrowDown = Art("arrow3d_down", 162, 116);
				h.arrowLeft = Art("arrow3d_left", 116, 162);
				h.arrowRight = Art("arrow3d_right", 116, 162);
				h.arrowBack = Art("arrow3d_back", 290, 193);
			}).enabled = false;
		}
	}
}
