/*
 * Tests the debug keys and overlays in level 1: each test opens the level through Level(), sends
 * keys or mouse moves, and checks both the screen dump and static game state such as
 * GUIProperties, VolumeControl, LevelsFinished and Time.timeScale. Clock and Item read values out
 * of the screen dump's text, so these tests depend on its line format ("Label \"text\" (x, y, w,
 * h)").
 */
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

namespace Selbevel.Tests
{
	// The debugging tools in a level: the keys, the frame rate, the air paths and the name under the mouse.
	public class DebugTests
	{
		private static Game Level()
		{
			Game game = new Game();
			game.ToLevel(1);
			return game;
		}

		// The level's clock on the HUD, in seconds.
		private static int Clock(Game game)
		{
			// The first label shaped "MM:SS" is taken as the clock, so "02:15" gives 2 * 60 + 15 =
			// 135 seconds; with no such label the assert fails and prints the screen.
			Match m = Regex.Match(game.Screen(), "Label \"(\\d\\d):(\\d\\d)\"");
			Assert.True(m.Success, game.Screen());
			return int.Parse(m.Groups[1].Value) * 60 + int.Parse(m.Groups[2].Value);
		}

		private static string Item(Game game, string text)
		{
			// Returns the first line of the screen dump that contains the text, or null when none
			// does.
			return game.Screen().Split('\n').FirstOrDefault(l => l.Contains(text));
		}

		[Fact]
		public void F1ShowsTheFrameRateAndHidesItAgain()
		{
			using (Game game = Level())
			{
				Assert.False(game.Shows("fps"));
				game.Run("key F1", "frames 30");
				// The whole line is compared, so both the rate's text and the label's rectangle
				// must match.
				Assert.Equal("Label \"50.00 fps\" (0, 0, 30, 20)", Item(game, "fps"));
				game.Run("key F1", "frames 1");
				Assert.False(game.Shows("fps"));
			}
		}

		[Fact]
		public void KeypadDivideHidesTheHudAndShowsItAgain()
		{
			using (Game game = Level())
			{
				// Checks that the clock is present first, so its absence afterwards is due to the
				// key.
				Clock(game);
				game.Run("key KeypadDivide", "frames 1");
				Assert.False(GUIProperties.ON_SCREEN);
				Assert.False(GUIProperties.QUESTS_ON_SCREEN);
				Assert.DoesNotMatch("Label \"\\d\\d:\\d\\d\"", game.Screen());
				game.Run("key KeypadDivide", "frames 1");
				Clock(game);
			}
		}

		[Fact]
		public void KeypadMultiplyMutesTheSoundsAndUnmutesThem()
		{
			using (Game game = Level())
			{
				AudioSource click = GameObject.Find("SoundsFX/GUI_Click01_snd").audio;
				Assert.True(click.volume > 0f);
				game.Run("key KeypadMultiply", "frames 5");
				Assert.True(VolumeControl.MUTE_ALLSOUNDS);
				Assert.Equal(0f, click.volume);
				game.Run("key KeypadMultiply", "frames 5");
				Assert.True(click.volume > 0f);
			}
		}

		// The debug mute is forced every frame: the in-game sound menu cannot undo it.
		[Fact]
		public void TheDebugMuteHoldsAgainstTheVolumeControl()
		{
			using (Game game = Level())
			{
				VolumeControl volume = GameObject.Find("VolumeControl").GetComponent<VolumeControl>();
				game.Run("key KeypadMultiply", "frames 5");
				// Clears the mute by hand, as the sound menu would; five frames later the debug
				// mute has forced it back on.
				volume.mute_allSounds = false;
				game.Run("frames 5");
				Assert.True(volume.mute_allSounds);
				Assert.Equal(0f, GameObject.Find("SoundsFX/GUI_Click01_snd").audio.volume);
			}
		}

