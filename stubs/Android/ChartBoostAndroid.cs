// Stand-in for the ChartBoost Android ad plug-in: one interstitial is ready a frame after caching, and showing it is printed and uses it up.
using System;
using UnityEngine;

public static class ChartBoostAndroid
{
	private static bool m_bCached;

	public static void init(string appId, string appSignature)
	{
		Console.WriteLine("[ad] chartboost init");
	}

	public static void onStart()
	{
	}

	public static void cacheInterstitial()
	{
		cacheInterstitial(null);
	}

	public static void cacheInterstitial(string location)
	{
		EngineLoop.Post(() => m_bCached = true);
	}

	public static bool hasCachedInterstitial()
	{
		return m_bCached;
	}

	public static void showInterstitial()
	{
		if (!m_bCached)
		{
			Console.WriteLine("[ad] no interstitial cached");
			return;
		}
		m_bCached = false;
		Console.WriteLine("[ad] interstitial shown");
	}

	internal static void Reset()
	{
		m_bCached = false;
	}
}
