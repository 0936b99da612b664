// Stand-in for Unity's small scripting types: Random, the inspector attributes, WaitForEndOfFrame and RaycastHit.
using System;

namespace UnityEngine
{
	public static class Random
	{
		/// <summary>
		/// The result never reaches max, since NextDouble stays below 1; Unity's float Range can
		/// return max.
		/// </summary>
		public static float Range(float min, float max)
		{
			return min + (float)System.Random.Shared.NextDouble() * (max - min);
		}

		public static int Range(int min, int max)
		{
			return max <= min ? min : System.Random.Shared.Next(min, max);
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HideInInspector : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		public RequireComponent(Type type)
		{
		}
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class AddComponentMenu : Attribute
	{
		public AddComponentMenu(string menuName)
		{
		}
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ExecuteInEditMode : Attribute
	{
	}

	public sealed class WaitForEndOfFrame
	{
	}

	public struct RaycastHit
	{
		public Vector3 point;
	}
}
