/*
 * Runs the game through `Game` over several launches and checks the tutorial, the title screen and
 * the title buttons. It does so by sending commands with `Do` and reading the printed scene tree
 * and the logged `Output`. The helpers turn that text into counts, visibility flags and the saved
 * tutorial counter. Launches share state only when the same data directory is passed back into
 * `Game`.
 */
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class LaunchTitleTests
{
	/// <summary>
	/// Escapes the part so that brackets in log tags such as "[ad]" match literally rather than as
	/// a character class.
	/// </summary>
	private static int Count(string text, string part)
	{
		return Regex.Matches(text, Regex.Escape(part)).Count;
	}

	/// <summary>
	/// Reads the persisted counter straight from playerprefs.json in the game's data directory. If
	/// the key is missing, the group value is empty and int.Parse throws.
	/// </summary>
	private static int TutorialSeen(Game game)
	{
		string sFile = File.ReadAllText(Path.Combine(game.DataDir, "playerprefs.json"));
		return int.Parse(Regex.Match(sFile, "\"TutorialSeen\":(\\d+)").Groups[1].Value);
	}

	/// <summary>
	/// A name counts as shown only when it begins a printed line after indentation and is followed
	/// by a space or the line end. This stops "TitleScreen" from matching inside a longer name. The
	/// name is not escaped, so it must be free of regex characters.
	/// </summary>
	private static bool Shown(string printed, string name)
	{
		return Regex.IsMatch(printed, "^ *" + name + "( |$)", RegexOptions.Multiline);
	}

	/// <summary>
	/// Presses the tutorial frame, drags it to x at height 340, releases it and returns the scene
	/// printed afterwards.
	/// </summary>
	private static string Swipe(Game game, int x)
	{
		return game.Do("press Frame", "drag Frame " + x + " 340", "release Frame", "show");
	}

	[Fact]
	public void TutorialOnTheFirstThreeLaunchesThenTitleWithAnAd()
	{
		// Null on the first launch lets `Game` create a data directory. Later launches reuse it,
		// so the tutorial counter carries over from one launch to the next.
		string sDir = null;
		for (int nLaunch = 1; nLaunch <= 4; nLaunch++)
		{
			using (Game game = new Game(dataDir: sDir))
			{
				sDir = game.DataDir;
				string printed = game.Do("show");
				Assert.Contains("[audio] play goodtimes", game.Output);
				Assert.Contains("[ad] chartboost init", game.Output);
				Assert.DoesNotContain("ERROR", game.Output);
				Assert.Contains("BGTexture texture bg-greentile", printed);
				// No object of the froyo below the renderer's root may be active at launch; only
				// the root itself is allowed.
				froyorenderer renderer = EngineLoop.AllObjects().Find(go => go.activeInHierarchy && go.GetComponent<froyorenderer>() != null).GetComponent<froyorenderer>();
				Assert.DoesNotContain(renderer.froyoRoot.GetComponentsInChildren<Transform>(), t => t != renderer.froyoRoot.transform && t.gameObject.activeSelf);
				// Launches 1 to 3 open on the tutorial and launch 4 opens on the title, so exactly
				// one of these two holds each time.
				Assert.Equal(nLaunch <= 3, Shown(printed, "TutorialScreen"));
				Assert.Equal(nLaunch > 3, Shown(printed, "TitleScreen"));
				if (nLaunch <= 3)
				{
					// The interstitial is held back while the tutorial is open. After Close, the
					// saved counter equals the launch number, 1, 2, then 3.
					Assert.Equal(0, Count(game.Output, "[ad] interstitial shown"));
					game.Do("tap Close");
					Assert.Equal(nLaunch, TutorialSeen(game));
				}
				game.Do("wait 1");
				// Output is per launch, so each launch logs exactly one interstitial, shown once
				// the title is up and a second has passed.
				Assert.Equal(1, Count(game.Output, "[ad] interstitial shown"));
			}
		}
	}

	[Fact]
	public void SwipesMoveThePageDotAndATapClosesOnlyOnTheLastPage()
	{
		using (Game game = new Game())
		{
			Assert.Contains("Dot1 sprite point_on", game.Do("show"));
			// Dragging to x 900 moves from page 1 to page 2, and a tap there leaves the tutorial
			// open.
			string printed = Swipe(game, 900);
			Assert.Contains("Dot1 sprite point_down", printed);
			Assert.Contains("Dot2 sprite point_on", printed);
			Assert.Contains("Dot3 sprite point_down", printed);
			Assert.True(Shown(game.Do("tap Frame", "show"), "TutorialScreen"));

			// Dragging to 500 reaches page 3, the last one, where a tap closes the tutorial and
			// raises the counter to 1.
			printed = Swipe(game, 500);
			Assert.Contains("Dot2 sprite point_down", printed);
			Assert.Contains("Dot3 sprite point_on", printed);
			printed = game.Do("tap Frame", "show");

			Assert.False(Shown(printed, "TutorialScreen"));
			Assert.True(Shown(printed, "TitleScreen"));
			Assert.Equal(1, TutorialSeen(game));
		}
	}

	[Fact]
	public void TutorialClosesByButtonOnAnyPageOrReleasePastTheEnd()
	{
		using (Game game = new Game())
		{
			Swipe(game, 900);
			string printed = game.Do("tap Close", "show");
			Assert.True(Shown(printed, "TitleScreen"));
			Assert.Equal(1, TutorialSeen(game));
		}
		using (Game game = new Game())
		{
			Swipe(game, 900);
			Assert.True(Shown(Swipe(game, 500), "TutorialScreen"));
			// On the last page, a drag to 280 followed by a release goes past the end and closes
			// the tutorial without any tap.
			string printed = Swipe(game, 280);
			Assert.False(Shown(printed, "TutorialScreen"));
			Assert.True(Shown(printed, "TitleScreen"));
			Assert.Equal(1, TutorialSeen(game));
		}
	}

	[Fact]
	public void TitleStartsCreditsReviewGalleryAndFacebook()
	{
		using (Game game = new Game())
		{
			string printed = game.Do("tap Close", "tap Credits", "show");
			Assert.True(Shown(printed, "Store"));
			Assert.True(Shown(printed, "CreditsScreen"));
			Assert.False(Shown(game.Do("tap Back", "show"), "CreditsScreen"));
			Assert.True(Shown(game.Do("tap Credits", "show"), "CreditsScreen"));
			Assert.False(Shown(game.Do("key escape", "show"), "CreditsScreen"));
			game.Do("answer No");

			printed = game.Do("tap RateMe", "tap Gallery", "tap FacebookPage");
			Assert.Contains("[review] Enjoying Froyo Party?!: Please leave your review! (Google Play)", printed);
			Assert.Contains("[web] http://www.gallery.example/apps/gallery/gallery.php?app=ufroyo2&uid= (no title bar)", printed);
			Assert.Contains("[open url] https://www.facebook.com/pages/Example-Studio/000000000000000", printed);

			printed = game.Do("tap Start", "show");
			Assert.False(Shown(printed, "TitleScreen"));
			Assert.True(Shown(printed, "CupSelectOverlay"));
		}
	}

	[Fact]
	public void GalleryUsesTheSavedUidAndBackKeyQuitsOnlyOnQuit()
	{
		using (Game game = new Game(beforeLaunch: () => PreviewLabs.PlayerPrefs.SetString("UID", "4711")))
		{
			game.Do("tap Close");
			// The UID saved before launch is appended to the gallery address; with no UID, the
			// query ends in "uid=".
			Assert.Contains("&uid=4711 (no title bar)", game.Do("tap Gallery"));

			Assert.Contains("[dialog] Quit Froyo Party: Done making Froyo? [Quit] [No]", game.Do("key escape"));
			string printed = game.Do("answer No", "show");
			Assert.True(Shown(printed, "TitleScreen"));
			Assert.False(Application.isQuitting);

			game.Do("key escape", "answer Quit");
			Assert.True(Application.isQuitting);
		}
	}
}
