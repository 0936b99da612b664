/*
 * Plays a full froyo through to the share screen and tests each share action by its printed
 * dialogs and log lines and by files written under the data directory. `ReachShare` is the shared
 * path there, with an optional background tap. `Upload` confirms an upload, waits for it and then
 * dismisses the result. One test swaps the process-wide HTTP proxy and restores it in `finally`.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class ShareTests
{
	private static string ReachShare(Game game, string background = null)
	{
		// When no background is given, "wait 0" is used in place of the background tap.
		return game.Do("tap Close", "tap Start", "tap 0", "tap Next", "tap 0", "press Handle 810 300", "drag Handle 810 210",
			"wait 3", "release Handle", "wait 2", "tap Next", "tap Next", "tap Next", "wait 5", "answer Next!", "tap Next",
			background == null ? "wait 0" : "tap " + background, "tap Next", "wait 1", "tap Next");
	}

	private static string Upload(Game game)
	{
		return game.Do("tap Upload", "answer Yes!", "wait 3", "answer OK");
	}

	[Fact]
	public void ArrivingSavesTheScreenshotAndShowsTheShareButtons()
	{
		using (Game game = new Game())
		{
			string printed = ReachShare(game);
			int preparing = printed.IndexOf("[progress] Preparing Froyo");
			// Math.Max keeps the start index from going negative when "Preparing" is missing,
			// which would make IndexOf throw. The chained searches check the order progress shown,
			// then the sound, then progress hidden.
			int yeah = printed.IndexOf("[audio] play yeah", Math.Max(preparing, 0));
			Assert.True(preparing >= 0 && yeah > preparing && printed.IndexOf("[progress] hidden Preparing Froyo", yeah) > yeah);
			byte[] png = File.ReadAllBytes(Path.Combine(game.DataDir, "froyo.png"));
			// The saved screenshot must begin with the PNG signature.
			Assert.Equal(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G' }, png[..4]);
			Assert.Contains("ShareButtons", game.Do("show"));
		}
	}

	[Fact]
	public void SaveToGalleryYesSavesANewFileEachTimeAndNoSavesNothing()
	{
		using (Game game = new Game())
		{
			ReachShare(game);
			string printed = game.Do("tap SaveToGallery", "answer Yes!", "answer OK", "tap SaveToGallery", "answer No",
				"tap SaveToGallery", "answer Yes!", "answer OK");
			// Splitting on the dialog text gives one more piece than there are matches. Two Yes
			// answers give two saves, and the No in between saves nothing.
			Assert.Equal(2, printed.Split("[dialog] Froyo Saved!").Length - 1);
			string[] gallery = Directory.GetFiles(Path.Combine(game.DataDir, "gallery"));
			Array.Sort(gallery);
			Assert.Equal(new[] { "froyo_1.png", "froyo_2.png" }, Array.ConvertAll(gallery, Path.GetFileName));
			Assert.False(File.Exists(Path.Combine(game.DataDir, "froyo_3.png")));
		}
	}

	[Fact]
	public void EmailAttachesTheScreenshot()
	{
		using (Game game = new Game())
		{
			ReachShare(game);
			string printed = game.Do("tap Email", "answer Yes!");
			Assert.Contains("[mail] to: , subject: I made this froyo just for you!", printed);
			Assert.Contains("[mail] attachment: " + Path.Combine(game.DataDir, "froyo.png") + " (exists)", printed);
		}
	}

	[Fact]
	public void FacebookLogsInOnceAndPostsEachShare()
	{
		using (Game game = new Game())
		{
			ReachShare(game);
			string first = game.Do("tap Facebook", "answer Yes!", "answer OK");
			string second = game.Do("tap Facebook", "answer Yes!", "answer OK");
			// Only the first share logs in. Both shares ask for publish permission and end with a
			// completion dialog.
			Assert.Contains("[facebook] login with email", first);
			Assert.DoesNotContain("[facebook] login", second);
			foreach (string printed in new[] { first, second })
			{
				Assert.Contains("[facebook] granted publish_actions", printed);
				Assert.Contains("[dialog] Facebook Post Complete!", printed);
			}
		}
	}

	[Fact]
	public void TwitterLogsInAndTweetsTheImage()
	{
		using (Game game = new Game())
		{
			ReachShare(game);
			string printed = game.Do("tap Twitter", "answer Yes!");
			Assert.Contains("[twitter] login dialog", printed);
			Assert.Contains("[twitter] posted \"join my #FroyoParty!\" with a ", printed);
			Assert.Contains("[dialog] Tweet successful!", printed);
		}
	}

	[Fact]
	public void UploadPostsTheJpegOnceAndKeepsTheAccountId()
	{
		string dataDir;
		using (Game game = new Game())
		{
			dataDir = game.DataDir;
			ReachShare(game);
			string printed = Upload(game);
			Assert.Contains("[dialog] Upload Complete!", printed);
			Assert.Contains("[gallery] getaccount.php", printed);
			string uid = PreviewLabs.PlayerPrefs.GetString("UID");
			// Uploads are stored as "<uid>_<number>.jpg" in a server folder under the temp path,
			// and must start with the JPEG start marker.
			Match stored = Regex.Match(printed, @"\[gallery\] stored (" + uid + @"_\d+\.jpg)");
			Assert.True(stored.Success);
			byte[] jpeg = File.ReadAllBytes(Path.Combine(Path.GetTempPath(), "froyo-gallery-server", stored.Groups[1].Value));
			Assert.Equal(new byte[] { 0xFF, 0xD8 }, jpeg[..2]);
			Assert.Contains("You only need to upload your froyo once!", game.Do("tap Upload"));
		}
		// Reusing the data directory keeps the saved UID, so the second upload skips the account
		// request.
		using (Game game = new Game(dataDir: dataDir))
		{
			ReachShare(game);
			string uid = PreviewLabs.PlayerPrefs.GetString("UID");
			string printed = Upload(game);
			Assert.DoesNotContain("getaccount.php", printed);
			Assert.Contains("[gallery] stored " + uid + "_", printed);
		}
	}

	[Fact]
	public void UploadWithTheServerUnreachableSaysSoAndMayBeTriedAgain()
	{
		IWebProxy proxy = HttpClient.DefaultProxy;
		try
		{
			using (Game game = new Game())
			{
				HttpClient.DefaultProxy = new WebProxy("http://127.0.0.1:1");
				ReachShare(game);
				string printed = Upload(game);
				Assert.Contains("[dialog] Error uploading to Server", printed);
				Assert.DoesNotContain("Upload Complete!", printed);
				Assert.Contains("Send your froyo to the OBRANOR Foryo Gallery?!", game.Do("tap Upload"));
			}
		}
		finally
		{
			// The default proxy is static for the whole process, so it must be put back or later
			// HTTP tests would fail too.
			HttpClient.DefaultProxy = proxy;
		}
	}

	[Fact]
	public void MakeAnotherRestoresTheBackgroundWipesTheFroyoOffAndReturnsToTheTitle()
	{
		using (Game game = new Game())
		{
			ReachShare(game, "1");
			Assert.Contains("bg-froyo1", game.Do("show"));
			Transform root = EngineLoop.AllObjects().Find(go => go.name == "FroyoRoot" && go.activeInHierarchy).transform;
			float wipedTo = 0f;
			// Records the froyo root's x when the new-froyo event fires. −1000 shows the froyo was
			// wiped off screen by then.
			EventSystem.EventDelegate<MakeNewFroyoEvent> onNew = e => wipedTo = root.localPosition.x;
			EventSystem.Get().AddListener(onNew);
			try
			{
				game.Do("tap MakeAnother", "answer No", "tap MakeAnother", "answer Yes!", "wait 1");
			}
			finally
			{
				// Removed in `finally` so the handler does not outlive this game even when a step
				// throws.
				EventSystem.Get().RemoveListener(onNew);
			}
			Assert.Equal(-1000f, wipedTo);
			string shown = game.Do("show");
			Assert.Contains("TitleScreen", shown);
			Assert.Contains("bg-greentile", shown);
			Assert.DoesNotContain("bg-froyo1", shown);
			Assert.DoesNotContain("Swirl1", shown);
			Assert.Equal(-1, Froyo.Get().m_nCupIndex);
			Assert.Empty(Froyo.Get().mFlavors);
			// A new froyo starts from the default cup again.
			Assert.Contains("CupFront texture cup_original", game.Do("tap Start", "tap 0", "show"));
		}
	}
}
