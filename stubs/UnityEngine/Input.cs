// Stand-in for Unity's Input, Touch and KeyCode: keys and touches set by the frame driver for the next frame.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum KeyCode
	{
		Escape = 27
	}

	/// <summary>
	/// Unity's Touch also carries a finger id, phase and more; this stub holds only the position
	/// and its change since the previous BeginFrame.
	/// </summary>
	public struct Touch
	{
		public Vector2 position;
		public Vector2 deltaPosition;
	}

	public static class Input
	{
		private static readonly List<KeyCode> s_pressed = new List<KeyCode>();
		private static readonly List<KeyCode> s_down = new List<KeyCode>();
		private static Vector2[] s_fingers = new Vector2[0];
		private static Touch[] s_touches = new Touch[0];

		public static int touchCount { get { return s_touches.Length; } }

		public static bool GetKeyDown(KeyCode key)
		{
			return s_down.Contains(key);
		}

		public static Touch GetTouch(int index)
		{
			return s_touches[index];
		}

		public static void PressKey(KeyCode key)
		{
			s_pressed.Add(key);
		}

		public static void SetTouches(params Vector2[] positions)
		{
			s_fingers = (Vector2[])positions.Clone();
		}

		public static void BeginFrame()
		{
			s_down.Clear();
			s_down.AddRange(s_pressed);
			s_pressed.Clear();
			Touch[] touches = new Touch[s_fingers.Length];
			for (int i = 0; i < touches.Length; i++)
			{
				touches[i].position = s_fingers[i];
				touches[i].deltaPosition = i < s_touches.Length ? s_fingers[i] - s_touches[i].position : Vector2.zero;
			}
			s_touches = touches;
		}

		internal static void Reset()
		{
			s_pressed.Clear();
			s_down.Clear();
			s_fingers = new Vector2[0];
			s_touches = new Touch[0];
		}
	}
}
