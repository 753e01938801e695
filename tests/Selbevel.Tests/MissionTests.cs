/*
 * Plays missions through a level whose script is replaced by a few logic elements. It checks the
 * pause menus, winning and losing, the score screen and the encrypted score files written under
 * Scores. Element, Success and Quiet build those scripts; Until runs frames until a condition
 * holds; WinToScores chains both to reach the score screen. Read, Write and Decrypt let a test see
 * or seed what the game keeps encrypted. Tests that need two outcomes or two starts use two Game
 * runs, since each run begins from its own folder and freshly reset static state.
 */
using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Xml;
using UnityEngine;
using Xunit;

using static Selbevel.Tests.Game;

namespace Selbevel.Tests
{
	// Pausing a level and its in-game menu; winning or losing the mission; the score screen and the records it keeps.
	public class MissionTests
	{
		/// <summary>
		/// Every element built here outputs its type plus "_done" and never loops; only its input
		/// and its parameters vary.
		/// </summary>
		private static string Element(string type, string input, string param)
		{
			return "<logic><type>" + type + "</type><input>" + input + "</input><output>" + type + "_done</output><loop>false</loop><param>"
				+ param + "</param></logic>";
		}

		/// <summary>
		/// Wins the mission one second after the level starts.
		/// </summary>
		private static readonly string Success = Element("missionsuccess", "startlevel", "<timedelay>1</timedelay>");
		/// <summary>
		/// Gives the level a script whose only timer waits 100 seconds, so the tests see the level
		/// running with nothing sent by its script.
		/// </summary>
		private static readonly string Quiet = Element("timer", "startlevel", "<time>100</time>");

		// An encrypted score file as the game reads it back.
		private static XmlDocument Read(string path)
		{
			// Decrypts into a plain copy next to the file, loads it and deletes the copy, so the
			// Scores folder is left as the game wrote it.
			string plain = path + ".plain";
			SecurityGame.DecryptFile(path, plain, SecurityGame.secretKey);
			XmlDocument doc = new XmlDocument();
			doc.Load(plain);
			File.Delete(plain);
			return doc;
		}

		/// <summary>
		/// The reverse of Read. It writes a plain table, stores it encrypted under Scores with the
		/// same key the game uses, and removes the plain copy.
		/// </summary>
		private static void Write(string folder, string file, string rows)
		{
			Directory.CreateDirectory(Path.Combine(folder, "Scores"));
			string plain = Path.Combine(folder, file + ".plain");
			File.WriteAllText(plain, "<?xml version=\"1.0\" encoding=\"ISO-8859-1\"?><scores>" + rows + "</scores>");
			SecurityGame.EncryptFile(plain, Path.Combine(folder, "Scores", file), SecurityGame.secretKey);
			File.Delete(plain);
		}

		private static void Until(Game game, Func<bool> done, int frames = 600)
		{
			// Checks every 10 frames, so frames is rounded down to tens; 600 allows 60 checks. On
			// failure the message carries the loaded scene and the screen dump.
			for (int i = 0; i < frames / 10 && !done(); i++) game.Run("frames 10");
			Assert.True(done(), Application.loadedLevelName + "\n" + game.Screen());
		}

		// A level whose script wins at once: its success screen, then Continue to the score screen.
		private static void WinToScores(Game game, int level)
		{
			game.ToLevel(level);
			Until(game, () => game.Shows("MISIÓN CUMPLIDA"));
			game.Run("click CONTINUAR");
			Until(game, () => Application.loadedLevelName == "level_scores");
		}

		[Fact]
		public void EscapePausesTheLevelWithTheMenuAndContinueResumesIt()
		{
			using (Game game = new Game(prepare: LevelScript(1, Quiet)))
			{
				game.ToLevel(1);
				game.Run("key Escape", "frames 2");
				// Escape pauses by setting the time scale to zero. Time.time staying put over 50
				// frames below shows that game time really stops.
				Assert.Equal(0f, Time.timeScale);
				foreach (string btn in new[] { "VIDEO", "SONIDO", "IDIOMA", "SALIR", "CONTINUAR", "REINICIAR" })
					Assert.True(game.Shows(btn), btn + " missing:\n" + game.Screen());
				float paused = Time.time;
				game.Run("frames 50");
				Assert.Equal(paused, Time.time);
				game.Run("click CONTINUAR", "frames 2");
				Assert.Equal(1f, Time.timeScale);
				Assert.False(game.Shows("REINICIAR"));
				// None of the errors the engine recorded during the run may have a stack trace
				// through menu or pause code.
				Assert.DoesNotContain(Engine.errors, e => e.StackTrace.Contains("Menu") || e.StackTrace.Contains("Pause"));
			}
		}

