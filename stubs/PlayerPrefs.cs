// Stand-in for PreviewLabs.PlayerPrefs: a key/value store kept in a file under Application.persistentDataPath.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using UnityEngine;

namespace PreviewLabs
{
	public static class PlayerPrefs
	{
		private const string FileName = "playerprefs.json";

		private static Dictionary<string, object> s_values;

		private static string FilePath { get { return Path.Combine(Application.persistentDataPath, FileName); } }

		private static Dictionary<string, object> Values
		{
			get
			{
				if (s_values == null)
					s_values = Load();
				return s_values;
			}
		}

		public static bool HasKey(string key)
		{
			return Values.ContainsKey(key);
		}

		public static int GetInt(string key, int defaultValue = 0)
		{
			object value;
			return Values.TryGetValue(key, out value) && value is int ? (int)value : defaultValue;
		}

		public static void SetInt(string key, int value)
		{
			Values[key] = value;
		}

		public static string GetString(string key, string defaultValue = "")
		{
			object value;
			return Values.TryGetValue(key, out value) && value is string ? (string)value : defaultValue;
		}

		public static void SetString(string key, string value)
		{
			Values[key] = value;
		}

		public static void DeleteAll()
		{
			Values.Clear();
		}

		public static void Flush()
		{
			Directory.CreateDirectory(Application.persistentDataPath);
			File.WriteAllText(FilePath, JsonSerializer.Serialize(Values));
		}

		internal static void Reset()
		{
			s_values = null;
		}

		private static Dictionary<string, object> Load()
		{
			Dictionary<string, object> values = new Dictionary<string, object>();
			if (!File.Exists(FilePath))
				return values;
			Dictionary<string, JsonElement> stored = JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(FilePath));
			foreach (KeyValuePair<string, JsonElement> pair in stored)
			{
				if (pair.Value.ValueKind == JsonValueKind.Number)
					values[pair.Key] = pair.Value.GetInt32();
				else
					values[pair.Key] = pair.Value.GetString();
			}
			return values;
		}
	}
}
