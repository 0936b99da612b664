// Stand-in for the Twitter Android plug-in: a sign-in that always succeeds and image tweets that are printed, answered on a later frame.
using System;
using UnityEngine;

public static class TwitterAndroid
{
	/// <summary>
	/// Every sign-in reports this fixed name. The plug-in reports the account the user signed in
	/// with.
	/// </summary>
	private const string UserName = "froyofan";

	private static bool m_bLoggedIn;

	public static void init(string consumerKey, string consumerSecret)
	{
		Console.WriteLine("[twitter] init");
		EngineLoop.Post(TwitterAndroidManager.RaiseInitialized);
	}

	public static bool isLoggedIn()
	{
		return m_bLoggedIn;
	}

	public static void showLoginDialog()
	{
		Console.WriteLine("[twitter] login dialog: signed in as " + UserName);
		EngineLoop.Post(() =>
		{
			m_bLoggedIn = true;
			TwitterAndroidManager.RaiseLoginSucceeded(UserName);
		});
	}

	public static void postUpdateWithImage(string update, byte[] image)
	{
		if (image == null || image.Length == 0)
		{
			Console.WriteLine("[twitter] not posted, no image: " + update);
			EngineLoop.Post(() => TwitterAndroidManager.RaiseRequestFailed("no image to post"));
			return;
		}
		Console.WriteLine("[twitter] posted \"" + update + "\" with a " + image.Length + " byte image");
		EngineLoop.Post(() => TwitterAndroidManager.RaiseRequestSucceeded(update));
	}

	internal static void Reset()
	{
		m_bLoggedIn = false;
		TwitterAndroidManager.ClearEvents();
	}
}

public static class TwitterAndroidManager
{
	public static event Action twitterInitializedEvent;
	public static event Action<string> loginDidSucceedEvent;
	public static event Action<string> loginDidFailEvent { add { } remove { } }
	public static event Action<object> requestSucceededEvent;
	public static event Action<string> requestFailedEvent;

	internal static void RaiseInitialized()
	{
		twitterInitializedEvent?.Invoke();
	}

	internal static void RaiseLoginSucceeded(string userName)
	{
		loginDidSucceedEvent?.Invoke(userName);
	}

	internal static void RaiseRequestSucceeded(object response)
	{
		requestSucceededEvent?.Invoke(response);
	}

	internal static void RaiseRequestFailed(string error)
	{
		requestFailedEvent?.Invoke(error);
	}

	internal static void ClearEvents()
	{
		twitterInitializedEvent = null;
		loginDidSucceedEvent = null;
		requestSucceededEvent = null;
		requestFailedEvent = null;
	}
}
