// Stand-in for the Etcetera Android plug-in: native alerts held until the driver answers one, progress dialogs, gallery, mail, review prompt and web view, all printed.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public static class EtceteraAndroid
{
	private class Alert
	{
		public string m_sTitle;
		public string[] m_aButtons;
	}

	private static readonly List<Alert> m_alerts = new List<Alert>();
	private static string m_sProgress;

	public static string CurrentAlert
	{
		get
		{
			if (m_alerts.Count == 0)
			{
				return null;
			}
			Alert alert = m_alerts[m_alerts.Count - 1];
			return "\"" + alert.m_sTitle + "\" [" + string.Join("] [", alert.m_aButtons) + "]";
		}
	}

	public static void showAlert(string title, string message, string positiveButton)
	{
		ShowAlert(title, message, positiveButton);
	}

	public static void showAlert(string title, string message, string positiveButton, string negativeButton)
	{
		ShowAlert(title, message, positiveButton, negativeButton);
	}

	private static void ShowAlert(string title, string message, params string[] buttons)
	{
		m_alerts.Add(new Alert { m_sTitle = title, m_aButtons = buttons });
		Console.WriteLine("[dialog] " + title + (string.IsNullOrEmpty(message) ? string.Empty : ": " + message) + " [" + string.Join("] [", buttons) + "]");
	}

	public static bool AnswerAlert(string label)
	{
		if (m_alerts.Count == 0)
		{
			Console.WriteLine("[dialog] no dialog is shown, cannot answer \"" + label + "\"");
			return false;
		}
		Alert alert = m_alerts[m_alerts.Count - 1];
		if (Array.IndexOf(alert.m_aButtons, label) < 0)
		{
			Console.WriteLine("[dialog] \"" + alert.m_sTitle + "\" has no button \"" + label + "\"");
			return false;
		}
		m_alerts.RemoveAt(m_alerts.Count - 1);
		Console.WriteLine("[dialog] answered " + label);
		EngineLoop.Post(() => EtceteraAndroidManager.RaiseAlertButtonClicked(label));
		return true;
	}

	public static void showProgressDialog(string title, string message)
	{
		m_sProgress = title;
		Console.WriteLine("[progress] " + title + (string.IsNullOrEmpty(message) ? string.Empty : ": " + message));
	}

	public static void hideProgressDialog()
	{
		if (m_sProgress != null)
		{
			Console.WriteLine("[progress] hidden " + m_sProgress);
			m_sProgress = null;
		}
	}

	public static void saveImageToGallery(string pathToPhoto, string title)
	{
		if (!File.Exists(pathToPhoto))
		{
			Console.WriteLine("[gallery] not saved, no file " + pathToPhoto);
			return;
		}
		// Copies the file into a gallery folder under persistentDataPath, and only logs when the
		// file is missing. The plug-in adds the photo to the device's gallery instead.
		string folder = Path.Combine(Application.persistentDataPath, "gallery");
		Directory.CreateDirectory(folder);
		string target = Path.Combine(folder, Path.GetFileName(pathToPhoto));
		File.Copy(pathToPhoto, target, true);
		Console.WriteLine("[gallery] saved \"" + title + "\" as " + target);
	}

	public static void showEmailComposer(string toAddress, string subject, string text, bool isHTML, string attachmentFilePath)
	{
		Console.WriteLine("[mail] to: " + toAddress + ", subject: " + subject + (isHTML ? " (html)" : string.Empty));
		Console.WriteLine("[mail] " + text.Replace("\n", "\n[mail] "));
		if (!string.IsNullOrEmpty(attachmentFilePath))
		{
			Console.WriteLine("[mail] attachment: " + attachmentFilePath + (File.Exists(attachmentFilePath) ? " (exists)" : " (missing)"));
		}
	}

	public static void askForReviewNow(string title, string message, bool isAmazonAppStore)
	{
		Console.WriteLine("[review] " + title + ": " + message + (isAmazonAppStore ? " (Amazon Appstore)" : " (Google Play)"));
	}

	public static void resetAskForReview()
	{
		Console.WriteLine("[review] reset");
	}

	public static void showCustomWebView(string url, bool disableTitle)
	{
		Console.WriteLine("[web] " + url + (disableTitle ? " (no title bar)" : string.Empty));
	}

	internal static void Reset()
	{
		m_alerts.Clear();
		m_sProgress = null;
		EtceteraAndroidManager.ClearEvents();
	}
}

public static class EtceteraAndroidManager
{
	public static event Action<string> alertButtonClickedEvent;

	internal static void RaiseAlertButtonClicked(string label)
	{
		alertButtonClickedEvent?.Invoke(label);
	}

	internal static void ClearEvents()
	{
		alertButtonClickedEvent = null;
	}
}
