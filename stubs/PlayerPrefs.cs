// Stand-in for PreviewLabs.PlayerPrefs: only the members the game calls, written from those
// callers. Values are kept in memory and read from PlayerPrefs.txt in
// Application.persistentDataPath on first use (again whenever that folder changes); Flush writes
// them there, one "key<TAB>type<TAB>value" line each, key and value URI-escaped. See README.md.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

namespace PreviewLabs
{
	public static class PlayerPrefs
	{
		static Dictionary<string, object> values;
		static string loadedFrom;

		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }

		static Dictionary<string, object> Values
		{
			get {
				if (loadedFrom != FilePath) Load();
				return values;
			}
		}

		static void Load()
		{
			loadedFrom = FilePath;
			values = new Dictionary<string, object>();
			if (!File.Exists(loadedFrom)) return;
			foreach (string line in File.ReadAllLines(loadedFrom)) {
				string[] part = line.Split('\t');
				if (part.Length != 3) continue;
				string value = Uri.UnescapeDataString(part[2]);
				values[Uri.UnescapeDataString(part[0])] = part[1] == "int" ? int.Parse(value, CultureInfo.InvariantCulture)
					: part[1] == "bool" ? (object)bool.Parse(value) : value;
			}
		}

		public static void Flush()
		{
			Directory.CreateDirectory(Application.persistentDataPath);
			File.WriteAllLines(FilePath, Values.Select(kv => Uri.EscapeDataString(kv.Key) + "\t"
				+ (kv.Value is int ? "int" : kv.Value is bool ? "bool" : "string") + "\t"
				+ Uri.EscapeDataString(Convert.ToString(kv.Value, CultureInfo.InvariantCulture))));
		}

		public static void SetInt(string key, int value) { Values[key] = value; }
		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue) { return Values.TryGetValue(key, out object v) && v is int ? (int)v : defaultValue; }
		public static void SetString(string key, string value) { Values[key] = value; }
		public static string GetString(string key) { return Values.TryGetValue(key, out object v) && v is string ? (string)v : ""; }
		public static void SetBool(string key, bool value) { Values[key] = value; }
		public static bool GetBool(string key) { return Values.TryGetValue(key, out object v) && v is bool && (bool)v; }
	}
}
