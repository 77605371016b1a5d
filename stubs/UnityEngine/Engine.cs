// Stand-in for the Unity engine (not Unity's code): time, logging, the device, settings, PlayerPrefs,
// Resources and JsonUtility.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace UnityEngine
{
	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		public static float realtimeSinceStartup { get; internal set; }
		public static int frameCount { get; internal set; }
		public static float timeScale = 1;
	}

	public static class Debug
	{
		public static void Log(object message) { Host.Log.Add(message.ToString()); }
		/// <summary>
		/// Warnings and errors go into the same Host.Log list as plain text with a prefix, unlike
		/// Unity, which keeps the message and its log type apart.
		/// </summary>
		public static void LogWarning(object message) { Log("Warning: " + message); }
		public static void LogError(object message) { Log("Error: " + message); }
	}

	public enum RuntimePlatform { WindowsPlayer, OSXPlayer, LinuxPlayer, IPhonePlayer, Android }
	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

	public static class Application
	{
		public static int targetFrameRate = -1;
		public static RuntimePlatform platform { get; internal set; }
		public static NetworkReachability internetReachability { get; internal set; }
	}

	public static class SystemInfo
	{
		public static int processorCount { get; internal set; }
		public static int systemMemorySize { get; internal set; }
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
	}

	public static class Screen
	{
		public static int sleepTimeout;
	}

	public static class QualitySettings
	{
		static int level;
		public static void SetQualityLevel(int index) { level = index; }
		public static int GetQualityLevel() { return level; }
	}

	/// <summary>Keeps its values in a file: read on first use, written by Save and when the host quits.</summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, string> values;

		static Dictionary<string, string> Values
		{
			get
			{
				if (values == null)
				{
					values = File.Exists(Host.PrefsPath) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(Host.PrefsPath)) : new Dictionary<string, string>();
				}
				return values;
			}
		}

		// Saves what was read or set, as Unity does on quitting, and forgets it.
		internal static void Unload()
		{
			if (values != null) Save();
			values = null;
		}

		public static bool HasKey(string key) { return Values.ContainsKey(key); }
		public static void DeleteKey(string key) { Values.Remove(key); }
		/// <summary>
		/// Values are kept as text, so GetInt on a key last set by SetString with non-numeric text
		/// throws here, whereas Unity returns the default value.
		/// </summary>
		public static int GetInt(string key, int defaultValue = 0) { return HasKey(key) ? int.Parse(Values[key]) : defaultValue; }
		public static void SetInt(string key, int value) { Values[key] = value.ToString(); }
		public static string GetString(string key, string defaultValue = "") { return HasKey(key) ? Values[key] : defaultValue; }
		public static void SetString(string key, string value) { Values[key] = value; }
		public static void Save() { File.WriteAllText(Host.PrefsPath, JsonSerializer.Serialize(Values)); }
	}

	public class TextAsset : Object
	{
		public string text { get; internal set; }
	}

	/// <summary>Loads from the Resources folder beside the build: "name.prefab" holds a prefab as JSON,
	/// one member per component type with its field values; "name.txt" or "name.json" is a TextAsset.</summary>
	public static class Resources
	{
		static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

		public static Object Load(string path)
		{
			if (loaded.TryGetValue(path, out Object asset)) return asset;
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", path);
			if (File.Exists(file + ".prefab"))
			{
				Host.buildingPrefab = true;
				GameObject prefab = new GameObject(Path.GetFileName(path));
				Host.buildingPrefab = false;
				foreach (JsonProperty component in JsonDocument.Parse(File.ReadAllText(file + ".prefab")).RootElement.EnumerateObject())
				{
					Type type = typeof(Object).Assembly.GetTypes().First(t => t.Name == component.Name);
					JsonUtility.FromJsonOverwrite(component.Value.GetRawText(), prefab.Attach((Component)Activator.CreateInstance(type)));
				}
				asset = prefab;
			}
			else
			{
				string text = new[] { ".txt", ".json" }.Select(e => file + e).Where(File.Exists).Select(File.ReadAllText).FirstOrDefault();
				asset = text == null ? null : new TextAsset { name = Path.GetFileName(path), text = text };
			}
			return loaded[path] = asset;
		}
	}

	/// <summary>Public fields, and those marked SerializeField, to and from JSON; enums are written by name.</summary>
	public static class JsonUtility
	{
		static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true, Converters = { new JsonStringEnumConverter() } };

		public static T FromJson<T>(string json) { return JsonSerializer.Deserialize<T>(json, options); }

		public static void FromJsonOverwrite(string json, object objectToOverwrite)
		{
			foreach (JsonProperty p in JsonDocument.Parse(json).RootElement.EnumerateObject())
			{
				// A JSON key with no matching field throws here, and any private field is set.
				// Unity skips unknown keys and sets only public or SerializeField fields.
				FieldInfo f = objectToOverwrite.GetType().GetField(p.Name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				f.SetValue(objectToOverwrite, p.Value.Deserialize(f.FieldType, options));
			}
		}
	}
}
