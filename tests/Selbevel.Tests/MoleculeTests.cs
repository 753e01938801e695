using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

using static Selbevel.Tests.Game;

namespace Selbevel.Tests
{
	// What the gatherers and constructors do: glucose into ATP at a sick mitochondrion, ATP to the command center, a
	// gatherer's charge dropped, molecules to a damaged organelle's hole, the organelle repaired, a damaged nanobot rescued.
	public class MoleculeTests
	{
		// A mission from the menus with its script's events recorded once its nanobots are out; the mouse stays mid-screen (at an
		// edge it turns the camera) and the game runs ten times faster with the debug key (keypad +), as a tester plays it.
		private static Game Play(int level, List<string> events, string logic = null)
		{
			// Without a logic nothing is prepared and the level keeps its own script.
			Game game = new Game(prepare: logic == null ? null : LevelScript(level, logic));
			game.ToLevel(level, 0);
			game.Run("mouse 512 384");
			LogicLevel script = null;
			// The script counts as running only once its dLOGIC_GAME has a handler; up to 300
			// single frames are given for that, so the events recorded are those of the running
			// mission.
			for (int i = 0; i < 300 && script == null; i++)
			{
				game.Run("frames 1");
				GameObject go = GameObject.Find("LogicLevelGO");
				script = go != null && go.GetComponent<LogicLevel>().dLOGIC_GAME != null ? go.GetComponent<LogicLevel>() : null;
			}
			// Events the script heard before this line, such as its start, are not in the list.
			script.dLOGIC_GAME += e => events.Add(e);
			game.Run("frames 100");
			// i runs from 1 to 9: nine presses of the key.
			for (int i = 1; i < 10; i++) game.Run("key KeypadPlus");
			return game;
		}

		// Where a point of the cell is on the screen (top-left origin, as the Player's commands take it).
		private static string At(Vector3 world)
		{
			// Unity's screen points have their origin at the bottom left, so the y is turned over
			// against the screen's height. At a height of 768, a point 100 up the screen becomes
			// 668.
			Vector3 s = Camera.main.WorldToScreenPoint(world);
			// Whole pixels, formatted with the invariant culture so the Player reads the numbers
			// the same under any locale.
			return string.Format(CultureInfo.InvariantCulture, "{0:0} {1:0}", s.x, Screen.height - s.y);
		}

		// The mouse goes there first: the HUD tells the selection whether the mouse is on it a frame or two late.
		private static void Click(Game game, string button, GameObject target)
		{
			// Both points are worked out before any frame runs, so a target that moves during the
			// two frames is clicked where it was.
			game.Run("mouse " + At(target.transform.position), "frames 2", button + " " + At(target.transform.position));
		}

		private static bool Until(Game game, Func<bool> done, int frames = 1500)
		{
			// The condition is checked every ten frames, so the limit counts frames, not checks:
			// 20 allows two steps. The caller asserts the result.
			for (int i = 0; i < frames && !done(); i += 10) game.Run("frames 10");
			return done();
		}

		private static GameObject[] Units(int family)
		{
			// Family 2 is the gatherers (setnanobot type 1 makes them) and 3 the hunters. A
			// damaged nanobot carries another tag and is left out until it is rescued.
			return GameObject.FindGameObjectsWithTag("nanobotTag").Where(n => n.GetComponent<NBProperties>().nanofamilyIndex == family).ToArray();
		}

		// The number the HUD shows on the create-gatherer button: the gatherers the player has.
		private static string GatherersShown()
		{
			// Contains also matches the button's grey and blinking forms, so the first of them
			// drawn is taken. First throws when none is drawn.
			GUIItem button = GUI.drawn.First(i => i.text.Contains("btn_nb_gatherer"));
			// The count is the label whose top-left corner lies inside the button.
			return GUI.drawn.First(i => i.kind == "Label" && button.rect.Contains(new Vector2(i.rect.x, i.rect.y))).text;
		}

		// A left click on a nanobot selects it alone; the one selected is the one the player sees on top there.
		private static GameObject SelectOne(Game game, int family)
		{
			Click(game, "click", Units(family)[0]);
			// Single fails unless exactly one nanobot ends up selected, whichever one the click
			// reached.
			return Units(family).Single(n => n.GetComponent<NBSelection>().nanoBotSelected);
		}

