// Unity's part of the enemies in the level scenes: the viruses and bacteria, their templates, paths and parents, the
// cell's organelles they attack, the lysosomes, the hunters' skill buttons, the sounds and prefabs they clone, and the sandbox
// buttons. Objects, names, tags, layers and inspector settings only: the scripts do the rest. Missing art is a blank placeholder.
using UnityEngine;

namespace SelbevelPlayer
{
	public static partial class Scenes
	{
		// The outer membrane: a hollow box this far from the centre. Inside it the bad guys are in the cell.
		private const float MembraneExt = 45f;

		// The six ways in of the viruses: where each comes from, and where it leaves again once it has multiplied.
		private static readonly Vector3[] VirusWays = { new Vector3(1f, 0f, 0f), new Vector3(-1f, 0f, 0f), new Vector3(0f, 0f, -1f),
			new Vector3(0f, 0f, 1f), new Vector3(0.6f, -0.8f, 0f), new Vector3(-0.6f, 0.8f, 0f) };

		/// <summary>
		/// Every GameObject.Find here must hit. "Cell", "CellMembranas", "HealthGO", "Nanobots" and
		/// "GUICommonInfo" are used without a null check, so a scene that lacks one of them stops
		/// the build with a NullReferenceException.
		/// </summary>
		static partial void LevelEnemies(int level)
		{
			GameObject cell = GameObject.Find("Cell");
			CellParts(cell);
			Membrane();
			Viruses();
			Bacteria();
			EnemySounds();
			EnemyPrefabs();
			HunterSkills();

			// The health the attacks take: the alarm over the screen below 15%. The lysosomes' count of the nanobots they eat.
			GameObject health = GameObject.Find("HealthGO");
			// These checks stop a second run from stacking a second copy of the same script on
			// these shared objects.
			if (health.GetComponent<CellAlarm>() == null) Add<CellAlarm>(health);
			GameObject nanobots = GameObject.Find("Nanobots");
			if (nanobots.GetComponent<NanobotsKilled>() == null) Add<NanobotsKilled>(nanobots);

			// The info label's texts for a selected virus or bacterium.
			GameObject info = GameObject.Find("GUICommonInfo");
			if (info.GetComponent<InfoVirus>() == null) Add<InfoVirus>(info, i => i.image = Art("info_virus"));
			if (info.GetComponent<InfoBacteria>() == null) Add<InfoBacteria>(info);

			// The fight missions' extras: the camera's tour of the cell, the syringe that brings the nanobots, the alcohol layers.
			if (level >= 5) FightLevelExtras();
			// The last mission is the sandbox: its buttons stand where the command center's buttons stand in the others.
			if (level == 7) SandboxButtons(info);
		}

		// The organelles the bacteria attack (SetOrgLifePropertie tags their colliders with OrganelleLife), the nucleus the viruses
		// hit, the organelles the damaged RER and REL replace, and the lysosomes that SetAgroLisosoma makes aggressive.
		private static void CellParts(GameObject cell)
		{
			// Each group's members stack 4 up from its point. So r_liso_01, _02 and _3 sit at y
			// -6, -2 and 2, and rugoso1_03 sits at (14, -2, -6). These are the same spots the
			// molecules' part falls back to, so the damaged RER and REL land on them whichever
			// part made them.
			Organelles(cell, "rlisos", new[] { "r_liso_01", "r_liso_02", "r_liso_3" }, new Vector3(-18f, -6f, 6f));
			Organelles(cell, "rugosos", new[] { "rugoso1_01", "rugoso1_02", "rugoso1_03" }, new Vector3(14f, -10f, -6f));
			Organelles(cell, "golgis", new[] { "golgi_01" }, new Vector3(6f, 16f, 14f));
			Organelles(cell, "mitocondrias", new[] { "mitocondria_p_01" }, new Vector3(-14f, 12f, -12f));
			if (cell.transform.Find("nucleo_p_01") == null)
			{
				GameObject nucleo = Obj("nucleo_p_01", cell, typeof(MeshRenderer), typeof(VisorSwitchMaterial), typeof(DamageNucleoEffect));
				Add<SphereCollider>(Layered(nucleo, "Invisible"), c => c.radius = 4f);
			}
			Add<SetOrgLifePropertie>(cell);

			GameObject lisosomas = Obj("lisosomas", cell);
			// Low in the cell, out of reach (50) of the nanobots by the command center: they catch those sent down to fight.
			Lisosoma("lisosoma_01", lisosomas, new Vector3(10f, -34f, -8f));
			Lisosoma("lisosoma_02", lisosomas, new Vector3(-10f, -30f, 20f));
			// Added switched off. Unity calls none of its updates until the level's logic enables
			// it.
			Add<SetAgroLisosoma>(cell).enabled = false;
		}

