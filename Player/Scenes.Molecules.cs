// Unity's part of the levels for the molecules and the energy: the mitochondria that turn glucose into ATP, the
// glucose, ATP and molecule groups with the templates their scripts clone, the damaged organelles the constructors repair,
// the spots and sounds of the damaged nanobots, the gatherers' skill button and the info label's texts on all this. Objects,
// names, tags, layers and inspector settings only: the scripts do the rest. Missing art is a blank placeholder.
using System;
using UnityEngine;

namespace SelbevelPlayer
{
	public static partial class Scenes
	{
		static partial void LevelMolecules(int level)
		{
			MoleculesArea.Build(level);
		}

		// The helpers of this part, kept apart from the other parts' own.
		private static class MoleculesArea
		{
			internal static void Build(int level)
			{
				GameObject cell = GameObject.Find("Cell");
				// Organelles must run before DamagedOrganelles, which finds rugoso1_03 and the
				// three r_liso by name and uses them without a check.
				Organelles(cell);
				Mitochondria(cell);
				DamagedOrganelles();
				Templates();
				// Glucose comes only in level 3 and the loose molecules only in level 4. Every
				// other step runs in every level this part builds.
				if (level == 3) Glucose();
				if (level == 4) Molecules();
				DamagedNanobots();
				GatherersSkill();
				Info();

				// The levels of energy the mitochondria show in the energy visor (TransformGlucosaToATP and FlickerMitocondria read 0 to 6).
				VisorControl visor = GameObject.Find("VisorControlGO").GetComponent<VisorControl>();
				// Pads the list to seven and keeps any materials already set at their indexes.
				// With four set, only 4, 5 and 6 get blank materials. A list of seven or more is
				// left as it is.
				if (visor.EnergyLevels.Length < 7)
				{
					Material[] levels = new Material[7];
					for (int i = 0; i < levels.Length; i++)
						levels[i] = i < visor.EnergyLevels.Length ? visor.EnergyLevels[i] : new Material((Shader)null) { name = "energy_level_" + i };
					visor.EnergyLevels = levels;
				}
				// The cell's store of ATP, which the gatherers draw from when they pick up an ATP.
				HealthProperties health = GameObject.Find("HealthGO").GetComponent<HealthProperties>();
				// Every build starts with a full store.
				health.aTPCurrentPoints = health.aTPMax;
			}

			/// <summary>
			/// Find or make, so repeated calls for one group share one parent, as the three r_liso
			/// do. Transform.Find looks only at direct children.
			/// </summary>
			private static GameObject Child(GameObject parent, string name)
			{
				Transform t = parent.transform.Find(name);
				return t != null ? t.gameObject : Obj(name, parent);
			}

			// The organelle groups SetOrgLifePropertie reads under the Cell, and the healthy organelles the damaged ones stand for
			// (the enemies' part makes them first when it is there; these are made only where it did not).
			private static void Organelles(GameObject cell)
			{
				// These are the same spots as in the enemies' part: rugoso1_03 there is (14, -10,
				// -6) plus two steps of 4 up.
				Organelle(cell, "rugosos", "rugoso1_03", new Vector3(14f, -2f, -6f));
				Organelle(cell, "rlisos", "r_liso_01", new Vector3(-18f, -6f, 6f));
				Organelle(cell, "rlisos", "r_liso_02", new Vector3(-18f, -2f, 6f));
				Organelle(cell, "rlisos", "r_liso_3", new Vector3(-18f, 2f, 6f));
				Child(cell, "golgis");
				if (cell.transform.Find("nucleo_p_01") == null) Obj("nucleo_p_01", cell, typeof(MeshRenderer), typeof(VisorSwitchMaterial));
				// Added only if the enemies' part has not added it, so this part adds no second
				// one.
				if (cell.GetComponent<SetOrgLifePropertie>() == null) Add<SetOrgLifePropertie>(cell);
			}

			private static GameObject Organelle(GameObject cell, string group, string name, Vector3 position)
			{
				GameObject parent = Child(cell, group);
				Transform found = parent.transform.Find(name);
				// An organelle that already exists keeps its own position and components. The
				// position given here is used only for a new one.
				if (found != null) return found.gameObject;
				GameObject organelle = Obj(name, parent, typeof(MeshRenderer), typeof(VisorSwitchMaterial));
				organelle.transform.position = position;
				return organelle;
			}

