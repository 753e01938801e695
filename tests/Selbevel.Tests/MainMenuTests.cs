/*
 * Checks the main menu's screens, each in a fresh run. It covers the options dialog with its
 * language, volume, resolution, screen mode and quality, which only Accept writes to options.kok.
 * It also covers the manual, the credits checked against the language file, and the top ten read
 * from an encrypted score file. Each test goes to the main menu and clicks buttons by their label
 * or screen position. It then reads the screen, the engine's settings or the saved file.
 */
using System.IO;
using UnityEngine;
using Xunit;

namespace Selbevel.Tests
{
	public class MainMenuTests
	{
		/// <summary>
		/// Reads the options file from the run's own folder, where the game writes it.
		/// </summary>
		private static string Options(Game game) { return File.ReadAllText(game.Path_("options.kok")); }

		[Fact]
		public void PickingEnglishTurnsTheMenuToEnglishAndSavesIt()
		{
			using (Game game = new Game())
			{
				game.ToMainMenu();
				game.Run("click OPCIONES", "click Español", "click English", "click ACEPTAR", "frames 2");
				Assert.True(game.Shows("PLAY"), game.Screen());
				Assert.False(game.Shows("JUGAR"));
				Assert.Contains("<language>en_US</language>", Options(game));
			}
		}

		[Fact]
		public void CancelAndEscapeLeaveTheOptionsWithNothingSaved()
		{
			using (Game game = new Game())
			{
				game.ToMainMenu();
				// The whole file is compared later, so any field that Cancel or Escape wrote would
				// fail the test.
				string before = Options(game);
				game.Run("click OPCIONES", "click Español", "click English", "click CANCELAR", "frames 2");
				Assert.True(game.Shows("JUGAR"));
				game.Run("click OPCIONES", "click Español", "click English", "key Escape", "frames 2");
				Assert.True(game.Shows("JUGAR"));
				Assert.Equal(before, Options(game));
			}
		}

		[Fact]
		public void VolumeResolutionScreenModeAndQualityAreAppliedAndSaved()
		{
			using (Game game = new Game())
			{
				game.ToMainMenu();
				// The three clicks by position hit controls that have no label to click, and the
				// assertions below give the values they must leave. Each dropdown is opened by
				// clicking its current value and then set by clicking the new one.
				game.Run("click OPCIONES", "click 609 377", "click 709 437", "click 739 257",
					"click 1024 x 768", "click 800 x 600", "click Buena", "click Rápida");
				game.Run("click ACEPTAR", "frames 2");
				string saved = Options(game);
				Assert.Contains("<width>800</width>", saved);
				Assert.Contains("<full_screen>False</full_screen>", saved);
				Assert.Contains("<graphic_quality>Fast</graphic_quality>", saved);
				Assert.Contains("<music_volume>0.25</music_volume>", saved);
				Assert.Contains("<soundfx_volume>0.75</soundfx_volume>", saved);
				// Both the saved file and the live engine settings are checked, so applying and
				// saving are each covered.
				Assert.Equal(800, UnityEngine.Screen.width);
				Assert.False(UnityEngine.Screen.fullScreen);
				Assert.Equal(QualityLevel.Fast, QualitySettings.currentLevel);
				Assert.Equal(0.25f, VolumeControl.MUSIC_VOLUME);
				Assert.Equal(0.75f, VolumeControl.SOUNDFX_VOLUME);
			}
		}

		[Fact]
		public void TheManualShowsItsFirstTopicAndBackReturns()
		{
			using (Game game = new Game())
			{
				game.ToMainMenu();
				game.Run("click MANUAL");
				Assert.True(game.Shows("MANUAL DE SELBEVEL"), game.Screen());
				game.Run("click VOLVER", "frames 2");
				Assert.True(game.Shows("JUGAR"));
			}
		}

		[Fact]
		public void TheCreditsShowTheLanguageFilesNamesAndBackReturns()
		{
			using (Game game = new Game())
			{
				game.ToMainMenu();
				game.Run("click CRÉDITOS");
				Assert.True(game.Shows("Universidad Ejemplo y Laboratorio Demo"), game.Screen());
				Assert.True(game.Shows("Colaboradores"));
				Assert.False(game.Shows("ERROR ON CREDITS"));
				game.Run("click VOLVER", "frames 2");
				Assert.True(game.Shows("JUGAR"));
			}
		}

		[Fact]
		public void CreditsThatDifferFromTheGamesListShowTheError()
		{
			using (Game game = new Game(prepare: folder =>
			{
				string path = Path.Combine(folder, "Lang", "selbevel_language_es-CL.kla");
				// Renaming one entry in the Spanish language file makes the credits differ from
				// the game's own list of names.
				File.WriteAllText(path, File.ReadAllText(path).Replace("Colaboradores", "Otros"));
			}))
			{
				game.ToMainMenu();
				game.Run("click CRÉDITOS");
				Assert.True(game.Shows("ERROR ON CREDITS MATCHING"), game.Screen());
				// The error replaces the credits page, Back button included, so the test leaves
				// with Escape.
				Assert.False(game.Shows("VOLVER"));
				game.Run("key Escape", "frames 2");
				Assert.True(game.Shows("JUGAR"));
			}
		}

		[Fact]
		public void TheTopTenShowsTheSavedTableAndContinueReturns()
		{
			using (Game game = new Game(prepare: folder =>
			{
				Directory.CreateDirectory(Path.Combine(folder, "Scores"));
				string plain = Path.Combine(folder, "plain.xml");
				string rows = "";
				// Ten rows with scores from 500 down to 491 and missions cycling through 1 to 7.
				// The game reads the table only in its encrypted form under Scores.
				for (int i = 0; i < 10; i++) rows += "<top><name>Tester" + i + "</name><score>" + (500 - i) + "</score><mision>" + (i % 7 + 1) + "</mision></top>";
				File.WriteAllText(plain, "<?xml version=\"1.0\" encoding=\"ISO-8859-1\"?><scores>" + rows + "</scores>");
				SecurityGame.EncryptFile(plain, Path.Combine(folder, "Scores", "scorestop.kok"), SecurityGame.secretKey);
			}))
			{
				game.ToMainMenu();
				game.Run("click MEJORES PUNTAJES");
				Assert.True(game.Shows("Tester0"), game.Screen());
				Assert.True(game.Shows("Tester9"));
				// 491 is the tenth row's score (500 - 9), so this shows the table is drawn down to
				// its last row.
				Assert.True(game.Shows("491"));
				game.Run("click CONTINUAR", "frames 2");
				Assert.True(game.Shows("JUGAR"));
			}
		}
	}
}
