// Stand-in for Unity's Application, RuntimePlatform and Debug: an Android player that prints instead of leaving the app.
using System;

namespace UnityEngine
{
	public enum RuntimePlatform
	{
		Android
	}

	public static class Application
	{
		public static bool isQuitting;

		public static bool isEditor { get { return false; } }
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
		public static string persistentDataPath { get; set; }

		public static void Quit()
		{
			Console.WriteLine("[quit]");
			isQuitting = true;
		}

		public static void OpenURL(string url)
		{
			Console.WriteLine("[open url] " + url);
		}

		internal static void Reset()
		{
			isQuitting = false;
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}

		public static void LogError(object message)
		{
			Console.WriteLine("ERROR: " + message);
		}
	}
}
