/*
 * Drives level 1 with a script built from the given logic elements and records every event that
 * passes through the level script's event delegate. Level starts the game through the menus, waits
 * until the script has wired its delegate, then adds a recording handler. Tests then run frames,
 * or raise events themselves through the same delegate. Because the test's own calls go through
 * that delegate too, the record holds them as well, so each assertion filters for the outputs it
 * checks.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

using static Selbevel.Tests.Game;

namespace Selbevel.Tests
{
	// The rules of the level scripts (Logic/logic_lvl0N.klg, run by LogicLevel): the events they send one another.
	public class LogicTests
	{
		// Level 1 with the given logics, started from the menus; the events the level's script sends are recorded.
		private static Game Level(List<string> events, params string[] logics)
		{
			Game game = new Game(prepare: LevelScript(1, logics));
			// No frames are run after the load here, so the polling below decides how far the
			// level gets before recording starts.
			game.ToLevel(1, 0);
			for (int i = 0; i < 200 && Script() == null; i++) game.Run("frames 1");
			Script().dLOGIC_GAME += e => events.Add(e);
			game.Run("frames 1");
			return game;
		}

		private static LogicLevel Script()
		{
			GameObject go = GameObject.Find("LogicLevelGO");
			LogicLevel logic = go != null ? go.GetComponent(typeof(LogicLevel)) as LogicLevel : null;
			// Returns null until the script object exists and its delegate already has a handler.
			// The recording handler is therefore added after the script's own, and raising the
			// delegate reaches the logics.
			return logic != null && logic.dLOGIC_GAME != null ? logic : null;
		}

		[Fact]
		public void AnOutputStartsTheLogicWhoseInputItIs()
		{
			List<string> events = new List<string>();
			// The logic fed by "second" is listed first, yet the chain still runs in the order
			// second, third, so the order of elements in the file does not decide the order of
			// events.
			using (Game game = Level(events, Logic("timer", "second", "third", "<time>1</time>"), Logic("timer", "startlevel", "second", "<time>1</time>")))
			{
				game.Run("frames 40");
				Assert.DoesNotContain("second", events);
				game.Run("frames 40");
				Assert.Contains("second", events);
				Assert.DoesNotContain("third", events);
				game.Run("frames 60");
				Assert.Equal(new[] { "second", "third" }, events.FindAll(e => e != "startlevel"));
			}
		}

		[Fact]
		public void ALoopRepeatsItsOutputThenEndsOrIsStopped()
		{
			List<string> events = new List<string>();
			using (Game game = Level(events, Logic("loop", "startlevel", "done", "<delay>0.5</delay><repeats>3</repeats><outputonrepeat>tick</outputonrepeat><inputforcedetroy>stop</inputforcedetroy>")))
			{
				game.Run("frames 100");
				Assert.Equal(new[] { "tick", "tick", "tick", "done" }, events.FindAll(e => e != "startlevel"));
			}
			events.Clear();
			// With repeats at -1 the loop has no end of its own; only its stop input ends it, and
			// it still sends its output last.
			using (Game game = Level(events, Logic("loop", "startlevel", "done", "<delay>0.5</delay><repeats>-1</repeats><outputonrepeat>tick</outputonrepeat><inputforcedetroy>stop</inputforcedetroy>")))
			{
				game.Run("frames 60");
				Script().dLOGIC_GAME("stop");
				game.Run("frames 40");
				Assert.Equal(2, events.FindAll(e => e == "tick").Count);
				Assert.Equal("done", events[events.Count - 1]);
			}
		}

		[Fact]
		public void ACounterCountsItsEventsOnlyOnceStartedAndEndsAtItsNumber()
		{
			List<string> events = new List<string>();
			using (Game game = Level(events, Logic("qcounter", "count", "enough", "<input_onevent>hit</input_onevent><output_oneventcount>hits</output_oneventcount><numtocount>2</numtocount>")))
			{
				Script().dLOGIC_GAME("hit");
				Script().dLOGIC_GAME("count");
				Script().dLOGIC_GAME("hit");
				Script().dLOGIC_GAME("hit");
				Script().dLOGIC_GAME("hit");
				// The first "hit" comes before "count" and is not counted, and the fourth comes
				// after "enough". This filter would catch any hits_3, so both are shown to be
				// ignored.
				Assert.Equal(new[] { "hits_1", "hits_2", "enough" }, events.FindAll(e => e.StartsWith("hits") || e == "enough"));
			}
		}

		[Fact]
		public void ALogicRunsOnceUnlessItLoops()
		{
			List<string> events = new List<string>();
			// Both timers start on "go"; only the second is looped, so only it can fire on the
			// second "go".
			using (Game game = Level(events, Logic("timer", "go", "once", "<time>0.1</time>"), Logic("timer", "go", "again", "<time>0.1</time>", true)))
			{
				for (int i = 0; i < 2; i++)
				{
					Script().dLOGIC_GAME("go");
					game.Run("frames 10");
				}
				Assert.Single(events.FindAll(e => e == "once"));
				Assert.Equal(2, events.FindAll(e => e == "again").Count);
			}
		}
	}
}
