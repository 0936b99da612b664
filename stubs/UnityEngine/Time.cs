// Stand-in for Unity's Time: frame time set by the frame driver, scaled by timeScale.
namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime { get; private set; }
		public static float time { get; private set; }
		public static float timeScale { get; set; } = 1f;

		public static void BeginFrame(float seconds)
		{
			deltaTime = seconds * timeScale;
			time += deltaTime;
		}

		internal static void Reset()
		{
			deltaTime = 0f;
			time = 0f;
			timeScale = 1f;
		}
	}
}
