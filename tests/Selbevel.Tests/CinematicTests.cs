/*
 * Checks the mission stories and the final cinematic by driving a Game with scripted commands
 * (clicks, keys, runs of frames) and then reading the loaded scene's name and the screen dump. A
 * test starts either at the main menu through ChooseMission or at the "level_00" scene selector,
 * and each Game is disposed by its using block. The story is expected to advance on Space or on a
 * click, to go back on Backspace, to skip on Escape, and to end in the mission's loading scene or,
 * for the final cinematic, the main menu.
 */
using UnityEngine;
using Xunit;

namespace Selbevel.Tests
{
	public class CinematicTests
	{
		// The main menu's Play, then a mission's button: its story, after the fade in and the first second.
		private static void ChooseMission(Game game, int mission)
		{
			game.ToMainMenu();
			// The mission button's label is built from the number, so mission 1 clicks "MISIÓN 1";
			// the 65 frames let the first picture's text appear before any assert.
			game.Run("click JUGAR", "click MISIÓN " + mission, "frames 65");
		}

		[Fact]
		public void AMissionsStoryShowsPictureByPictureThenTheLoadingScreen()
		{
			using (Game game = new Game())
			{
				ChooseMission(game, 1);
				Assert.Equal("level_01_cinematic", Application.loadedLevelName);
				// Each assert passes the screen dump as its message, so a failure prints what was
				// on screen.
				Assert.True(game.Shows("La célula está en peligro"), game.Screen());
				// A picture shows in the screen dump as its name in brackets.
				Assert.Contains("[cinematic_lvl1_img1]", game.Screen());
				game.Run("key Space", "frames 60");
				Assert.True(game.Shows("Nuestro equipo médico"), game.Screen());
				// A click anywhere advances the story the same way Space does.
				game.Run("click 500 300", "frames 60");
				Assert.True(game.Shows("Primero hay que recolectar glucosa"), game.Screen());
				game.Run("key Space", "frames 60");
				Assert.True(game.Shows("Crea tus primeros nanobots"), game.Screen());
				game.Run("key Space", "frames 30");
				// Space on the fourth and last picture leaves the story for the mission's loading
				// scene, and "Cargando" is only checked after a few more frames.
				Assert.Equal("level_01_loadingIn", Application.loadedLevelName);
				game.Run("frames 5");
				Assert.True(game.Shows("Cargando"), game.Screen());
				// No error may have been logged during the whole run.
				Assert.Empty(Engine.errors);
			}
		}

		[Fact]
		public void BackspaceGoesBackAPictureAndEscapeSkipsTheStory()
		{
			using (Game game = new Game())
			{
				ChooseMission(game, 5);
				game.Run("key Space", "frames 60");
				Assert.True(game.Shows("Repáralo pronto"), game.Screen());
				// Backspace goes back from the second picture to the first.
				game.Run("key Backspace", "frames 60");
				Assert.True(game.Shows("Un lisosoma está dañado"), game.Screen());
				// Escape skips the rest of the story and goes straight to the loading scene.
				game.Run("key Escape", "frames 5");
				Assert.Equal("level_05_loadingIn", Application.loadedLevelName);
				Assert.True(game.Shows("Cargando"), game.Screen());
			}
		}

		[Fact]
		public void TheSceneSelectorOpensAMissionsStoryAndQuits()
		{
			using (Game game = new Game("level_00"))
			{
				// The two frames let the selector draw before its button is clicked.
				game.Run("frames 2", "click JUGAR MISIÓN IV", "frames 60");
				Assert.Equal("level_04_cinematic", Application.loadedLevelName);
				game.Run("frames 20");
				Assert.True(game.Shows("Los ribosomas necesitan ayuda"), game.Screen());
			}
			// A fresh Game is started because the first one has already left the selector.
			using (Game game = new Game("level_00"))
			{
				game.Run("frames 2", "click SALIR", "frames 60");
				Assert.True(game.Session.Ended);
			}
		}

		[Fact]
		public void TheFinalCinematicShowsItsPicturesThenTheMainMenu()
		{
			using (Game game = new Game("level_00"))
			{
				game.Run("frames 2", "click CINEMATICA FINAL", "frames 60");
				Assert.Equal("cinematica_final", Application.loadedLevelName);
				Assert.Contains("[cinematic_final_img1]", game.Screen());
				game.Run("key Space", "frames 40");
				Assert.Contains("[cinematic_final_img2]", game.Screen());
				game.Run("click 500 300", "frames 40");
				Assert.Contains("[cinematic_final_img3]", game.Screen());
				// After the third and last picture, 150 frames are enough to return to the main
				// menu.
				game.Run("key Space", "frames 150");
				Assert.Equal("main_menu_3D", Application.loadedLevelName);
			}
		}
	}
}