		// P and the pause button stop time with only the word on screen; either of them, or Escape, resumes.
		[Fact]
		public void PAndThePauseButtonPauseWithoutTheMenu()
		{
			using (Game game = new Game(prepare: LevelScript(1, Quiet)))
			{
				game.ToLevel(1);
				game.Run("key P", "frames 2");
				Assert.Equal(0f, Time.timeScale);
				// The centred word at (462, 359) is the whole pause display; the menu's Restart
				// button must not be there.
				Assert.Contains("Label \"Pausa\" (462, 359, 100, 50)", game.Screen());
				Assert.False(game.Shows("REINICIAR"));
				game.Run("key Escape", "frames 2");
				Assert.Equal(1f, Time.timeScale);
				// Escape also resumes from this pause, and the centred word goes with it.
				Assert.DoesNotContain("(462, 359, 100, 50)", game.Screen());

				// The button left of the "Pausa" label at the top right, beside "Salir".
				Assert.Contains("Label \"Pausa\" (833, 27, 67, 25)", game.Screen());
				Assert.Contains("Label \"Salir\" (929, 27, 67, 25)", game.Screen());
				// The point 823, 39 lies 10 pixels left of the top Pausa label and within its 27
				// to 52 height; clicking it twice pauses and then resumes.
				game.Run("click 823 39", "frames 2");
				Assert.Equal(0f, Time.timeScale);
				Assert.Contains("(462, 359, 100, 50)", game.Screen());
				game.Run("click 823 39", "frames 2");
				Assert.Equal(1f, Time.timeScale);
			}
		}

		[Fact]
		public void SoundAndVideoChangedInTheMenuAreAppliedAndSaved()
		{
			using (Game game = new Game(prepare: LevelScript(1, Quiet)))
			{
				game.ToLevel(1);
				game.Run("key Escape", "frames 2", "click SONIDO", "frames 2");
				Assert.True(game.Shows("EFECTOS DE SONIDO"), game.Screen());
				// The clicks by position leave the volumes the next lines check; Accept applies
				// them at once, as the static volumes show.
				game.Run("click 587 272", "click 667 322", "click ACEPTAR", "frames 2");
				Assert.Equal(0.25f, VolumeControl.MUSIC_VOLUME);
				Assert.Equal(0.75f, VolumeControl.SOUNDFX_VOLUME);

				// The video dialog works like the main menu's: each dropdown is opened by its
				// current value and then set to the new one. The click by position is the one
				// control here without a label.
				game.Run("click VIDEO", "frames 2", "click 1024 x 768", "click 800 x 600", "click Buena", "click Rápida", "click 687 319",
					"click ACEPTAR", "frames 2");
				Assert.Equal(800, UnityEngine.Screen.width);
				Assert.False(UnityEngine.Screen.fullScreen);
				Assert.Equal(QualityLevel.Fast, QualitySettings.currentLevel);
				// Accept in a sub-dialog returns to the pause menu rather than resuming the level.
				Assert.True(game.Shows("REINICIAR"), game.Screen());

				string saved = File.ReadAllText(game.Path_("options.kok"));
				Assert.Contains("<music_volume>0.25</music_volume>", saved);
				Assert.Contains("<soundfx_volume>0.75</soundfx_volume>", saved);
				Assert.Contains("<width>800</width>", saved);
				Assert.Contains("<full_screen>False</full_screen>", saved);
				Assert.Contains("<graphic_quality>Fast</graphic_quality>", saved);
			}
		}