			// The mitochondria: healthy until the level's setsickmitocondria makes one sick. A sick one takes the glucose a gatherer
			// brings into its "glucosas" and turns it into an ATP group under ATPsGO, on the side of its body the glucose came from.
			private static void Mitochondria(GameObject cell)
			{
				Mitochondrion(Organelle(cell, "mitocondrias", "mitocondria_p_01", new Vector3(-14f, 12f, -12f)), 1);
				Mitochondrion(Organelle(cell, "mitocondrias", "mitocondria_p_02", new Vector3(-18f, -6f, -16f)), 2);
				Obj("ATPsGO");

				// The transparent mitochondrion that setsickmitocondria lays over the sick one.
				Engine.Prefab("cell/mitocondria_trans", () =>
				{
					GameObject trans = Obj("mitocondria_trans");
					Obj("into_mitocondria", trans, typeof(MeshRenderer), typeof(VisorSwitchMaterial));
					Obj("mito_mem_in", trans, typeof(MeshRenderer), typeof(VisorSwitchMaterial));
					Obj("in_out_mito", trans, typeof(MeshRenderer));
					Obj("mito_mem_out", trans, typeof(MeshRenderer));
					return trans;
				});
			}

			private static void Mitochondrion(GameObject mito, int id)
			{
				Vector3 at = mito.transform.position;
				// The tag must be defined in the project's Tag Manager, because Unity throws on an
				// unknown tag.
				mito.tag = "mitocondriaTag";
				Add<TransformGlucosaToATP>(mito).enabled = false;
				// The enemies' part gives its organelles a MeshRenderer only, so a mitochondrion
				// found from there needs VisorSwitchMaterial added here.
				if (mito.GetComponent<VisorSwitchMaterial>() == null) Add<VisorSwitchMaterial>(mito);
				Add<MitocondriaEnergyBar>(mito);
				// Its render, with the body the nanobots go round and a right click sends them to; the glucose it takes; its ATP.
				Solid("mitocondria_0" + id, mito, at, new Vector3(8f, 4f, 4f));
				Obj("glucosas", mito).transform.position = at;
				Obj("ATP", mito, typeof(MeshRenderer)).transform.position = at;
			}

			// The damaged organelles setdamagedrer and setdamagedrel bring in, each where the healthy one it stands for is.
			private static void DamagedOrganelles()
			{
				// Positions are read now and captured by the factories below. The damaged prefabs
				// therefore use where the healthy organelles stood at build time, and they need
				// Organelles to have run.
				Vector3 rer = GameObject.Find("rugoso1_03").transform.position;
				Vector3[] rel = { GameObject.Find("r_liso_01").transform.position, GameObject.Find("r_liso_02").transform.position,
					GameObject.Find("r_liso_3").transform.position };
				Engine.Prefab("cell/CellDamagedRER", () =>
				{
					GameObject root = Obj("CellDamagedRER");
					DamagedOrganelle("rugoso1", root, rer, true);
					return root;
				});
				Engine.Prefab("cell/CellDamagedREL", () =>
				{
					GameObject root = Obj("CellDamagedREL");
					for (int i = 0; i < rel.Length; i++) DamagedOrganelle("rliso_d" + (i + 1), root, rel[i], false);
					return root;
				});
			}

			// A damaged organelle (two layers, lipids and proteins, or three with the hydrocarbons): its body, which the move clicks
			// hit; its hole just inside the body's front, which the constructors work at; the slots the molecules go to and the
			// points they fly to; one layer a visor.
			private static void DamagedOrganelle(string name, GameObject parent, Vector3 at, bool bicapa)
			{
				GameObject org = Obj(name, parent, typeof(OrganelleSelection), typeof(OrganelleOnMouse), typeof(OrganelleToRepair));
				org.transform.position = at;
				org.tag = "organelleDamagedTag";
				// The RER gets two layers (BICAPA) and each REL gets three (TRICAPA). Only the
				// tricapa ones get capa_hdc below.
				Add<OrganelleType>(org, t => t.organelleType = bicapa ? eOrganelleType.BICAPA : eOrganelleType.TRICAPA);
				if (bicapa)
				{
					Add<OrganelleHealthBicapa>(org);
					Add<OrganelleRelated_bi>(org);
					Add<OrganelleCollectMol_bi>(org);
				}
				else
				{
					Add<OrganelleHealthTricapa>(org);
					Add<OrganelleRelated_tri>(org);
					Add<OrganelleCollectMol_tri>(org);
				}
				Add<OrganelleSick>(org);
				// The body spans z -2 to 2 around at. The hole at -1.2, 1 deep, spans -1.7 to
				// -0.7, just behind the front face. The molecules' point at -2.5 is half a unit in
				// front of that face.
				Solid("organelle_collider", org, at, new Vector3(8f, 6f, 4f));
				Solid("agujero_collider", org, at + new Vector3(0f, 0f, -1.2f), new Vector3(2f, 2f, 1f), "OrganelleDamaged");

				GameObject molecules = Obj("molecules_to_repair", org);
				molecules.transform.position = at + new Vector3(0f, 0f, -2.5f);
				foreach (string slot in new[] { "lipido_to_repair", "proteina_to_repair", "hdecarbono_to_repair", "ribosoma_to_repair",
					"molecule_generic_to_repair", "molecule_lossed" })
					Obj(slot, molecules).transform.position = molecules.transform.position;
				Vector3[] points = { new Vector3(-1.5f, 1f, 0f), new Vector3(1.5f, 1f, 0f), new Vector3(1.5f, -1f, 0f), new Vector3(-1.5f, -1f, 0f) };
				// The four apoints are the corners of a 3 by 2 rectangle around that point.
				for (int i = 0; i < points.Length; i++) Obj("apoint_" + (i + 1), molecules).transform.position = molecules.transform.position + points[i];

				Layer("capa_normal", org, bicapa ? typeof(OrganelleLayer_normal_bi) : typeof(OrganelleLayer_normal_tri));
				Layer("capa_energy", org, bicapa ? typeof(OrganelleLayer_energy_bi) : typeof(OrganelleLayer_energy_tri));
				if (!bicapa) Layer("capa_hdc", org, typeof(OrganelleLayer_hdc));
				Layer("capa_lip", org, typeof(OrganelleLayer_lip));
				Layer("capa_pro", org, typeof(OrganelleLayer_pro));
			}

