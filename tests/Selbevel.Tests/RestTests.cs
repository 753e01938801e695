/*
 * Checks level-wide behaviour through the Game harness: the black fade-in, the info label that
 * follows the mouse over the cell's and the command center's energy, a scripted blinking arrow,
 * per-virus copies of a way in, and the alcohol's layers. Level swaps the level's script for the
 * given logics, goes to the level from the menus and waits until LogicLevel's dLOGIC_GAME has a
 * handler. After that, Script() returns the same LogicLevel, so a test can fire an output into the
 * script itself. Until fails with a screen dump if its condition never holds.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

using static Selbevel.Tests.Game;

namespace Selbevel.Tests
{
	// The level's parts no other area placed, where the player sees them: the fade from black, the info label on the
	// cell's and the command center's energy, the arrow over the cell's energy, the viruses' own ways, the alcohol's particles.
	public class RestTests
	{
		// The HUD with the cell's label and the info label on.
		private static readonly string Hud = string.Concat(new[] { "celllabel", "cellhealth", "cclabel", "cccamera", "cccreategatherer", "cccreatehunter",
			"cccreateconstructor", "ccrecycle", "cchealth", "visornormal", "visorenergy", "visormolecule", "cameraborder", "camerabtns", "timer",
			"infolabelrect", "infolabeldefault" }.Select(f => "<" + f + ">" + (f.StartsWith("cell") || f.StartsWith("infolabel") ? "true" : "false") + "</" + f + ">"));

		// A level whose script runs the given logics, started from the menus, until the script is running.
		private static Game Level(int level, params string[] logics)
		{
			Game game = new Game(prepare: LevelScript(level, logics));
			game.ToLevel(level, 0);
			// Waits at most 300 single frames for the script to have a handler; if it never gets
			// one, Until fails the test.
			Until(game, () => Script() != null, 300);
			// The mouse is set mid-screen before five more frames run, so no screen edge turns the
			// camera while the test reads the HUD.
			game.Run("mouse 512 384", "frames 5");
			return game;
		}

		private static LogicLevel Script()
		{
			GameObject go = GameObject.Find("LogicLevelGO");
			LogicLevel logic = go != null ? go.GetComponent<LogicLevel>() : null;
			// A missing object, a missing component or a delegate with no handler all give null,
			// so Until can poll this while the level is still loading.
			return logic != null && logic.dLOGIC_GAME != null ? logic : null;
		}

		private static void Until(Game game, Func<bool> done, int frames)
		{
			// The condition is checked before every frame, so one that already holds costs no
			// frames; at most frames frames run.
			for (int i = 0; i < frames && !done(); i++) game.Run("frames 1");
			Assert.True(done(), "still waiting after " + frames + " frames:\n" + game.Screen());
		}

		/// <summary>
		/// Truncates to whole pixels: 12.9 becomes 12.
		/// </summary>
		private static string At(Vector2 p) { return ((int)p.x) + " " + ((int)p.y); }

		[Fact]
		public void ALevelStaysBlackUntilItIsReadyThenFadesIn()
		{
			using (Game game = new Game())
			{
				game.ToMainMenu();
				// The level is loaded directly rather than through the menus, so the black overlay
				// is caught before MasterLevel reports the level ready.
				Application.LoadLevel("level_01");
				game.Run("frames 2");
				MasterLevel master = GameObject.Find("MasterLevelGO").GetComponent<MasterLevel>();
				Assert.False(master.isLevelOk);
				GUIItem black = game.Session.Find("[black_fade]");
				Assert.NotNull(black);
				Assert.Equal(1f, black.alpha);
				// While the level is not ready the overlay covers the whole screen at full alpha.
				Assert.True(black.rect.width >= UnityEngine.Screen.width && black.rect.height >= UnityEngine.Screen.height);

				Until(game, () => master.isLevelOk, 100);
				game.Run("frames 25");
				// About 25 frames after the level is ready the fade is midway, with alpha between
				// 0.3 and 0.7; 30 more frames end it and its object is gone.
				float half = game.Session.Find("[black_fade]").alpha;
				Assert.InRange(half, 0.3f, 0.7f);
				game.Run("frames 30");
				Assert.False(game.Shows("[black_fade]"));
				Assert.Null(GameObject.Find("BlackFadeOut"));
			}
		}

		[Fact]
		public void TheInfoLabelExplainsTheEnergyUnderTheMouse()
		{
			using (Game game = new Game())
			{
				game.ToLevel(1);
				Assert.True(game.Shows("Selecciona y mueve tus nanobots."));

				// The cell's energy: the mouse on the cell's label.
				Rect cell = GameObject.Find("GUICell").GetComponent<CellLabelGUI>().imageRect;
				// imageRect is in the HUD's top-left coordinates, which the mouse command takes as
				// they are.
				game.Run("mouse " + At(cell.center), "frames 2");
				Assert.True(game.Shows("Energía de la célula: baja cuando los virus y las bacterias la atacan."));
				Assert.True(game.Shows("[info_cellenergy]"));
				Assert.False(game.Shows("Selecciona y mueve tus nanobots."));

				// The command center's energy: the mouse on its health bar.
				game.Run("mouse " + At(game.Session.Find("[healthImage]").rect.center), "frames 2");
				Assert.True(game.Shows("Energía del centro de comando: el ATP con que fabrica nanobots."));
				Assert.True(game.Shows("[info_ccenergy]"));
				Assert.False(game.Shows("Energía de la célula"));

				game.Run("mouse 512 384", "frames 2");
				Assert.False(game.Shows("Energía del centro de comando"));
				Assert.True(game.Shows("Selecciona y mueve tus nanobots."));
				Assert.Empty(Engine.errors);
			}
		}

		[Fact]
		public void SetBlinkBtnCellEnergyBlinksAnArrowOverTheCellsLabelUntilTurnedOff()
		{
			string blink = "<btntoblink>cellenergy</btntoblink><blink>true</blink><arrow>";
			// guicontrol runs at startlevel and outputs hud, which starts arrowon; arrowoff
			// listens for off, which only the test sends later through Script().
			using (Game game = Level(1, Logic("guicontrol", "startlevel", "hud", Hud), Logic("setblinkbtn", "hud", "arrowon", blink + "true</arrow>"),
				Logic("setblinkbtn", "off", "arrowoff", blink + "false</arrow>")))
			{
				Rect cell = GameObject.Find("GUICell").GetComponent<CellLabelGUI>().imageRect;
				GUIItem arrow = game.Session.Find("[arrow_cellenergy]");
				Assert.NotNull(arrow);
				// The arrow is placed 100 px right of and 78 px above the label's top-left corner,
				// within 1 px.
				Assert.Equal(cell.xMin + 100f, arrow.rect.x, 1);
				Assert.Equal(cell.yMin - 78f, arrow.rect.y, 1);

				// It fades in and out.
				float[] alphas = Enumerable.Range(0, 60).Select(i => { game.Run("frames 1"); return game.Session.Find("[arrow_cellenergy]").alpha; }).ToArray();
				// Over 60 frames the alpha reaches above 0.9 and below 0.1, which covers at least
				// one full blink.
				Assert.True(alphas.Max() > 0.9f && alphas.Min() < 0.1f, string.Join(" ", alphas));

				Script().dLOGIC_GAME("off");
				game.Run("frames 2");
				Assert.False(game.Shows("[arrow_cellenergy]"));
			}
		}

		[Fact]
		public void EachVirusOfAWaveFliesAWayInOfItsOwn()
		{
			string wave = "<waynum>1</waynum><quantity>3</quantity><mindelayappear>0.2</mindelayappear><maxdelayappear>0.2</maxdelayappear>"
				+ "<pathduration>30</pathduration><lifepoints>100</lifepoints>";
			using (Game game = Level(1, Logic("setvirus", "startlevel", "wave", wave)))
			{
				Transform ways = GameObject.Find("WaysVirus").transform;
				// The three viruses of the wave each get a clone of the way under WaysVirus as
				// they appear.
				Until(game, () => ways.childCount == 3, 400);
				game.Run("frames 5");
				Transform template = GameObject.Find("SplineWayVirusIn01").transform;
				Transform[] clones = Enumerable.Range(0, 3).Select(i => ways.GetChild(i)).ToArray();

				// Their ends near the nucleus are shaken apart; the points on the way in stay where the path has them.
				Vector3[] ends = clones.Select(w => w.Find("Sphere03").position).ToArray();
				// Each end point differs from the other two and from the template's end by more
				// than a tiny amount, but by no more than 10 units.
				Assert.True(Vector3.Distance(ends[0], ends[1]) > 0.01f && Vector3.Distance(ends[1], ends[2]) > 0.01f && Vector3.Distance(ends[0], ends[2]) > 0.01f);
				Assert.All(ends, e => Assert.InRange(Vector3.Distance(e, template.Find("Sphere03").position), 0.001f, 10f));
				foreach (Transform w in clones)
					foreach (string kept in new[] { "Sphere01", "Sphere02" })
						Assert.Equal(template.Find(kept).position, w.Find(kept).position);
			}
		}

		[Fact]
		public void TheAlcoholPouredInCarriesParticlesInEachLayer()
		{
			using (Game game = Level(5, Logic("setalcohol", "startlevel", "poured", "<destroylayer>gone1</destroylayer>")))
			{
				game.Run("frames 2");
				GameObject alcohol = GameObject.Find("Alcohol(Clone)");
				Assert.NotNull(alcohol);
				// The poured alcohol has three layers, and each has particles under it.
				Assert.Equal(3, alcohol.transform.childCount);
				foreach (Transform layer in alcohol.transform)
					Assert.NotNull(layer.Find("alcohol_particles(Clone)"));
				Assert.Empty(Engine.errors);
			}
		}
	}
}