		[Fact]
		public void TheLanguageChangedInTheMenuTurnsTheLevelsTextsAtOnceAndIsSaved()
		{
			using (Game game = new Game(prepare: LevelScript(1, Quiet)))
			{
				game.ToLevel(1);
				game.Run("key Escape", "frames 2", "click IDIOMA", "frames 2", "click Español", "click English", "click ACEPTAR", "frames 3");
				foreach (string text in new[] { "MENU", "SOUND", "LANGUAGE", "QUIT", "CONTINUE", "RESTART" })
					Assert.True(game.Shows(text), text + " missing:\n" + game.Screen());
				// The HUD's pause label turns to English as well, not only the menu.
				Assert.Contains("Label \"Pause\"", game.Screen());
				Assert.Contains("<language>en_US</language>", File.ReadAllText(game.Path_("options.kok")));

				// Back and Escape leave the menu as it was.
				game.Run("click SOUND", "frames 2", "click BACK", "frames 2");
				Assert.True(game.Shows("RESTART"));
				game.Run("key Escape", "frames 2");
				// Escape from the pause menu closes it.
				Assert.False(game.Shows("RESTART"));
			}
		}

		[Fact]
		public void TheMenuRestartsTheMissionOrQuitsToTheMainMenu()
		{
			using (Game game = new Game(prepare: LevelScript(2, Quiet)))
			{
				game.ToLevel(2);
				game.Run("key Escape", "frames 2", "click REINICIAR", "frames 2");
				// Restart goes back through the mission's loading scene rather than reloading the
				// level directly.
				Assert.Equal("level_02_loadingIn", Application.loadedLevelName);
				// Waits until the level's PauseGame component is enabled again, so the Escape
				// below reaches it.
				Until(game, () => GameObject.Find("MasterGameGO") != null && GameObject.Find("MasterGameGO").GetComponent<PauseGame>().enabled);
				Assert.Equal(1f, Time.timeScale);

				game.Run("key Escape", "frames 2", "click SALIR", "frames 3");
				Assert.Equal("main_menu_3D", Application.loadedLevelName);
				// Quitting while paused must still leave the time scale at 1 in the main menu.
				Assert.Equal(1f, Time.timeScale);
				Assert.True(game.Shows("JUGAR"));
			}
		}

		// The level's script reaches missionsuccess: the game stops under the success screen; Continue fades to the score screen,
		// which counts up to the parts of the score; a first score is a record, named and saved, and the next mission's story follows.
		[Fact]
		public void WinningLeadsToTheScoresWhereARecordIsNamedSavedAndTheNextMissionFollows()
		{
			using (Game game = new Game(prepare: LevelScript(2, Success)))
			{
				game.ToLevel(2);
				Until(game, () => game.Shows("MISIÓN CUMPLIDA"));
				Assert.Equal(0f, Time.timeScale);
				// Index 1 is mission 2: these tables count missions from zero.
				Assert.True(LevelsFinished.LEVEL_FINISHED[1]);
				game.Run("click CONTINUAR", "frames 50");
				// Fifty frames after Continue, the fade's background is drawn over the screen.
				Assert.Contains("[background]", game.Screen());
				Until(game, () => Application.loadedLevelName == "level_scores");

				// 160 frames let the count-up reach its final values before they are read.
				game.Run("frames 160");
				int time = Score_Table.BONUS_TIME, health = Score_Table.BONUS_HEALTH, cc = Score_Table.BONUS_CC;
				Assert.InRange(time, 590000, 599000);
				Assert.Equal(time + health + cc, Score_Table.LEVEL_SCORE[1]);
				foreach (string text in new[] { "BONUS DE TIEMPO", "SALUD DE LA CÉLULA", "ENERGÍA DEL CENTRO DE COMANDO", "TOTAL",
					"\"" + time + "\"", "\"" + health + "\"", "\"" + cc + "\"", "\"" + (time + health + cc) + "\"", "¡NUEVO RÉCORD!" })
					Assert.True(game.Shows(text), text + " missing:\n" + game.Screen());

				// Clicking the field, typing and pressing Return names the record and writes both
				// score files.
				game.Run("click Escribe tu nombre", "type Ana", "key Return", "frames 10");
				XmlDocument level = Read(game.Path_("Scores/scoreslvl.kok"));
				// XPath positions count from 1, so lvl[2] is mission 2's row and top[1] is the
				// first place in the top ten.
				Assert.Equal("Ana", level.SelectSingleNode("scores/lvl[2]/name").InnerText);
				Assert.Equal((time + health + cc).ToString(), level.SelectSingleNode("scores/lvl[2]/score").InnerText);
				XmlDocument top = Read(game.Path_("Scores/scorestop.kok"));
				Assert.Equal("Ana", top.SelectSingleNode("scores/top[1]/name").InnerText);
				Assert.Equal("2", top.SelectSingleNode("scores/top[1]/mision").InnerText);
				Assert.False(File.Exists(game.Path_("Scores/~scoreslvl.kok")));
				Assert.False(File.Exists(game.Path_("Scores/~scorestop.kok")));
				// Naming the record is enough to move on to the next mission's cinematic, without
				// Continue.
				Until(game, () => Application.loadedLevelName == "level_03_cinematic", 200);
			}
		}