		// The selected gatherer fetches a molecule of the group (a trip may bring nothing: it took the group's collider, one
		// child in seven) and takes it to the damaged organelle's hole.
		private static void Fetch(Game game, List<string> events, GameObject gatherer, string groupTag, GameObject organelle)
		{
			// At most five trips; if all five come back empty, the assert below fails.
			for (int trip = 0; trip < 5 && Charge(gatherer) == null; trip++)
			{
				// The count is taken before the click, so the wait sees this trip's pick even
				// after earlier ones.
				int picked = events.Count(e => e == "recogimolecula");
				// The group is looked up again on every trip.
				Click(game, "rclick", GameObject.FindGameObjectWithTag(groupTag));
				Assert.True(Until(game, () => events.Count(e => e == "recogimolecula") > picked));
			}
			Assert.True(Charge(gatherer) != null);
			Click(game, "rclick", organelle);
			// The charge is gone once it is left at the hole.
			Assert.True(Until(game, () => Charge(gatherer) == null));
		}

		private static GameObject Charge(GameObject gatherer)
		{
			return gatherer.GetComponent<NBSomeCharge>().someCharge;
		}

		// One gatherer picks glucose and takes it to the sick mitochondrion (setsickmitocondria); with a glucose in it the
		// mitochondrion makes an ATP group of ten ATP, heals the cell and shows half its energy in the energy visor (its level
		// flickering toward the next).
		[Fact]
		public void AGathererTakesGlucoseToTheSickMitochondrionWhichMakesATP()
		{
			List<string> events = new List<string>();
			using (Game game = Play(3, events))
			{
				Assert.Contains("[arrow3d_normal]", game.Screen());
				GameObject glucose = GameObject.FindGameObjectWithTag("glucosaGroupTag");
				GameObject mito = GameObject.Find("mitocondria_p_02");
				GameObject gatherer = SelectOne(game, 2);
				Click(game, "rclick", glucose);
				Assert.True(Until(game, () => events.Contains("recogiglucosa")));
				Assert.Equal("Glucosa_GO(Clone)", Charge(gatherer).name);
				Assert.Equal(40, glucose.GetComponentsInChildren<Transform>().Count(t => t.tag == "glucosaTag"));
				Assert.True(game.Shows("Glucosa recogida"), game.Screen());

				Click(game, "rclick", mito);
				Assert.True(Until(game, () => GameObject.FindGameObjectWithTag("atpGroupTag") != null));
				GameObject atpGroup = GameObject.FindGameObjectWithTag("atpGroupTag");
				Assert.Equal(GameObject.Find("ATPsGO").transform, atpGroup.transform.parent);
				Assert.Equal(10, atpGroup.GetComponentsInChildren<Transform>().Count(t => t.tag == "atpTag"));
				Assert.Contains("englicolisis", events);
				Assert.True(Charge(gatherer) == null);
				Assert.Equal(800, GameObject.Find("HealthGO").GetComponent<HealthProperties>().healthCurrentPoints);

				game.Run("click btn_visor_energy", "frames 2");
				Material[] levels = GameObject.Find("VisorControlGO").GetComponent<VisorControl>().EnergyLevels;
				Assert.Same(levels[3], mito.GetComponent<VisorSwitchMaterial>().energy);
				// The mitochondrion's renderer flickers between levels 3 and 6, so either may be
				// on at this frame.
				Assert.Contains(GameObject.Find("mitocondria_02").renderer.material, new[] { levels[3], levels[6] });
				GUIItem frame = GUI.drawn.Single(i => i.text == "[eBarStatic]");
				GUIItem bar = GUI.drawn.Single(i => i.text == "[eBar]");
				// Half the energy: the bar is the frame's width less 2, halved. A frame 202 wide
				// gives a bar of 100.
				Assert.Equal((frame.rect.width - 2f) / 2f, bar.rect.width, 2);
			}
		}

