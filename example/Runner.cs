// Drives the scene for the example and the tests: frames of 1/30 s, typed touches, keys and dialog answers, and a printout of the screen.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Http;
using UnityEngine;

public class Runner
{
	private const float FrameSeconds = 1f / 30f;
	private const int FramesAfterCommand = 10;

	private static GalleryServer s_server;

	private readonly TextWriter m_output;

	private Runner(TextWriter output)
	{
		m_output = output;
	}

	public static Runner Start(string dataDir, bool bAmazon, TextWriter output)
	{
		Directory.CreateDirectory(dataDir);
		Application.persistentDataPath = dataDir;
		EngineLoop.Reset();
		if (s_server == null)
		{
			s_server = new GalleryServer(Path.Combine(Path.GetTempPath(), "froyo-gallery-server"));
			s_server.Start();
			HttpClient.DefaultProxy = new WebProxy("http://127.0.0.1:" + s_server.Port);
		}
		Scene.Build(bAmazon);
		return new Runner(output);
	}

	/// <summary>
	/// Runs one command line and then advances the scene, returning false on "quit" or once the
	/// application is quitting. A blank line is not echoed and just runs FramesAfterCommand frames,
	/// which is how Program lets the freshly built scene settle before reading input.
	/// </summary>
	public bool Execute(string line)
	{
		// A null separator splits on any whitespace and RemoveEmptyEntries drops the gaps, so "
		// tap   Start " gives ["tap", "Start"].
		string[] words = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length > 0)
		{
			m_output.WriteLine("> " + line.Trim());
		}
		if (words.Length > 0 && words[0] == "quit")
		{
			return false;
		}
		string error = null;
		// Commands that fail return 0 frames, so an error is printed and the scene does not
		// advance.
		int frames = words.Length == 0 ? FramesAfterCommand : Run(line, words, ref error);
		if (error != null)
		{
			m_output.WriteLine(error);
		}
		RunFrames(frames);
		return !Application.isQuitting;
	}

	private int Run(string line, string[] words, ref string error)
	{
		// The trimmed line starts with words[0], so cutting its length off leaves the argument
		// text with inner spacing kept: "tap  Start" gives "Start".
		string rest = line.Trim().Substring(words[0].Length).Trim();
		float seconds;
		switch (words[0])
		{
			case "tap":
			case "release":
				return Touch(words[0], rest, null, ref error);
			case "press":
			case "drag":
				// Only press and drag take coordinates, as the last two of at least four words:
				// "drag Handle 330 50" touches Handle at (330, 50), and the name is rejoined from
				// words 1 to Length-3 with single spaces. A drag without coordinates is rejected;
				// a press without them uses the whole argument text as the name.
				Vector2? point = TrailingPoint(words);
				if (point == null && words[0] == "drag")
				{
					break;
				}
				return Touch(words[0], point == null ? rest : string.Join(" ", words, 1, words.Length - 3), point, ref error);
			case "touches":
				// Coordinates come in x y pairs after the command word, so the word count must be
				// odd: "touches 10 20 30 40" has 5 words and gives 2 fingers, and a bare "touches"
				// sets an empty touch list. A number that does not parse stops the loop and
				// rejects the command.
				Vector2[] fingers = new Vector2[(words.Length - 1) / 2];
				bool bValid = words.Length % 2 == 1;
				for (int i = 0; bValid && i < fingers.Length; i++)
				{
					Vector2? finger = Point(words[1 + 2 * i], words[2 + 2 * i]);
					bValid = finger != null;
					fingers[i] = finger ?? Vector2.zero;
				}
				if (!bValid)
				{
					break;
				}
				Input.SetTouches(fingers);
				return FramesAfterCommand;
			case "key":
				if (rest != "escape")
				{
					break;
				}
				Input.PressKey(KeyCode.Escape);
				return FramesAfterCommand;
			case "answer":
				// A rejected answer runs no frames and prints no error.
				return EtceteraAndroid.AnswerAlert(rest) ? FramesAfterCommand : 0;
			case "wait":
				// The invariant culture makes "0.5" parse on any locale; extra words, non-numbers
				// and negatives are rejected.
				if (words.Length != 2 || !float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out seconds) || seconds < 0)
				{
					break;
				}
				// For example "wait 2" gives 2 / (1/30) = 60 frames and "wait 0.1" gives 3.
				return Mathf.RoundToInt(seconds / FrameSeconds);
			case "show":
				if (words.Length != 1)
				{
					break;
				}
				Show();
				return 0;
		}
		error = "unknown command: " + string.Join(" ", words);
		return 0;
	}

	/// <summary>
	/// Tap is press then click then release; press and drag use the given point, or else the
	/// object's position projected through the UI camera; release ignores any point. A false from
	/// the touch call means the object did not take it and is reported as disabled with no frames
	/// run.
	/// </summary>
	private int Touch(string command, string name, Vector2? point, ref string error)
	{
		GameObject go = Find(name);
		if (go == null)
		{
			error = "no such object: " + name;
			return 0;
		}
		Camera cam = UICamera.currentCamera != null ? UICamera.currentCamera : Camera.main;
		Vector3 screen = cam.WorldToScreenPoint(go.transform.position);
		Vector2 pos = point ?? new Vector2(screen.x, screen.y);
		// The && short-circuits, so a tap only clicks when the press was taken.
		bool bTaken = command == "tap" ? UICamera.Press(go, pos) && UICamera.Click(go)
			: command == "press" ? UICamera.Press(go, pos)
			: command == "drag" ? UICamera.Drag(go, pos)
			: UICamera.Release(go);
		if (!bTaken)
		{
			error = "disabled: " + name;
			return 0;
		}
		if (command == "tap")
		{
			UICamera.Release(go);
		}
		return FramesAfterCommand;
	}

	private static Vector2? TrailingPoint(string[] words)
	{
		return words.Length < 4 ? null : Point(words[words.Length - 2], words[words.Length - 1]);
	}

	private static Vector2? Point(string x, string y)
	{
		float fX, fY;
		if (float.TryParse(x, NumberStyles.Float, CultureInfo.InvariantCulture, out fX) && float.TryParse(y, NumberStyles.Float, CultureInfo.InvariantCulture, out fY))
		{
			return new Vector2(fX, fY);
		}
		return null;
	}

	/// <summary>
	/// Scans from the end so that, among active objects sharing a name, the last one listed wins;
	/// inactive ones, including the templates under Scene's inactive holder, never match.
	/// </summary>
	private static GameObject Find(string name)
	{
		List<GameObject> all = EngineLoop.AllObjects();
		for (int i = all.Count - 1; i >= 0; i--)
		{
			if (all[i].name == name && all[i].activeInHierarchy)
			{
				return all[i];
			}
		}
		return null;
	}

	/// <summary>
	/// Stops early once the application starts quitting, even mid-batch.
	/// </summary>
	private void RunFrames(int frames)
	{
		for (int i = 0; i < frames && !Application.isQuitting; i++)
		{
			EngineLoop.RunFrame(FrameSeconds);
		}
	}

	private void Show()
	{
		List<string> lines = new List<string>();
		foreach (GameObject go in EngineLoop.AllObjects())
		{
			if (go.transform.parent == null)
			{
				ShowTree(go.transform, 0, lines);
			}
		}
		if (EtceteraAndroid.CurrentAlert != null)
		{
			lines.Add("dialog " + EtceteraAndroid.CurrentAlert);
		}
		lines.ForEach(m_output.WriteLine);
	}

	/// <summary>
	/// Children are collected first and the parent line is inserted before them at the saved index,
	/// giving a parent-first listing indented two spaces per depth. A node is printed only if it
	/// describes something or has a printed descendant, so empty containers vanish, and inactive
	/// subtrees are skipped whole.
	/// </summary>
	private static void ShowTree(Transform t, int depth, List<string> lines)
	{
		if (!t.gameObject.activeInHierarchy)
		{
			return;
		}
		int at = lines.Count;
		foreach (Transform child in t)
		{
			ShowTree(child, depth + 1, lines);
		}
		string shown = Describe(t.gameObject);
		if (shown.Length > 0 || lines.Count > at)
		{
			lines.Insert(at, new string(' ', 2 * depth) + t.name + shown);
		}
	}

	/// <summary>
	/// Widget details appear only for an enabled widget; button state and a grid item's lock state
	/// are added regardless. A fill of 0.333 prints "0.33" and 1 prints "1"; label newlines are
	/// escaped so each object stays on one line.
	/// </summary>
	private static string Describe(GameObject go)
	{
		string shown = "";
		UIWidget w = go.GetComponent<UIWidget>();
		if (w != null && w.enabled)
		{
			if (w is UISprite sprite)
			{
				shown += " sprite " + sprite.spriteName + "@" + (sprite.atlas != null ? sprite.atlas.name : "-");
			}
			if (w is UIFilledSprite filled)
			{
				shown += " fill " + filled.fillAmount.ToString("0.##", CultureInfo.InvariantCulture);
			}
			if (w is UILabel label)
			{
				shown += " label \"" + label.text.Replace("\n", "\\n") + "\"";
			}
			if (w is UITexture texture)
			{
				shown += " texture " + (texture.material != null && texture.material.mainTexture != null ? texture.material.mainTexture.name : "-");
			}
		}
		UIButton button = go.GetComponent<UIButton>();
		if (button != null)
		{
			shown += button.isEnabled ? " enabled" : " disabled";
		}
		griditem item = go.GetComponent<griditem>();
		if (item != null && item.lockSprite != null)
		{
			shown += item.lockSprite.gameObject.activeSelf ? " locked" : " unlocked";
		}
		return shown;
	}
}