		[Fact]
		public void KeypadPlusSpeedsTheGameUpAndMinusBringsItBack()
		{
			using (Game game = Level())
			{
				// Each press adds one step, so three presses take the speed from 1 to 4.
				game.Run("key KeypadPlus", "key KeypadPlus", "key KeypadPlus");
				Assert.Equal(4f, Time.timeScale);
				int before = Clock(game);
				game.Run("frames 100");
				// 100 frames at speed 4 move the clock about 8 seconds, which is about 0.02 s of
				// game time per frame at speed 1; the range allows for where the second ticks
				// over.
				Assert.InRange(Clock(game), before + 7, before + 9);
				game.Run("key KeypadMinus");
				Assert.Equal(1f, Time.timeScale);
				before = Clock(game);
				game.Run("frames 100");
				Assert.InRange(Clock(game), before + 1, before + 3);
			}
		}

		// The speed goes up one step a press up to 20, never from a paused game, and minus goes straight back to 1.
		[Fact]
		public void TheSpeedStopsAtTwentyAndStaysStillWhilePaused()
		{
			using (Game game = Level())
			{
				// Only 19 presses are needed to go from 1 to 20, so the extra six must leave the
				// speed at 20.
				for (int i = 0; i < 25; i++) game.Run("key KeypadPlus");
				Assert.Equal(20f, Time.timeScale);
				game.Run("key KeypadMinus");
				Assert.Equal(1f, Time.timeScale);
				game.Run("key P", "frames 1");
				Assert.Equal(0f, Time.timeScale);
				// Plus is pressed while paused and the speed has to stay at 0.
				game.Run("key KeypadPlus", "frames 1");
				Assert.Equal(0f, Time.timeScale);
			}
		}

		[Theory]
		[InlineData("G", "MissionSuccess", "MISIÓN CUMPLIDA")]
		[InlineData("H", "MissionFail", "MISIÓN FALLIDA")]
		public void CtrlAltGWinsAndCtrlAltHFailsTheMission(string key, string screen, string label)
		{
			using (Game game = Level())
			{
				// The end screen's object and its component share one name, so the string lookup
				// finds the component; the cast gives access to enabled.
				Behaviour end = (Behaviour)GameObject.Find(screen).GetComponent(screen);
				Assert.False(end.enabled);
				game.Run("key LeftControl+LeftAlt+" + key, "frames 5");
				Assert.True(end.enabled);
				Assert.True(game.Shows(label), game.Screen());
				// Both end screens stop game time.
				Assert.Equal(0f, Time.timeScale);
			}
		}

		[Fact]
		public void CtrlAltAFinishesEveryLevelAndWins()
		{
			using (Game game = Level())
			{
				game.Run("key LeftControl+LeftAlt+A", "frames 5");
				Assert.All(LevelsFinished.LEVEL_FINISHED, finished => Assert.True(finished));
				Assert.True(game.Shows("MISIÓN CUMPLIDA"), game.Screen());
			}
		}

		// The mission keys need both Ctrl and Alt held.
		[Fact]
		public void TheMissionKeysDoNothingWithoutCtrlAndAlt()
		{
			using (Game game = Level())
			{
				// Each mission key is pressed with only one of the two modifiers.
				game.Run("key LeftControl+G", "key LeftAlt+H", "key LeftAlt+A", "frames 5");
				Assert.False(GameObject.Find("MissionSuccess").GetComponent<MissionSuccess>().enabled);
				Assert.False(GameObject.Find("MissionFail").GetComponent<MissionFail>().enabled);
				Assert.DoesNotContain(true, LevelsFinished.LEVEL_FINISHED);
				Assert.Equal(1f, Time.timeScale);
			}
		}