		// The mitochondrion's rules: each glucose makes ten ATP that heal the cell by their cost each (10), never past its
		// maximum; the second glucose repairs it, and a repaired mitochondrion takes no more: the gatherers keep their glucose.
		[Fact]
		public void ASickMitochondrionTakesTwoGlucosesEachHealingTheCellUpToItsMaximum()
		{
			List<string> events = new List<string>();
			// The cell starts at 850 of 1000, so one glucose's 100 points fit and the second's
			// would pass the maximum. Two gatherers come out at the command center.
			string logic = Logic("setsickmitocondria", "startlevel", "sick", "<mitocondriaid>2</mitocondriaid>")
				+ Logic("setcellhealth", "startlevel", "weak", "<maxhealth>1000</maxhealth><currenthealth>850</currenthealth>")
				+ Logic("setnanobot", "startlevel", "out", "<type>1</type><position>0</position><quantity>2</quantity><averiated>false</averiated>")
				+ Logic("setcommandcenter", "startlevel", "cc", "<position>0</position><maxhealth>300</maxhealth><currenthealth>30</currenthealth>");
			using (Game game = Play(3, events, logic))
			{
				HealthProperties health = GameObject.Find("HealthGO").GetComponent<HealthProperties>();
				TransformGlucosaToATP mito = GameObject.Find("mitocondria_p_02").GetComponent<TransformGlucosaToATP>();
				GameObject glucose = GameObject.FindGameObjectWithTag("glucosaGroupTag");
				GameObject gatherer = SelectOne(game, 2);
				Action trip = () =>
				{
					Click(game, "rclick", glucose);
					Assert.True(Until(game, () => Charge(gatherer) != null));
					Click(game, "rclick", mito.gameObject);
					// The trip ends near the mitochondrion (within 10), not when the charge is
					// dropped, so the third trip can show a glucose being kept.
					Assert.True(Until(game, () => Vector3.Distance(gatherer.transform.position, mito.transform.position) < 10f));
				};
				trip();
				// 850 + 10 ATP × 10 = 950.
				Assert.True(Until(game, () => events.Contains("englicolisis") && health.healthCurrentPoints == 950));
				trip();
				Assert.True(Until(game, () => events.Contains("mitocondriarepaired")));
				// 950 + 100 would be 1050, but the cell stops at its maximum of 1000.
				Assert.Equal(1000, health.healthCurrentPoints);
				// Both glucoses' ATP, 2 × 10, are in the one group.
				Assert.Equal(20, GameObject.FindGameObjectWithTag("atpGroupTag").GetComponentsInChildren<Transform>().Count(t => t.tag == "atpTag"));
				Assert.False(mito.enabled);
				trip();
				game.Run("frames 50");
				// The refused glucose stays with the gatherer, and none reaches the
				// mitochondrion's glucosas.
				Assert.True(Charge(gatherer) != null);
				Assert.Equal(0, mito.transform.Find("glucosas").childCount);
				Assert.Equal(2, events.Count(e => e == "englicolisis"));
			}
		}