		private static void Organelles(GameObject cell, string group, string[] names, Vector3 at)
		{
			// An existing group is kept whole and its members are not checked one by one. A group
			// made elsewhere with fewer members stays that way.
			if (cell.transform.Find(group) != null) return;
			GameObject parent = Obj(group, cell, typeof(VisorSwitchMaterial));
			for (int i = 0; i < names.Length; i++)
			{
				GameObject organelle = Obj(names[i], parent, typeof(MeshRenderer));
				// World positions are 4 apart and the colliders have radius 2, so neighbours touch
				// without overlapping.
				organelle.transform.position = at + new Vector3(0f, i * 4f, 0f);
				Add<SphereCollider>(Layered(organelle, "Invisible"), c => c.radius = 2f);
			}
		}

		private static GameObject Lisosoma(string name, GameObject parent, Vector3 at)
		{
			GameObject lisosoma = Obj(name, parent, typeof(MeshRenderer));
			lisosoma.transform.position = at;
			Clips(Add<Animation>(lisosoma), "idle", "eat");
			return lisosoma;
		}

		/// <summary>
		/// Placeholder clips of one second each, stored under their own names so that playing them
		/// by name finds them.
		/// </summary>
		private static Animation Clips(Animation animation, params string[] clips)
		{
			foreach (string clip in clips) animation.AddClip(new AnimationClip { name = clip, length = 1f }, clip);
			return animation;
		}

		// The outer membrane: six thin walls on Membrana_ext, which the viruses' and bacteria's rays to the centre cross from outside.
		// The bacteria inside it wear the cell down (AttackBacteriaFormula). The membrane's animations open it for a bacterium.
		private static void Membrane()
		{
			GameObject membranas = GameObject.Find("CellMembranas");
			Clips(Add<Animation>(membranas), "idle", "mitosis1", "mitosis2", "mitosis3");
			GameObject ext = Obj("Membrana_ext", membranas, typeof(AttackBacteriaFormula));
			for (int axis = 0; axis < 3; axis++)
				for (int side = -1; side <= 1; side += 2)
				{
					// Each wall is 90 wide on the other two axes and 1 thick on its own axis, at
					// ±45 on it, so the six walls meet at the box's edges.
					Vector3 at = Vector3.zero, size = new Vector3(2f * MembraneExt, 2f * MembraneExt, 2f * MembraneExt);
					at[axis] = side * MembraneExt;
					size[axis] = 1f;
					// The index is axis * 2 + (side + 1) / 2. The -x wall is 0, +x is 1, -y 2, +y
					// 3, -z 4 and +z 5.
					Solid("membrana_ext_" + (axis * 2 + (side + 1) / 2), ext, at, size, "Membrana_ext");
				}
		}

