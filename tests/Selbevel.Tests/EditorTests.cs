/*
 * Drives the road editor scene through the Game harness's scripted mouse moves, keys and clicks,
 * then reads back what the editor writes into the game's folder. road1.xml holds each road's
 * points, road1G.xml the node graph, road1O.xml the objectives and road1Oe.xml their encrypted
 * copy. The tests also check the scene's tagged objects and that Engine.errors stays empty.
 * NewRoad must run first to name the road; Road draws one road; Xml and Texts query the saved
 * files by XPath.
 */
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml;
using UnityEngine;
using Xunit;

namespace Selbevel.Tests
{
	// The road editor. The camera looks at the cell's membrane plates: near the screen's centre one pixel is about
	// 0.044 units on the plates, so 5 pixels apart is 0.22 (one node on F6) and 16 pixels apart is 0.71 (two nodes).
	public class EditorTests
	{
		private static Game NewRoad(string name = "road1")
		{
			// Two frames let the editor's GUI appear before the name field at (132, 55) is
			// clicked; tests that keep the default name read files beginning with road1.
			Game game = new Game("road_editor");
			game.Run("frames 2", "click 132 55", "type " + name, "click Create");
			return game;
		}

		// F2 at each point (x, y on screen), then Return.
		private static void Road(Game game, params int[] xy)
		{
			// xy holds pairs, so i steps by two; an odd count makes xy[i + 1] run past the end and
			// throw.
			for (int i = 0; i < xy.Length; i += 2) game.Run("mouse " + xy[i] + " " + xy[i + 1], "key F2");
			// Return ends the road; with a single point nothing is written yet.
			game.Run("key Return");
		}

		private static XmlDocument Xml(Game game, string file)
		{
			XmlDocument doc = new XmlDocument();
			// XmlDocument.Load throws if the editor has not written the file.
			doc.Load(game.Path_(file));
			return doc;
		}

		private static string[] Texts(XmlDocument doc, string xpath)
		{
			// Matches come back in document order; when nothing matches the array is empty.
			return doc.SelectNodes(xpath).Cast<XmlNode>().Select(n => n.InnerText).ToArray();
		}

		[Fact]
		public void DrawingARoadWritesItsPointsAndBackspaceTakesTheLastBack()
		{
			using (Game game = NewRoad())
			{
				// Backspace takes back the third point (700, 600), so only two stay placed.
				game.Run("mouse 400 500", "key F2", "mouse 500 500", "key F2", "mouse 700 600", "key F2", "key Backspace");
				game.Run("mouse 600 500", "frames 1");
				// The hover label names the part under the mouse and the distance from the last
				// point: 100 pixels from (500, 500) at about 0.044 units each gives 4.43.
				Assert.StartsWith("M02 [4.43", GameObject.Find("CreateNodes").guiText.text);
				game.Run("key F2", "key Return", "frames 1");
				XmlDocument road = Xml(game, "road1.xml");
				Assert.Equal(1, road.SelectNodes("selbevel/navigation/road").Count);
				// The point F2 places after Backspace gets id 2, and it lies on M02 while the
				// first two lie on M01.
				Assert.Equal(new[] { "0", "1", "2" }, Texts(road, "//point/nodeId"));
				Assert.Equal(new[] { "Cell.Membrana.M01", "Cell.Membrana.M01", "Cell.Membrana.M02" }, Texts(road, "//point/cellPart"));
				// Coordinates are compared as the written strings, so the float text format
				// matters as much as the value.
				Assert.Equal("-5.1450324", road.SelectSingleNode("//point[3]/y").InnerText);
				Assert.Equal("-0.5", road.SelectSingleNode("//point[3]/z").InnerText);
				Assert.Equal("-1", road.SelectSingleNode("//point[3]/zN").InnerText);
				Assert.True(game.Shows("Roads (1)"), game.Screen());
				// Each road is drawn as one lineClon object.
				Assert.Single(GameObject.FindGameObjectsWithTag("lineClon"));
				Assert.Empty(Engine.errors);
			}
		}

		[Fact]
		public void AdjustJoinsNearPointsAndShiftDeleteRemovesTheSelectedRoad()
		{
			using (Game game = NewRoad())
			{
				Road(game, 400, 500, 600, 500);
				Road(game, 605, 500, 700, 600);
				// Road 2 starts 5 pixels (0.22) from road 1's end; road 3 is far from both.
				Road(game, 512, 239, 512, 300);
				game.Run("key F6");
				// After F6 road 2's first point takes id 1 from road 1's end; the other points
				// keep their sequential ids 3, 4 and 5.
				Assert.Equal(new[] { "0", "1", "1", "3", "4", "5" }, Texts(Xml(game, "road1.xml"), "//point/nodeId"));
				// Shift and a click on (512, 239) select road 3; Backspace deletes it.
				game.Run("hold LeftShift", "click 512 239", "key Backspace", "release LeftShift", "frames 1");
				XmlDocument road = Xml(game, "road1.xml");
				Assert.Equal(2, road.SelectNodes("selbevel/navigation/road").Count);
				// Deleting a road does not renumber the rest: id 2 stays unused.
				Assert.Equal(new[] { "0", "1", "1", "3" }, Texts(road, "//point/nodeId"));
				Assert.Empty(Engine.errors);
			}
		}