			private static void Layer(string name, GameObject org, Type layer)
			{
				Obj(name, org, typeof(MeshRenderer), typeof(VisorSwitchMaterial), layer).transform.position = org.transform.position;
			}

			// The templates the scripts clone, kept far below the cell: each group with the collider the clicks hit, and one molecule.
			private static void Templates()
			{
				GameObject templates = Obj("MoleculesTemplates");
				templates.transform.position = new Vector3(0f, -500f, 0f);

				GroupCollider(Obj("GlucosaGroup_GO", templates, typeof(GlucosaGroupProperties), typeof(GlucosaGroupSelection),
					typeof(GlucosaGroupOnMouse), typeof(GlucosaGroupUbication), typeof(HideGlucosa)), 1.5f);
				Obj("Glucosa_GO", templates, typeof(MeshRenderer));

				GroupCollider(Obj("ATPGroup_GO", templates, typeof(ATPGroupProperties), typeof(ATPGroupSelection), typeof(ATPGroupOnMouse),
					typeof(ATPGroupUbication), typeof(HideATP)), 1.5f);
				Obj("ATP_GO", templates, typeof(MeshRenderer));

				foreach (string molecule in new[] { "Lipido", "Proteina", "HDeCarbono", "Ribosoma" })
				{
					// ToLowerInvariant keeps the tag the same under any culture. Lipido gives
					// lipidoGroupTag and HDeCarbono gives hdecarbonoGroupTag. Properties and
					// Ubication share the same tag.
					string groupTag = molecule.ToLowerInvariant() + "GroupTag";
					GameObject group = Obj(molecule + "Group_GO", templates, typeof(MoleculesGroupSelection), typeof(MoleculesGroupOnMouse));
					Add<MoleculesGroupProperties>(group, p => p.tagRelated = groupTag);
					Add<MoleculesGroupUbication>(group, u => u.tagRelated = groupTag);
					GroupCollider(group, 1.2f);
					// Off on the template, and clones copy that state.
					Add<MoleculeCheckOnOrg>(Obj(molecule + "_GO", templates, typeof(MeshRenderer))).enabled = false;
				}
			}

			private static void GroupCollider(GameObject group, float radius)
			{
				Add<SphereCollider>(Obj("group_collider", group), c => c.radius = radius);
			}

			// The glucose that came into the cell: InitGlucosasOnCell makes a group at each of its positions once the level is ready.
			private static void Glucose()
			{
				GameObject glucosas = Obj("GlucosasGO", null, typeof(InitGlucosasOnCell));
				foreach (Vector3 p in new[] { new Vector3(22f, -6f, -18f), new Vector3(24f, 2f, -20f) })
					Obj("Position_Glucosa", glucosas).transform.position = p;
			}

			// The molecules the damaged organelles need, and the ribosomes they do not, each made into a group by its Init*OnCell.
			private static void Molecules()
			{
				GameObject moleculas = Obj("MoleculasGO", null, typeof(InitLipidosOnCell), typeof(InitProteinasOnCell),
					typeof(InitHDeCarbonoOnCell), typeof(InitRibosomasOnCell));
				Obj("Position_Lipido", moleculas).transform.position = new Vector3(-16f, 4f, -20f);
				Obj("Position_Proteinas", moleculas).transform.position = new Vector3(-6f, 10f, -22f);
				Obj("Position_HDeCarbono", moleculas).transform.position = new Vector3(6f, 10f, -22f);
				Obj("Position_Ribosomas", moleculas).transform.position = new Vector3(18f, 4f, -20f);
			}

