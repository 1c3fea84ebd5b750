// Stand-in for the Unity engine (UnityEngine): PlayerPrefs kept in a text file (key TAB type TAB value a line), written on every change. Written for this project's callers; no renderer, no sound output.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;

namespace UnityEngine
{
	/// <summary>
	/// Each change rewrites the whole file at once. Unity instead keeps changes in memory until
	/// Save is called or the application quits.
	/// </summary>
	public static class PlayerPrefs
	{
		static string prefsPath = Path.Combine(AppContext.BaseDirectory, "prefs.txt");
		static Dictionary<string, object> values;

		internal static string path { get => prefsPath; set { prefsPath = value; values = null; } }
		internal static void Forget() => values = null;

		static Dictionary<string, object> Values
		{
			get
			{
				if (values != null) return values;
				values = new Dictionary<string, object>();
				if (File.Exists(prefsPath))
					foreach (string line in File.ReadAllLines(prefsPath, Encoding.UTF8))
					{
						string[] f = line.Split('\t');
						if (f.Length != 3) continue;
						string v = Unescape(f[2]);
						values[Unescape(f[0])] = f[1] == "int" ? int.Parse(v, CultureInfo.InvariantCulture)
							: f[1] == "float" ? float.Parse(v, CultureInfo.InvariantCulture) : (object)v;
					}
				return values;
			}
		}

		static T Get<T>(string key, T defaultValue) => Values.TryGetValue(key, out object v) && v is T t ? t : defaultValue;
		static void Set(string key, object value) { Values[key] = value; Save(); }

		public static int GetInt(string key) => Get(key, 0);
		public static int GetInt(string key, int defaultValue) => Get(key, defaultValue);
		public static float GetFloat(string key) => Get(key, 0f);
		public static float GetFloat(string key, float defaultValue) => Get(key, defaultValue);
		public static string GetString(string key) => Get(key, "");
		public static string GetString(string key, string defaultValue) => Get(key, defaultValue);
		public static void SetInt(string key, int value) => Set(key, value);
		public static void SetFloat(string key, float value) => Set(key, value);
		public static void SetString(string key, string value) => Set(key, value ?? "");
		public static bool HasKey(string key) => Values.ContainsKey(key);

		public static void Save()
		{
			string dir = Path.GetDirectoryName(Path.GetFullPath(prefsPath));
			Directory.CreateDirectory(dir);
			File.WriteAllLines(prefsPath, Values.Select(p => Escape(p.Key) + "\t" + (p.Value is int ? "int" : p.Value is float ? "float" : "string") + "\t"
				+ Escape(Convert.ToString(p.Value is float f ? f.ToString("R", CultureInfo.InvariantCulture) : p.Value, CultureInfo.InvariantCulture))), new UTF8Encoding(false));
		}

		static string Escape(string s) => s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");
		static string Unescape(string s)
		{
			var sb = new StringBuilder();
			for (int i = 0; i < s.Length; i++)
			{
				if (s[i] != '\\' || i + 1 == s.Length) { sb.Append(s[i]); continue; }
				char c = s[++i];
				sb.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c);
			}
			return sb.ToString();
		}
	}
}