		// A record left unnamed until the minute's countdown ends is saved under "...", as Continue saves it.
		[Fact]
		public void ARecordLeftUnnamedWhenTheCountdownEndsIsSaved()
		{
			using (Game game = new Game(prepare: LevelScript(2, Success)))
			{
				WinToScores(game, 2);
				Until(game, () => game.Shows("Escribe tu nombre"));
				// 3300 frames, up to 330 checks, cover the countdown and the move to the next
				// cinematic.
				Until(game, () => Application.loadedLevelName == "level_03_cinematic", 3300);
				Assert.Equal("...", Read(game.Path_("Scores/scoreslvl.kok")).SelectSingleNode("scores/lvl[2]/name").InnerText);
				Assert.Equal("...", Read(game.Path_("Scores/scorestop.kok")).SelectSingleNode("scores/top[1]/name").InnerText);
			}
		}

		// The records last: the next start's mission list and top ten read them back from the files.
		[Fact]
		public void TheSavedRecordShowsInTheNextStartsMissionListAndTopTen()
		{
			string scores = null;
			using (Game game = new Game(prepare: LevelScript(3, Success)))
			{
				WinToScores(game, 3);
				Until(game, () => game.Shows("Escribe tu nombre"));
				game.Run("click Escribe tu nombre", "type Beto", "click CONTINUAR", "frames 10");
				// The score files are copied outside the run's folder because Dispose deletes that
				// folder with everything in it.
				scores = Path.Combine(Path.GetTempPath(), "selbevel-scores-" + Guid.NewGuid().ToString("N"));
				Directory.CreateDirectory(scores);
				foreach (string f in Directory.GetFiles(game.Path_("Scores"))) File.Copy(f, Path.Combine(scores, Path.GetFileName(f)));
			}
			using (Game game = new Game(prepare: folder =>
			{
				Directory.CreateDirectory(Path.Combine(folder, "Scores"));
				foreach (string f in Directory.GetFiles(scores)) File.Copy(f, Path.Combine(folder, "Scores", Path.GetFileName(f)));
			}))
			{
				// The temporary copy is removed once the second run's prepare callback has taken
				// its own copy.
				Directory.Delete(scores, true);
				game.ToMainMenu();
				// Index 2 is mission 3; reaching the main menu has already loaded the saved tables
				// into these statics.
				int score = Score_Table.LEVEL_MAX_SCORE_ALLTIME[2];
				Assert.InRange(score, 500000, 700000);
				game.Run("click JUGAR", "frames 2");
				// The mission list shows the record's name and score on mission 3's row, at these
				// positions.
				Assert.Contains("Label \"Beto\" (459, 290, 150, 30)", game.Screen());
				Assert.Contains("Label \"" + score + "\" (569, 290, 120, 30)", game.Screen());
				game.Run("click VOLVER", "frames 2", "click MEJORES PUNTAJES", "frames 2");
				Assert.True(game.Shows("Beto"), game.Screen());
				Assert.Equal("Beto", Score_TOP_TEN.TOP_NAME[0]);
			}
		}

