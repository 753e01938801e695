/*
 * Checks the Player's start-up: the logos and the files written on a first start, the logos giving
 * way to the Spanish main menu by themselves, saved options applied on a later start, and the exit
 * button ending the session.
 */
using System.IO;
using UnityEngine;
using Xunit;

namespace Selbevel.Tests
{
	public class StartTests
	{
		[Fact]
		public void FirstStartShowsTheLogosThenTheMainMenuInSpanish()
		{
			using (Game game = new Game())
			{
				game.Run("frames 5");
				Assert.Contains("[logo1]", game.Screen());
				// A first start writes options.kok and LogHardware.txt into the game's folder, and
				// MasterGame marks the game as playable.
				Assert.True(File.Exists(game.Path_("options.kok")));
				Assert.True(File.Exists(game.Path_("LogHardware.txt")));
				Assert.True(MasterGame.gameIsOkToPlay);
				game.ToMainMenu();
				Assert.Equal("main_menu_3D", Application.loadedLevelName);
				foreach (string btn in new[] { "JUGAR", "OPCIONES", "CRÉDITOS", "SALIR", "MANUAL" })
					Assert.True(game.Shows(btn), btn + " missing:\n" + game.Screen());
				Assert.Empty(Engine.errors);
			}
		}

		[Fact]
		public void TheLogosLeadToTheMenuByThemselves()
		{
			using (Game game = new Game())
			{
				// With no input, 600 frames are enough for the logos to reach main_menu_3D.
				game.Run("frames 600");
				Assert.Equal("main_menu_3D", Application.loadedLevelName);
			}
		}

		[Fact]
		public void ASecondStartAppliesTheSavedOptions()
		{
			// The saved options ask for 800x600 windowed, Fast quality, effects at 0.25 and
			// English; with them the logos are skipped and the menu labels are in English.
			using (Game game = new Game(prepare: folder => File.WriteAllText(Path.Combine(folder, "options.kok"),
				"<?xml version=\"1.0\" encoding=\"ISO-8859-1\"?><options><resolution><width>800</width><height>600</height></resolution>"
				+ "<full_screen>False</full_screen><graphic_quality>Fast</graphic_quality><music_volume>0.5</music_volume>"
				+ "<soundfx_volume>0.25</soundfx_volume><language>en_US</language></options>")))
			{
				game.Run("frames 5");
				Assert.DoesNotContain("[logo1]", game.Screen());
				game.ToMainMenu();
				Assert.Equal(800, UnityEngine.Screen.width);
				Assert.False(UnityEngine.Screen.fullScreen);
				Assert.Equal(QualityLevel.Fast, QualitySettings.currentLevel);
				Assert.Equal(0.25f, VolumeControl.SOUNDFX_VOLUME);
				Assert.True(game.Shows("PLAY"), game.Screen());
				Assert.True(game.Shows("EXIT"));
			}
		}

		[Fact]
		public void TheExitButtonEndsThePlayer()
		{
			using (Game game = new Game())
			{
				game.ToMainMenu();
				// The Player answers quit to a click on SALIR, and its session reports that it has
				// ended.
				Assert.Equal("quit", game.Run("click SALIR"));
				Assert.True(game.Session.Ended);
			}
		}
	}
}
