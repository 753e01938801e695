// Unity's part of the game: each scene as the editor held it, made of objects, names, tags, layers and inspector settings.
// No game logic lives here: the scripts do the rest. Missing art (textures, fonts, clips) is a blank placeholder.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace SelbevelPlayer
{
	public static partial class Scenes
	{
		private static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();

		// The project settings (tags and layers) and the scene list.
		public static void Install()
		{
			Engine.DeclareTags(Tags);
			Engine.DeclareLayers(Layers);
			builders.Clear();
			builders[Program.FirstScene] = Intro;
			builders["main_menu_3D"] = MainMenu3D;
			LevelScenes();
			CinematicScenes();
			ScoreScenes();
			EditorScenes();
			Engine.BuildScene = name =>
			{
				Action build;
				if (!builders.TryGetValue(name, out build)) throw new UnityException("Level '" + name + "' (-1) couldn't be loaded because it has not been added to the build settings.");
				build();
			};
		}

		// Each of these, in its own file, adds its scenes to the builders.
		static partial void LevelScenes();
		static partial void CinematicScenes();
		static partial void ScoreScenes();
		static partial void EditorScenes();

		internal static void Scene(string name, Action build) { builders[name] = build; }

		public static readonly string[] Tags = { "nanobotTag", "badGuyTag", "glucosaGroupTag", "atpGroupTag", "proteinaTag", "lipidoTag", "lineClon",
			"arrowDownTag", "arrow3DTag", "organelleDamagedTag", "nanobotPreCacheTag", "nanobotAveriatedTag", "hdecarbonoTag", "ribosomaGroupTag",
			"proteinaGroupTag", "lipidoGroupTag", "hdecarbonoGroupTag", "ribosomaTag", "nodesObjetive", "mitocondriaTag", "infoTimerTag", "glucosaTag",
			"atpTag", "agroLisosomaTag" };
		public static readonly string[] Layers = { "Navigation", "Nanobots", "BadGuys", "ATP", "ATPGroup", "Glucosa", "GlucosaGroup", "Invisible",
			"Membrana", "Membrana_ext", "Microtubulos", "Molecula", "Moleculas", "OrganelleDamaged", "Vesiculas", "CommandCenter" };

		// Helpers: an object under a parent, with components.
		internal static GameObject Obj(string name, GameObject parent = null, params Type[] components)
		{
			GameObject go = new GameObject(name);
			if (parent != null) go.transform.parent = parent.transform;
			foreach (Type t in components) go.AddComponent(t);
			return go;
		}

		internal static T Add<T>(GameObject go, Action<T> settings = null) where T : Component
		{
			T c = go.AddComponent<T>();
			if (settings != null) settings(c);
			return c;
		}

		internal static Texture2D Art(string name, int width = 256, int height = 256)
		{
			return new Texture2D(width, height) { name = name };
		}

		internal static Texture2D[] Arts(string name, int count)
		{
			Texture2D[] list = new Texture2D[count];
			for (int i = 0; i < count; i++) list[i] = Art(name + (i + 1));
			return list;
		}

		internal static GameObject MainCamera(string name = "Main Camera")
		{
			GameObject cam = Obj(name, null, typeof(Camera));
			cam.tag = "MainCamera";
			return cam;
		}

		private static Font[] Fonts(string name, int count)
		{
			Font[] fonts = new Font[count];
			for (int i = 0; i < count; i++) fonts[i] = new Font(name + "_" + i);
			return fonts;
		}

		// "AllFonts": the menus index arial up to 20, agency up to 28, comic up to 14.
		internal static void AllFonts()
		{
			Add<AllFontsToGame>(Obj("AllFonts"), f =>
			{
				f.arial = Fonts("arial", 30);
				f.agency = Fonts("agency", 30);
				f.comic = Fonts("comic", 30);
			});
		}

		internal static void LanguageController()
		{
			Obj("LanguageController", null, typeof(SelbevelLanguages), typeof(SelbevelManual));
		}

		// Scene 0: the options and hardware check, the languages, and the intro logos.
		private static void Intro()
		{
			GameObject cinematic = MainCamera("Cinematic");
			Add<Cinematic_Logos>(cinematic).enabled = false;
			Obj("Intro_Sound", null, typeof(AudioSource));
			GameObject init = Obj("InitGO", null, typeof(InitOptions), typeof(CheckHardware), typeof(MasterGame));
			Add<ShowVersion>(init);
			Add<WaterMark>(init);
			LanguageController();
			AllFonts();
			Obj("LogicLevelKGL", null, typeof(LogicLevelKGL));
		}

		// The main menu: its buttons, the logo, the scores it shows.
		private static void MainMenu3D()
		{
			MainCamera();
			Add<MainMenu>(Obj("MenuBtnsGO"));
			Obj("Mouse_click01_snd", null, typeof(AudioSource), typeof(FXControlVolume));
			Obj("Music_snd", null, typeof(AudioSource), typeof(MusicControlVolume)).audio.Play();
			Obj("ScoresGO", null, typeof(Score_Table), typeof(Score_TOP_TEN));
			Obj("SSLogoSelbevel", null, typeof(SSLogoSelbevel));
			Obj("WaterMarkGO", null, typeof(WaterMark), typeof(ShowVersion));
			LanguageController();
			AllFonts();
			// The options screen's parts find each other on their one object.
			Obj("MainOptionsGO", null, typeof(MainOptions), typeof(MainVolumeOptions), typeof(MainModeScreenOptions),
				typeof(MainLanguageOptions), typeof(MainQualityOptions), typeof(MainScreenResolutions));
			Add<MainLevels>(Obj("MainLevelsGO"), m => m.lvlImages = Arts("lvl_preview_", 7));
			Obj("MainManualGO", null, typeof(MainManual));
			Obj("CreditsGO", null, typeof(Cinematic_Credits));
			Obj("MainTopTenGO", null, typeof(MainTopTen));
		}
	}
}
