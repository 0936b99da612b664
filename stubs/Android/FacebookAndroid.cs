// Stand-in for the Facebook Android plug-in: a sign-in that always succeeds, publish permission for a signed-in session and image posts that are printed, answered on a later frame.
using System;
using UnityEngine;

public enum FacebookSessionDefaultAudience
{
	Everyone
}

public static class FacebookAndroid
{
	private static bool m_bSessionValid;

	public static void init()
	{
		Console.WriteLine("[facebook] init");
	}

	public static bool isSessionValid()
	{
		return m_bSessionValid;
	}

	public static void loginWithReadPermissions(string[] permissions)
	{
		Console.WriteLine("[facebook] login with " + string.Join(", ", permissions) + ": signed in");
		EngineLoop.Post(() =>
		{
			m_bSessionValid = true;
			FacebookManager.RaiseSessionOpened();
		});
	}

	public static void reauthorizeWithPublishPermissions(string[] permissions, FacebookSessionDefaultAudience defaultAudience)
	{
		if (!m_bSessionValid)
		{
			Console.WriteLine("[facebook] no session to grant " + string.Join(", ", permissions) + " on");
			EngineLoop.Post(() => FacebookManager.RaiseReauthorizationFailed("no open session"));
			return;
		}
		Console.WriteLine("[facebook] granted " + string.Join(", ", permissions) + " for " + defaultAudience);
		EngineLoop.Post(FacebookManager.RaiseReauthorizationSucceeded);
	}

	internal static void Reset()
	{
		m_bSessionValid = false;
		FacebookManager.ClearEvents();
	}
}

public static class FacebookManager
{
	public static event Action sessionOpenedEvent;
	/// <summary>
	/// Handlers added here are dropped, so a failed sign-in is never reported. The plug-in raises
	/// this event when login fails.
	/// </summary>
	public static event Action<string> loginFailedEvent { add { } remove { } }
	public static event Action reauthorizationSucceededEvent;
	public static event Action<string> reauthorizationFailedEvent;

	internal static void RaiseSessionOpened()
	{
		sessionOpenedEvent?.Invoke();
	}

	internal static void RaiseReauthorizationSucceeded()
	{
		reauthorizationSucceededEvent?.Invoke();
	}

	internal static void RaiseReauthorizationFailed(string error)
	{
		reauthorizationFailedEvent?.Invoke(error);
	}

	internal static void ClearEvents()
	{
		sessionOpenedEvent = null;
		reauthorizationSucceededEvent = null;
		reauthorizationFailedEvent = null;
	}
}

public class Facebook
{
	public static readonly Facebook instance = new Facebook();

	private Facebook()
	{
	}

	public void postImage(byte[] image, string message, Action<string, object> completionHandler)
	{
		string error = null;
		if (!FacebookAndroid.isSessionValid())
		{
			error = "no open session";
		}
		else if (image == null || image.Length == 0)
		{
			error = "no image to post";
		}
		Console.WriteLine(error == null ? "[facebook] posted \"" + message + "\" with a " + image.Length + " byte image" : "[facebook] not posted, " + error + ": " + message);
		EngineLoop.Post(() => completionHandler?.Invoke(error, error == null ? "posted" : null));
	}
}
