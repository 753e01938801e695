/*
 * Plays fight levels built from level scripts. Fight joins a fixed setup (command center, camera,
 * mouse and HUD) with each test's Logic entries, passes the script to the game as it is prepared,
 * enters the level and subscribes to the LogicLevel's dLOGIC_GAME delegate, so later script events
 * land in the test's list. The tests then step frames, often with Until, and read tagged objects,
 * their components and the HUD draw calls that Screen reports. OnScreen and UseSkill turn world
 * positions and HUD buttons into the Player's mouse commands.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

using static Selbevel.Tests.Game;

namespace Selbevel.Tests
{
	// The viruses and bacteria: their waves and attacks on the cell, the hunters' fight and skills, the lysosome and
	// the sandbox buttons, played through a level's own script as the Player runs it.
	public class EnemyTests
	{
		/// <summary>
		/// Left open after quantity, so callers append the count and the closing tag.
		/// </summary>
		private const string Hunters = "<type>2</type><position>0</position><averiated>false</averiated><quantity>";
		/// <summary>
		/// Settings for the level's guicontrol logic: the cell and command-center labels and
		/// health, the visors and the info label are on; camera, creation buttons, recycling and
		/// timer are off.
		/// </summary>
		private const string Hud = "<celllabel>true</celllabel><cellhealth>true</cellhealth><cclabel>true</cclabel><cccamera>false</cccamera>"
			+ "<cccreategatherer>false</cccreategatherer><cccreatehunter>false</cccreatehunter><cccreateconstructor>false</cccreateconstructor>"
			+ "<ccrecycle>false</ccrecycle><cchealth>true</cchealth><visornormal>true</visornormal><visorenergy>true</visorenergy><visormolecule>true</visormolecule>"
			+ "<cameraborder>false</cameraborder><camerabtns>false</camerabtns><timer>false</timer><infolabelrect>true</infolabelrect><infolabeldefault>true</infolabeldefault>";

		private static string Virus(int way, int quantity, float delay, float duration, int life)
		{
			// Minimum and maximum appearance delays get the same value, so each virus's delay is
			// fixed.
			return Logic("setvirus", "startlevel", "wave", "<waynum>" + way + "</waynum><quantity>" + quantity + "</quantity><mindelayappear>" + delay
				+ "</mindelayappear><maxdelayappear>" + delay + "</maxdelayappear><pathduration>" + duration + "</pathduration><lifepoints>" + life + "</lifepoints>");
		}

		// A bacterium flying its loop inside the cell (or first coming in, in its ball); a long loop keeps it nearly still.
		private static string Bacterium(int way, int life, float loop = 10000f, bool outOfCell = false)
		{
			// bool.ToString would give "True", so the flag is written lowercase by hand.
			return Logic("setbacteria", "startlevel", "bacteria", "<outofcell>" + (outOfCell ? "true" : "false") + "</outofcell><wayloopnum>" + way + "</wayloopnum><loopduration>" + loop
				+ "</loopduration><lifepoints>" + life + "</lifepoints>");
		}

		// A fight level whose script places the command center, turns the camera, mouse and HUD on and runs the given logics,
		// started from the menus; the events of the level's script are recorded.
		private static Game Fight(List<string> events, int level, params string[] logics)
		{
			// The command center starts at 150 of 300 health with the camera placed 90 from it;
			// guicontrol's event is named guion, which some tests chain timers on.
			string setup = Logic("setcommandcenter", "startlevel", "cc", "<position>0</position><maxhealth>300</maxhealth><currenthealth>150</currenthealth>")
				+ Logic("setinitcamera", "startlevel", "camplaced", "<distancetocc>90</distancetocc>") + Logic("setcamera", "startlevel", "camon", "<enable>true</enable>")
				+ Logic("mousecontrol", "startlevel", "mouseon", "<enable>true</enable>") + Logic("guicontrol", "startlevel", "guion", Hud);
			// The script goes in through prepare, before the game loads it.
			Game game = new Game(prepare: LevelScript(level, setup, string.Concat(logics)));
			game.ToLevel(level, 0);
			// The script is polled for up to 300 frames; if it never appears, the next line's
			// Script() is null and throws.
			for (int i = 0; i < 300 && Script() == null; i++) game.Run("frames 1");
			// Only events raised after this subscription reach the list.
			Script().dLOGIC_GAME += e => events.Add(e);
			return game;
		}

		private static LogicLevel Script()
		{
			GameObject go = GameObject.Find("LogicLevelGO");
			LogicLevel logic = go != null ? go.GetComponent<LogicLevel>() : null;
			// The script counts only once its dLOGIC_GAME delegate has a subscriber.
			return logic != null && logic.dLOGIC_GAME != null ? logic : null;
		}

		private static GameObject[] BadGuys() { return GameObject.FindGameObjectsWithTag("badGuyTag"); }
		private static GameObject[] Nanobots() { return GameObject.FindGameObjectsWithTag("nanobotTag"); }
		private static int Life(GameObject badGuy) { return badGuy.GetComponent<BGProperties>().lifePoints; }
		private static HealthProperties Health() { return GameObject.Find("HealthGO").GetComponent<HealthProperties>(); }

		// Frames until the condition holds (or the limit).
		private static void Until(Game game, System.Func<bool> done, int frames)
		{
			// The condition is checked every 10 frames, so the wait overshoots by up to 9 frames,
			// and the limit rounds up to tens; it never fails, so callers assert afterwards.
			for (int i = 0; i < frames && !done(); i += 10) game.Run("frames 10");
		}

		// Where the player sees a point of the world: the GUI's coordinates the Player's mouse commands take.
		private static string OnScreen(Vector3 world)
		{
			Vector3 p = Camera.main.WorldToScreenPoint(world);
			// Screen y counts from the bottom while the GUI counts from the top, hence the flip;
			// both values are truncated to whole pixels.
			return ((int)p.x) + " " + ((int)(Screen.height - p.y));
		}

		// Key 2 selects the hunters; the mouse rests on the skill button for two frames (the HUD notes it), then clicks it.
		private static void UseSkill(Game game, string button)
		{
			game.Run("key Alpha2", "mouse " + button, "frames 2", "click " + button, "frames 1");
		}

		/// <summary>
		/// The antiviral point (262, 712) falls inside the button rect (243, 693, 38, 38), which
		/// spans 243 to 281 and 693 to 731.
		/// </summary>
		private const string AntiviralButton = "262 712", AntibioticButton = "217 712";

		[Fact]
		public void AWaveOfVirusesComesInMultipliesAtTheCoreAndTakesTheHealthTheHudShows()
		{
			List<string> events = new List<string>();
			// A timer half a second after guion raises hudready, which shows health bar 2; one
			// virus comes on way 1 with a 1-second delay, a 5-second path and 30 life.
			using (Game game = Fight(events, 5, Logic("timer", "guion", "hudready", "<time>0.5</time>"), Logic("sethealthbar", "hudready", "bar", "<type>2</type>"),
				Virus(1, 1, 1f, 5f, 30)))
			{
				game.Run("frames 60");
				GameObject virus = Assert.Single(BadGuys());
				// Each virus sits under the container numbered for its way.
				Assert.Equal(GameObject.Find("Viruses_1").transform, virus.transform.parent);
				// Outside the membrane it can be neither selected nor clicked; inside the cell it is a bad guy again.
				Assert.True(virus.transform.position.magnitude > 45f);
				// Layer 0 and disabled selection keep it out of reach.
				Assert.Equal(0, virus.layer);
				Assert.False(virus.GetComponent<BGSelection>().enabled);
				Assert.Equal(30, Life(virus));
				Assert.Contains("DrawTexture [missionBar2] (610, 618, 178, 11)", game.Screen());

				Until(game, () => virus.transform.position.magnitude < 40f, 600);
				// 110 frames after passing within 40 units it is on the BadGuys layer and
				// selectable.
				game.Run("frames 110");
				Assert.Equal(LayerMask.NameToLayer("BadGuys"), virus.layer);
				Assert.True(virus.GetComponent<BGSelection>().enabled);
				Until(game, () => BadGuys().Length > 1, 1000);
				Assert.Equal(2, BadGuys().Length);
				Assert.True(virus.transform.position.magnitude < 20f);
				// The copy made at the core is not added to the wave's total.
				Assert.Equal(1, GameObject.Find("VirusesGO").GetComponent<OleadasVirusControll>().virusesTotalCurrentOleada);
				game.Run("frames 5");
				// The 15 taken at the core shows in both cell health and DNA integrity.
				Assert.Equal(985, Health().healthCurrentPoints);
				Assert.Equal(985, Health().adnIntegrityCurrentPoints);
				Assert.Contains("DrawTexture [missionBar2] (610, 618, 174.4, 11)", game.Screen());

				// Both leave the core by the way out; the original attacked once, its copy not at all.
				game.Run("frames 400");
				Assert.All(BadGuys(), v => Assert.True(v.GetComponent<VIRMultiply>().onOutsideWay));
				Assert.Equal(985, Health().healthCurrentPoints);
			}
		}

		// Mission 7's three bars, each named for what it shows: the reticulum, the toxin resistance, the DNA.
		[Fact]
		public void MissionSevensBarsCarryTheirOwnNames()
		{
			List<string> events = new List<string>();
			using (Game game = Fight(events, 7, Logic("timer", "guion", "hudready", "<time>0.5</time>"), Logic("sethealthbar", "hudready", "bar", "<type>7</type>")))
			{
				// The integrities are set directly so the bars show fixed fractions.
				Health().reticuleIntegrityCurrentPoints = 500;
				Health().adnIntegrityCurrentPoints = 250;
				game.Run("frames 60");
				string screen = game.Screen();
				// 89 is half of the 178 width, and the DNA bar's 44.5 is half again, following 500
				// then 250; each label sits one pixel above its bar.
				Assert.Contains("DrawTexture [missionBar7a] (610, 600, 89, 11)", screen);
				Assert.Contains("Label \"INTEGRIDAD DEL RETÍCULO\" (610, 599, 178, 11)", screen);
				Assert.Contains("Label \"RESISTENCIA A TOXINAS\" (610, 617, 178, 11)", screen);
				Assert.Contains("DrawTexture [missionBar7c] (610, 636, 44.5, 11)", screen);
				Assert.Contains("Label \"INTEGRIDAD DEL ADN\" (610, 635, 178, 11)", screen);
			}
		}

		[Fact]
		public void EachVirusThatReachesTheCoreTakes15AndTheLastHealthFailsTheMission()
		{
			List<string> events = new List<string>();
			// The cell starts at 30 health; two viruses on way 2 each take 15, so the second
			// empties it and missionfail raises nohealth.
			using (Game game = Fight(events, 5, Logic("setcellhealth", "startlevel", "health", "<maxhealth>1000</maxhealth><currenthealth>30</currenthealth>"),
				Logic("missionfail", "startlevel", "lost", "<timedelay>1</timedelay><output_failhealth>nohealth</output_failhealth><output_failnb>nonanobots</output_failnb>"),
				Virus(2, 2, 0.5f, 5f, 30)))
			{
				Until(game, () => Health().healthCurrentPoints < 30, 1000);
				Assert.Equal(15, Health().healthCurrentPoints);
				// One virus has struck, so health is 15 and nohealth is not yet raised.
				Assert.DoesNotContain("nohealth", events);
				Until(game, () => events.Contains("nohealth"), 300);
				Assert.Equal(0, Health().healthCurrentPoints);
				game.Run("frames 60");
				// Sixty frames later the fail screen is enabled; no nanobot event is raised.
				Assert.True(GameObject.Find("MissionFail").GetComponent<MissionFail>().enabled);
				Assert.DoesNotContain("nonanobots", events);
			}
		}

		[Fact]
		public void ABacteriumInTheCellDrainsItsHealthAndToxinResistanceAndTheOrganellesAround()
		{
			List<string> events = new List<string>();
			using (Game game = Fight(events, 5, Bacterium(1, 100)))
			{
				// The bacterium's default 10000-second loop keeps it in place, attacking from the
				// start.
				game.Run("frames 30");
				GameObject bacterium = Assert.Single(BadGuys());
				Assert.True(bacterium.GetComponent<BACAttackCell>().imAttackNow);
				OrganelleLife golgi = GameObject.Find("golgi_01").GetComponent<OrganelleLife>();
				OrganelleLife nucleus = GameObject.Find("nucleo_p_01").GetComponent<OrganelleLife>();
				int health = Health().healthCurrentPoints, toxins = Health().toxinaResistenceCurrentPoints, golgiLife = golgi.lifePoint;
				game.Run("frames 250");
				// Over 250 frames (5 seconds at the harness's 50 fps) health falls by 12 to 18,
				// and toxin resistance by the same amount.
				Assert.InRange(health - Health().healthCurrentPoints, 12, 18);
				Assert.Equal(health - Health().healthCurrentPoints, toxins - Health().toxinaResistenceCurrentPoints);
				Assert.InRange(golgiLife - golgi.lifePoint, 4, 6);
				// Golgi and nucleus end with equal life.
				Assert.Equal(golgi.lifePoint, nucleus.lifePoint);
			}
		}

		[Fact]
		public void FourBacteriaOrMoreDrainTheCellTwiceAsFast()
		{
			List<string> events = new List<string>();
			using (Game game = Fight(events, 5, Bacterium(1, 100), Bacterium(2, 100), Bacterium(3, 100), Bacterium(4, 100)))
			{
				game.Run("frames 80");
				Assert.Equal(4, BadGuys().Length);
				int health = Health().healthCurrentPoints;
				game.Run("frames 250");
				// 24 to 36 is twice the single bacterium's 12 to 18 over the same 250 frames.
				Assert.InRange(health - Health().healthCurrentPoints, 24, 36);
			}
		}

		[Fact]
		public void HuntersShootAVirusThatComesNearAndItsDeathIsCountedAndHeard()
		{
			List<string> events = new List<string>();
			// Three hunters wait at position 0; a virus on way 6 with 30 life passes near;
			// qcounter raises virusesgone after one viruskilled.
			using (Game game = Fight(events, 5, Logic("setnanobot", "startlevel", "hunters", Hunters + "3</quantity>"), Virus(6, 1, 1f, 15f, 30),
				Logic("qcounter", "startlevel", "virusesgone", "<input_onevent>viruskilled</input_onevent><output_oneventcount>virusdown</output_oneventcount><numtocount>1</numtocount>")))
			{
				Until(game, () => Nanobots().Any(n => n.GetComponent<NBAttack>().myCurrentEnemie != null), 1200);
				GameObject virus = Assert.Single(BadGuys());
				NBAttack shooter = Nanobots().First(n => n.GetComponent<NBAttack>().myCurrentEnemie == virus).GetComponent<NBAttack>();
				// A hunter takes a virus as its target only within 20 units.
				Assert.True(Vector3.Distance(shooter.transform.position, virus.transform.position) <= 20f);
				Until(game, () => virus == null, 400);
				// Unity's == reports a destroyed object as null even though the reference remains.
				Assert.True(virus == null);
				Assert.Contains("viruskilled", events);
				Assert.Contains("virusesgone", events);
				// The kill is counted both in the overall tally and in the current wave.
				Assert.Equal(1, GameObject.Find("VirusesGO").GetComponent<VirusKilleds>().virusKilled);
				Assert.Equal(1, GameObject.Find("VirusesGO").GetComponent<OleadasVirusControll>().virusesKilledCurrentOleada);
				Assert.NotNull(GameObject.Find("virus_explosion(Clone)"));
			}
		}

		// Also a bacterium that came in wearing its ball: the mouse points at the bacterium inside.
		[Theory]
		[InlineData(false)]
		[InlineData(true)]
		public void ARightClickOnABacteriumSendsTheSelectedHuntersToKillIt(bool inBall)
		{
			List<string> events = new List<string>();
			using (Game game = Fight(events, 5, Logic("setnanobot", "startlevel", "hunters", Hunters + "3</quantity>"), Bacterium(1, 40, outOfCell: inBall)))
			{
				game.Run("frames 60");
				GameObject bacterium = Assert.Single(BadGuys());
				if (inBall)
				{
					// In through the membrane, then on to where its loop starts, still in its ball.
					Until(game, () => bacterium.transform.Find("bacteria_ball") != null, 600);
					game.Run("frames 400");
					Assert.NotNull(bacterium.transform.Find("bacteria_ball"));
				}
				// All hunters start more than 20 units away, so only the order can bring them.
				Assert.All(Nanobots(), n => Assert.True(Vector3.Distance(n.transform.position, bacterium.transform.position) > 20f));
				game.Run("key Alpha2", "mouse " + OnScreen(bacterium.transform.position));
				// Hovering with hunters selected draws the bacterium's cursor gizmo.
				Assert.Contains("DrawTexture [gizmo_bacteria_onmouse]", game.Screen());
				game.Run("rclick " + OnScreen(bacterium.transform.position));
				// A right click makes it the target of every selected hunter.
				Assert.All(Nanobots(), n => Assert.Same(bacterium, n.GetComponent<NBAttack>().myCurrentEnemie));
				Until(game, () => bacterium == null, 1200);
				Assert.True(bacterium == null);
				Assert.Contains("bacteriakilled", events);
				Assert.NotNull(GameObject.Find("bac_explosion(Clone)"));
				// A bacterium's death does not add to the virus tally.
				Assert.Equal(0, GameObject.Find("VirusesGO").GetComponent<VirusKilleds>().virusKilled);
			}
		}

		[Fact]
		public void TheAntiviralPillHitsTheTargetAndTheVirusesAroundItThenTheSkillWaitsTenSeconds()
		{
			List<string> events = new List<string>();
			// One hunter against three viruses with 400 life, so none dies during the check.
			using (Game game = Fight(events, 5, Logic("setnanobot", "startlevel", "hunters", Hunters + "1</quantity>"), Virus(6, 3, 0.3f, 15f, 400)))
			{
				Until(game, () => Nanobots().Any(n => n.GetComponent<NBAttack>().myCurrentEnemie != null), 1500);
				NBAttack hunter = Assert.Single(Nanobots()).GetComponent<NBAttack>();
				GameObject target = hunter.myCurrentEnemie;
				Dictionary<GameObject, int> lives = BadGuys().ToDictionary(b => b, Life);
				// The skill button is drawn only once key 2 selects the hunter.
				Assert.DoesNotContain("skill_antiviral", game.Screen());
				UseSkill(game, AntiviralButton);
				Assert.False(hunter.GetComponent<NBAttackSkill_Antiviral>().skillAvailable);
				Assert.Contains("DrawTexture [unAvailableBtn] (243, 693, 38, 38)", game.Screen());

				// The pill flies after two seconds; its impact takes 20 to 50 from the target and some from the viruses within 10.
				int hit = 0;
				for (int f = 0; f < 250 && hit == 0; f++)
				{
					game.Run("frames 1");
					int drop = lives[target] - Life(target);
					lives[target] = Life(target);
					// A normal shot changes life by at most 6 per frame here, so a bigger drop
					// marks the pill; its 20 to 50, plus a shot on the same frame, gives the range
					// 20 to 56.
					if (drop > 6) hit = drop;
				}
				Assert.InRange(hit, 20, 56);
				Assert.NotNull(GameObject.Find("exp_roja(Clone)"));
				game.Run("frames 5");
				Assert.Contains(lives.Keys, v => v != target && Life(v) < 400);
				// Viruses 10 or more units from the target keep all 400 life.
				Assert.All(lives.Keys.Where(v => v != target && Vector3.Distance(v.transform.position, target.transform.position) >= 10f), v => Assert.Equal(400, Life(v)));

				game.Run("frames 300");
				Assert.False(hunter.GetComponent<NBAttackSkill_Antiviral>().skillAvailable);
				game.Run("frames 250");
				// Still unavailable 300 frames (6 seconds) after use, available after 550 (11
				// seconds).
				Assert.True(hunter.GetComponent<NBAttackSkill_Antiviral>().skillAvailable);
				Assert.Contains("Button [skill_antiviral] (243, 693, 38, 38)", game.Screen());
			}
		}

		[Fact]
		public void TheAntibioticPillTakes75FromTheBacteriumTheHuntersAttack()
		{
			List<string> events = new List<string>();
			using (Game game = Fight(events, 5, Logic("setnanobot", "startlevel", "hunters", Hunters + "1</quantity>"), Bacterium(1, 400)))
			{
				game.Run("frames 60");
				GameObject bacterium = Assert.Single(BadGuys());
				game.Run("key Alpha2", "rclick " + OnScreen(bacterium.transform.position));
				NBAttack hunter = Assert.Single(Nanobots()).GetComponent<NBAttack>();
				// The hunter has fired once the bacterium's life drops below 400, and only then is
				// the skill used.
				Until(game, () => Life(bacterium) < 400, 1200);
				UseSkill(game, AntibioticButton);
				Assert.False(hunter.GetComponent<NBAttackSkill_Antibiotic>().skillAvailable);
				int life = Life(bacterium), hit = 0;
				for (int f = 0; f < 300 && hit == 0; f++)
				{
					game.Run("frames 1");
					// As with the antiviral, drops of 6 or less are ordinary shots; 75 plus a
					// shot's 6 gives the range 75 to 81.
					if (life - Life(bacterium) > 6) hit = life - Life(bacterium);
					life = Life(bacterium);
				}
				Assert.InRange(hit, 75, 81);
				Assert.NotNull(GameObject.Find("exp_verde(Clone)"));
			}
		}

		[Fact]
		public void TheAggressiveLysosomeCatchesTheNanobotThatComesNearAndCountsIt()
		{
			List<string> events = new List<string>();
			// One nanobot at position 3 near the lysosome, one hunter at position 0 farther off,
			// and the lysosome made aggressive.
			using (Game game = Fight(events, 5, Logic("setnanobot", "startlevel", "near", "<type>2</type><position>3</position><quantity>1</quantity><averiated>false</averiated>"),
				Logic("setnanobot", "startlevel", "far", Hunters + "1</quantity>"), Logic("setagrolisosoma", "startlevel", "agro", "<agrolisosoma>true</agrolisosoma>")))
			{
				game.Run("frames 30");
				// The prey is taken as the nanobot with the lowest y.
				GameObject prey = Nanobots().OrderBy(n => n.transform.position.y).First();
				GameObject lisosoma = GameObject.Find("lisosoma_01");
				Vector3 home = lisosoma.transform.position;
				Assert.True(Vector3.Distance(prey.transform.position, home) <= 50f);
				game.Run("frames 100");
				// After 100 frames the lysosome has moved from home toward the prey.
				Assert.True(Vector3.Distance(lisosoma.transform.position, prey.transform.position) < Vector3.Distance(home, prey.transform.position));
				Until(game, () => prey == null, 1200);
				Assert.True(prey == null);
				NanobotsKilled killed = GameObject.Find("Nanobots").GetComponent<NanobotsKilled>();
				Assert.Equal(1, killed.killedNanobots);
				// The caught nanobot counts both as a nanobot and as a hunter.
				Assert.Equal(1, killed.killedHunter);
				Assert.Contains("lisosomakillnano", events);
				Assert.Single(Nanobots());
			}
		}

		[Fact]
		public void AWaveEndsWithItsLastVirusAndTheQuestWhenNoVirusIsLeft()
		{
			List<string> events = new List<string>();
			// Two viruses 2 seconds apart with 12 life each, against three hunters;
			// questeliminatevirus raises clean.
			using (Game game = Fight(events, 5, Logic("setnanobot", "startlevel", "hunters", Hunters + "3</quantity>"), Virus(6, 2, 2f, 15f, 12),
				Logic("questeliminatevirus", "startlevel", "clean", "")))
			{
				OleadasVirusControll waves = GameObject.Find("VirusesGO").GetComponent<OleadasVirusControll>();
				game.Run("frames 40");
				Assert.Single(BadGuys());
				Assert.False(waves.endOleada);
				game.Run("frames 100");
				Assert.Equal(2, BadGuys().Length);
				Assert.False(waves.endOleada);
				game.Run("frames 100");
				// The wave ends only 200 frames in, after its second virus has appeared.
				Assert.True(waves.endOleada);
				// The quest holds while any virus is left.
				for (int f = 0; f < 1200 && BadGuys().Length > 0; f++)
				{
					Assert.DoesNotContain("clean", events);
					game.Run("frames 1");
				}
				Until(game, () => events.Contains("clean"), 400);
				Assert.Contains("clean", events);
			}
		}

		[Fact]
		public void TheSandboxButtonsBringVirusesAndABacteriumAndCleanTheCell()
		{
			List<string> events = new List<string>();
			// Level 7 with no extra logics, so bad guys come only from the sandbox buttons.
			using (Game game = Fight(events, 7))
			{
				game.Run("frames 30");
				Assert.Empty(BadGuys());
				game.Run("click Virus");
				// The Virus button adds two AppearVirus components and disables the game camera.
				Assert.Equal(2, GameObject.Find("VirusesGO").GetComponents<AppearVirus>().Length);
				Assert.False(Camera.main.GetComponent<SelbevelCamera>().enabled);
				game.Run("frames 100", "click Bacteria", "frames 50");
				// Fifty frames after the first Bacteria click every bad guy is still of family 1.
				Assert.All(BadGuys(), v => Assert.Equal(1, v.GetComponent<BGProperties>().familyIndex));
				Assert.NotEmpty(BadGuys());
				// The camera is enabled again before the next button is used.
				Until(game, () => Camera.main.GetComponent<SelbevelCamera>().enabled, 500);
				game.Run("click Bacteria", "frames 100");
				GameObject bacterium = Assert.Single(BadGuys(), b => b.GetComponent<BGProperties>().familyIndex == 2);
				// The bacterium from the second click has 600 life and arrives in a ball.
				Assert.Equal(600, Life(bacterium));
				Assert.NotNull(GameObject.Find("BallsBacterias/bacteria_ball"));
				Until(game, () => Camera.main.GetComponent<SelbevelCamera>().enabled, 500);
				game.Run("click Limpiar", "frames 30");
				// Limpiar removes every bad guy and the bacterium's ball.
				Assert.Empty(BadGuys());
				Assert.Null(GameObject.Find("BallsBacterias/bacteria_ball"));
			}
		}
	}
}
