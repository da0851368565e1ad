// Stand-in of the Unity engine (UnityEngine): PlayerPrefs, kept in PlayerPrefs.json under persistentDataPath.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	public sealed partial class PlayerPrefs
	{
		static Dictionary<string, string[]> s_Values;
		static string s_File;
		static readonly object s_Lock = new object();

		static Dictionary<string, string[]> Values
		{
			get
			{
				// Kept in a JSON file under persistentDataPath here; Unity keeps PlayerPrefs in a
				// store of each platform, such as the registry on Windows.
				string file = Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");
				if (s_Values == null || s_File != file)
				{
					s_File = file;
					s_Values = new Dictionary<string, string[]>();
					if (File.Exists(file))
					{
						try
						{
							s_Values = JsonSerializer.Deserialize<Dictionary<string, string[]>>(File.ReadAllText(file)) ?? new Dictionary<string, string[]>();
						}
						catch (Exception e)
						{
							Debug.LogWarning("PlayerPrefs: " + file + " could not be read: " + e.Message);
						}
					}
				}
				return s_Values;
			}
		}

		static void Set(string key, string type, string value)
		{
			lock (s_Lock)
			{
				Values[key] = new[] { type, value };
				// Every change is written to disk at once here; Unity writes preferences to disk
				// on Save and when the application quits.
				Save();
			}
		}

		static string Get(string key, string type)
		{
			lock (s_Lock)
			{
				string[] v;
				if (Values.TryGetValue(key, out v) && v.Length == 2 && v[0] == type) return v[1];
				return null;
			}
		}

		public static void SetInt(string key, int value) { Set(key, "int", value.ToString(CultureInfo.InvariantCulture)); }
		public static void SetFloat(string key, float value) { Set(key, "float", value.ToString("R", CultureInfo.InvariantCulture)); }
		public static void SetString(string key, string value) { Set(key, "string", value ?? string.Empty); }

		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue)
		{
			string v = Get(key, "int");
			return v == null ? defaultValue : int.Parse(v, CultureInfo.InvariantCulture);
		}

		public static float GetFloat(string key) { return GetFloat(key, 0f); }
		public static float GetFloat(string key, float defaultValue)
		{
			string v = Get(key, "float");
			return v == null ? defaultValue : float.Parse(v, CultureInfo.InvariantCulture);
		}

		public static string GetString(string key) { return GetString(key, string.Empty); }
		public static string GetString(string key, string defaultValue)
		{
			return Get(key, "string") ?? defaultValue;
		}

		public static bool HasKey(string key)
		{
			lock (s_Lock) return Values.ContainsKey(key);
		}

		public static void DeleteKey(string key)
		{
			lock (s_Lock)
			{
				if (Values.Remove(key)) Save();
			}
		}

		public static void DeleteAll()
		{
			lock (s_Lock)
			{
				Values.Clear();
				Save();
			}
		}

		public static void Save()
		{
			lock (s_Lock)
			{
				Dictionary<string, string[]> values = Values;
				Directory.CreateDirectory(Path.GetDirectoryName(s_File));
				File.WriteAllText(s_File, JsonSerializer.Serialize(values));
			}
		}
	}
}