		[Fact]
		public void SaveProgressWritesTheGraphWithEachPointsConnections()
		{
			using (Game game = NewRoad())
			{
				Road(game, 400, 500, 500, 500, 600, 500);
				game.Run("click Save Progress", "frames 1");
				XmlDocument graph = Xml(game, "road1G.xml");
				// Each of the three points becomes a node; the middle one links to both
				// neighbours.
				Assert.Equal(new[] { "0", "1", "2" }, Texts(graph, "selbevel/graph/node/id"));
				Assert.Equal(new[] { "0", "2" }, Texts(graph, "selbevel/graph/node[2]/nodeConn/idConn"));
				// 100 pixels between nodes 0 and 1 gives 4.435 units, checked to three decimals;
				// the file uses the invariant culture's decimal point.
				Assert.Equal(4.435f, float.Parse(graph.SelectSingleNode("selbevel/graph/node[1]/nodeConn/distance").InnerText, CultureInfo.InvariantCulture), 3);
			}
		}

		[Fact]
		public void ObjectivesAreSavedPlainAndEncryptedAndSaveAndCloseQuits()
		{
			using (Game game = NewRoad())
			{
				Road(game, 400, 500, 500, 500, 600, 500);
				game.Run("click Set Objetives", "frames 110");
				// F3 marks nodes 0 and 2 as objectives before they are saved.
				game.Run("mouse 400 500", "key F3", "mouse 600 500", "key F3", "click Save Objetives");
				Assert.Equal(2, GameObject.FindGameObjectsWithTag("nodesObjetive").Length);
				// Shift with F3 removes node 2's objective and rewrites the file without another
				// save click.
				game.Run("hold LeftShift", "mouse 600 500", "key F3", "release LeftShift", "frames 1");
				Assert.Equal(new[] { "0" }, Texts(Xml(game, "road1O.xml"), "selbevel/objetives/node"));
				// Decrypting with SecurityGame.secretKey must give back the plain file's exact
				// text.
				SecurityGame.DecryptFile(game.Path_("road1Oe.xml"), game.Path_("plain.xml"), SecurityGame.secretKey);
				Assert.Equal(File.ReadAllText(game.Path_("road1O.xml")), File.ReadAllText(game.Path_("plain.xml")));
				game.Run("mouse 500 500", "key F3", "click Save And Close", "frames 60");
				Assert.True(game.Session.Ended);
				// Node 1 is added after the earlier removal, so the saved list is 0 and 1.
				Assert.Equal(new[] { "0", "1" }, Texts(Xml(game, "road1O.xml"), "selbevel/objetives/node"));
				Assert.Empty(Engine.errors);
			}
		}

		[Fact]
		public void ALoadedRoadIsDrawnAgainAndNewPointsContinueItsIds()
		{
			string[] files = { "road1.xml", "road1G.xml" };
			string[] saved;
			using (Game first = NewRoad())
			{
				Road(first, 400, 500, 500, 500);
				// F12 writes both road1.xml and road1G.xml, which the second game needs.
				first.Run("key F12", "frames 1");
				saved = files.Select(f => File.ReadAllText(first.Path_(f))).ToArray();
			}
			using (Game game = new Game("road_editor", folder =>
			{
				// The prepare callback copies the saved files into the new game's folder before
				// the scene starts.
				for (int i = 0; i < files.Length; i++) File.WriteAllText(Path.Combine(folder, files[i]), saved[i]);
			}))
			{
				// The field at (132, 80) is the load name field, not the create field used by
				// NewRoad.
				game.Run("frames 2", "click 132 80", "type road1", "click Load", "frames 1");
				Assert.True(game.Shows("Can Edit..."), game.Screen());
				Assert.Single(GameObject.FindGameObjectsWithTag("lineClon"));
				Road(game, 400, 400, 450, 350);
				// New points continue from the loaded road's last id, so they get 2 and 3.
				Assert.Equal(new[] { "0", "1", "2", "3" }, Texts(Xml(game, "road1.xml"), "//point/nodeId"));

				// The road has no objectives file yet; an objective taken back before the save is not saved.
				game.Run("click Set Objetives", "frames 110", "mouse 400 500", "key F3", "mouse 500 500", "key F3");
				game.Run("hold LeftShift", "mouse 500 500", "key F3", "release LeftShift", "click Save Objetives", "frames 1");
				Assert.Equal(new[] { "0" }, Texts(Xml(game, "road1O.xml"), "selbevel/objetives/node"));
				Assert.Empty(Engine.errors);
			}
		}

