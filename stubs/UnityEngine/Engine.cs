// Stand-in for the Unity engine (UnityEngine): time, scene loading, PlayerPrefs, Resources,
// Random, Debug and Screen, with Unity's meaning and only the members the scripts call.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
	public static class Time
	{
		public static float timeScale = 1;

		/// <summary>Each frame is 1/60 s of real time.</summary>
		public static float deltaTime { get { return Host.FrameSeconds * timeScale; } }
	}

	public sealed class AsyncOperation
	{
		internal string level;

		/// <summary>The scene loads on the first frame where this is true.</summary>
		public bool allowSceneActivation = true;
	}

	public static class Application
	{
		public static string loadedLevelName = "";

		/// <summary>Loads at the start of the next frame: every object not kept is destroyed, then the
		/// host's builder for that name, if any, creates the scene.</summary>
		public static void LoadLevel(string name)
		{
			LoadLevelAsync(name);
		}

		public static AsyncOperation LoadLevelAsync(string name)
		{
			Host.pendingLoad = new AsyncOperation { level = name };
			return Host.pendingLoad;
		}
	}

	/// <summary>Kept in a JSON file, so progress outlives a restart: PLAYERPREFS_FILE names it,
	/// else PlayerPrefs.json beside the program.</summary>
	public static class PlayerPrefs
	{
		sealed class Store
		{
			public Dictionary<string, int> ints { get; set; } = new Dictionary<string, int>();
			public Dictionary<string, string> strings { get; set; } = new Dictionary<string, string>();
		}

		static Store store;

		static string FilePath
		{
			get { return Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ?? Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.json"); }
		}

		static Store Data
		{
			get
			{
				if (store == null)
				{
					store = File.Exists(FilePath) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(FilePath)) : new Store();
				}
				return store;
			}
		}

		/// <summary>Read the file again on the next access.</summary>
		internal static void Forget()
		{
			store = null;
		}

		static void Save()
		{
			File.WriteAllText(FilePath, JsonSerializer.Serialize(Data));
		}

		public static int GetInt(string key, int defaultValue = 0)
		{
			return Data.ints.TryGetValue(key, out int value) ? value : defaultValue;
		}

		public static void SetInt(string key, int value)
		{
			if (Data.ints.TryGetValue(key, out int old) && old == value)
			{
				return;
			}
			Data.strings.Remove(key);
			Data.ints[key] = value;
			Save();
		}

		public static string GetString(string key)
		{
			return Data.strings.TryGetValue(key, out string value) ? value : "";
		}

		public static void SetString(string key, string value)
		{
			Data.ints.Remove(key);
			Data.strings[key] = value;
			Save();
		}

		public static bool HasKey(string key)
		{
			return Data.ints.ContainsKey(key) || Data.strings.ContainsKey(key);
		}

		public static void DeleteAll()
		{
			store = new Store();
			Save();
		}
	}

	public sealed class TextAsset : Object
	{
		public string text { get; internal set; }
	}

	public static class Resources
	{
		/// <summary>Reads Resources/&lt;path&gt;.* beside the program; null when there is none.</summary>
		public static T Load<T>(string path) where T : Object
		{
			string folder = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
			string file = Directory.Exists(folder) ? Directory.GetFiles(folder, Path.GetFileName(path) + ".*").FirstOrDefault() : null;
			return file == null ? null : new TextAsset { name = path, text = File.ReadAllText(file) } as T;
		}
	}

	public static class Random
	{
		static readonly System.Random random = new System.Random();

		/// <summary>max is excluded.</summary>
		public static int Range(int min, int max)
		{
			return max > min ? random.Next(min, max) : min;
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}
	}

	public static class Screen
	{
		public static int sleepTimeout;
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
	}
}