		// Gatherers sent to an ATP group each pick an ATP from the cell's store and carry it to the command center, which gains
		// its cost (10) for each, up to its maximum; with that energy the center can make a hunter again.
		[Fact]
		public void GatherersCarryATPToTheCommandCenterUpToItsMaximum()
		{
			List<string> events = new List<string>();
			// The center starts at 25 of 50. The whole HUD is on so the hunter button's state can
			// be read.
			string logic = Logic("setsickmitocondria", "startlevel", "sick", "<mitocondriaid>2</mitocondriaid>")
				+ Logic("guicontrol", "startlevel", "hud", "<celllabel>true</celllabel><cellhealth>true</cellhealth><cclabel>true</cclabel><cccamera>true</cccamera><cccreategatherer>true</cccreategatherer><cccreatehunter>true</cccreatehunter><cccreateconstructor>true</cccreateconstructor><ccrecycle>true</ccrecycle><cchealth>true</cchealth><visornormal>true</visornormal><visorenergy>true</visorenergy><visormolecule>true</visormolecule><cameraborder>true</cameraborder><camerabtns>true</camerabtns><timer>true</timer><infolabelrect>true</infolabelrect><infolabeldefault>true</infolabeldefault>")
				+ Logic("setnanobot", "startlevel", "out", "<type>1</type><position>0</position><quantity>2</quantity><averiated>false</averiated>")
				+ Logic("setcommandcenter", "startlevel", "cc", "<position>0</position><maxhealth>50</maxhealth><currenthealth>25</currenthealth>");
			using (Game game = Play(3, events, logic))
			{
				CCProperties cc = GameObject.Find("CommandCenter").GetComponent<CCProperties>();
				HealthProperties cell = GameObject.Find("HealthGO").GetComponent<HealthProperties>();
				int store = cell.aTPCurrentPoints;
				// Key 1 selects both gatherers, so every order below goes to the pair.
				game.Run("key Alpha1");
				Click(game, "rclick", GameObject.FindGameObjectWithTag("glucosaGroupTag"));
				Assert.True(Until(game, () => Units(2).All(g => Charge(g) != null)));
				Click(game, "rclick", GameObject.Find("mitocondria_p_02"));
				Assert.True(Until(game, () => Units(2).All(g => Charge(g) == null) && GameObject.FindGameObjectWithTag("atpGroupTag") != null));
				// 25 ATP is under a hunter's 40, so its button is grey.
				Assert.Contains("[btn_nb_hunter_off]", game.Screen());

				for (int round = 1; round <= 2; round++)
				{
					Click(game, "rclick", GameObject.FindGameObjectWithTag("atpGroupTag"));
					Assert.True(Until(game, () => Units(2).All(g => Charge(g) != null && Charge(g).name == "ATP_GO(Clone)")));
					Assert.Equal(2 * round, events.Count(e => e == "recogiatp"));
					// Each round takes two ATP of 10 each from the cell's store: 20 per round.
					Assert.Equal(store - 20 * round, cell.aTPCurrentPoints);
					Click(game, "rclick", GameObject.Find("commandcenter_collider"));
					Assert.True(Until(game, () => events.Count(e => e == "ccreceiveatp") == 2 * round));
					// A limit of 20 frames means two checks at most, so both gatherers must have
					// dropped their ATP right after the center received it.
					Assert.True(Until(game, () => Units(2).All(g => Charge(g) == null), 20));
					// Round 1: 25 + 2 × 10 = 45. Round 2: 45 + 20 = 65, held at the maximum of 50.
					Assert.Equal(round == 1 ? 45 : 50, cc.aTPCurrentPoints);
					// At 45 the center can pay a hunter's 40. The frame's output and the screen
					// are searched together.
					if (round == 1) Assert.Contains("[btn_nb_hunter]", game.Run("frames 1") + game.Screen());
				}
			}
		}

		// The gatherers' skill button shows while only gatherers are selected, tells what it does under the mouse, and drops
		// what they carry.
		[Fact]
		public void TheGatherersSkillButtonDropsWhatTheyCarry()
		{
			List<string> events = new List<string>();
			using (Game game = Play(3, events))
			{
				// With nothing selected the button is not drawn.
				Assert.DoesNotContain("[skill_deletecharge]", game.Screen());
				game.Run("key Alpha1");
				Click(game, "rclick", GameObject.FindGameObjectWithTag("glucosaGroupTag"));
				Assert.True(Until(game, () => Units(2).All(g => Charge(g) != null)));
				Assert.True(Until(game, () => game.Shows("skill_deletecharge")), game.Screen());
				GUIItem button = GUI.drawn.Single(i => i.text == "[skill_deletecharge]");
				game.Run(string.Format(CultureInfo.InvariantCulture, "mouse {0} {1}", button.rect.center.x, button.rect.center.y), "frames 2");
				Assert.True(game.Shows("Suelta la carga"), game.Screen());
				game.Run("click skill_deletecharge", "frames 2");
				Assert.All(Units(2), g =>
				{
					Assert.True(Charge(g) == null);
					// The charge and the gatherer's glucose flag are both cleared, and the glucose
					// is no longer its child.
					Assert.False(g.GetComponent<NBToCollectGlucosa>().withGlucosa);
					Assert.Null(g.transform.Find("Glucosa_GO(Clone)"));
				});
			}
		}

