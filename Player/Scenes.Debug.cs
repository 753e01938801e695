// Unity's part of the debugging tools in the level scenes: the debug keys, the frame rate, the air paths' lines,
// the name under the mouse, and the sky and fog that follow the visor. Objects, names and inspector settings only.
using UnityEngine;

namespace SelbevelPlayer
{
	public static partial class Scenes
	{
		static partial void LevelDebug(int level)
		{
			// The keys: Ctrl+Alt+G/A/H end the mission, keypad +/- the speed, keypad / the HUD, keypad * the sound, F1 the frame
			// rate, F5 rewinds what the mouse is on. ShowAirPaths puts its "LineConns" under this object.
			GameObject debug = Obj("DebugTools", null, typeof(PassLevel), typeof(ChangeTime), typeof(ShowGUIDebug), typeof(DebugSoundControll),
				typeof(DebugTransparency), typeof(StatsFPS), typeof(AnimationRewind), typeof(ShowAirPaths));

			// The line ShowAirPaths clones for each link between two air nodes.
			Obj("LineConn", null, typeof(LineRenderer));

			// The sky and the fog of each visor: the skyboxes are the visor's own.
			VisorControl visor = GameObject.Find("VisorControlGO").GetComponent<VisorControl>();
			// The same half-grey, half-alpha tint for all four visors.
			Color tint = new Color(0.5f, 0.5f, 0.5f, 0.5f);
			// The lookup above throws if VisorControlGO is not in the scene.
			Add<SkyBoxSetting>(debug, s =>
			{
				s.microscopicSkyBoxMat = visor.skyBoxGray;
				s.normalSkyBoxMat = visor.skyBoxNormal;
				s.energySkyBoxMat = visor.skyBoxEnergy;
				s.moleculesSkyBoxMat = visor.skyBoxMolecules;
				// Color is a struct, so each field holds its own copy of the value.
				s.microscopicTint = s.normalTint = s.energyTint = s.moleculesTint = tint;
			});
			Add<FogSettings>(debug, f =>
			{
				f.enableFog = true;
				f.microscopicColor = new Color(0.5f, 0.5f, 0.5f, 1f);
				f.normalColor = new Color(0.2f, 0.3f, 0.5f, 1f);
				f.energyColor = new Color(0.5f, 0.2f, 0.1f, 1f);
				f.moleculesColor = new Color(0.1f, 0.4f, 0.2f, 1f);
				f.microscopicDensity = 0.004f;
				f.normalDensity = 0.002f;
				f.energyDensity = 0.003f;
				f.moleculesDensity = 0.005f;
			});

			// The name of what the mouse is over, on "ShowTag" (the mission screens hide it), its black shadow in "ShowTag_alt".
			GameObject.Find("ShowTag").AddComponent<ShowMyTagName>();
		}
	}
}
