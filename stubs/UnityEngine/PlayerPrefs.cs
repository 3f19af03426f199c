// Stand-in for the Unity engine: only what the game's scripts call. Not Unity itself.
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	/// <summary>
	/// Keys live in memory; Save writes them to PlayerPrefs.txt in the working folder, which the
	/// first use reads back.
	/// </summary>
	public static class PlayerPrefs
	{
		private const string FILE = "PlayerPrefs.txt";
		private static Dictionary<string, string> _values;

		private static Dictionary<string, string> Values
		{
			get
			{
				if (_values == null)
				{
					_values = new Dictionary<string, string>();
					if (File.Exists(FILE))
						foreach (string[] pair in File.ReadAllLines(FILE).Select(l => l.Split('\t')).Where(p => p.Length == 2))
							_values[pair[0]] = pair[1];
				}
				return _values;
			}
		}

		public static bool HasKey(string key) { return Values.ContainsKey(key); }
		public static string GetString(string key, string defaultValue = "") { return Values.TryGetValue(key, out string v) ? v : defaultValue; }
		public static void SetString(string key, string value) { Values[key] = value; }
		public static int GetInt(string key, int defaultValue = 0) { return int.TryParse(GetString(key), out int v) ? v : defaultValue; }
		public static void SetInt(string key, int value) { Values[key] = value.ToString(); }
		public static void DeleteAll() { Values.Clear(); }
		public static void Save() { File.WriteAllLines(FILE, Values.Select(p => p.Key + "\t" + p.Value)); }
	}
}
