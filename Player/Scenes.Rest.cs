// Unity's part of the levels for the scripts no other part places: the fade from black when the level is ready,
// the info label's texts on the cell's and the command center's energy, the arrow over the cell's energy, the membrane that
// clears when the camera is outside the cell, the viruses' random paths, the bacteria's sound by distance, the alcohol's
// particles, and the inert pieces the levels held (real names, debug helpers). Objects, names and inspector settings only.
using UnityEngine;

namespace SelbevelPlayer
{
	public static partial class Scenes
	{
		static partial void LevelRest(int level)
		{
			RestArea.Build(level);
		}

		// The helpers of this part, kept apart from the other parts' own.
		private static class RestArea
		{
			internal static void Build(int level)
			{
				// Black over the screen until the level is ready, then a fade of one second; it then destroys itself.
				Add<BlackFadeOut>(Obj("BlackFadeOut"), b => b.background = Art("black_fade", 64, 64));

				// The HUD's root holds the level's corrections of its parts (its switches are not called in this version).
				GameObject hud = GameObject.Find("GUIOnGamePlay");
				Add<CorrectGUIOnLevels>(hud);

				// The info label's texts: the cell's energy (mouse on the cell's label), the command center's energy (mouse on its
				// health bar), and the command center's anchoring (an animation of four pictures).
				GameObject info = GameObject.Find("GUICommonInfo");
				Add<infoCellEnergy>(info, i => i.image = Art("info_cellenergy"));
				Add<InfoCCEnergy>(info, i => i.image = Art("info_ccenergy"));
				Add<InfoAnclajeCC>(info, i => i.images = Arts("info_anclajecc_", 4));

				// The arrow setblinkbtn (btntoblink cellenergy) turns on over the cell's label.
				GameObject helpers = GameObject.Find("GUIHelpers");
				// Add returns the component, so the arrow is made disabled and starts off.
				Add<ArrowCellEnergyGUIH>(Obj("GUIHArrowCellEnergyDown", helpers), h => h.gizmoSelect = Art("arrow_cellenergy", 64, 128)).enabled = false;

				Membrane();
				VirusPaths();

				// The bacterium's buzz as it flies: loud near the camera, silent farther than 20 units or while it is invisible.
				GameObject bacteria = GameObject.Find("Bacteria_1");
				// Transform.Find looks only among the bacterium's own children; if either name is
				// missing, the sound gets no DistanceVolume.
				Transform buzz = bacteria != null ? bacteria.transform.Find("BacMovement_snd") : null;
				if (buzz != null) Add<DistanceVolume>(buzz.gameObject);

				// Where the ATP groups go: the (empty) component the ATP's parent held, as GlucosasGO holds InitGlucosasOnCell.
				GameObject atps = GameObject.Find("ATPsGO");
				if (atps != null) Add<InitATPOnCell>(atps);

				// The organelles' real names (Spanish, set once at the start; the tooltips use MyTagName's translated names).
				foreach (string organelle in new[] { "Nucleo", "nucleo_p_01", "golgi_01", "golgi_p_01", "r_liso_01", "r_liso_02", "r_liso_3",
					"rugoso1_01", "rugoso1_02", "rugoso1_03", "mitocondria_p_01", "mitocondria_p_02", "lisosoma_01", "lisosoma_02", "Membrana" })
				{
					GameObject found = GameObject.Find(organelle);
					// The check keeps an object from getting a second AddRealNames, and names not
					// found in the scene are skipped.
					if (found != null && found.GetComponent<AddRealNames>() == null) Add<AddRealNames>(found);
				}

				// With the debugging tools: the switch that marks every mission passed (off), and the triangle under the mouse
				// (drawn in the editor's scene view, for mesh colliders).
				GameObject debug = GameObject.Find("DebugTools") ?? Obj("DebugTools");
				// debug is the scene's DebugTools, or a new object of that name when the scene has
				// none.
				Add<AllLevelsPassed>(debug);
				Add<HitTriangleCS>(debug);

				// The pause's picture and label style, beside the pause (nothing in this version reads them).
				Add<ShowPauseGUI>(GameObject.Find("MasterGameGO"), p =>
				{
					p.pauseImage = Art("pause_image");
					p.labelStyle = new GUIStyle();
				});

				Prefabs();
			}

			// The cell's membrane, clear while the camera looks at the cell from outside its outer membrane, opaque inside it.
			private static void Membrane()
			{
				GameObject membranas = GameObject.Find("CellMembranas");
				// The scene must hold CellMembranas because it is used without a null check. An
				// existing VisorSwitchMaterial keeps its own materials; only a missing one is
				// added with these four named materials.
				if (membranas.GetComponent<VisorSwitchMaterial>() == null)
					Add<VisorSwitchMaterial>(membranas, v =>
					{
						v.normal = new Material((Shader)null) { name = "membrana_normal" };
						v.gray = new Material((Shader)null) { name = "membrana_gray" };
						v.energy = new Material((Shader)null) { name = "membrana_energy" };
						v.molecular = new Material((Shader)null) { name = "membrana_molecular" };
					});
				Add<MembranaTransControl>(membranas);
			}

			// Each virus's way in and way out is a clone of these paths, its points shaken at random as it is made (the way in keeps
			// its second and third points, the way out its first, where the virus leaves the nucleus); all on the Invisible layer.
			private static void VirusPaths()
			{
				// This covers paths 01 to 06. For example, i = 3 gives SplineWayVirusIn03 and
				// SplineWayVirusOut03, and a missing number is skipped.
				for (int i = 1; i <= 6; i++)
				{
					GameObject wayIn = GameObject.Find("SplineWayVirusIn0" + i);
					if (wayIn != null) Add<SplineRandomizePositions>(wayIn, s => s.randomize = true);
					GameObject wayOut = GameObject.Find("SplineWayVirusOut0" + i);
					// Only the way out sets toOutside.
					if (wayOut != null) Add<SplineRandomizePositions>(wayOut, s => { s.randomize = true; s.toOutside = true; });
				}
			}

			// The prefabs: the alcohol's layers each get particles; the transparent mitochondrion's glycolysis runs four times faster.
			private static void Prefabs()
			{
				Engine.Prefab("particles/alcohol_particles", () => Obj("alcohol_particles", null, typeof(ParticleEmitter), typeof(ParticleRenderer)));
				// Resources.Load gives null for a missing asset, and as gives null for one that is
				// not a GameObject; either case skips the step.
				GameObject alcohol = Resources.Load("Alcohol") as GameObject;
				if (alcohol != null && alcohol.GetComponent<AddAlcoholParticles>() == null) Add<AddAlcoholParticles>(alcohol);

				GameObject trans = Resources.Load("cell/mitocondria_trans") as GameObject;
				Transform inOut = trans != null ? trans.transform.Find("in_out_mito") : null;
				// This is skipped once the object already holds SetAnimationVelocGlicolisis, so
				// the clip and the component are added to it at most once.
				if (inOut != null && inOut.GetComponent<SetAnimationVelocGlicolisis>() == null)
				{
					Animation animation = inOut.GetComponent<Animation>() ?? Add<Animation>(inOut.gameObject);
					// The clip is stored under its own name and is two seconds long.
					animation.AddClip(new AnimationClip { name = "in_out_mitocondria", length = 2f }, "in_out_mitocondria");
					Add<SetAnimationVelocGlicolisis>(inOut.gameObject);
				}
			}
		}
	}
}