		// In the molecule visor a gatherer picks a lipid and takes it to the damaged reticulum's hole (setdamagedrer): the lipid
		// goes to the lipids' slot marked right; a second lipid is one the organelle no longer needs, lost and marked wrong.
		[Fact]
		public void InTheMoleculeVisorAGathererTakesMoleculesToADamagedOrganellesHole()
		{
			List<string> events = new List<string>();
			using (Game game = Play(4, events))
			{
				GameObject lipids = GameObject.FindGameObjectWithTag("lipidoGroupTag");
				GameObject organelle = GameObject.FindGameObjectWithTag("organelleDamagedTag");
				Transform slots = organelle.transform.Find("molecules_to_repair");
				game.Run("key Alpha1");
				// In the normal visor the right click does not reach the molecules: 100 frames
				// pass with no pick.
				Click(game, "rclick", lipids);
				game.Run("frames 100");
				Assert.DoesNotContain("recogimolecula", events);

				// The visor's button keeps the gatherers selected; a click on the cell away from them lets them go.
				game.Run("click btn_visor_molecules", "click 900 150");
				GameObject gatherer = SelectOne(game, 2);
				Fetch(game, events, gatherer, "lipidoGroupTag", organelle);
				Assert.True(Until(game, () => slots.Find("lipido_to_repair").childCount == 1));
				Transform lipid = slots.Find("lipido_to_repair").GetChild(0);
				Assert.Equal("lipidoTag", lipid.tag);
				Assert.True(lipid.GetComponent<MoleculeCheckOnOrg>().ok);
				// The needed-molecule event is heard once, for this lipid only.
				Assert.Equal(new[] { "conmoleculanecesaria" }, events.Where(e => e == "conmoleculanecesaria"));

				Fetch(game, events, gatherer, "lipidoGroupTag", organelle);
				Assert.True(Until(game, () => slots.Find("molecule_lossed").childCount == 1));
				Assert.False(slots.Find("molecule_lossed").GetChild(0).GetComponent<MoleculeCheckOnOrg>().ok);
				// The lost lipid raises no second needed-molecule event.
				Assert.Equal(1, events.Count(e => e == "conmoleculanecesaria"));
				// Zoomed in a step, both the right and the wrong marks are drawn.
				game.Run("wheel 1", "frames 2");
				Assert.Contains("[macroOk]", game.Screen());
				Assert.Contains("[macroFail]", game.Screen());
			}
		}

		// With a lipid and a protein at its hole, a constructor sent there restores the lipid layer first, the organelle still
		// damaged; then the protein: the damaged organelle gives way to the healthy one, the level hears "agujeroreparado" and
		// the mission is won.
		[Fact]
		public void AConstructorAtTheHoleRestoresItsLayersAndTheOrganelleIsRepaired()
		{
			List<string> events = new List<string>();
			using (Game game = Play(4, events))
			{
				GameObject organelle = GameObject.FindGameObjectWithTag("organelleDamagedTag");
				OrganelleHealthBicapa health = organelle.GetComponent<OrganelleHealthBicapa>();
				Material lipidLayer = organelle.transform.Find("capa_lip").GetComponent<VisorSwitchMaterial>().molecular;
				game.Run("click btn_visor_molecules");
				GameObject gatherer = SelectOne(game, 2);
				Fetch(game, events, gatherer, "lipidoGroupTag", organelle);
				Fetch(game, events, gatherer, "proteinaGroupTag", organelle);
				// slotsfull comes once both slots, lipid and protein, hold their molecule.
				Assert.True(Until(game, () => events.Contains("slotsfull")));
				Click(game, "rclick", GameObject.Find("commandcenter_collider"));

				// Key 3 selects the constructors.
				game.Run("key Alpha3");
				Click(game, "rclick", organelle);
				Assert.True(Until(game, () => health.materia_lip_Restored == 1));
				game.Run("frames 2");
				// A cutoff of 0 shows the lipid layer whole.
				Assert.Equal(0f, lipidLayer.GetFloat("_Cutoff"));
				Assert.False(health.restored);
				// The healthy organelle's mesh stays hidden while the damaged one remains.
				Assert.False(GameObject.Find("rugoso1_03").renderer.enabled);
				// The layer's points are given once: with the cell weakened, a change of visor does not give them again.
				HealthProperties cell = GameObject.Find("HealthGO").GetComponent<HealthProperties>();
				cell.healthCurrentPoints = 500;
				game.Run("click btn_visor_energy", "frames 2", "click btn_visor_molecules", "frames 2");
				// Up to 10 below 500 is allowed; anything above 500 would mean the layer's points
				// were given again.
				Assert.InRange(cell.healthCurrentPoints, 490, 500);
				Assert.True(Until(game, () => events.Contains("agujeroreparado")));
				Assert.Null(GameObject.FindGameObjectWithTag("organelleDamagedTag"));
				Assert.True(GameObject.Find("rugoso1_03").renderer.enabled);
				Assert.True(Until(game, () => game.Shows("MISIÓN CUMPLIDA"), 200), game.Screen());
			}
		}

