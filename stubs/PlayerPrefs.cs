// Stand-ins for the two save stores: UnityEngine.PlayerPrefs (the engine's, written at once),
// PlayerPrefsX (the helper that keeps bools and arrays in it) and PreviewLabs.PlayerPrefs (a store
// of its own, written only by Flush). Each is a text file of key=value lines in the save folder.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	internal sealed class KeyStore
	{
		readonly string file;
		Dictionary<string, string> data;

		internal KeyStore(string file) { this.file = file; }

		Dictionary<string, string> Data
		{
			get
			{
				if (data != null) return data;
				string path = Path.Combine(Application.persistentDataPath, file);
				data = File.Exists(path)
					? File.ReadAllLines(path).Where(l => l.Contains('=')).ToDictionary(l => l.Substring(0, l.IndexOf('=')), l => l.Substring(l.IndexOf('=') + 1))
					: new Dictionary<string, string>();
				return data;
			}
		}

		internal string Get(string key) { return Data.TryGetValue(key, out var v) ? v : null; }
		internal void Set(string key, string value) { Data[key] = value ?? ""; }
		internal int GetInt(string key) { return int.TryParse(Get(key), NumberStyles.Integer, CultureInfo.InvariantCulture, out var i) ? i : 0; }
		internal void Clear() { Data.Clear(); }
		internal void Save()
		{
			Directory.CreateDirectory(Application.persistentDataPath);
			File.WriteAllLines(Path.Combine(Application.persistentDataPath, file), Data.Select(p => p.Key + "=" + p.Value));
		}
	}

	public static class PlayerPrefs
	{
		static readonly KeyStore store = new KeyStore("PlayerPrefs.txt");

		/// <summary>
		/// A value stored with SetString that reads as an integer is returned here. Unity keeps
		/// types apart and gives 0 for a key holding a string.
		/// </summary>
		public static int GetInt(string key) { return store.GetInt(key); }
		public static void SetInt(string key, int value) { SetString(key, value.ToString(CultureInfo.InvariantCulture)); }
		public static string GetString(string key) { return store.Get(key) ?? ""; }
		/// <summary>
		/// Unity keeps changes in memory until Save or quit. This stub rewrites the whole file on
		/// every set.
		/// </summary>
		public static void SetString(string key, string value) { store.Set(key, value); store.Save(); }
		public static void DeleteAll() { store.Clear(); store.Save(); }
	}
}

public static class PlayerPrefsX
{
	public static bool GetBool(string name) { return UnityEngine.PlayerPrefs.GetInt(name) == 1; }
	public static void SetBool(string name, bool value) { UnityEngine.PlayerPrefs.SetInt(name, value ? 1 : 0); }

	public static int[] GetIntArray(string key)
	{
		string text = UnityEngine.PlayerPrefs.GetString(key);
		return text == "" ? new int[0] : text.Split(',').Select(s => int.Parse(s, CultureInfo.InvariantCulture)).ToArray();
	}
	public static void SetIntArray(string key, int[] values) { UnityEngine.PlayerPrefs.SetString(key, string.Join(",", values)); }

	public static bool[] GetBoolArray(string key) { return GetIntArray(key).Select(i => i == 1).ToArray(); }
	public static void SetBoolArray(string key, bool[] values) { SetIntArray(key, values.Select(b => b ? 1 : 0).ToArray()); }
}

namespace PreviewLabs
{
	public static class PlayerPrefs
	{
		static readonly UnityEngine.KeyStore store = new UnityEngine.KeyStore("PreviewLabs.txt");

		public static string GetString(string key) { return store.Get(key) ?? ""; }
		public static void SetString(string key, string value) { store.Set(key, value); }
		public static int GetInt(string key) { return store.GetInt(key); }
		public static void SetInt(string key, int value) { store.Set(key, value.ToString(CultureInfo.InvariantCulture)); }
		public static void Flush() { store.Save(); }
		public static void DeleteAll() { store.Clear(); store.Save(); }
	}
}