		// The viruses: the waves' counters on VirusesGO, the parents of the clones and of their paths, the six ways in (each with the
		// way out that VIRMultiply takes), the camera's points for the sandbox, and the template AppearVirus clones.
		private static void Viruses()
		{
			GameObject virusesGO = Obj("VirusesGO", null, typeof(OleadasVirusControll), typeof(VirusKilleds), typeof(AppearVirus));
			Obj("Viruses_1");
			Obj("WaysVirus");
			GameObject paths = Obj("VirusPaths");
			for (int i = 0; i < VirusWays.Length; i++)
			{
				// All six ways are already unit length: (0.6, -0.8, 0) gives 0.36 + 0.64 = 1.
				// Normalizing keeps that true for any new ones.
				Vector3 d = VirusWays[i].normalized;
				// The right axis is the fallback when d is near vertical, where a cross with up
				// would be near zero. Here |y| is at most 0.8, so side always comes from up: (1,
				// 0, 0) gives (0, 0, 1).
				Vector3 side = Vector3.Cross(d, Mathf.Abs(d.y) > 0.9f ? Vector3.right : Vector3.up).normalized;
				// The way in starts at 70, outside the membrane at 45, and ends at 14. The way out
				// begins there, so a virus goes on without a jump.
				GameObject wayIn = Path("SplineWayVirusIn0" + (i + 1), paths, d * 70f, d * 52f + side * 6f, d * 32f + side * 8f, d * 14f);
				// o points halfway between d and side, 45 degrees off the way in.
				Vector3 o = (d + side).normalized;
				GameObject wayOut = Path("SplineWayVirusOut0" + (i + 1), paths, d * 14f, o * 24f, o * 32f + side * 4f, o * 38f);
				Add<SplinePathInverseRelated>(wayIn, s => s.wayRelated = wayOut);
				Obj("Vir_" + (i + 1) + "_point", paths).transform.position = d * 90f + side * 20f;
			}

			// The template waits far below the cell, out of every attack's reach.
			GameObject virus = Obj("Virus_1");
			Add<BGProperties>(virus, p => { p.guyName = "virus"; p.familyName = "virus"; p.familyIndex = 1; });
			Add<BGSelection>(virus, s => s.gizmoSelect = Art("gizmo_virus_select"));
			Add<BGOnMouse>(virus, m => m.gizmoOnMouse = Art("gizmo_virus_onmouse"));
			GameObject model = Obj("model", virus, typeof(MeshRenderer));
			Clips(Add<Animation>(model), "idle", "explotion");
			Add<VIRUbication>(virus, u => { u.gizmoSelect = Art("gizmo_virus"); u.rendererGORelated = model; });
			Add<VIRRotation>(virus);
			// Off on the template so that clones start with it off too, because Instantiate copies
			// each component's enabled state.
			Add<VIRMoveSmoothInit>(virus).enabled = false;
			Add<VIRMultiply>(virus);
			Add<VIROleadaIndex>(virus);
			Add<VIRAttackCell>(virus);
			Add<VIROnCell>(virus);
			Add<VIRSetPlasmaticLayer>(virus);
			Add<SplineController>(virus).enabled = false;
			Add<SplineInterpolator>(virus).enabled = false;
			Add<SphereCollider>(Obj("virus_collider", virus), c => c.radius = 1.5f);
			Obj("virus_ball", virus, typeof(MeshRenderer));
			Obj("VirDuplicated_snd", virus, typeof(AudioSource));
			virus.transform.position = new Vector3(0f, -400f, 0f);
		}

		// A path for the spline scripts: its points Sphere00, Sphere01, ... in the order they are followed.
		private static GameObject Path(string name, GameObject parent, params Vector3[] points)
		{
			GameObject path = Obj(name, parent);
			// Names stay in step with the order only up to ten points (Sphere00 to Sphere09).
			// Every path here has six or fewer.
			for (int i = 0; i < points.Length; i++) Obj("Sphere0" + i, path).transform.position = points[i];
			return path;
		}

		// The bacteria: their parents under BacteriasGO (which the clean button empties), the six loops they fly inside the cell,
		// the three ways in through the membrane with the ball each wears while it comes in (no collider of its own: the mouse's
		// ray goes through it to the bacterium), and the template the logic clones.
		private static void Bacteria()
		{
			GameObject bacteriasGO = Obj("BacteriasGO");
			foreach (string parent in new[] { "Bacterias_1", "BallsBacterias", "FlyerBacterias", "WaysBacterias" }) Obj(parent, bacteriasGO);

			GameObject loops = Obj("BacteriaPaths");
			for (int i = 1; i <= 6; i++)
			{
				GameObject system = Obj("fly_bac_system_" + i, loops);
				// Radii by i % 3 are 29, 32, 26, 29, 32 and 26, all inside the membrane. Tilts run
				// from 0 to 150 in steps of 30.
				float r = 26f + (i % 3) * 3f, tilt = (i - 1) * 30f;
				Vector3[] points = new Vector3[6];
				for (int k = 0; k < 6; k++)
					points[k] = Quaternion.Euler(tilt, 0f, tilt / 2f) * new Vector3(Mathf.Cos(k * Mathf.PI / 3f) * r, 0f, Mathf.Sin(k * Mathf.PI / 3f) * r);
				Path("SplineWayBact", system, points);
				Flyer(system, points[0], eWrapMode.LOOP);
			}
			for (int i = 1; i <= 3; i++)
			{
				// .normalized binds before the rotation, so d is unit length. i * 120 puts the
				// three ways at 120, 240 and 360 degrees round the y axis.
				Vector3 d = Quaternion.Euler(0f, i * 120f, 0f) * new Vector3(1f, 0.3f, 0f).normalized;
				GameObject init = Obj("Bac_PathInit_" + i, loops);
				// Runs from 80, outside the membrane, to 30 inside it, where this way's ball
				// waits.
				Path("bac_wayinit", init, d * 80f, d * 60f, d * 46f, d * 30f);
				// The flyer starts at the path's first point and runs the path once.
				Flyer(init, d * 80f, eWrapMode.ONCE).name = "bac_reference_init";
				GameObject ball = Obj("bacteria_ball_" + i, Obj("BacteriaBalls_" + i, loops));
				Clips(Add<Animation>(ball), "transition");
				Obj("Bacteria_ball", ball, typeof(MeshRenderer), typeof(VisorSwitchMaterial), typeof(BACBallMouseFunc));
				ball.transform.position = d * 30f;
				Obj("Bac_" + i + "_point", loops).transform.position = d * 95f + Vector3.up * 15f;
			}

			GameObject bacteria = Obj("Bacteria_1");
			Add<BGProperties>(bacteria, p => { p.guyName = "bacteria"; p.familyName = "bacteria"; p.familyIndex = 2; });
			Add<BGSelection>(bacteria, s => s.gizmoSelect = Art("gizmo_bacteria_select"));
			Add<BGOnMouse>(bacteria, m => m.gizmoOnMouse = Art("gizmo_bacteria_onmouse"));
			Add<BGUbication>(bacteria, u => u.gizmoSelect = Art("gizmo_bacteria"));
			Add<BACMoveSmooth>(bacteria);
			Add<BACEnergyBar>(bacteria, e => { e.eBarStatic = Art("bac_energybar_static"); e.eBar = Art("bac_energybar"); }).enabled = false;
			Add<BACSetPlasmaticLayer>(bacteria).enabled = false;
			Add<BACAttackCell>(bacteria);
			Add<BACAttackOrg>(bacteria);
			GameObject model = Obj("model", bacteria);
			Clips(Add<Animation>(model), "idle1", "idle2");
			Obj("bacteria_body", model, typeof(MeshRenderer), typeof(VisorSwitchMaterial), typeof(BACMouseFunc));
			Add<SphereCollider>(Obj("bacteria_collider", bacteria), c => c.radius = 2f);
			Obj("BacMovement_snd", bacteria, typeof(AudioSource));
			bacteria.transform.position = new Vector3(40f, -400f, 0f);
		}

