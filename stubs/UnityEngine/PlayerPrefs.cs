// Stand-in for Unity's engine (UnityEngine): PlayerPrefs kept in a text file (env PLAYERPREFS_FILE, default PlayerPrefs.txt).
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		// key -> value, an int or a string; the file has a line "i<TAB>key<TAB>value" or "s<TAB>key<TAB>value" each
		static Dictionary<string, object> prefs;

		static string Path { get { return Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ?? "PlayerPrefs.txt"; } }

		internal static void Load()
		{
			prefs = new Dictionary<string, object>();
			if (!File.Exists(Path))
				return;
			foreach (string line in File.ReadAllLines(Path))
			{
				string[] p = line.Split('\t');
				if (p.Length == 3)
					prefs[Unescape(p[1])] = p[0] == "i" ? (object)int.Parse(p[2]) : Unescape(p[2]);
			}
		}

		public static void Save()
		{
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, object> p in Prefs)
				lines.Add((p.Value is int ? "i\t" : "s\t") + Escape(p.Key) + "\t" + Escape(p.Value.ToString()));
			File.WriteAllLines(Path, lines);
		}

		static Dictionary<string, object> Prefs
		{
			get
			{
				if (prefs == null)
					Load();
				return prefs;
			}
		}
		static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n"); }
		static string Unescape(string s)
		{
			StringBuilder b = new StringBuilder();
			for (int i = 0; i < s.Length; i++)
			{
				char c = s[i];
				if (c == '\\' && i + 1 < s.Length)
				{
					c = s[++i];
					c = c == 't' ? '\t' : c == 'n' ? '\n' : c;
				}
				b.Append(c);
			}
			return b.ToString();
		}

		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue)
		{
			object v;
			return Prefs.TryGetValue(key, out v) && v is int ? (int)v : defaultValue;
		}
		public static string GetString(string key) { return GetString(key, ""); }
		public static string GetString(string key, string defaultValue)
		{
			object v;
			return Prefs.TryGetValue(key, out v) && v is string ? (string)v : defaultValue;
		}
		public static void SetInt(string key, int value)
		{
			// Each set and DeleteKey rewrites the whole file at once in this stub, unlike Unity,
			// which keeps changes in memory until Save or quit.
			Prefs[key] = value;
			Save();
		}
		public static void SetString(string key, string value)
		{
			Prefs[key] = value;
			Save();
		}
		public static bool HasKey(string key) { return Prefs.ContainsKey(key); }
		public static void DeleteKey(string key)
		{
			Prefs.Remove(key);
			Save();
		}
	}
}
