// Unity's part of the game: what a level holds for pausing, its in-game menu, winning or losing the mission and its score,
// and the score screen that follows a won mission. Objects, names and inspector settings only; missing art is a blank placeholder.
using System;
using UnityEngine;

namespace SelbevelPlayer
{
	public static partial class Scenes
	{
		static partial void LevelMenus(int level)
		{
			// The in-game menu that PauseGame opens: its screens find each other on this one object.
			Obj("MenuInGame", null, typeof(MenuInGame), typeof(MenuVideoInGame), typeof(MenuVideoInGame_ModeFunction),
				typeof(MenuVideoInGame_QaFunction), typeof(MenuVideoInGame_ResFunction), typeof(MenuSoundInGame), typeof(MenuLanguageInGame));

			// The pause and quit buttons at the top right, shown with the HUD.
			Obj("PauseBtn", null, typeof(PauseBtn));
			Obj("QuitBtn", null, typeof(QuitBtn));

			// The end of the mission: the success and fail screens wait disabled under their state.
			GameObject state = Obj("MissionState", null, typeof(MissionState));
			Off(Obj("MissionSuccess", state, typeof(MissionSuccess)));
			Off(Obj("MissionFail", state, typeof(MissionFail)));

			// The score while playing: time left, the cell's and the command center's health.
			Obj("ScoreSystem", null, typeof(Score_TotalPoints), typeof(Score_BonusTime), typeof(Score_Bars));

			// The fade to black when the mission ends.
			Off(Obj("BlackFadeIn", null, typeof(BlackFadeIn)));

			// The volumes the menus set, and the music: the level's tracks are loaded under SoundMusic when its logic plays them.
			Obj("VolumeControl", null, typeof(VolumeControl));
			Obj("SoundMusic");
			for (int i = 1; i <= 10; i++)
			{
				string track = "Track_" + i + "_music";
				Engine.Prefab("Tracks/" + track, () => Obj(track, null, typeof(AudioSource), typeof(MusicControlVolume)));
			}

			// The name of what the mouse is over, with its shadow: the mission's end hides them.
			GameObject showTag = Obj("ShowTag", null, typeof(GUIText));
			Obj("ShowTag_alt", showTag, typeof(GUIText));
		}

		static partial void ScoreScenes()
		{
			Scene("level_scores", LevelScores);
		}

		// The score screen after a won mission: the score's parts, the record's name and the Facebook button find each other on one object.
		private static void LevelScores()
		{
			MainCamera();
			AllFonts();
			LanguageController();
			Obj("Music_snd", null, typeof(AudioSource), typeof(MusicControlVolume)).audio.Play();
			Obj("ScoresGUI", null, typeof(Score_GUILabels), typeof(Score_GUITime), typeof(Score_GUIHealth), typeof(Score_GUICCEnergy),
				typeof(Score_Total), typeof(SubmitScore_PopUp), typeof(SubmitScoreBtn_Facebook));
		}
	}
}
