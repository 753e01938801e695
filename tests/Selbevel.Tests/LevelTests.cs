using System.Linq;
using System.Xml;
using UnityEngine;
using Xunit;

namespace Selbevel.Tests
{
	public class LevelTests
	{
		// Play, a mission, Escape past its story: the loading screen gives way to the level, whose script shows its first
		// message and turns the HUD on.
		[Theory]
		[InlineData(1)]
		[InlineData(2)]
		[InlineData(3)]
		[InlineData(4)]
		[InlineData(5)]
		[InlineData(6)]
		[InlineData(7)]
		public void AMissionChosenInTheMenuStartsItsLevel(int level)
		{
			using (Game game = new Game())
			{
				game.ToMainMenu();
				// Escape skips the mission's story, which leaves the level's loading screen scene.
				game.Run("click JUGAR", "click MISIÓN " + level, "frames 60", "key Escape", "frames 60");
				Assert.Equal("level_0" + level + "_loadingIn", Application.loadedLevelName);
				Assert.NotNull(GameObject.Find("LoadingIn"));
				// Waits at most 400 frames for the loading screen to go.
				for (int i = 0; i < 40 && GameObject.Find("LoadingIn") != null; i++) game.Run("frames 10");
				Assert.Null(GameObject.Find("LoadingIn"));
				Assert.NotNull(GameObject.Find("MasterLevelGO"));
				game.Run("frames 60");
				Assert.NotEmpty(Object.FindObjectsOfType<ShowInfoTimerGUI>());
				// Any message of the current language is enough, so the test does not depend on
				// which message the level shows first.
				Assert.True(SelbevelLanguages.lang_current.SelectNodes("selbevel_language/messages/text/lang").Cast<XmlNode>()
					.Any(text => game.Shows(text.InnerText)), game.Screen());
				Assert.Contains(GameObject.Find("GUIOnGamePlay").GetComponentsInChildren<MonoBehaviour>(true), b => b.enabled);
			}
		}
	}
}
