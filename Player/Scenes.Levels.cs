// Unity's part of the game: the seven level scenes, as the editor held them. Objects, names, tags, layers and
// inspector settings only: the scripts find them and do the rest. Missing art is a blank placeholder.
using System;
using UnityEngine;

namespace SelbevelPlayer
{
	public static partial class Scenes
	{
		static partial void LevelScenes()
		{
			for (int i = 1; i <= 7; i++)
			{
				int level = i;
				Scene("level_0" + level, () => Level(level));
			}
		}

		// The parts of a level that other files add: the player's units, the enemies, the molecules, the menus, the debugging tools.
		static partial void LevelUnits(int level);
		static partial void LevelEnemies(int level);
		static partial void LevelMolecules(int level);
		static partial void LevelMenus(int level);
		static partial void LevelDebug(int level);
		static partial void LevelRest(int level);

		internal static GameObject Layered(GameObject go, string layer)
		{
			go.layer = LayerMask.NameToLayer(layer);
			return go;
		}

		// A solid part of the cell: a box the raycasts hit, on the layer given.
		internal static GameObject Solid(string name, GameObject parent, Vector3 position, Vector3 size, string layer = "Navigation")
		{
			GameObject go = Obj(name, parent, typeof(MeshRenderer));
			go.transform.position = position;
			Add<BoxCollider>(go, b => b.size = size);
			return Layered(go, layer);
		}

		private static void Level(int level)
		{
			// The camera the player looks through, above the cell.
			GameObject cameraSystem = Obj("Selbevel Camera System");
			GameObject camera = MainCamera();
			camera.transform.parent = cameraSystem.transform;
			camera.transform.position = new Vector3(0f, 0f, -60f);
			Add<SelbevelCamera>(camera);

			// The cell: its parts on the Navigation layer, so the air paths go round them.
			GameObject cell = Obj("Cell", null, typeof(MeshRenderer));
			Solid("Nucleo", cell, Vector3.zero, new Vector3(8f, 8f, 8f));
			GameObject membranas = Obj("CellMembranas", null, typeof(MeshRenderer));
			Solid("Membrana", membranas, new Vector3(0f, -40f, 0f), new Vector3(80f, 1f, 80f), "Membrana");
			Obj("CellMicrotubulos", null, typeof(MeshRenderer));
			Obj("CellTransportadoresAnex", null, typeof(MeshRenderer));
			Obj("CellVesiculas", null, typeof(MeshRenderer));
			Obj("Precache", null, typeof(MeshRenderer));
			Obj("particle_cell_sprite", null, typeof(ParticleRenderer));

			// The command center and where it can stand.
			GameObject cc = Solid("CommandCenter", null, new Vector3(0f, 20f, 0f), new Vector3(3f, 3f, 3f), "CommandCenter");
			Add<CCProperties>(cc);
			Add<CCSetInit>(cc);
			Add<CCNameOnScene>(cc);
			Add<VisorSwitchMaterial>(cc);
			GameObject ccPoints = Obj("commandcenter_points", cc);
			for (int i = 1; i <= 4; i++)
				Obj("cc_point0" + i, ccPoints).transform.position = cc.transform.position + Quaternion.AngleAxis(90f * i, Vector3.up) * new Vector3(1.5f, -2f, 0f);
			GameObject ccPositions = Obj("CommandCenterPositions");
			for (int i = 0; i < 5; i++) Obj("cc_position_" + i, ccPositions).transform.position = new Vector3(0f, 20f, 0f);

			// The level's readiness: air nodes round the cell, tags, the command center's nodes.
			GameObject masterLevel = Obj("MasterLevelGO", null, typeof(MasterLevel));
			Obj("PathFinding", masterLevel, typeof(DijkstraAirSelbevel));
			GameObject nodeMeshs = Obj("NodeMeshs");
			Add<SecurityVertex>(nodeMeshs).enabled = false;
			Add<DodecaedroVertex>(Obj("DodecaedroVertex", nodeMeshs), d =>
			{
				d.proportionsCapas = new[] { 15f, 25f };
				d.rotationAngleCapas = new[] { 0f, 36f };
			});
			Obj("TagSystem", null, typeof(SetTagComponent));
			Add<HealthProperties>(Obj("HealthGO"));

			// The level's script and the game's state.
			Obj("LogicLevelGO", null, typeof(LogicLevel), typeof(LogicLevelKGL), typeof(LevelMessages), typeof(CheckDisplayTextOnScreen));
			GameObject masterGame = Obj("MasterGameGO", null, typeof(MasterGame));
			Add<PauseGame>(masterGame);
			Add<VisorControl>(Obj("VisorControlGO"), v => v.EnergyLevels = new Material[] { new Material((Shader)null) { name = "energy_level" } });
			AllFonts();
			LanguageController();
			Add<SoundsFXUtil>(SoundFx());
			// MouseOnGUI before the mouse's scripts, so a press on a HUD button reads the flags of the frame the mouse rested on it.
			Obj("GUI", null, typeof(MouseOnGUI));
			Obj("MouseControl", null, typeof(OnMouse), typeof(Selection));
			Obj("CommonInfoController", null, typeof(InfoLabelController));
			Add<AppearInitNanobots>(Obj("Nanobots"));
			foreach (string group in new[] { "Nanobots_1", "Nanobots_2", "Nanobots_3" }) Obj(group, GameObject.Find("Nanobots"));

			// The messages: a disabled template the logic clones, and where the clones go.
			GameObject messages = Obj("GUIMessages");
			GameObject infoTimer = Obj("GUIShowInfoTimer", messages);
			Add<ShowInfoTimerGUI>(infoTimer, s => s.image = Arts("avatar_", 6)).enabled = false;
			Obj("ClonesInfoTimer", messages);

			Hud();

			LevelUnits(level);
			LevelEnemies(level);
			LevelMolecules(level);
			LevelMenus(level);
			LevelDebug(level);
			LevelRest(level);
		}