		// A damaged gatherer (setnanobot averiated) counts for nothing until a nanobot comes near it; then it is repaired, joins
		// the player's gatherers and the level hears its output_onrepair.
		[Fact]
		public void ANanobotBroughtNearADamagedOneRepairsIt()
		{
			List<string> events = new List<string>();
			using (Game game = Play(3, events))
			{
				GameObject damaged = GameObject.FindGameObjectWithTag("nanobotAveriatedTag");
				Assert.NotNull(damaged.transform.Find("smoke_prefab(Clone)"));
				// The HUD counts 2, so the damaged gatherer is not one of them.
				Assert.Equal("\"2\"", GatherersShown());
				game.Run("key Alpha1");
				// Key 1 passes over it as well.
				Assert.False(damaged.GetComponent<NBSelection>().nanoBotSelected);
				Click(game, "rclick", damaged);
				Assert.True(Until(game, () => events.Contains("nbrescued")));
				Assert.Equal("nanobotTag", damaged.tag);
				// Once rescued it takes the tag and layer every nanobot has, so selection and
				// Units find it.
				Assert.Equal(LayerMask.NameToLayer("Nanobots"), damaged.layer);
				Assert.Null(damaged.transform.Find("smoke_prefab(Clone)"));
				Assert.Null(damaged.transform.Find("halo(Clone)"));
				Assert.Equal(3, Units(2).Length);
				// The HUD's count follows a frame later.
				game.Run("frames 2");
				Assert.Equal("\"3\"", GatherersShown());
			}
		}

		// Mission 3's script: the mission is won once the mitochondrion is repaired, three ATP have reached the command center
		// and the damaged gatherer is rescued; the ATP left is cleared first (destroyallatp).
		[Fact]
		public void MissionThreeIsWonWithTheMitochondrionRepairedThreeATPDeliveredAndTheGathererRescued()
		{
			List<string> events = new List<string>();
			using (Game game = Play(3, events))
			{
				game.Run("key Alpha1");
				Click(game, "rclick", GameObject.FindGameObjectWithTag("glucosaGroupTag"));
				Assert.True(Until(game, () => Units(2).All(g => Charge(g) != null)));
				Click(game, "rclick", GameObject.Find("mitocondria_p_02"));
				Assert.True(Until(game, () => events.Contains("mitocondriarepaired")));
				for (int round = 0; round < 2; round++)
				{
					Click(game, "rclick", GameObject.FindGameObjectWithTag("atpGroupTag"));
					Assert.True(Until(game, () => Units(2).All(g => Charge(g) != null)));
					Click(game, "rclick", GameObject.Find("commandcenter_collider"));
					Assert.True(Until(game, () => Units(2).All(g => Charge(g) == null)));
					// Two gatherers deliver per round: two ATP after round 0 and four after round
					// 1, past the three asked for. Only then is atpdelivered heard.
					Assert.Equal(round == 1, events.Contains("atpdelivered"));
				}
				// The gatherer is not yet rescued, so the other two conditions are not enough.
				Assert.DoesNotContain("lvl03done", events);
				Assert.NotNull(GameObject.FindGameObjectWithTag("atpGroupTag"));
				Click(game, "rclick", GameObject.FindGameObjectWithTag("nanobotAveriatedTag"));
				Assert.True(Until(game, () => events.Contains("lvl03done")));
				// destroyallatp takes effect a frame after lvl03done.
				game.Run("frames 1");
				Assert.Null(GameObject.FindGameObjectWithTag("atpGroupTag"));
				Assert.True(Until(game, () => game.Shows("MISIÓN CUMPLIDA"), 200), game.Screen());
			}
		}
	}
}