		// After the last mission the score screen leads to the final story, which ends in the main menu.
		[Fact]
		public void AfterMissionSevenTheScoresLeadToTheFinalCinematicThenTheMenu()
		{
			using (Game game = new Game(prepare: LevelScript(7, Success)))
			{
				WinToScores(game, 7);
				Until(game, () => game.Shows("Escribe tu nombre"));
				// Continue is clicked without a name, so the record is kept under "...".
				game.Run("click CONTINUAR");
				Until(game, () => Application.loadedLevelName == "cinematica_final", 300);
				// Escape ends the final cinematic, which then returns to the main menu.
				game.Run("frames 5", "key Escape");
				Until(game, () => Application.loadedLevelName == "main_menu_3D", 300);
				Assert.Equal("...", Score_Table.LEVEL_MAX_SCORENAME_ALLTIME[6]);
			}
		}

		// Ctrl+Alt+G wins the mission whatever its script says; Ctrl+Alt+H loses it.
		[Fact]
		public void TheDebugKeysWinOrLoseTheMission()
		{
			using (Game game = new Game(prepare: LevelScript(1, Quiet)))
			{
				game.ToLevel(1);
				game.Run("key LeftControl+LeftAlt+G", "frames 2");
				Assert.True(game.Shows("MISIÓN CUMPLIDA"), game.Screen());
				Assert.Equal(0f, Time.timeScale);
			}
			// A fresh run for the second key, since the first key has already ended its mission.
			using (Game game = new Game(prepare: LevelScript(1, Quiet)))
			{
				game.ToLevel(1);
				game.Run("key LeftControl+LeftAlt+H", "frames 2");
				Assert.True(game.Shows("MISIÓN FALLIDA"), game.Screen());
			}
		}

		// The cell's health at zero fails the mission; Retry plays the mission's story again, Exit goes to the main menu.
		[Fact]
		public void LosingOffersRetryAndExit()
		{
			// Sets up the command center, a cell at zero health and a missionfail element one
			// second after the start. Both runs below share this script.
			Action<string> dying = LevelScript(4,
				Element("setcommandcenter", "startlevel", "<position>0</position><maxhealth>300</maxhealth><currenthealth>100</currenthealth>"),
				Element("setcellhealth", "startlevel", "<maxhealth>1000</maxhealth><currenthealth>0</currenthealth>"),
				Element("missionfail", "startlevel", "<timedelay>1</timedelay>"));
			using (Game game = new Game(prepare: dying))
			{
				game.ToLevel(4);
				Until(game, () => game.Shows("MISIÓN FALLIDA"));
				Assert.Equal(0f, Time.timeScale);
				Assert.False(Score_Table.SHOW_POPUP);
				game.Run("click REINTENTAR");
				// Retry returns to the mission's cinematic, not straight to the level.
				Until(game, () => Application.loadedLevelName == "level_04_cinematic", 200);
			}
			using (Game game = new Game(prepare: dying))
			{
				game.ToLevel(4);
				Until(game, () => game.Shows("MISIÓN FALLIDA"));
				game.Run("click SALIR");
				Until(game, () => Application.loadedLevelName == "main_menu_3D", 200);
			}
		}

		// With no nanobots the mission fails once the command center's energy is under 11; with 11 it goes on.
		[Theory]
		[InlineData(10, true)]
		[InlineData(11, false)]
		public void NoNanobotsFailTheMissionOnlyWithTooLittleEnergy(int energy, bool fails)
		{
			// Both cases run the same script apart from the energy, so the outcome rests on it
			// alone: 10 fails and 11 goes on.
			using (Game game = new Game(prepare: LevelScript(5,
				Element("setcommandcenter", "startlevel", "<position>0</position><maxhealth>300</maxhealth><currenthealth>" + energy + "</currenthealth>"),
				Element("missionfail", "startlevel", "<timedelay>0.5</timedelay>"))))
			{
				game.ToLevel(5);
				game.Run("frames 150");
				Assert.Equal(fails, game.Shows("MISIÓN FALLIDA"));
				// A failed mission stops the time scale just as a win does.
				Assert.Equal(fails ? 0f : 1f, Time.timeScale);
			}
		}