		// What a bacterium follows: an invisible flyer that its spline scripts move along a path.
		private static GameObject Flyer(GameObject parent, Vector3 at, eWrapMode wrap)
		{
			GameObject flyer = Obj("flyer", parent, typeof(MeshRenderer));
			flyer.transform.position = at;
			Add<SplineController>(flyer, s => s.WrapMode = wrap).enabled = false;
			Add<SplineInterpolator>(flyer).enabled = false;
			return flyer;
		}

		// The explosions' sounds that BGProperties, BACSetPlasmaticLayer and AgroLisosoma clone and play.
		private static void EnemySounds()
		{
			// The originals keep AutoDestructSoundGO off so they stay in place to be cloned; it is
			// switched on only on a clone.
			foreach (string s in new[] { "ExplosionVir1_snd", "ExplosionVir2_snd", "ExplosionBac1_snd", "ExplosionBac2_snd", "ExplosionNB_snd", "BacBall_Explosion_snd" })
				Add<AutoDestructSoundGO>(Obj(s, null, typeof(AudioSource))).enabled = false;
		}

		// The prefabs the enemies' scripts load: explosions, the skills' impacts, the lysosome's line and sounds, the extra lysosomes.
		private static void EnemyPrefabs()
		{
			foreach (string p in new[] { "virus_explosion", "bac_explosion", "exp_roja", "exp_verde", "nb_explosion", "toxinas" })
			{
				// A copy per pass. Under older C# compilers the foreach variable is one variable
				// for the whole loop, and the factory may run after the loop has moved on.
				string name = p;
				Engine.Prefab("particles/" + name, () =>
				{
					GameObject particles = Obj(name, null, typeof(ParticleEmitter), typeof(ParticleRenderer));
					// With autodestruct, the legacy ParticleAnimator destroys the clone's object
					// once its particles are gone.
					Add<ParticleAnimator>(particles).autodestruct = true;
					return particles;
				});
			}
			Engine.Prefab("lines/lisosoma_line", () =>
			{
				GameObject line = Obj("lisosoma_line", null, typeof(LineRenderer));
				line.renderer.sharedMaterial = new Material((Shader)null) { name = "lisosoma_line" };
				return line;
			});
			Engine.Prefab("cell/3dsoundsLisosoma", () =>
			{
				GameObject sounds = Obj("3dsoundsLisosoma");
				foreach (string s in new[] { "NB_died_snd", "NB_underattack_snd", "Lisosoma_eat_snd" }) Obj(s, sounds, typeof(AudioSource));
				return sounds;
			});
			Engine.Prefab("cell/CellLisosomasExtras", () =>
			{
				GameObject extras = Obj("CellLisosomasExtras", null, typeof(SetAgroLisosoma));
				GameObject lisosomas = Obj("lisosomas", extras);
				Lisosoma("lisosoma_extra_01", lisosomas, new Vector3(10f, -28f, -14f));
				Lisosoma("lisosoma_extra_02", lisosomas, new Vector3(-8f, 26f, 20f));
				return extras;
			});
		}