		[Fact]
		public void LoadingANameWithNoFileDoesNothing()
		{
			using (Game game = new Game("road_editor"))
			{
				game.Run("frames 2", "click 132 80", "type nothere", "click Load", "frames 1");
				// With no file the editor stays on its load screen and creates no XML file.
				Assert.True(game.Shows("Load Road"), game.Screen());
				Assert.False(game.Shows("Can Edit..."));
				Assert.Empty(Directory.GetFiles(game.Folder, "*.xml"));
			}
		}

		// Rules the editor rests on.

		[Fact]
		public void OnlyPointsWithinHalfAUnitBecomeOneNodeTakingTheFirstRoadsPoint()
		{
			using (Game game = NewRoad())
			{
				Road(game, 400, 500, 600, 500);
				// Its start is 5 pixels (0.22) from road 1's end and its end 16 pixels (0.71) from
				// road 1's start; only the first pair is within half a unit.
				Road(game, 605, 500, 400, 516);
				game.Run("key F6");
				XmlDocument road = Xml(game, "road1.xml");
				Assert.Equal(new[] { "0", "1", "1", "3" }, Texts(road, "//point/nodeId"));
				// The joined point copies road 1's coordinates, while the two ends 0.71 apart keep
				// their own.
				Assert.Equal(road.SelectSingleNode("//road[1]/point[2]/x").InnerText, road.SelectSingleNode("//road[2]/point[1]/x").InnerText);
				Assert.NotEqual(road.SelectSingleNode("//road[1]/point[1]/y").InnerText, road.SelectSingleNode("//road[2]/point[2]/y").InnerText);
			}
		}

		[Fact]
		public void TheGraphKeepsOneNodePerIdJoiningTheConnectionsOfRoadsThatMeet()
		{
			using (Game game = NewRoad())
			{
				Road(game, 400, 500, 500, 500, 600, 500);
				Road(game, 605, 500, 700, 600);
				game.Run("key F6", "key F12", "frames 1");
				XmlDocument graph = Xml(game, "road1G.xml");
				// Road 2's first point joined node 2, so id 3 has no node of its own.
				Assert.Equal(new[] { "0", "1", "2", "4" }, Texts(graph, "selbevel/graph/node/id"));
				// Node 2 gathers its connection from road 1 (to 1) and from road 2 (to 4).
				Assert.Equal(new[] { "1", "4" }, Texts(graph, "selbevel/graph/node[id=2]/nodeConn/idConn"));
				Assert.Equal(new[] { "0", "2" }, Texts(graph, "selbevel/graph/node[id=1]/nodeConn/idConn"));
			}
		}

		[Fact]
		public void ARoadNeedsTwoPoints()
		{
			using (Game game = NewRoad())
			{
				Road(game, 400, 500);
				Assert.False(File.Exists(game.Path_("road1.xml")));
				// The lone first point stays and forms a two-point road with this one.
				Road(game, 500, 500);
				Assert.Equal(new[] { "0", "1" }, Texts(Xml(game, "road1.xml"), "//point/nodeId"));
			}
		}

		// The keys the editor's help lists: F1 the frame rate, F5 rewinds the animation of the part under the mouse, which the
		// editor holds still from the start.
		[Fact]
		public void F1ShowsTheFrameRateAndF5RewindsTheAnimationUnderTheMouse()
		{
			using (Game game = new Game("road_editor"))
			{
				game.Run("frames 2");
				Animation membrane = GameObject.Find("Cell/Membrana").animation;
				// The editor starts with the membrane's animation disabled.
				Assert.False(membrane.enabled);
				game.Run("key F1", "frames 30");
				// The harness's frames show as 50.00 fps; a second F1 hides the label.
				Assert.True(game.Shows("50.00 fps"), game.Screen());
				game.Run("key F1", "frames 1");
				Assert.False(game.Shows("50.00 fps"));

				membrane.Play("idle");
				game.Run("mouse 400 500", "frames 20");
				// Twenty frames at 50 fps move the playing clip about 0.4 seconds along.
				Assert.True(membrane["idle"].time > 0.3f);
				game.Run("key F5");
				Assert.Equal(0f, membrane["idle"].time);
				Assert.Empty(Engine.errors);
			}
		}
	}
}
