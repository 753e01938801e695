// Test helper: one run of the game in a fresh folder holding the game's data files, as the Player runs it.
using System;
using System.IO;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Xml;
using SelbevelPlayer;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Selbevel.Tests
{
	/// <summary>
	/// One run per test. Runs must not overlap: each changes the process's current directory and
	/// the scripts' static fields, which is why test parallelization is off for the assembly.
	/// </summary>
	public sealed class Game : IDisposable
	{
		public readonly string Folder;
		public readonly Session Session;

		public Game(string scene = Program.FirstScene, Action<string> prepare = null)
		{
			// A new folder per run, so options and score files written by one test never reach
			// another.
			Folder = Path.Combine(Path.GetTempPath(), "selbevel-" + Guid.NewGuid().ToString("N"));
			foreach (string data in new[] { "Lang", "Logic" })
			{
				Directory.CreateDirectory(Path.Combine(Folder, data));
				foreach (string f in Directory.GetFiles(Path.Combine(AppContext.BaseDirectory, data)))
					File.Copy(f, Path.Combine(Folder, data, Path.GetFileName(f)));
			}
			// prepare runs after the copy, so it can overwrite a copied file, and before the
			// Session is made, so the game reads the change on its first load.
			if (prepare != null) prepare(Folder);
			// From here on, relative paths resolve inside this run's folder.
			Directory.SetCurrentDirectory(Folder);
			// Must come before the Session is built, so no static left by an earlier test is seen
			// when the scripts first run.
			ResetStatics();
			Session = new Session(scene);
			UnityEngine.Random.seed = 3;
		}

		// A new process starts with the scripts' static fields as they are declared: taken once, before any run.
		private static readonly List<KeyValuePair<FieldInfo, object>> statics = new List<KeyValuePair<FieldInfo, object>>();

		static Game()
		{
			foreach (Type t in typeof(MainMenu).Assembly.GetTypes())
			{
				// An open generic type has no static field values to read, and GetValue on its
				// fields throws.
				if (t.IsGenericTypeDefinition) continue;
				foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (!f.IsLiteral && !f.IsInitOnly) statics.Add(new KeyValuePair<FieldInfo, object>(f, f.GetValue(null)));
			}
		}

		private static void ResetStatics()
		{
			foreach (KeyValuePair<FieldInfo, object> s in statics) s.Key.SetValue(null, Fresh(s.Value));
		}

		/// <summary>
		/// Arrays are shallow-copied, so a run's writes never reach the recorded value.
		/// XmlDocuments and collections become new empty instances of the same type, which needs a
		/// public parameterless constructor. Any other value is put back as it is.
		/// </summary>
		private static object Fresh(object value)
		{
			if (value is Array) return ((Array)value).Clone();
			if (value is XmlDocument || value is ICollection) return Activator.CreateInstance(value.GetType());
			return value;
		}

		/// <summary>
		/// Only the last command's answer is returned, and "" when there are no commands.
		/// </summary>
		public string Run(params string[] commands)
		{
			string answer = "";
			foreach (string c in commands) answer = Session.Run(c);
			return answer;
		}

		public string Screen() { return Session.Screen(); }
		public bool Shows(string text) { return Session.Find(text) != null; }
		public string Path_(string name) { return Path.Combine(Folder, name); }

		// From the start to the main menu, skipping the two intro screens.
		public void ToMainMenu()
		{
			// At most 40 rounds of 30 frames and a Space press. It stops once main_menu_3D is
			// loaded and asserts nothing if that never happens.
			for (int i = 0; i < 40 && Application.loadedLevelName != "main_menu_3D"; i++) Run("frames 30", "key Space");
			Run("frames 5");
		}

		// One <logic> element of a level's script (Logic/logic_lvl0N.klg).
		public static string Logic(string type, string input, string output, string param, bool loop = false)
		{
			return "<logic><type>" + type + "</type><input>" + input + "</input><output>" + output + "</output><loop>" + (loop ? "true" : "false")
				+ "</loop><param>" + param + "</param></logic>";
		}

		// A prepare callback that gives the level its own script made of these elements.
		public static Action<string> LevelScript(int level, params string[] logics)
		{
			// The level number follows "lvl0": level 3 gives Logic/logic_lvl03.klg.
			return folder => File.WriteAllText(Path.Combine(folder, "Logic", "logic_lvl0" + level + ".klg"),
				"<?xml version=\"1.0\" encoding=\"ISO-8859-1\"?><selbevel>" + string.Concat(logics) + "</selbevel>");
		}

		// From the start to a level, as the loading screen leaves it: the menus first (they load the logic files), then the level.
		public void ToLevel(int level, int frames = 150)
		{
			ToMainMenu();
			Application.LoadLevel("level_0" + level);
			Run("frames " + frames);
		}

		public void Dispose()
		{
			// The folder is left before it is deleted, because a process's current directory can't
			// be removed on Windows. An IOException, such as a file still held open, leaves the
			// folder behind without failing the test.
			Directory.SetCurrentDirectory(Path.GetTempPath());
			try { Directory.Delete(Folder, true); } catch (IOException) { }
		}
	}
}