		// The hunters' skills, shown under the info label while only hunters are selected, each with its tooltip.
		private static void HunterSkills()
		{
			// The project's Script Execution Order: the buttons read the selection before the info label's controller clears it
			// for the click that presses them.
			Engine.executionOrder[typeof(SkillBtnNBHunter_Antiviral)] = -100;
			Engine.executionOrder[typeof(SkillBtnNBHunter_Antibiotico)] = -100;
			// The pills' impact sounds on the hunter template (the units' part): the skills enable their clones' self-destruction.
			GameObject hunter = GameObject.Find("Nanobot_3");
			foreach (string pill in new[] { "pildora_roja", "pildora_verde" })
			{
				// If there is no hunter template, or no such pill child under it, that pill is
				// skipped.
				Transform impact = hunter != null ? hunter.transform.Find(pill + "/SkillImpact_snd") : null;
				// Guarded so that a second run adds no second copy.
				if (impact != null && impact.GetComponent<AutoDestructSoundGO>() == null) Add<AutoDestructSoundGO>(impact.gameObject).enabled = false;
			}

			GameObject antiviral = Obj("GUISkillAntiviral");
			// normal = { ... } sets background on the style's existing normal state and creates no
			// new one.
			Add<SkillBtnNBHunter_Antiviral>(antiviral, b => b.buttonStyle = new GUIStyle { normal = { background = Art("skill_antiviral") } });
			Add<SkillBtnNBHunter_Antiviral_info>(antiviral);
			GameObject antibiotic = Obj("GUISkillAntibiotico");
			Add<SkillBtnNBHunter_Antibiotico>(antibiotic, b => b.buttonStyle = new GUIStyle { normal = { background = Art("skill_antibiotico") } });
			Add<SkillBtnNBHunter_Antibiotico_info>(antibiotic);
		}

		// For the fight missions' logic: the fly-through that setencorecamera runs round its waypoints, with the camera script that
		// follows it; the syringe jeringaanim brings in; the alcohol setalcohol pours in layers.
		private static void FightLevelExtras()
		{
			GameObject cameraSystem = GameObject.Find("Selbevel Camera System");
			// The check stops a rerun from making a second fly-through under the same camera
			// system.
			if (cameraSystem.transform.Find("FlythroughStuff") == null)
			{
				GameObject stuff = Obj("FlythroughStuff", cameraSystem);
				Add<FlythoughController>(Obj("FlythroughController", stuff), f => f.SecondsForFullLoop = 24f).enabled = false;
				for (int i = 0; i < 4; i++)
					Obj("Waypoint" + (i + 1), stuff).transform.position = Quaternion.Euler(0f, i * 90f, 0f) * new Vector3(0f, 30f, -110f);
				// Needs a camera tagged MainCamera, because Camera.main is null without one.
				Add<SelbevelCameraLvl3>(Camera.main.gameObject).enabled = false;
			}
			if (GameObject.Find("jeringaGO") == null)
			{
				GameObject jeringa = Obj("jeringaGO", null, typeof(MeshRenderer));
				jeringa.transform.position = new Vector3(0f, 600f, 0f);
				Clips(Add<Animation>(jeringa), "idle");
			}
			Engine.Prefab("Alcohol", () =>
			{
				GameObject alcohol = Obj("Alcohol");
				// The layers are scaled 70, 80 and 90, each larger than the one before.
				for (int i = 1; i <= 3; i++) Obj("alcohol_layer_" + i, alcohol, typeof(MeshRenderer)).transform.localScale = Vector3.one * (60f + i * 10f);
				return alcohol;
			});
		}

		// The sandbox: spawn a wave of viruses or a bacterium, or clean the cell; their tooltips in the info label.
		private static void SandboxButtons(GameObject info)
		{
			Add<SpawnVirusBtn>(Obj("GUISpawnVirus"));
			Add<SpawnBacteriaBtn>(Obj("GUISpawnBacteria"));
			Add<CleanBtn>(Obj("GUICleanCell"));
			Add<InfoBtnCreateVirus>(info, i => i.image = Art("info_createvirus"));
			Add<InfoBtnCreateBacteria>(info, i => i.image = Art("info_createbacteria"));
			Add<InfoBtnClean>(info, i => i.image = Art("info_clean"));
		}
	}
}
