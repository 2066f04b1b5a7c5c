// Stand-in for Unity's PlayerPrefs: values kept by key; Save writes them to a file (path settable)
// that the next start reads back.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		public static string path = "prefs.txt";
		static Dictionary<string, string> values = new Dictionary<string, string>();

		// Reads the stored values from the file at this path, or none when it is missing.
		public static void Load(string file)
		{
			path = file;
			values = File.Exists(file) ? File.ReadAllLines(file).Select(l => l.Split('\t')).ToDictionary(p => p[0], p => p[1]) : new Dictionary<string, string>();
		}

		public static void Save() { File.WriteAllLines(path, values.Select(p => p.Key + "\t" + p.Value)); }

		public static int GetInt(string key, int defaultValue) { return values.TryGetValue(key, out string v) ? int.Parse(v) : defaultValue; }
		public static float GetFloat(string key, float defaultValue) { return values.TryGetValue(key, out string v) ? float.Parse(v, CultureInfo.InvariantCulture) : defaultValue; }
		public static string GetString(string key, string defaultValue) { return values.TryGetValue(key, out string v) ? v : defaultValue; }
		public static void SetInt(string key, int value) { values[key] = value.ToString(); }
		public static void SetFloat(string key, float value) { values[key] = value.ToString(CultureInfo.InvariantCulture); }
		public static void SetString(string key, string value) { values[key] = value; }
	}
}