		// A score that does not beat the level's record shows no name field: the score screen's own Continue leads on, files untouched.
		[Fact]
		public void AScoreUnderTheLevelsRecordIsNoRecord()
		{
			// Seven level rows where only mission 2 holds a score, 900000, which the quick win
			// here must not reach.
			string rows = string.Concat(Enumerable.Range(1, 7).Select(i => "<lvl><name>Old" + i + "</name><score>" + (i == 2 ? 900000 : 0) + "</score></lvl>"));
			// Calls the LevelScript callback itself, so both the script and the seeded table are
			// in the folder before the game starts.
			using (Game game = new Game(prepare: folder => { LevelScript(2, Success)(folder); Write(folder, "scoreslvl.kok", rows); }))
			{
				WinToScores(game, 2);
				game.Run("frames 200");
				Assert.False(game.Shows("Escribe tu nombre"));
				Assert.False(game.Shows("¡NUEVO RÉCORD!"));
				// No cupAndStars image is drawn on the screen either.
				Assert.DoesNotContain("cupAndStars", game.Screen());
				Assert.Equal("Old2", Read(game.Path_("Scores/scoreslvl.kok")).SelectSingleNode("scores/lvl[2]/name").InnerText);
				game.Run("click CONTINUAR");
				Until(game, () => Application.loadedLevelName == "level_03_cinematic", 100);
				// The row is checked both before and after Continue: neither the score screen nor
				// leaving it rewrites the row.
				Assert.Equal("Old2", Read(game.Path_("Scores/scoreslvl.kok")).SelectSingleNode("scores/lvl[2]/name").InnerText);
			}
		}

		// A level record takes its level's row; in the top ten it goes in score order and the tenth drops out; below the tenth it
		// stays out of the top ten.
		[Theory]
		[InlineData(100000, true)]
		[InlineData(1000000, false)]
		public void ARecordTakesItsPlaceInTheLevelTableAndTheTopTen(int step, bool inTopTen)
		{
			// Ten rows worth step times 10 down to step times 1. With 100000 they run from 1000000
			// down to 100000, so the win can fall among them. With 1000000 the lowest is 1000000,
			// above the win, so the table stays as it was.
			string top = string.Concat(Enumerable.Range(0, 10).Select(i => "<top><name>T" + i + "</name><score>" + (step * (10 - i)) + "</score><mision>1</mision></top>"));
			using (Game game = new Game(prepare: folder => { LevelScript(6, Success)(folder); Write(folder, "scorestop.kok", top); }))
			{
				WinToScores(game, 6);
				Until(game, () => game.Shows("Escribe tu nombre"));
				game.Run("click Escribe tu nombre", "type Cata", "key Return", "frames 10");
				int score = Score_Table.LEVEL_SCORE[5];

				XmlDocument level = Read(game.Path_("Scores/scoreslvl.kok"));
				// The level table is written with all seven rows, and a mission that has no record
				// shows "---".
				Assert.Equal(7, level.SelectNodes("scores/lvl").Count);
				Assert.Equal("Cata", level.SelectSingleNode("scores/lvl[6]/name").InnerText);
				Assert.Equal(score.ToString(), level.SelectSingleNode("scores/lvl[6]/score").InnerText);
				Assert.Equal("---", level.SelectSingleNode("scores/lvl[5]/name").InnerText);

				int[] before = Enumerable.Range(0, 10).Select(i => step * (10 - i)).ToArray();
				// When the new score gets in, the expected top ten is the old scores plus the new
				// one, sorted high to low and cut to ten, so the lowest drops out. Otherwise the
				// table is unchanged.
				int[] expected = inTopTen ? before.Concat(new[] { score }).OrderByDescending(s => s).Take(10).ToArray() : before;
				XmlDocument read = Read(game.Path_("Scores/scorestop.kok"));
				Assert.Equal(expected, read.SelectNodes("scores/top/score").Cast<XmlNode>().Select(n => int.Parse(n.InnerText)).ToArray());
				XmlNode mine = read.SelectNodes("scores/top").Cast<XmlNode>().FirstOrDefault(n => n["name"].InnerText == "Cata");
				Assert.Equal(inTopTen, mine != null);
				if (inTopTen) Assert.Equal("6", mine["mision"].InnerText);
			}
		}

