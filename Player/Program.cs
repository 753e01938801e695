// The start: plays Selbevel on the engine stand-in. It does the part of the Unity player: it loads the scenes,
// runs the frames and takes the player's input, one command a line on standard input, answering on standard output.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;

namespace SelbevelPlayer
{
	public class Program
	{
		public const string FirstScene = "EscenaInicio";

		public static int Main(string[] args)
		{
			Console.OutputEncoding = Encoding.UTF8;
			Directory.SetCurrentDirectory(AppContext.BaseDirectory);
			Session session = new Session(args.Length > 0 ? args[0] : FirstScene);
			string line;
			while (!session.Ended && (line = Console.ReadLine()) != null)
			{
				string answer = session.Run(line);
				if (answer.Length > 0) Console.WriteLine(answer);
				Console.Out.Flush();
			}
			return 0;
		}
	}

	// One run of the game: the scene registry, the frame loop and the player's commands.
	public class Session
	{
		public bool Ended { get; private set; }

		public Session(string scene)
		{
			Engine.Reset();
			Engine.editor = scene != Program.FirstScene;
			Scenes.Install();
			Engine.LoadScene(scene);
		}

		public void Frames(int count)
		{
			for (int i = 0; i < count && !Ended; i++) Frame();
		}

		private void Frame()
		{
			Engine.Frame();
			Input.EndFrame();
			if (Engine.quitRequested) Ended = true;
		}

		public string Run(string line)
		{
			string[] words = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0) return "";
			string rest = line.Trim().Substring(words[0].Length).Trim();
			try
			{
				switch (words[0])
				{
					case "frames": Frames(words.Length > 1 ? int.Parse(words[1]) : 1); break;
					case "screen": return Screen();
					case "scene": return Engine.Describe().TrimEnd();
					case "click":
					case "rclick":
						Vector2 p;
						if (!Point(words, 1, out p))
						{
							GUIItem item = Find(rest);
							if (item == null) return "nothing on screen shows \"" + rest + "\"";
							p = item.rect.center;
						}
						Click(words[0] == "click" ? 0 : 1, p);
						break;
					case "mouse": Input.MoveMouse(Num(words[1]), Num(words[2])); Frame(); break;
					case "drag":
						Input.MoveMouse(Num(words[1]), Num(words[2]));
						Input.PressMouse(0);
						Frame();
						Input.MoveMouse(Num(words[3]), Num(words[4]));
						Frame();
						Input.ReleaseMouse(0);
						Frame();
						break;
					case "wheel": Input.Scroll(Num(words[1])); Frame(); break;
					case "key":
						KeyCode[] keys = Keys(words[1]);
						foreach (KeyCode k in keys) Input.PressKey(k);
						Frame();
						foreach (KeyCode k in keys) Input.ReleaseKey(k);
						break;
					case "hold": foreach (KeyCode k in Keys(words[1])) Input.PressKey(k); Frame(); break;
					case "release": foreach (KeyCode k in Keys(words[1])) Input.ReleaseKey(k); Frame(); break;
					case "type": GUI.Type(rest); Frame(); break;
					case "quit": Ended = true; return "quit";
					default: return "unknown command: " + words[0];
				}
			}
			catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException)
			{
				return "bad command: " + line.Trim();
			}
			return Ended ? "quit" : "frame " + Time.frameCount + " " + Application.loadedLevelName;
		}

		// As a player does: the mouse comes over the point (one frame), then the button goes down and up.
		private void Click(int button, Vector2 p)
		{
			Input.MoveMouse(p.x, p.y);
			Frame();
			Input.PressMouse(button);
			Frame();
			Input.ReleaseMouse(button);
		}

		public string Screen()
		{
			return string.Join("\n", GUI.drawn.Select(i => i.ToString()));
		}

		// The top item whose text holds the words: controls first, as the player would click them.
		public GUIItem Find(string text)
		{
			return GUI.drawn.Reverse().Where(i => i.text.IndexOf(text, StringComparison.OrdinalIgnoreCase) >= 0)
				.OrderByDescending(i => i.control).FirstOrDefault();
		}

		private static bool Point(string[] words, int at, out Vector2 p)
		{
			float x, y;
			p = Vector2.zero;
			if (words.Length != at + 2 || !float.TryParse(words[at], NumberStyles.Float, CultureInfo.InvariantCulture, out x)
				|| !float.TryParse(words[at + 1], NumberStyles.Float, CultureInfo.InvariantCulture, out y)) return false;
			p = new Vector2(x, y);
			return true;
		}

		private static float Num(string word) { return float.Parse(word, CultureInfo.InvariantCulture); }

		private static KeyCode[] Keys(string names)
		{
			return names.Split('+').Select(n => (KeyCode)Enum.Parse(typeof(KeyCode), n, true)).ToArray();
		}
	}
}