		// The sounds the game plays, children of one object that SoundsFXUtil reads.
		private static GameObject SoundFx()
		{
			GameObject sounds = Obj("SoundsFX");
			foreach (string s in new[] { "GUI_Click01_snd", "GUI_Click02_snd", "GUI_Click03_snd", "GUI_HealthAlarm_snd", "Kick_Nucleo01_snd", "Kick_Nucleo02_snd",
				"Kick_Nucleo03_snd", "NB_Move01_snd", "NB_Move02_snd", "NB_Recycle_snd", "NB_Selected1_snd", "NB_Selected2_snd", "NB_Selected3_snd", "CC_Selected_snd",
				"Bac_Selected_snd", "Vir_Selected_snd", "Mol_Selected_snd", "GUI_VirusAlarm_snd", "GUI_ShowInfo_snd", "GUI_ShowInfoTuto_snd", "Error_Skill_snd",
				"GUI_ActiveVisor_snd", "KK_Win_snd", "KK_Loose_snd" })
				Obj(s, sounds, typeof(AudioSource), typeof(FXControlVolume));
			return sounds;
		}

		// The HUD: off until the level's guicontrol turns its parts on.
		private static void Hud()
		{
			GameObject hud = Obj("GUIOnGamePlay");
			GameObject cell = Off(Obj("GUICell", hud, typeof(CellLabelGUI)));
			Off(Obj("GUICellHealth", cell, typeof(CellHealthGUI)));
			GameObject cc = Off(Obj("GUICommandCenter", hud, typeof(CommandCenterLabelGUI)));
			Off(Obj("GUIAdjustCamera", cc, typeof(AdjustCCCamera)));
			Off(Obj("GUIHealthCC", cc, typeof(HealthCCLabels), typeof(BatteryCCLabel)));
			Off(Obj("GUICreation01", cc, typeof(CreateNBConstructor)));
			Off(Obj("GUICreation02", cc, typeof(CreateNBGatherer)));
			Off(Obj("GUICreation03", cc, typeof(CreateNBHunter)));
			Off(Obj("GUIRecycle", cc, typeof(RecycleNB)));
			GameObject visors = Obj("GUIVisors", hud);
			Off(Obj("GUIBtnNormal", visors, typeof(BtnVisorNormalGUI)));
			Off(Obj("GUIBtnEnergy", visors, typeof(BtnVisorEnergyGUI)));
			Off(Obj("GUIBtnMolecules", visors, typeof(BtnVisorMoleculesGUI)));
			Off(Obj("GUITimer", hud, typeof(TimerGUI)));
			Off(Obj("GUIDisplayBorder", hud, typeof(BorderTriangleGUILeft), typeof(BorderTriangleGUITop), typeof(BorderTriangleGUIRight),
				typeof(BorderTriangleGUIDown), typeof(DisplayBorderGUI)));
			Off(Obj("GUICommonInfo", null, typeof(InfoLabelGUI), typeof(InfoDefault)));

			// Panels the level's script hides (toggleirrelevantdata) and the monitor it shows (showmonitor).
			GameObject irrelevant = Obj("GUIHAlphaToIrrelevant");
			Add<KK_HUDObject>(irrelevant, k => { k.hudObj.normal.background = Art("panel_cell_data", 200, 120); k.leftPos = 10f; k.topPos = 150f; });
			Add<KK_HUDObject>(irrelevant, k => { k.hudObj.normal.background = Art("panel_cc_data", 200, 120); k.bRelativeToRight = true; k.rightPos = 210f; k.topPos = 150f; });
			Add<KK_HUDObject>(Obj("GUIHMonitor"), k =>
			{
				k.hudObj.normal.background = Art("monitor", 320, 240);
				k.leftPos = 352f;
				k.topPos = 200f;
				k.secondsOut = 0.5f;
				k.translateDistanceXOut = 600f;
				k.enabled = false;
			});
		}

		// The HUD's scripts start disabled in the scene: guicontrol enables them.
		internal static GameObject Off(GameObject go)
		{
			foreach (Behaviour b in go.GetComponents<MonoBehaviour>()) b.enabled = false;
			return go;
		}
	}
}