		// Mission 1 counts only the time left; the later missions add the cell's health and the command center's energy.
		[Fact]
		public void TheFirstMissionScoresOnlyItsTime()
		{
			using (Game game = new Game(prepare: LevelScript(1, Success)))
			{
				WinToScores(game, 1);
				game.Run("frames 160");
				// Mission 1's total equals its time bonus alone, even though a health bonus was
				// computed. The screen shows "--" in its place and titles that row differently.
				Assert.Equal(Score_Table.BONUS_TIME, Score_Table.LEVEL_SCORE[0]);
				Assert.True(Score_Table.BONUS_HEALTH > 0);
				Assert.Contains("\"--\"", game.Screen());
				Assert.True(game.Shows("INTEGRIDAD DE LA CÉLULA"), game.Screen());
			}
		}

		// With the plugin on, the score screen's Facebook button hands the page, with the score and mission encrypted, to the browser.
		[Fact]
		public void TheFacebookButtonOpensThePageWithTheEncryptedScore()
		{
			using (Game game = new Game(prepare: folder =>
			{
				LevelScript(2, Success)(folder);
				// Turns the Facebook plugin on for this run only; the second run below has no
				// plugins file and shows no button.
				File.WriteAllText(Path.Combine(folder, "Logic", "plugins.klg"), "<plugins><facebook><activated>True</activated></facebook></plugins>");
			}))
			{
				WinToScores(game, 2);
				Until(game, () => game.Shows("Escribe tu nombre"));
				Assert.True(game.Shows("Compartir en Facebook"), game.Screen());
				// OpenURL is written to the console here, so the console is captured during the
				// click and restored in finally even if the run throws.
				TextWriter output = Console.Out;
				StringWriter opened = new StringWriter();
				Console.SetOut(opened);
				try { game.Run("click Compartir en Facebook", "frames 40"); }
				finally { Console.SetOut(output); }
				string url = opened.ToString().Trim();
				Assert.StartsWith("OpenURL http://www.scoreshare.example/facebook/index.php?puntaje=", url);
				// The values are taken in query order: score, mission, then a key. Each is
				// decrypted with the game's TripleDES key.
				string[] values = url.Substring(url.IndexOf('?') + 1).Split('&').Select(p => p.Substring(p.IndexOf('=') + 1)).ToArray();
				Assert.Equal(Score_Table.LEVEL_SCORE[1].ToString(), Decrypt(values[0]));
				Assert.Equal("2", Decrypt(values[1]));
				Assert.Equal("CALL_VALIDATION_KEY_PLACEHOLDER", Decrypt(values[2]));
				// After sharing, the score screen shows "--".
				Assert.Contains("Label \"--\"", game.Screen());
				// Return after the Facebook button still leads on to the next mission.
				game.Run("click Escribe tu nombre", "type Ana", "key Return");
				Until(game, () => Application.loadedLevelName == "level_03_cinematic", 300);
			}
			using (Game game = new Game(prepare: LevelScript(2, Success)))
			{
				WinToScores(game, 2);
				game.Run("frames 60");
				Assert.False(game.Shows("Facebook"), game.Screen());
			}
		}

		private static string Decrypt(string base64)
		{
			// Decrypts one value as the game encrypts it for the page: TripleDES with the ASCII
			// key and an IV made of its first 8 characters, which is the algorithm's 8-byte block.
			// Input is base64 and output is UTF-8 text, using the .NET default CBC mode and PKCS7
			// padding.
			using (TripleDES tdes = TripleDES.Create())
			{
				tdes.Key = Encoding.ASCII.GetBytes(SecurityGame.secretKeyTdes);
				tdes.IV = Encoding.ASCII.GetBytes(SecurityGame.secretKeyTdes.Substring(0, 8));
				byte[] data = Convert.FromBase64String(base64);
				return Encoding.UTF8.GetString(tdes.CreateDecryptor().TransformFinalBlock(data, 0, data.Length));
			}
		}
	}
}
