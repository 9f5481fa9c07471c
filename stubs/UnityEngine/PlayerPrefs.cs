// Stand-in for Unity's PlayerPrefs (kept in a file under Application.persistentDataPath, written on each change).
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine {
	public static class PlayerPrefs {
		static Dictionary<string, object> prefs;
		static string loadedFrom;

		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }

		static Dictionary<string, object> Prefs { get { if (prefs == null || loadedFrom != FilePath) Load(); return prefs; } }

		/// Reads the file (one "type key value" line each, tab separated).
		internal static void Load() {
			prefs = new Dictionary<string, object>();
			loadedFrom = FilePath;
			if (!File.Exists(loadedFrom)) return;
			foreach (string line in File.ReadAllLines(loadedFrom)) {
				string[] f = line.Split('\t');
				if (f.Length != 3) continue;
				string key = Unescape(f[1]), value = Unescape(f[2]);
				if (f[0] == "i") prefs[key] = int.Parse(value, CultureInfo.InvariantCulture);
				else if (f[0] == "f") prefs[key] = float.Parse(value, CultureInfo.InvariantCulture);
				else prefs[key] = value;
			}
		}

		public static void Save() {
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, object> p in Prefs) {
				string type = p.Value is int ? "i" : p.Value is float ? "f" : "s";
				string value = p.Value is float f ? f.ToString("R", CultureInfo.InvariantCulture) : System.Convert.ToString(p.Value, CultureInfo.InvariantCulture);
				lines.Add(type + "\t" + Escape(p.Key) + "\t" + Escape(value));
			}
			Directory.CreateDirectory(Path.GetDirectoryName(FilePath));
			File.WriteAllLines(FilePath, lines);
		}

		public static int GetInt(string key, int defaultValue = 0) { object v; return Prefs.TryGetValue(key, out v) && v is int i ? i : defaultValue; }
		public static float GetFloat(string key, float defaultValue = 0f) { object v; return Prefs.TryGetValue(key, out v) && v is float f ? f : defaultValue; }
		public static string GetString(string key, string defaultValue = "") { object v; return Prefs.TryGetValue(key, out v) && v is string s ? s : defaultValue; }

		/// <summary>
		/// Each Set call here rewrites the whole file at once, while Unity keeps changes in memory
		/// and writes them on Save or when the application quits.
		/// </summary>
		public static void SetInt(string key, int value) { Prefs[key] = value; Save(); }
		public static void SetFloat(string key, float value) { Prefs[key] = value; Save(); }
		public static void SetString(string key, string value) { Prefs[key] = value ?? ""; Save(); }


		static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r"); }

		static string Unescape(string s) {
			System.Text.StringBuilder b = new System.Text.StringBuilder();
			for (int i = 0; i < s.Length; i++) {
				if (s[i] != '\\' || i + 1 == s.Length) { b.Append(s[i]); continue; }
				char c = s[++i];
				b.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c);
			}
			return b.ToString();
		}
	}
}