		// A line for every link between air nodes, drawn once the command center's nodes (ids from 1001) have joined them.
		[Fact]
		public void TheAirPathsShowALineForEachLinkBetweenNodes()
		{
			using (Game game = Level())
			{
				AirNode[] nodes = GameObject.Find("MasterLevelGO").GetComponent<MasterLevel>().allAirNodes.Cast<AirNode>().ToArray();
				Transform lines = GameObject.Find("DebugTools/LineConns").transform;
				// Only links whose idConn matches a known node are counted, and each one must have
				// exactly one line object.
				Assert.Equal(nodes.Sum(n => n.connects.Cast<AirNodeConn>().Count(c => nodes.Any(m => m.id == c.idConn))), lines.childCount);
				// A line whose name starts with "100" shows that the command center's nodes were
				// linked.
				Assert.Contains(lines.Cast<Transform>(), t => t.name.StartsWith("100"));
				foreach (Transform t in lines)
				{
					// Line names read "from_to_to", so "1001_to_5" splits into the ids 1001 and 5,
					// and the line's two ends must be those nodes' positions in that order.
					string[] ids = t.name.Split(new[] { "_to_" }, System.StringSplitOptions.None);
					LineRenderer line = t.GetComponent<LineRenderer>();
					Assert.Equal(nodes.First(n => n.id.ToString() == ids[0]).position, line.GetPosition(0));
					Assert.Equal(nodes.First(n => n.id.ToString() == ids[1]).position, line.GetPosition(1));
				}
			}
		}

		// The name of what the mouse points at, from the part's MyTagName, with a black shadow one pixel down and left.
		[Fact]
		public void TheNameOfWhatTheMouseIsOverShowsWithItsShadow()
		{
			using (Game game = Level())
			{
				// 512, 384 is where the test points the mouse, and it expects something named to
				// be under it there.
				game.Run("mouse 512 384", "frames 1");
				Camera camera = Camera.main;
				RaycastHit hit;
				int mask = 0;
				foreach (string layer in new[] { "Navigation", "Nanobots", "ATPGroup", "GlucosaGroup", "BadGuys", "Vesiculas", "CommandCenter", "Microtubulos" })
					mask |= 1 << LayerMask.NameToLayer(layer);
				// The ray uses the layers in the mask and the camera's radio as its length, so a
				// hit beyond radio would not count.
				Assert.True(Physics.Raycast(camera.ScreenPointToRay(Input.mousePosition), out hit, camera.GetComponent<SelbevelCamera>().radio, mask));
				string name = hit.collider.GetComponent<MyTagName>().tagName;
				Assert.NotEmpty(name);
				GameObject tag = GameObject.Find("ShowTag");
				GUIText shadow = tag.transform.Find("ShowTag_alt").guiText;
				Assert.Equal(name, tag.guiText.text);
				Assert.Equal(name, shadow.text);
				Assert.Equal(Color.black, shadow.material.color);
				// The shadow sits one pixel left of and one pixel below the name.
				Assert.Equal(tag.guiText.pixelOffset - new Vector2(1f, 1f), shadow.pixelOffset);
				Assert.Contains("GUIText \"" + name + "\" (512, 384, 0, 0)", game.Screen());
				// The test expects nothing named under 40, 40, so the label clears.
				game.Run("mouse 40 40", "frames 1");
				Assert.Equal("", tag.guiText.text);
			}
		}

		// The sky and the fog follow the visor the HUD selects.
		[Fact]
		public void TheSkyAndTheFogFollowTheVisor()
		{
			using (Game game = Level())
			{
				VisorControl visor = GameObject.Find("VisorControlGO").GetComponent<VisorControl>();
				Assert.Same(visor.skyBoxNormal, RenderSettings.skybox);
				Assert.True(RenderSettings.fog);
				// Visor 2 is the energy visor, as the asserts show; the changed flag is raised
				// together with the index, and three frames let the switch take effect.
				visor.visorSelected = 2;
				visor.changed = true;
				game.Run("frames 3");
				Assert.Same(visor.skyBoxEnergy, RenderSettings.skybox);
				// The expected fog colour and density are read from the FogSettings on DebugTools.
				FogSettings fog = GameObject.Find("DebugTools").GetComponent<FogSettings>();
				Assert.Equal(fog.energyColor, RenderSettings.fogColor);
				Assert.Equal(fog.energyDensity, RenderSettings.fogDensity);
			}
		}
	}
}
