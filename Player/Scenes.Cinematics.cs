// Unity's part of the scenes around the levels: each mission's story, its loading screen, the developer's scene selector
// and the final cinematic. Objects, names and inspector settings only; missing art is a blank placeholder.
using System;
using UnityEngine;

namespace SelbevelPlayer
{
	public static partial class Scenes
	{
		static partial void CinematicScenes()
		{
			for (int n = 1; n <= 7; n++)
			{
				int level = n;
				Scene("level_0" + level + "_cinematic", () => LevelCinematic(level));
				Scene("level_0" + level + "_loadingIn", () => LevelLoadingIn(level));
			}
			Scene("level_00", SceneSelector);
			Scene("cinematica_final", FinalCinematic);
		}

		// Full-screen pictures, drawn at the GUI's base size (1024x768).
		private static Texture2D[] Pictures(string name, int count)
		{
			Texture2D[] list = new Texture2D[count];
			for (int i = 0; i < count; i++) list[i] = Art(name + (i + 1), 1024, 768);
			return list;
		}

		// A mission's story: four pictures, each with its speech balloon (the language files hold four texts a level).
		private static void LevelCinematic(int level)
		{
			// The back/forward buttons come first: they tell the story whether the mouse is on them before it reads a click.
			Add<CinematicBtns>(Obj("CinematicBtns"));
			Add<CinematicControl>(MainCamera("Cinematic"), c =>
			{
				c.images = Pictures("cinematic_lvl" + level + "_img", 4);
				c.globos = Pictures("cinematic_lvl" + level + "_globo", 4);
				c.blackBkgr = Art("blackBkgr");
			});
			AllFonts();
			// Each scene brings its own languages: opened from the selector, the story still finds its texts.
			LanguageController();
		}

		// The loading screen: it loads the level on top of itself, which then destroys "LoadingIn".
		private static void LevelLoadingIn(int level)
		{
			Add<LoadingScreen>(Obj("LoadingIn"), l =>
			{
				l.levelToLoad = "level_0" + level;
				l.image = Art("loading_lvl" + level, 1024, 768);
				l.blackBkgr = Art("blackBkgr");
				l.labelBkgrStyle = new GUIStyle();
				l.labelBkgrStyle.normal.background = Art("loading_label_bkgr", 300, 50);
			});
			Obj("LoadingCamera", null, typeof(Camera));
			AllFonts();
			LanguageController();
		}

		// The developer's scene selector: a button for each mission, the final cinematic and quit, each with its click sound.
		private static void SceneSelector()
		{
			MainCamera();
			Add<SSBackground>(Obj("SSBackground"), b => b.background = Art("ss_background", 1024, 768));
			Type[] buttons = { typeof(SSLevel_01_Btn), typeof(SSLevel_02_Btn), typeof(SSLevel_03_Btn), typeof(SSLevel_04_Btn),
				typeof(SSLevel_05_Btn), typeof(SSLevel_06_Btn), typeof(SSLevel_07_Btn), typeof(SSCinematicFinal_Btn), typeof(SSQuitGameBtn) };
			foreach (Type b in buttons) Obj(b.Name, null, typeof(AudioSource), b);
		}

		// The story's end, after the last mission: three pictures, then the main menu.
		private static void FinalCinematic()
		{
			Add<Cinematic_Final>(MainCamera("Cinematic"), c =>
			{
				c.images = Pictures("cinematic_final_img", 3);
				c.blackBkgr = Art("blackBkgr");
			});
		}
	}
}
