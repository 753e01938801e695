// Stand-in for the Unity engine (UnityEngine): time, input fed by the host, the application, the screen and settings.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Time
	{
		public static float timeScale = 1f;
		public static float deltaTime { get; private set; }
		public static float time { get; private set; }
		public static float unscaledTime { get; private set; }
		/// <summary>
		/// Returns the summed host steps, not wall-clock time as in Unity, so it advances only when
		/// the host advances a frame.
		/// </summary>
		public static float realtimeSinceStartup { get { return unscaledTime; } }
		public static float timeSinceLevelLoad { get { return time; } }
		public static int frameCount { get; private set; }
		public static float fixedDeltaTime = 0.02f;
		/// <summary>
		/// Unity smooths this value over recent frames; here it is simply the last deltaTime.
		/// </summary>
		public static float smoothDeltaTime { get { return deltaTime; } }

		internal static void Reset() { timeScale = 1f; deltaTime = 0f; time = 0f; unscaledTime = 0f; frameCount = 0; }

		internal static void Advance(float step)
		{
			frameCount++;
			deltaTime = step * timeScale;
			time += deltaTime;
			unscaledTime += step;
		}
	}

	public enum KeyCode
	{
		None = 0, Backspace = 8, Delete = 127, Tab = 9, Clear = 12, Return = 13, Pause = 19, Escape = 27, Space = 32,
		Keypad0 = 256, Keypad1, Keypad2, Keypad3, Keypad4, Keypad5, Keypad6, Keypad7, Keypad8, Keypad9,
		KeypadPeriod, KeypadDivide, KeypadMultiply, KeypadMinus, KeypadPlus, KeypadEnter, KeypadEquals,
		UpArrow, DownArrow, RightArrow, LeftArrow, Insert, Home, End, PageUp, PageDown,
		F1, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12, F13, F14, F15,
		Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		Exclaim = 33, DoubleQuote, Hash, Dollar, Ampersand = 38, Quote, LeftParen, RightParen, Asterisk, Plus, Comma, Minus, Period, Slash,
		Colon = 58, Semicolon, Less, Equals, Greater, Question, At,
		LeftBracket = 91, Backslash, RightBracket, Caret, Underscore, BackQuote,
		A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		Numlock = 300, CapsLock, ScrollLock, RightShift, LeftShift, RightControl, LeftControl, RightAlt, LeftAlt,
		Mouse0 = 323, Mouse1, Mouse2
	}

	public static class Input
	{
		private static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
		private static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();
		private static readonly HashSet<KeyCode> up = new HashSet<KeyCode>();
		private static readonly bool[] mouseHeld = new bool[3], mouseDown = new bool[3], mouseUp = new bool[3];
		private static float wheel;

		public static Vector3 mousePosition { get; private set; }
		public static bool anyKey { get { return held.Count > 0 || mouseHeld[0] || mouseHeld[1] || mouseHeld[2]; } }
		public static bool anyKeyDown { get { return down.Count > 0 || mouseDown[0] || mouseDown[1] || mouseDown[2]; } }

		public static bool GetKey(KeyCode key) { return held.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return up.Contains(key); }
		public static bool GetMouseButton(int button) { return mouseHeld[button]; }
		public static bool GetMouseButtonDown(int button) { return mouseDown[button]; }
		public static bool GetMouseButtonUp(int button) { return mouseUp[button]; }

		/// <summary>
		/// Vertical and Horizontal give only -1, 0 or 1 straight from the held keys, with none of
		/// the smoothing that Unity's default input axes apply.
		/// </summary>
		public static float GetAxis(string axisName)
		{
			switch (axisName)
			{
				case "Mouse ScrollWheel": return wheel;
				case "Vertical": return (GetKey(KeyCode.W) || GetKey(KeyCode.UpArrow) ? 1f : 0f) - (GetKey(KeyCode.S) || GetKey(KeyCode.DownArrow) ? 1f : 0f);
				case "Horizontal": return (GetKey(KeyCode.D) || GetKey(KeyCode.RightArrow) ? 1f : 0f) - (GetKey(KeyCode.A) || GetKey(KeyCode.LeftArrow) ? 1f : 0f);
				default: throw new UnityException("Input Axis " + axisName + " is not setup.");
			}
		}

		// The host's side: what the player does before the next frame runs.
		public static void PressKey(KeyCode key) { if (held.Add(key)) down.Add(key); }
		public static void ReleaseKey(KeyCode key) { if (held.Remove(key)) up.Add(key); }

		public static void PressMouse(int button)
		{
			if (mouseHeld[button]) return;
			mouseHeld[button] = true;
			mouseDown[button] = true;
		}

		public static void ReleaseMouse(int button)
		{
			if (!mouseHeld[button]) return;
			mouseHeld[button] = false;
			mouseUp[button] = true;
		}

		// x, y in the GUI's coordinates (top-left origin); mousePosition has Unity's bottom-left origin.
		public static void MoveMouse(float x, float y) { mousePosition = new Vector3(x, Screen.height - y, 0f); }
		public static void Scroll(float delta) { wheel = delta; }
		public static bool IsHeld(KeyCode key) { return held.Contains(key); }

		// After each frame: the presses and releases of that frame are over.
		public static void EndFrame()
		{
			down.Clear(); up.Clear(); wheel = 0f;
			for (int i = 0; i < 3; i++) { mouseDown[i] = false; mouseUp[i] = false; }
		}

		internal static void Reset()
		{
			held.Clear(); EndFrame();
			for (int i = 0; i < 3; i++) mouseHeld[i] = false;
			mousePosition = Vector3.zero;
		}
	}

	public enum RuntimePlatform { OSXEditor, OSXPlayer, WindowsPlayer, WindowsEditor, LinuxPlayer = 13 }

	public static class Application
	{
		internal static string loadedLevelName_ = "";
		public static string loadedLevelName { get { return loadedLevelName_; } }
		/// <summary>
		/// Always 0 here, whereas Unity gives the index of the last loaded level.
		/// </summary>
		public static int loadedLevel { get { return 0; } }
		// True when the host opened a scene directly, as the Unity editor does.
		public static bool isEditor { get { return Engine.editor; } }
		public static bool isPlaying { get { return true; } }
		public static bool isLoadingLevel { get { return false; } }
		public static int targetFrameRate { get; set; }
		public static bool runInBackground { get; set; }
		public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
		/// <summary>
		/// Both paths are the process's current directory, unlike Unity, which gives the game's
		/// data folder and a per-user writable folder.
		/// </summary>
		public static string dataPath { get { return Environment.CurrentDirectory; } }
		public static string persistentDataPath { get { return Environment.CurrentDirectory; } }
		public static string unityVersion { get { return "4.0.0"; } }

		public static void LoadLevel(string name) { Engine.RequestLoad(name, false); }
		public static void LoadLevelAdditive(string name) { Engine.RequestLoad(name, true); }
		public static void Quit() { Engine.quitRequested = true; }

		// An outside web page: the stand-in prints the address and opens nothing.
		public static void OpenURL(string url) { Console.WriteLine("OpenURL " + url); }
	}

	public struct Resolution
	{
		public int width;
		public int height;
		public int refreshRate;
		public override string ToString() { return width + " x " + height; }
	}

	public static class Screen
	{
		private static int width_ = 1024, height_ = 768;
		public static int width { get { return width_; } }
		public static int height { get { return height_; } }
		public static bool fullScreen { get; set; }
		public static bool showCursor { get; set; }
		public static bool lockCursor { get; set; }
		public static float dpi { get { return 96f; } }

		public static Resolution currentResolution { get { return new Resolution { width = 1024, height = 768, refreshRate = 60 }; } }

		public static Resolution[] resolutions
		{
			get
			{
				int[,] sizes = { { 640, 480 }, { 800, 600 }, { 1024, 768 }, { 1152, 864 }, { 1280, 720 }, { 1280, 800 }, { 1280, 960 }, { 1280, 1024 }, { 1360, 768 }, { 1440, 900 } };
				Resolution[] list = new Resolution[sizes.GetLength(0)];
				for (int i = 0; i < list.Length; i++) list[i] = new Resolution { width = sizes[i, 0], height = sizes[i, 1], refreshRate = 60 };
				return list;
			}
		}

		public static void SetResolution(int width, int height, bool fullscreen)
		{
			if (width > 0 && height > 0) { width_ = width; height_ = height; }
			fullScreen = fullscreen;
		}

		/// <summary>
		/// The refresh rate is ignored.
		/// </summary>
		public static void SetResolution(int width, int height, bool fullscreen, int preferredRefreshRate) { SetResolution(width, height, fullscreen); }

		internal static void Reset() { width_ = 1024; height_ = 768; fullScreen = false; showCursor = true; }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.Error.WriteLine(message); }
		public static void Log(object message, Object context) { Log(message); }
		public static void LogWarning(object message) { Console.Error.WriteLine("Warning: " + message); }
		public static void LogWarning(object message, Object context) { LogWarning(message); }
		public static void LogError(object message) { Console.Error.WriteLine("Error: " + message); }
		public static void LogError(object message, Object context) { LogError(message); }
		public static void LogException(Exception exception) { Engine.Log(exception); }
		/// <summary>
		/// These DrawLine and DrawRay overloads and Break do nothing here, whereas Unity draws
		/// lines in the scene view or pauses the editor.
		/// </summary>
		public static void DrawLine(Vector3 start, Vector3 end) { }
		public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
		public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration) { }
		public static void DrawRay(Vector3 start, Vector3 dir) { }
		public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
		public static void Break() { }
		public static bool isDebugBuild { get { return true; } }
	}

	public static class Resources
	{
		// The prefab the host registered under the path, or a blank placeholder of the asked type (missing art).
		public static Object Load(string path) { return Load(path, typeof(Object)); }

		/// <summary>
		/// Unity returns null when no asset exists at the path. This stub instead returns a
		/// registered prefab whose type fits. Otherwise it builds a placeholder: a GameObject named
		/// after the last path segment, a 256 by 256 Texture2D, a shader-less Material or an
		/// instance of the asked type. A missing asset therefore never shows up as null.
		/// </summary>
		public static Object Load(string path, Type systemTypeInstance)
		{
			Object found;
			if (Engine.prefabs.TryGetValue(path, out found) && systemTypeInstance.IsInstanceOfType(found)) return found;
			if (systemTypeInstance == typeof(Object) || systemTypeInstance == typeof(GameObject))
				return Engine.Prefab(path, () => new GameObject(path.Substring(path.LastIndexOf('/') + 1)));
			if (systemTypeInstance == typeof(Texture) || systemTypeInstance == typeof(Texture2D)) return new Texture2D(256, 256) { name = path };
			if (systemTypeInstance == typeof(Material)) return new Material((Shader)null) { name = path };
			Object blank = (Object)Activator.CreateInstance(systemTypeInstance, true);
			blank.name = path;
			return blank;
		}

		public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }
		/// <summary>
		/// Frees nothing here.
		/// </summary>
		public static void UnloadUnusedAssets() { }
	}

	public enum QualityLevel { Fastest, Fast, Simple, Good, Beautiful, Fantastic }

	public static class QualitySettings
	{
		public static QualityLevel currentLevel = QualityLevel.Good;
		public static string[] names { get { return Enum.GetNames(typeof(QualityLevel)); } }
		public static int GetQualityLevel() { return (int)currentLevel; }
		public static void SetQualityLevel(int index) { currentLevel = (QualityLevel)index; }
		/// <summary>
		/// The second argument is ignored.
		/// </summary>
		public static void SetQualityLevel(int index, bool applyExpensiveChanges) { currentLevel = (QualityLevel)index; }
	}

	public static class SystemInfo
	{
		public static int graphicsShaderLevel { get { return 30; } }
		public static string operatingSystem { get { return Environment.OSVersion.ToString(); } }
		public static string processorType { get { return "x86_64"; } }
		public static int processorCount { get { return Environment.ProcessorCount; } }
		public static int systemMemorySize { get { return 4096; } }
		public static int graphicsMemorySize { get { return 256; } }
		public static string graphicsDeviceName { get { return "Stand-in renderer"; } }
		public static string graphicsDeviceVendor { get { return "none"; } }
		public static string graphicsDeviceVersion { get { return "none"; } }
		public static int graphicsDeviceID { get { return 0; } }
		public static bool supportsShadows { get { return true; } }
		public static bool supportsRenderTextures { get { return true; } }
		public static bool supportsImageEffects { get { return true; } }
		public static bool supportsVertexPrograms { get { return true; } }
		public static string deviceUniqueIdentifier { get { return "stand-in"; } }
	}

	public static class RenderSettings
	{
		public static Material skybox;
		public static bool fog;
		public static Color fogColor;
		public static float fogDensity;
		public static Color ambientLight;
	}

	public struct LayerMask
	{
		private int mask;
		public int value { get { return mask; } set { mask = value; } }
		public static implicit operator int(LayerMask m) { return m.mask; }
		public static implicit operator LayerMask(int i) { return new LayerMask { mask = i }; }

		public static int NameToLayer(string layerName)
		{
			int layer;
			return Engine.layers.TryGetValue(layerName, out layer) ? layer : -1;
		}

		public static string LayerToName(int layer)
		{
			foreach (KeyValuePair<string, int> p in Engine.layers) if (p.Value == layer) return p.Key;
			return "";
		}
	}
}
