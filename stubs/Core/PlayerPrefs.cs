// A stand-in for the engine's PlayerPrefs, kept in PlayerPrefs.txt in the data folder: not the engine.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		private static Dictionary<string, object> prefs;

		private static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt");

		private static Dictionary<string, object> P
		{
			get
			{
				if (prefs == null) Load();
				return prefs;
			}
		}

		// One line a key: i|f|s, tab, escaped key, tab, value.
		internal static void Load()
		{
			prefs = new Dictionary<string, object>();
			if (!File.Exists(FilePath)) return;
			foreach (string line in File.ReadAllLines(FilePath))
			{
				string[] f = line.Split('\t');
				if (f.Length != 3) continue;
				string v = Uri.UnescapeDataString(f[2]);
				prefs[Uri.UnescapeDataString(f[1])] = f[0] == "i" ? int.Parse(v, CultureInfo.InvariantCulture)
					: f[0] == "f" ? float.Parse(v, CultureInfo.InvariantCulture) : (object)v;
			}
		}

		public static void Save() => File.WriteAllLines(FilePath, P.Select(kv =>
			(kv.Value is int ? "i" : kv.Value is float ? "f" : "s") + "\t" + Uri.EscapeDataString(kv.Key) + "\t" +
			Uri.EscapeDataString(Convert.ToString(kv.Value, CultureInfo.InvariantCulture))));

		/// <summary>
		/// Each set rewrites the file at once, whereas Unity keeps changes in memory until Save is
		/// called or the application quits.
		/// </summary>
		private static void Set(string key, object value)
		{
			P[key] = value;
			Save();
		}

		public static bool HasKey(string key) => P.ContainsKey(key);
		public static int GetInt(string key, int defaultValue = 0) => P.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
		public static float GetFloat(string key, float defaultValue = 0f) => P.TryGetValue(key, out object v) && v is float f ? f : defaultValue;
		public static string GetString(string key, string defaultValue = "") => P.TryGetValue(key, out object v) && v is string s ? s : defaultValue;
		public static void SetInt(string key, int value) => Set(key, value);
		public static void SetFloat(string key, float value) => Set(key, value);
		public static void SetString(string key, string value) => Set(key, value ?? "");

		public static void DeleteKey(string key)
		{
			if (P.Remove(key)) Save();
		}

		public static void DeleteAll()
		{
			P.Clear();
			Save();
		}
	}
}