			// Where setnanobot puts nanobots by the organelles (1 nucleus, 2 rough reticulum, 3 golgi, 4 mitochondria), the sounds of a
			// damaged nanobot and of its repair, and the 3D arrow setarrowglucosas clones over the glucose with the HUD's bottom panels
			// it keeps clear of (made here only where the units' part has not made them).
			private static void DamagedNanobots()
			{
				if (GameObject.Find("Position_Nanobots") == null)
				{
					GameObject spots = Obj("Position_Nanobots");
					Vector3[] p = { new Vector3(0f, 8f, -10f), new Vector3(8f, -8f, -14f), new Vector3(-2f, -14f, 4f), new Vector3(-26f, -14f, -14f) };
					for (int i = 0; i < p.Length; i++) Obj("pos_nb_" + (i + 1), spots).transform.position = p[i];
				}
				GameObject sounds = Obj("SoundsNanobotRepair");
				Obj("NB_Averiated_snd", sounds, typeof(AudioSource), typeof(FXControlVolume));
				Obj("NB_Repaired_snd", sounds, typeof(AudioSource), typeof(FXControlVolume));
				// What a damaged nanobot wears until it is repaired: smoke, sparks and a flickering green halo.
				foreach (string particles in new[] { "smoke_prefab", "spark_prefab" })
				{
					string name = particles;
					// A copy per pass, because under older C# compilers the foreach variable is
					// shared by the whole loop and the factory may run later.
					Engine.Prefab("particles/" + name, () => Obj(name, null, typeof(ParticleEmitter), typeof(ParticleRenderer)));
				}
				Engine.Prefab("halo_green", () =>
				{
					GameObject halo = Obj("halo_green");
					// Uses the string form of AddComponent, since Unity exposes no Halo type to
					// scripts.
					halo.AddComponent("Halo");
					return halo;
				});
				GameObject hud = GameObject.Find("GUIOnGamePlay");
				// Each is made only when the scene lacks it, so those already made by the units'
				// part stay as they are.
				if (GameObject.Find("GUIHArrow3D") == null) Add<Arrow3DGUIH>(Obj("GUIHArrow3D")).enabled = false;
				if (GameObject.Find("GUIPanelLeft") == null) Obj("GUIPanelLeft", hud, typeof(PanelLeftGUI));
				if (GameObject.Find("GUIPanelRight") == null) Obj("GUIPanelRight", hud, typeof(PanelRightGUI));
			}

			// The info label's texts for the glucose coming in and the glycolysis (each for ten seconds), and for a selected ATP,
			// glucose or molecule group; the molecule visor's legend of the molecules that repair.
			private static void Info()
			{
				GameObject info = GameObject.Find("GUICommonInfo");
				Add<InfoEntradaGlucosa>(info, i => i.images = Arts("info_entradaglucosa_", 4));
				Add<InfoGlicolisis>(info, i => i.images = Arts("info_glicolisis_", 4));
				Add<InfoATP>(info, i => i.image = Art("info_atp"));
				Add<InfoGlucosa>(info, i => i.image = Art("info_glucosa"));
				Add<InfoLipido>(info, i => i.image = Art("info_lipido"));
				Add<InfoProteina>(info, i => i.image = Art("info_proteina"));
				Add<InfoRibosoma>(info, i => i.image = Art("info_ribosoma"));
				Add<InfoHDeCarbono>(info, i => i.image = Art("info_hdecarbono"));
				Add<MoleculeInfoGUIH>(Obj("GUIMoleculeInfo", GameObject.Find("GUIOnGamePlay")), m => m.imgMol = Arts("info_molecule_", 3));
			}

			// The gatherers' skill: drop what they carry (shown while only gatherers are selected), with its tooltip.
			private static void GatherersSkill()
			{
				// The project's Script Execution Order: the button reads the selection before the info label's controller clears it for
				// the click that presses it.
				Engine.executionOrder[typeof(SkillBtnNBGatherer_DeleteCharge)] = -100;
				GameObject skill = Obj("GUISkillNBGatherer", GameObject.Find("GUIOnGamePlay"));
				Add<SkillBtnNBGatherer_DeleteCharge>(skill, b => b.buttonStyle = new GUIStyle { normal = { background = Art("skill_deletecharge") } });
				Add<SkillBtnNBGatherer_DeleteCharge_info>(skill);
			}
		}
	}
}
