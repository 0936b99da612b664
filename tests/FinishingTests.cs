/*
 * Plays the game through Game.Do commands as a player would and checks that the Froyo model and
 * the pieces drawn under the FroyoRoot object stay matched on the last steps: placing spoons and
 * letters, picking a background, undoing and going back. ToSpoonStep brings a fresh game to the
 * spoon step. InStep compares the four model lists (toppings, extras, spoons, letters) with the
 * counts of same-named children of FroyoRoot. Each test runs in its own Game, whose Dispose puts
 * the console back and resets the engine loop.
 */
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class FinishingTests
{
	/// <summary>
	/// Taps through from the title, dragging the handle once and placing nothing at the later Next
	/// steps, then waits eight seconds for the dialog and answers it.
	/// </summary>
	private static void ToSpoonStep(Game game)
	{
		game.Do("tap Close", "tap Start", "tap 0", "tap Next", "tap 0", "press Handle", "drag Handle 810 200", "release Handle", "wait 2", "tap Next", "tap Next", "tap Next", "wait 8");
		// Checking the dialog before answering it makes a broken earlier step fail here rather
		// than inside a later test's asserts.
		Assert.Contains("dialog \"sweeeet!\" [Next!]", game.Do("show"));
		game.Do("answer Next!");
	}

	private static GameObject[] Pieces(string name)
	{
		// Only direct children of FroyoRoot count, so objects with the same name elsewhere in the
		// scene are left out.
		return EngineLoop.AllObjects().Where(g => g.name == name && g.transform.parent != null && g.transform.parent.name == "FroyoRoot").ToArray();
	}

	private static GameObject Active(string name)
	{
		// Single throws unless exactly one active object has the name, so this also checks that no
		// stale copy is still live.
		return EngineLoop.AllObjects().Single(g => g.name == name && g.activeInHierarchy);
	}

	private static void InStep(int toppings, int extras, int spoons, int letters)
	{
		Froyo froyo = Froyo.Get();
		// Model counts first, then drawn children in the same order, so a failure shows which side
		// fell out of step.
		Assert.Equal(new[] { toppings, extras, spoons, letters }, new[] { froyo.mToppings.Count, froyo.mExtras.Count, froyo.mSpoons.Count, froyo.mFont.Count });
		Assert.Equal(new[] { toppings, extras, spoons, letters }, new[] { Pieces("Topping").Length, Pieces("Extra").Length, Pieces("Spoon").Length, Pieces("Letter").Length });
	}

	[Fact]
	public void SpoonsFaceTheFroyoTiltByDistanceAndBackRemovesThemSkippingWeigh()
	{
		using (Game game = new Game())
		{
			ToSpoonStep(game);
			// Spoon 0 goes down at (500,300) unmoved; spoon 1 goes down at (700,300) and is
			// dragged to (705,260) before release.
			game.Do("tap 0", "press Place 500 300", "release Place", "tap 1", "press Place 700 300", "drag Place 705 260", "release Place");

			// The list comes out newest first, item 1 then item 0, matching Peek below, which
			// returns the dragged spoon.
			Assert.Equal(new[] { 1, 0 }, Froyo.Get().mSpoons.Select(s => s.m_nItemIndex));
			// Screen (705,260) is stored as (105,20), and the letter test stores (540,280) as
			// (-60,40): both subtract (600,240).
			Assert.Equal(new Vector3(105f, 20f, 0f), Froyo.Get().mSpoons.Peek().m_vPos);
			// Rotating the unit x axis by each spoon sprite's world rotation gives the direction
			// the sprite points.
			Vector3[] facing = Pieces("Spoon").Select(s => s.GetComponent<uispoon>().spoonSprite.transform.rotation * new Vector3(1f, 0f, 0f)).ToArray();
			// One spoon points right and 32 degrees up, the other left and 33.6 degrees up; the
			// third argument sets the decimal places compared.
			Assert.Equal(Mathf.Cos(32f * Mathf.Deg2Rad), facing[0].x, 3);
			Assert.Equal(Mathf.Sin(32f * Mathf.Deg2Rad), facing[0].y, 3);
			Assert.Equal(-Mathf.Cos(33.6f * Mathf.Deg2Rad), facing[1].x, 3);
			Assert.Equal(Mathf.Sin(33.6f * Mathf.Deg2Rad), facing[1].y, 3);

			// Undo removes the newest spoon, the dragged one, so the one left sits at x -100,
			// screen 500 minus 600.
			game.Do("tap Undo");
			InStep(0, 0, 1, 0);
			Assert.Equal(-100f, Pieces("Spoon")[0].transform.localPosition.x);
			Assert.Contains("dialog \"Go Back?\" [Yes!] [No]", game.Do("tap Back", "show"));
			// Confirming clears the remaining spoon and returns straight to the extras overlay
			// without passing the weighing.
			string shown = game.Do("answer Yes!", "wait 1", "show");
			InStep(0, 0, 0, 0);
			Assert.Contains("ExtraSelectOverlay", shown);
			Assert.DoesNotContain("WeighOverlay", shown);
		}
	}

	[Fact]
	public void BackgroundSwapsWithItsTransitionsAndBackRestoresTheDefault()
	{
		using (Game game = new Game())
		{
			ToSpoonStep(game);
			// Next and a one-second wait open the background step; first is the background object
			// shown there.
			game.Do("tap Next", "wait 1");
			GameObject first = Active("Background");
			// Going back and forward again with nothing picked must neither play the swap sound
			// nor replace the background object.
			Assert.DoesNotContain("whoosh", game.Do("tap Back", "wait 1", "tap Next", "wait 1"));
			Assert.True(first);

			// Picking background 2 plays the whoosh, and mid-transition the printed scene holds
			// the old greentile texture, a Background object and the new bluegreen texture, in
			// that order.
			string printed = game.Do("tap 2", "show");
			Assert.Contains("[audio] play whoosh", printed);
			Assert.Matches("BGTexture texture bg-greentile\\s+Background\\s+BGTexture texture bg-bluegreen", printed);
			game.Do("wait 1");
			// Once the transition ends, the old background object tests false.
			Assert.False(first);
			Assert.Equal(2, Froyo.Get().m_nBGIndex);
			bgselectoverlay grid = Active("BGSelectOverlay").GetComponent<bgselectoverlay>();
			game.Do("tap Next");
			Assert.False(grid.nextButton.gameObject.activeSelf);

			game.Do("wait 1", "tap Back", "wait 1");
			grid = Active("BGSelectOverlay").GetComponent<bgselectoverlay>();
			// m_nSelectedIndex is private in baseitemselectoverlay, so it is read by reflection;
			// coming back, the grid still marks background 2.
			Assert.Equal(2, typeof(baseitemselectoverlay).GetField("m_nSelectedIndex", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(grid));
			// Leaving the background step backwards restores the default background, index 0 with
			// greentile, without a transition sound.
			printed = game.Do("tap Back", "wait 1", "show");
			Assert.DoesNotContain("whoosh", printed);
			Assert.DoesNotContain("bg-bluegreen", printed);
			Assert.Contains("BGTexture texture bg-greentile", printed);
			Assert.Contains("SpoonSelectOverlay", printed);
			Assert.Equal(0, Froyo.Get().m_nBGIndex);
		}
	}

	[Fact]
	public void LettersAreAdjustedAcceptedDrawnAndRemovedOnBack()
	{
		using (Game game = new Game())
		{
			ToSpoonStep(game);
			string printed = game.Do("tap Next", "wait 1", "tap Next", "wait 1", "show");
			// Each letter button prints a line '  Label label "x"'; joined in order they give the
			// 43 characters of the grid, so tap 5 is 'F', tap 34 is '9' and tap 35 is ':'.
			string[] letters = Regex.Matches(printed, "  Label label \"(.+)\"").Select(m => m.Groups[1].Value).ToArray();
			Assert.Equal("ABCDEFGHIJKLMNOPQRSTUVWXYZ123456789:;\"!@#$*", string.Concat(letters));

			// One finger presses at (500,300) and moves to (540,280); a second finger lands at
			// (600,280) and moves to (660,220); then all fingers lift and the letter is accepted.
			game.Do("tap 0", "press Place 500 300", "touches 500 300", "touches 540 280", "touches 540 280 600 280", "touches 540 280 660 220", "touches", "tap Accept");
			PlacedItem placed = Froyo.Get().mFont.Peek();
			// The position follows the first finger: (540,280) minus (600,240) is (-60,40).
			Assert.Equal(new Vector3(-60f, 40f, 0f), placed.m_vPos);
			// The span between the fingers grows from (60,0), length 60, to (120,-60), length
			// 134.16, so the scale is 134.16 / 60 = 2.236.
			Assert.Equal(2.236f, placed.m_fScale, 3);
			// Rotation is the change in the span's angle, in radians: atan2(-60,120) - atan2(0,60)
			// = -0.4636.
			Assert.Equal(-0.4636f, placed.m_fRotation, 3);
			Transform drawn = Pieces("Letter")[0].transform;
			Assert.Equal(placed.m_vPos, drawn.localPosition);
			Assert.Equal(placed.m_fScale, drawn.localScale.x);
			// eulerAngles wraps into 0 to 360 degrees, so -26.57 degrees reads as 333.43.
			Assert.Equal(360f + placed.m_fRotation * Mathf.Rad2Deg, drawn.rotation.eulerAngles.z, 2);
			Assert.Equal("A", drawn.GetComponentInChildren<UILabel>().text);

			// Letters 34 ('9') and 35 (':') are placed, then Undo drops ':', leaving 'A' and '9'.
			game.Do("tap 34", "press Place 600 300", "tap Accept", "tap 35", "press Place 650 300", "tap Accept", "tap Undo");
			InStep(0, 0, 0, 2);
			Assert.Equal("9", Pieces("Letter")[1].GetComponentInChildren<UILabel>().text);
			Assert.Contains("dialog \"Go Back?\" [Yes!] [No]", game.Do("tap Back", "show"));
			printed = game.Do("answer Yes!", "wait 1", "show");
			InStep(0, 0, 0, 0);
			Assert.Contains("BGSelectOverlay", printed);
		}
	}

	[Fact]
	public void GoingBackFromLettersToTheTitleKeepsFroyoAndRendererInStep()
	{
		using (Game game = new Game())
		{
			// Plays the whole way with one piece at each step, giving one topping, one extra, one
			// spoon, background 2 and the letter 'F'.
			game.Do("tap Close", "tap Start", "tap 0", "tap Next", "tap 0", "press Handle", "drag Handle 810 200", "release Handle", "wait 2", "tap Next");
			game.Do("tap 0", "press Place 600 250", "release Place", "tap Next", "tap 0", "press Place 620 250", "tap Accept", "tap Next", "wait 8", "answer Next!");
			game.Do("tap 0", "press Place 700 250", "release Place", "tap Next", "wait 1", "tap 2", "wait 1", "tap Next", "wait 1", "tap 5", "press Place 600 300", "tap Accept");
			InStep(1, 1, 1, 1);

			// Each Back either asks first and, on Yes, clears what its step placed, or goes back
			// without a dialog and changes no count.
			game.Do("tap Back", "answer Yes!", "wait 1");
			InStep(1, 1, 1, 0);
			// Backing out of the background step puts the background index back to 0 but leaves
			// the pieces alone.
			game.Do("tap Back", "wait 1");
			InStep(1, 1, 1, 0);
			Assert.Equal(0, Froyo.Get().m_nBGIndex);
			game.Do("tap Back", "answer Yes!", "wait 1");
			InStep(1, 1, 0, 0);
			game.Do("tap Back", "wait 1");
			InStep(1, 1, 0, 0);
			// This one confirmation clears the topping and the extra together.
			game.Do("tap Back", "answer Yes!", "wait 1");
			InStep(0, 0, 0, 0);
			Assert.Single(Froyo.Get().mFlavors);
			// Removing the last swirl also removes its sprite from the printed scene.
			game.Do("tap Back", "answer Yes!", "wait 1");
			Assert.Empty(Froyo.Get().mFlavors);
			Assert.DoesNotContain("Swirl1 sprite", game.Do("show"));
			// Back at the title, the cup choice is reset to -1.
			string shown = game.Do("tap Back", "wait 1", "show");
			Assert.Contains("TitleScreen", shown);
			Assert.Equal(-1, Froyo.Get().m_nCupIndex);
		}
	}
}
