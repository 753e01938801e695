/*
 * Plays the command center, selection, movement, air-path search, recycling, visor and camera
 * controls of the first two levels through the Game harness, then checks the game objects and the
 * HUD that result. Play goes to a level and calls Ready, which polls until at least two nanobots
 * exist, the HUD is on screen and the camera has settled. Listen must come after that: it attaches
 * to LogicLevel's delegate and records only outputs fired later. Spread replaces level 1's logic
 * file with a fixed setup used by the selection tests. Press finds a HUD image by its art name and
 * clicks its centre.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Selbevel.Tests
{
	// The player's nanobots (create, select, move, recycle), the camera, the visor and the HUD's help labels.
	public class UnitTests
	{
		// A level as the player finds it: the mouse rests mid-screen (at a screen edge the camera turns), the level has started.
		private static void Play(Game game, int level)
		{
			// The mouse is moved mid-screen only after the load, and before Ready checks whether
			// the camera has settled.
			game.ToLevel(level, 0);
			game.Run("mouse 512 384");
			Ready(game);
		}

		private static void Ready(Game game)
		{
			// Waits up to 900 frames. With fewer than two nanobots, the HUD off or the camera
			// still flying, the level is not yet playable.
			Until(game, () => Nanobots().Length >= 2 && GUIProperties.ON_SCREEN && Settled(), 900);
		}

		// The camera is the player's (no flight going on) and has turned to its target after the level placed it.
		private static bool Settled()
		{
			Transform cam = Camera.main.transform;
			SelbevelCameraSmooth flight = cam.GetComponent<SelbevelCameraSmooth>();
			// Three checks: no enabled flight component, the camera more than 50 units from the
			// world origin, and the view within 0.2 degrees of straight at that origin;
			// -cam.position is the direction from the camera to the origin.
			return (flight == null || !flight.enabled) && cam.position.magnitude > 50f && Vector3.Angle(cam.forward, -cam.position) < 0.2f;
		}

		// Level 1 with a script of its own: 300 ATP, the HUD on, and two gatherers and a hunter set at the level's nanobot places.
		private static void Spread(string folder)
		{
			// The template for one setnanobot logic: {0} is the type and {1} the position index,
			// one nanobot each; every one listens for placed, the output of the command center's
			// logic.
			string nb = "<logic><type>setnanobot</type><input>placed</input><output>made</output><loop>false</loop><param><type>{0}</type><position>{1}</position><quantity>1</quantity><averiated>false</averiated></param></logic>";
			// Replaces logic_lvl01.klg in the game's Logic folder before start. Startlevel places
			// the command center with 300 of 300 ATP; its placed output then sets the camera 100
			// from the center, turns every HUD flag on and makes three nanobots: types 1, 1 and 2
			// at places 1, 3 and 2.
			File.WriteAllText(Path.Combine(folder, "Logic", "logic_lvl01.klg"), "<?xml version=\"1.0\" encoding=\"ISO-8859-1\"?><selbevel>"
				+ "<logic><type>setcommandcenter</type><input>startlevel</input><output>placed</output><loop>false</loop><param><position>0</position><maxhealth>300</maxhealth><currenthealth>300</currenthealth></param></logic>"
				+ "<logic><type>setinitcamera</type><input>placed</input><output>cam</output><loop>false</loop><param><distancetocc>100</distancetocc></param></logic>"
				+ "<logic><type>guicontrol</type><input>placed</input><output>on</output><loop>false</loop><param>" + string.Concat(new[] { "celllabel", "cellhealth", "cclabel", "cccamera",
					"cccreategatherer", "cccreatehunter", "cccreateconstructor", "ccrecycle", "cchealth", "visornormal", "visorenergy", "visormolecule", "cameraborder", "camerabtns", "timer",
					"infolabelrect", "infolabeldefault" }.Select(f => "<" + f + ">true</" + f + ">")) + "</param></logic>"
				+ string.Format(nb, 1, 1) + string.Format(nb, 1, 3) + string.Format(nb, 2, 2) + "</selbevel>");
		}

		private static void Until(Game game, Func<bool> done, int frames)
		{
			// Polls in steps of five frames, so a condition can hold for up to four frames before
			// it is seen; at most frames rounded up to a multiple of five run, so 200 means 40
			// steps.
			for (int i = 0; i < frames && !done(); i += 5) game.Run("frames 5");
			Assert.True(done(), "still waiting after " + frames + " frames:\n" + game.Screen());
		}

		private static GameObject[] Nanobots() { return GameObject.FindGameObjectsWithTag("nanobotTag"); }
		/// <summary>
		/// As these tests count them, family 2 is the gatherers, 3 the hunters and 1 the
		/// constructors.
		/// </summary>
		private static GameObject[] Family(int family) { return Nanobots().Where(n => n.GetComponent<NBProperties>().nanofamilyIndex == family).ToArray(); }
		private static bool Selected(GameObject nb) { return nb.GetComponent<NBSelection>().nanoBotSelected; }
		private static CCProperties CC() { return GameObject.Find("CommandCenter").GetComponent<CCProperties>(); }

		// Where a point of the world shows on the screen, in the Player's coordinates (top-left origin).
		private static Vector2 OnScreen(Vector3 world)
		{
			Vector3 s = Camera.main.WorldToScreenPoint(world);
			// pixelHeight - y turns Unity's bottom-left screen origin into the Player's top-left
			// one: on a 768-pixel camera, y 100 becomes 668.
			return new Vector2(s.x, Camera.main.pixelHeight - s.y);
		}

		/// <summary>
		/// Invariant culture keeps a dot as the decimal separator, so a comma can never split the
		/// command; "0.#" keeps at most one decimal, so 512.0 prints as 512 and 100.46 as 100.5.
		/// </summary>
		private static string At(Vector2 p) { return p.x.ToString("0.#", System.Globalization.CultureInfo.InvariantCulture) + " " + p.y.ToString("0.#", System.Globalization.CultureInfo.InvariantCulture); }

		// The Player's click on a HUD button, as the README gives it.
		private static void Press(Game game, string art)
		{
			GUIItem button = game.Session.Find("[" + art + "]");
			Assert.True(button != null, art + " not on screen:\n" + game.Screen());
			// One frame after the click lets the HUD act on it before the caller checks anything.
			game.Run("click " + At(button.rect.center), "frames 1");
		}

		// What the level's script hears from now on.
		private static List<string> Listen()
		{
			List<string> heard = new List<string>();
			// Outputs fired before this subscription are not in the list; tests call it only once
			// the level is ready.
			GameObject.Find("LogicLevelGO").GetComponent<LogicLevel>().dLOGIC_GAME += e => heard.Add(e);
			return heard;
		}

		[Fact]
		public void TheCommandCenterButtonsMakeEachKindOfNanobotForItsATP()
		{
			using (Game game = new Game())
			{
				Play(game, 1);
				List<string> heard = Listen();
				// Level 1 gives the command center 100 ATP. The gatherer, hunter and constructor
				// cost 20, 40 and 30, which leaves 10.
				Assert.Equal(100, CC().aTPCurrentPoints);
				Press(game, "btn_nb_gatherer");
				// Each press is followed by 55 frames before the next button is pressed.
				game.Run("frames 55");
				Press(game, "btn_nb_hunter");
				game.Run("frames 55");
				Press(game, "btn_nb_constructor");
				game.Run("frames 55");

				Assert.Equal(100 - 20 - 40 - 30, CC().aTPCurrentPoints);
				Assert.Equal(new[] { "nanobotgatherercreated", "nanobothuntercreated", "nanobotconstructorcreated" }, heard.Where(e => e.EndsWith("created")));
				// Nanobots_2 holds the two starting gatherers plus the new one; that 3 is also the
				// label drawn on the gatherer button.
				Assert.Equal(3, GameObject.Find("Nanobots_2").transform.childCount);
				Assert.Single(Family(3));
				Assert.Single(Family(1));
				Vector3 cc = GameObject.Find("CommandCenter").transform.position;
				// Every nanobot, new or old, stands 1 to 10 units from the command center.
				foreach (GameObject nb in Nanobots()) Assert.InRange(Vector3.Distance(nb.transform.position, cc), 1f, 10f);
				// Each nanobot has exactly one pivot under Pivots.
				Assert.Equal(Nanobots().Length, GameObject.Find("Pivots").transform.childCount);
				Assert.Contains("Label \"3\"", game.Screen());

				// 10 ATP left: the buttons turn grey and a click on one makes nothing.
				Assert.True(game.Shows("[btn_nb_hunter_off]"), game.Screen());
				Assert.True(game.Shows("[btn_nb_gatherer_off]"));
				// A press on the grey art neither makes a hunter nor spends ATP: the count stays
				// at 10.
				Press(game, "btn_nb_hunter_off");
				game.Run("frames 60");
				Assert.Single(Family(3));
				Assert.Equal(10, CC().aTPCurrentPoints);
				Assert.Empty(Engine.errors);
			}
		}

		[Fact]
		public void NoMoreNanobotsThanTheLimitAndEachCostsItsATPOnce()
		{
			// The level starts with 29 gatherers and 300 ATP.
			using (Game game = new Game(prepare: folder => File.WriteAllText(Path.Combine(folder, "Logic", "logic_lvl01.klg"),
				"<?xml version=\"1.0\" encoding=\"ISO-8859-1\"?><selbevel>"
				+ "<logic><type>setcommandcenter</type><input>startlevel</input><output>placed</output><loop>false</loop><param><position>0</position><maxhealth>300</maxhealth><currenthealth>300</currenthealth></param></logic>"
				+ "<logic><type>guicontrol</type><input>placed</input><output>on</output><loop>false</loop><param><celllabel>false</celllabel><cellhealth>false</cellhealth><cclabel>false</cclabel><cccamera>false</cccamera><cccreategatherer>true</cccreategatherer><cccreatehunter>true</cccreatehunter><cccreateconstructor>false</cccreateconstructor><ccrecycle>false</ccrecycle><cchealth>false</cchealth><visornormal>false</visornormal><visorenergy>false</visorenergy><visormolecule>false</visormolecule><cameraborder>false</cameraborder><camerabtns>false</camerabtns><timer>false</timer><infolabelrect>false</infolabelrect><infolabeldefault>false</infolabeldefault></param></logic>"
				+ "<logic><type>setnanobot</type><input>placed</input><output>made</output><loop>false</loop><param><type>1</type><position>0</position><quantity>29</quantity><averiated>false</averiated></param></logic>"
				+ "<logic><type>setinitcamera</type><input>placed</input><output>cam</output><loop>false</loop><param><distancetocc>100</distancetocc></param></logic>"
				+ "</selbevel>")))
			{
				game.ToLevel(1, 0);
				game.Run("mouse 512 384");
				// Waits until all 29 scripted gatherers exist and the gatherer button is drawn.
				Until(game, () => Nanobots().Length == 29 && game.Shows("[btn_nb_gatherer]"), 900);
				List<string> heard = Listen();
				Press(game, "btn_nb_gatherer");
				game.Run("frames 55");
				// The thirtieth nanobot is made and costs 20 ATP, from 300 to 280.
				Assert.Equal(30, Nanobots().Length);
				Assert.Equal(280, CC().aTPCurrentPoints);
				Press(game, "btn_nb_hunter");
				game.Run("frames 120");
				// At 30 nanobots the hunter is refused: no hunter appears, its 40 ATP stay in the
				// center and no hunter-created output is heard.
				Assert.Equal(30, Nanobots().Length);
				Assert.Empty(Family(3));
				Assert.Equal(280, CC().aTPCurrentPoints);
				Assert.Equal(new[] { "nanobotgatherercreated" }, heard.Where(e => e.EndsWith("created")));
				Assert.Empty(Engine.errors);
			}
		}

		[Fact]
		public void AClickShiftClickOrFamilyKeySelectsNanobotsAndTheHUDSaysWhich()
		{
			using (Game game = new Game(prepare: Spread))
			{
				Play(game, 1);
				List<string> heard = Listen();
				GameObject[] gatherers = Family(2);
				GameObject hunter = Family(3)[0];

				// A plain left click on the first gatherer selects it alone and outputs
				// nanobotselected.
				game.Run("click " + At(OnScreen(gatherers[0].transform.position)), "frames 2");
				Assert.True(Selected(gatherers[0]));
				Assert.False(Selected(gatherers[1]));
				Assert.Contains("nanobotselected", heard);
				Assert.True(game.Shows("Recolectores seleccionados"), game.Screen());
				Assert.Contains("[gizmo_nb_selected]", game.Screen());

				// With Shift held the click adds the hunter to the selection instead of replacing
				// it, so the HUD reports several kinds.
				game.Run("hold LeftShift", "click " + At(OnScreen(hunter.transform.position)), "release LeftShift", "frames 2");
				Assert.True(Selected(gatherers[0]) && Selected(hunter));
				Assert.True(game.Shows("Nanobots de varias clases"), game.Screen());

				// A click on the cell, away from them, lets them go.
				game.Run("click 900 150", "frames 2");
				Assert.DoesNotContain(Nanobots(), Selected);

				// Key 2: every hunter; key 1: every gatherer.
				game.Run("key Alpha2", "frames 2");
				Assert.Equal(new[] { hunter }, Nanobots().Where(Selected));
				Assert.True(game.Shows("Cazadores seleccionados"), game.Screen());
				game.Run("key Alpha1", "frames 2");
				// Ordering by name makes the comparison independent of the order in which
				// FindGameObjectsWithTag returns the objects.
				Assert.Equal(gatherers.OrderBy(g => g.name), Nanobots().Where(Selected).OrderBy(g => g.name));

				// A click on one of them then keeps that one alone.
				game.Run("click " + At(OnScreen(gatherers[1].transform.position)), "frames 2");
				// A click on a nanobot inside a family selection narrows the selection to that
				// one.
				Assert.Equal(new[] { gatherers[1] }, Nanobots().Where(Selected));
				Assert.Empty(Engine.errors);
			}
		}

		[Fact]
		public void ABoxSelectsTheNanobotsInsideItWhicheverWayItIsDrawn()
		{
			using (Game game = new Game(prepare: Spread))
			{
				Play(game, 1);
				// Sorted by screen x, so nbs[0] is the leftmost gatherer; split, the midpoint of
				// their x values, is an edge that keeps each box round one gatherer only.
				GameObject[] nbs = Family(2).OrderBy(n => OnScreen(n.transform.position).x).ToArray();
				Vector2 left = OnScreen(nbs[0].transform.position), right = OnScreen(nbs[1].transform.position);
				float split = (left.x + right.x) / 2f;

				// Top-left to bottom-right round the left one only.
				game.Run("drag " + At(new Vector2(left.x - 40f, left.y - 40f)) + " " + At(new Vector2(split, left.y + 40f)), "frames 1");
				Assert.True(Selected(nbs[0]));
				Assert.False(Selected(nbs[1]));

				// Bottom-right to top-left round the right one: the left one is let go.
				game.Run("drag " + At(new Vector2(right.x + 40f, right.y + 40f)) + " " + At(new Vector2(split, right.y - 40f)), "frames 1");
				Assert.False(Selected(nbs[0]));
				Assert.True(Selected(nbs[1]));

				// Bottom-left to top-right round both gatherers and the hunter; a box round nothing lets all go.
				Vector2[] all = Nanobots().Select(n => OnScreen(n.transform.position)).ToArray();
				// From the bottom-left of all three (smallest x, largest y, since y grows
				// downward) to their top-right, with a 20 px margin.
				game.Run("drag " + At(new Vector2(all.Min(p => p.x) - 20f, all.Max(p => p.y) + 20f)) + " " + At(new Vector2(all.Max(p => p.x) + 20f, all.Min(p => p.y) - 20f)), "frames 1");
				Assert.Equal(3, Nanobots().Count(Selected));
				// A box round empty screen selects nothing and drops the earlier selection.
				game.Run("drag 800 100 900 200", "frames 1");
				Assert.DoesNotContain(Nanobots(), Selected);
				Assert.Empty(Engine.errors);
			}
		}

		[Fact]
		public void ARightClickSendsTheSelectionAlongTheAirPathRoundTheNucleus()
		{
			using (Game game = new Game())
			{
				Play(game, 1);
				List<string> heard = Listen();
				game.Run("key Alpha1", "frames 2");
				// A point of the membrane below the command center, just past the nucleus' edge as the camera sees it: the
				// straight line from the nanobot is blocked by the nucleus.
				GameObject nb = Nanobots()[0];
				// The target's x is put on the other side of zero from the nanobot, at membrane
				// height -39.5; the assertion then checks that the ray from the nanobot toward it
				// meets the nucleus' bounds.
				Vector3 target = new Vector3(nb.transform.position.x < 0f ? 7f : -7f, -39.5f, 0f);
				Bounds nucleus = GameObject.Find("Nucleo").collider.bounds;
				Assert.True(nucleus.IntersectRay(new Ray(nb.transform.position, target - nb.transform.position)));
				game.Run("rclick " + At(OnScreen(target)), "frames 1");

				Assert.Contains("movenanobots", heard);
				Assert.Contains("[target_anim_", game.Screen());
				NBAirMove move = nb.GetComponent<NBSmoothMove>().goToFollow.GetComponent<NBAirMove>();
				// The move's final point is within 0.6 units of the clicked point.
				Assert.InRange(Vector3.Distance(move.finalPosition, target), 0f, 0.6f);
				game.Run("frames 30");
				Assert.DoesNotContain("[target_anim_", game.Screen());
				Assert.NotNull(move.bestAirPath.pathIds);
				// The path found ends at the move's final node.
				Assert.Equal(move.finalNode.id, move.bestAirPath.idFinal);

				// Up to 100 steps of 10 frames while the first nanobot is more than 1 unit from
				// the target; after each step no nanobot may be inside the nucleus' bounds.
				for (int i = 0; i < 100 && Vector3.Distance(nb.transform.position, target) > 1f; i++)
				{
					game.Run("frames 10");
					foreach (GameObject n in Nanobots()) Assert.False(nucleus.Contains(n.transform.position), n.name + " went through the nucleus");
				}
				// Every nanobot ends within 3 units of the target.
				foreach (GameObject n in Nanobots()) Assert.InRange(Vector3.Distance(n.transform.position, target), 0f, 3f);
				Assert.Empty(Engine.errors);
			}
		}

		// The search on a graph of its own: A-B 1, B-C 1, A-C 5, C-D 1, A-D 10, E apart. To A, D goes by C and B.
		[Fact]
		public void TheAirPathSearchFindsTheShortestWayToTheClickedNode()
		{
			using (Game game = new Game())
			{
				Play(game, 1);
				MasterLevel level = GameObject.Find("MasterLevelGO").GetComponent<MasterLevel>();
				DijkstraAirSelbevel search = GameObject.Find("PathFinding").GetComponent<DijkstraAirSelbevel>();
				// Five nodes with ids 500 to 504, standing for A to E, placed along the x axis; E
				// is never joined to anything.
				AirNode[] n = Enumerable.Range(0, 5).Select(i => new AirNode { id = 500 + i, position = new Vector3(i, 0f, 0f) }).ToArray();
				Action<int, int, float> join = (a, b, d) =>
				{
					n[a].connects.Add(new AirNodeConn { idConn = n[b].id, distance = d });
					n[b].connects.Add(new AirNodeConn { idConn = n[a].id, distance = d });
				};
				// join adds each edge in both directions with the same distance, so the graph is
				// undirected.
				join(0, 1, 1f); join(1, 2, 1f); join(0, 2, 5f); join(2, 3, 1f); join(0, 3, 10f);
				// The level's node list becomes these nodes in a shuffled order, and the cached
				// paths and finished searches are cleared, so only this graph is used.
				level.allAirNodes = new ArrayList(new[] { n[3], n[1], n[4], n[0], n[2] });
				level.bestAirPaths.Clear();
				level.airDijkstrasCalculated.Clear();
				search.initializeVars = false;
				// The search is aimed at node 500 (A); ten frames later every node's path to it is
				// read back.
				search.nodeToCalculate = n[0].id;
				search.calculateAPath = true;
				game.Run("frames 10");

				Func<AirNode, BestAirPath> from = node => level.bestAirPaths.Cast<BestAirPath>().Single(p => p.idInit == node.id);
				// D reaches A by C and B at 1+1+1 = 3, shorter than D-C-A at 1+5 = 6 or D-A at 10.
				Assert.Equal(new[] { 503, 502, 501, 500 }, from(n[3]).pathIds);
				Assert.Equal(new[] { 502, 501, 500 }, from(n[2]).pathIds);
				Assert.Equal(new[] { n[3].position, n[2].position, n[1].position, n[0].position }, from(n[3]).pathPoints);
				// E has no way to A, so its path holds the single id -1.
				Assert.Equal(new[] { -1 }, from(n[4]).pathIds);
				// A's own path holds only itself.
				Assert.Equal(new[] { 500 }, from(n[0]).pathIds);
				Assert.Contains(500, level.airDijkstrasCalculated.Cast<int>());
				Assert.Empty(Engine.errors);
			}
		}

		[Fact]
		public void RecycledNanobotsFlyHomeVanishAndGiveBackTheirATP()
		{
			using (Game game = new Game())
			{
				Play(game, 1);
				List<string> heard = Listen();
				// Both gatherers are sent to a membrane point 30 units along x, and the test waits
				// until they are more than 30 units from the center.
				game.Run("key Alpha1", "frames 2", "rclick " + At(OnScreen(new Vector3(30f, -39.5f, 0f))), "frames 1");
				Vector3 cc = GameObject.Find("CommandCenter").transform.position;
				Until(game, () => Nanobots().All(n => Vector3.Distance(n.transform.position, cc) > 30f), 900);
				int atp = CC().aTPCurrentPoints;

				Press(game, "btn_nb_recycle");
				Assert.Contains("gotorecycle", heard);
				// Right after the press both nanobots still exist, and each is marked for
				// recycling.
				Assert.Equal(2, Nanobots().Length);
				Assert.True(Nanobots().All(n => n.GetComponent<NBRecycle>().recycleNanobot));
				Until(game, () => Nanobots().Length == 0, 900);
				// Each recycled gatherer gives back 10 ATP, so two give 20; their pivots and their
				// entries under Nanobots_2 are gone as well.
				Assert.Equal(atp + 2 * 10, CC().aTPCurrentPoints);
				Assert.Equal(0, GameObject.Find("Pivots").transform.childCount);
				Assert.Equal(0, GameObject.Find("Nanobots_2").transform.childCount);
				Assert.Empty(Engine.errors);
			}
		}

		[Fact]
		public void TheVisorButtonsChangeTheCellsSkinAndWhatAClickCanReach()
		{
			using (Game game = new Game())
			{
				Play(game, 2);
				List<string> heard = Listen();
				VisorControl visor = GameObject.Find("VisorControlGO").GetComponent<VisorControl>();
				Renderer golgi = GameObject.Find("golgi_p_01").renderer;
				Renderer cc = GameObject.Find("CommandCenter/Bone06").renderer;
				Assert.Equal("golgi_normal", golgi.sharedMaterial.name);

				Press(game, "btn_visor_energy");
				game.Run("frames 2");
				// The energy visor swaps organelle and command center materials for their energy
				// versions and outputs clickvisor02.
				Assert.Equal(VisorController.ENERGY, visor.eVisorSelected);
				Assert.Equal("golgi_energy", golgi.sharedMaterial.name);
				Assert.Equal("cc_energy", cc.sharedMaterial.name);
				Assert.Contains("clickvisor02", heard);

				// A molecule group floats between the camera and the membrane: only the molecule visor lets a click reach it.
				GameObject group = new GameObject("test_molecules");
				group.AddComponent<MoleculesGroupSelection>();
				group.AddComponent<MoleculesGroupOnMouse>();
				GameObject body = new GameObject("test_molecules_collider");
				body.transform.parent = group.transform;
				// A 6-unit box centred at (12, 10, -6) on the Moleculas layer; the click aims at
				// (12, 13, -6), on its top face.
				body.transform.position = new Vector3(12f, 10f, -6f);
				body.AddComponent<BoxCollider>().size = new Vector3(6f, 6f, 6f);
				body.layer = LayerMask.NameToLayer("Moleculas");
				game.Run("key Alpha1", "frames 2", "rclick " + At(OnScreen(new Vector3(12f, 13f, -6f))), "frames 1");
				NBAirMove move = Nanobots()[0].GetComponent<NBSmoothMove>().goToFollow.GetComponent<NBAirMove>();
				// Outside the molecule visor a set, non-zero final point below y 12 shows the
				// click went past the box to what lies behind it.
				Assert.True(move.finalPosition != Vector3.zero && move.finalPosition.y < 12f, "the click should pass through the molecules: " + move.finalPosition);

				Press(game, "btn_visor_molecules");
				game.Run("frames 2");
				Assert.Equal(VisorController.MOLECULE, visor.eVisorSelected);
				Assert.Equal("golgi_molecular", golgi.sharedMaterial.name);
				game.Run("rclick " + At(OnScreen(new Vector3(12f, 13f, -6f))), "frames 1");
				// In the molecule visor the click stops on the box, near the y of 13 that was
				// aimed at.
				Assert.InRange(move.finalPosition.y, 12.5f, 13.5f);

				Press(game, "btn_visor_normal");
				game.Run("frames 2");
				Assert.Equal(VisorController.NORMAL, visor.eVisorSelected);
				Assert.Equal("golgi_normal", golgi.sharedMaterial.name);
				// The three visor presses are heard in press order, energy, molecules, normal.
				Assert.Equal(new[] { "clickvisor02", "clickvisor03", "clickvisor01" }, heard.Where(e => e.StartsWith("clickvisor")));
				Assert.Empty(Engine.errors);
			}
		}

		[Fact]
		public void TheCameraTurnsWithTheBordersAndKeysZoomsWithTheWheelAndGoesBackToTheCommandCenter()
		{
			using (Game game = new Game())
			{
				Play(game, 1);
				Transform cam = Camera.main.transform;
				SelbevelCamera orbit = cam.GetComponent<SelbevelCamera>();
				game.Run("frames 30");
				Vector3 ahead = cam.forward;

				// A held: the view turns left; let go, it comes back.
				game.Run("hold A", "frames 30");
				// Holding A for 30 frames turns the view more than 45 degrees; 60 frames after
				// release it is back within 2 degrees.
				Assert.True(Vector3.Angle(ahead, cam.forward) > 45f, "A should turn the view");
				game.Run("release A", "frames 60");
				Assert.InRange(Vector3.Angle(ahead, cam.forward), 0f, 2f);

				// The mouse at the right border: the camera goes round the cell; the border's arrow turns the view while pressed.
				Vector3 before = cam.position;
				game.Run("mouse 1023 384", "frames 30", "mouse 512 384", "frames 1");
				Assert.True(Vector3.Distance(before, cam.position) > 5f, "the right border should move the camera round");
				// Going round the cell keeps the camera about 100 units from the origin, the
				// distance the level set.
				Assert.InRange(cam.position.magnitude, 99f, 101f);
				game.Run("frames 60");
				ahead = cam.forward;
				string left = At(game.Session.Find("[btn_border_left]").rect.center);
				// The drag starts and ends on the arrow, so the button is pressed and released;
				// once released its repeat flag is off.
				game.Run("drag " + left + " " + left);
				Assert.True(Vector3.Angle(ahead, cam.forward) > 20f, "the left arrow should turn the view");
				Assert.False(orbit.turnLeftBtnRepeat);
				game.Run("mouse 512 384", "frames 1");

				// The wheel and W/S move in and out, between the orbit's limits.
				game.Run("wheel 1", "frames 1");
				// One notch in takes 100 to 80, 20 units a notch.
				Assert.Equal(80f, orbit.radio, 1);
				game.Run("hold S", "frames 10", "release S", "frames 1");
				// Holding S for 10 frames moves back out to 91.
				Assert.Equal(91f, orbit.radio, 1);
				game.Run("wheel 10", "frames 1");
				// Ten notches would take far more than 91 - 55.5, so 55.5 is where the radius
				// stops.
				Assert.Equal(55.5f, orbit.radio, 1);

				// The command center's camera button: back above the center, far out.
				Press(game, "btn_cc_camera");
				game.Run("frames 30");
				// The camera button puts the radius at 150 and the camera on the line from the
				// origin through the command center.
				Assert.Equal(150f, orbit.radio);
				Assert.True(Vector3.Angle(cam.position, GameObject.Find("CommandCenter").transform.position) < 1f, "the camera should look down on the center: " + cam.position);
				Assert.Empty(Engine.errors);
			}
		}

		[Fact]
		public void AHUDButtonUnderTheMouseShowsItsHelpFromTheLanguageFile()
		{
			using (Game game = new Game())
			{
				Play(game, 2);
				Assert.True(game.Shows("Conoce a tus nanobots y los visores"), game.Screen());
				foreach (KeyValuePair<string, string> help in new Dictionary<string, string>
				{
					{ "btn_nb_hunter", "Crear cazador: ataca a virus y bacterias. Cuesta 40 ATP." },
					{ "btn_nb_recycle", "Reciclar: los nanobots seleccionados vuelven" },
					{ "btn_visor_energy", "Visor de energía: muestra la energía de los organelos." },
				})
				{
					GUIItem button = game.Session.Find("[" + help.Key + "]");
					game.Run("mouse " + At(button.rect.center), "frames 2");
					// Each help text replaces the level's default label while the mouse is on its
					// button.
					Assert.True(game.Shows(help.Value), help.Key + ":\n" + game.Screen());
					Assert.False(game.Shows("Conoce a tus nanobots"));
				}
				Assert.False(game.Shows("No hay ATP suficiente"));

				// Without the ATP a button costs, its help says so.
				CC().aTPCurrentPoints = 30;
				game.Run("frames 2");
				game.Run("mouse " + At(game.Session.Find("[btn_nb_hunter_off]").rect.center), "frames 2");
				Assert.True(game.Shows("No hay ATP suficiente"), game.Screen());
				game.Run("mouse 512 384", "frames 2");
				Assert.True(game.Shows("Conoce a tus nanobots y los visores"), game.Screen());
				Assert.Empty(Engine.errors);
			}
		}

		// The first mission's script: select, move, make two gatherers, then turn and zoom the camera; each quest ticks as it is done.
		[Fact]
		public void TheFirstMissionTeachesSelectingMovingMakingAndTheCameraThenEnds()
		{
			using (Game game = new Game())
			{
				Play(game, 1);
				List<string> heard = Listen();
				Assert.True(game.Shows("CENTRO DE COMANDO"), game.Screen());
				Assert.True(game.Shows("[btn_visor_energy_off]") && game.Shows("[btn_visor_molecules_off]"));
				// Two 3D arrows point at the nanobots until one is selected; selecting removes
				// both.
				Assert.Equal(2, GameObject.FindGameObjectsWithTag("arrow3DTag").Length);
				Until(game, () => game.Shows("Haz clic en un nanobot para seleccionarlo"), 600);
				Assert.True(game.Shows("Tus primeros nanobots"));
				Assert.True(game.Shows("- Selecciona un nanobot"));

				game.Run("key Alpha1", "frames 5");
				Assert.True(game.Shows("- Nanobot seleccionado"), game.Screen());
				Assert.Empty(GameObject.FindGameObjectsWithTag("arrow3DTag"));
				// The move order goes in before the game asks for it; the hint is skipped rather
				// than left waiting.
				game.Run("rclick " + At(OnScreen(new Vector3(20f, -39.5f, -10f))), "frames 5");
				Assert.True(game.Shows("- Nanobots en movimiento"), game.Screen());
				// A move order given before its hint came: the hint goes by itself and the tutorial goes on.
				Until(game, () => game.Shows("Crea dos recolectores con su botón"), 200);
				Assert.False(game.Shows("Ahora haz clic derecho"));
				Assert.DoesNotContain("help_nb_move", game.Screen());
				Assert.Contains("[btn_nb_gatherer_blink]", game.Screen());
				// The second press comes at once; the quest ticks after it, and the script outputs
				// lvl01_gatherer_2.
				Press(game, "btn_nb_gatherer");
				game.Run("frames 55");
				Press(game, "btn_nb_gatherer");
				Assert.True(game.Shows("- Recolectores creados"), game.Screen());
				Assert.Contains("lvl01_gatherer_2", heard);
				Until(game, () => game.Shows("Mueve la cámara"), 300);
				Assert.False(game.Shows("Tus primeros nanobots"));

				// 150 frames at the right border turn the camera round, which the script reports
				// as lvl01_cam_lateral; a wheel in and then out follows.
				game.Run("mouse 1023 384", "frames 150", "mouse 512 384");
				Until(game, () => heard.Contains("lvl01_cam_lateral"), 200);
				game.Run("frames 110", "wheel 1", "frames 30", "wheel -1");
				Until(game, () => game.Shows("MISIÓN CUMPLIDA"), 600);
				Assert.Contains("lvl01_won", heard);
				Assert.Empty(Engine.errors);
			}
		}

		// The second mission's script: a flight round the cell, then the three kinds of nanobot, the visors, the gathering at the
		// command center and a recycling.
		[Fact]
		public void TheSecondMissionFliesRoundTheCellThenTeachesTheNanobotsTheVisorsAndRecycling()
		{
			using (Game game = new Game())
			{
				game.ToLevel(2, 0);
				game.Run("mouse 512 384");
				// Level 2 starts with a flight; the enabled controller shows the flight has begun.
				Until(game, () => GameObject.Find("FlythroughController").GetComponent<FlythoughController>().enabled, 300);
				Transform flight = GameObject.Find("FlythroughController").transform;
				Vector3 from = flight.position;
				game.Run("frames 100");
				Assert.True(Vector3.Distance(from, flight.position) > 50f, "the flight should go round the cell");
				// During the flight the camera stays within 20 units of the controller.
				Assert.InRange(Vector3.Distance(Camera.main.transform.position, flight.position), 0f, 20f);
				Ready(game);
				List<string> heard = Listen();
				// After the flight the camera orbits at about 90 from the origin.
				Assert.InRange(Camera.main.transform.position.magnitude, 89f, 91f);
				// Every nanobot on its way to the command center while the rest is done.
				Vector3 cc = GameObject.Find("CommandCenter").transform.position;
				// A box from (30, 30) to (1000, 560) takes every nanobot on screen, and a right
				// click on the center sends them there; lvl02_all_on_cc is then awaited later.
				game.Run("mouse 30 30", "frames 2", "drag 30 30 1000 560", "frames 1", "mouse " + At(OnScreen(cc)), "rclick " + At(OnScreen(cc)));
				Until(game, () => game.Shows("- Crea un constructor"), 400);
				Press(game, "btn_nb_constructor");
				game.Run("frames 55");
				Press(game, "btn_nb_hunter");
				game.Run("frames 10");
				Press(game, "btn_visor_energy");
				Press(game, "btn_visor_molecules");
				Press(game, "btn_visor_normal");
				Until(game, () => game.Shows("- Visores probados"), 100);
				Assert.True(game.Shows("- Constructor creado") && game.Shows("- Cazador creado"), game.Screen());
				Until(game, () => heard.Contains("lvl02_all_on_cc"), 1200);

				// Then one recycled.
				game.Run("key Alpha3", "frames 2");
				Press(game, "btn_nb_recycle");
				Until(game, () => game.Shows("MISIÓN CUMPLIDA"), 600);
				// Exactly one output ending in _won is heard.
				Assert.Equal(new[] { "lvl02_won" }, heard.Where(e => e.EndsWith("_won")));
				Assert.Empty(Engine.errors);
			}
		}
	}
}
