// Stand-in for the game engine (Unity): time, input, saved preferences, the application, the screen
// and the log. Preferences are kept in a plain text file, one "key<TAB>type<TAB>value" a line.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		public static float timeScale = 1f;
		public static float fixedDeltaTime = 0.02f;
		public static float deltaTime { get; internal set; }
		public static float unscaledDeltaTime { get; internal set; }
		/// <summary>Scaled time since the start; Invoke and WaitForSeconds wait on it.</summary>
		public static float time { get; internal set; }
		public static float realtimeSinceStartup { get; internal set; }
		public static int frameCount { get; internal set; }
	}

	public enum KeyCode { None, Escape, Space, Return, UpArrow, DownArrow, LeftArrow, RightArrow }

	public static class Input
	{
		static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>(), down = new HashSet<KeyCode>();
		public static Vector3 acceleration { get; set; }

		/// <summary>The host holds an axis at a value until it sets another.</summary>
		public static void SetAxis(string name, float value) => axes[name] = value;
		/// <summary>The key is down for the next frame only.</summary>
		public static void PressKey(KeyCode k) => pressed.Add(k);
		public static void Reset() { axes.Clear(); pressed.Clear(); down.Clear(); acceleration = Vector3.zero; }
		internal static void BeginFrame()
		{
			down.Clear();
			down.UnionWith(pressed);
			pressed.Clear();
		}

		public static float GetAxis(string name) => axes.TryGetValue(name, out var v) ? v : 0f;
		public static bool GetKeyDown(KeyCode k) => down.Contains(k);
	}

	public static class PlayerPrefs
	{
		static Dictionary<string, object> values;
		/// <summary>The prefs file, in the working directory unless the host points elsewhere.</summary>
		public static string path = "prefs.txt";

		static Dictionary<string, object> V
		{
			get
			{
				if (values != null) return values;
				values = new Dictionary<string, object>();
				if (File.Exists(path))
					foreach (var line in File.ReadAllLines(path))
					{
						var p = line.Split('\t');
						if (p.Length < 3) continue;
						string v = string.Join("\t", p.Skip(2));
						values[p[0]] = p[1] == "int" ? int.Parse(v, CultureInfo.InvariantCulture)
							: p[1] == "float" ? float.Parse(v, CultureInfo.InvariantCulture) : (object)v;
					}
				return values;
			}
		}
		/// <summary>Forgets what was read, so the next use reads the file again.</summary>
		public static void Reload() => values = null;

		public static void SetInt(string key, int value) => V[key] = value;
		public static void SetFloat(string key, float value) => V[key] = value;
		public static void SetString(string key, string value) => V[key] = value ?? "";
		public static int GetInt(string key) => V.TryGetValue(key, out var v) && v is int i ? i : 0;
		public static float GetFloat(string key) => V.TryGetValue(key, out var v) && v is float f ? f : 0f;
		public static string GetString(string key) => V.TryGetValue(key, out var v) && v is string s ? s : "";
		public static bool HasKey(string key) => V.ContainsKey(key);
		public static void DeleteAll() => V.Clear();
		public static void Save()
		{
			File.WriteAllLines(path, V.Select(kv => kv.Key + "\t" + (kv.Value is int ? "int" : kv.Value is float ? "float" : "string") + "\t"
				+ Convert.ToString(kv.Value, CultureInfo.InvariantCulture)));
		}
	}

	public static class Application
	{
		public static bool isEditor => false;
		public static int loadedLevel => Engine.loadedLevel;
		public static string loadedLevelName => Engine.loadedLevelName;
		public static void LoadLevel(int index) => Engine.RequestLoad(index);
		public static void LoadLevel(string name) => Engine.RequestLoad(Engine.SceneIndex(name));
		public static AsyncOperation LoadLevelAsync(string name) => Engine.RequestLoadAsync(Engine.SceneIndex(name));
		/// <summary>
		/// Nothing is opened; the address only goes to the log, unlike Unity, which opens it.
		/// </summary>
		public static void OpenURL(string url) => Engine.log("[open] " + url);
		public static void Quit()
		{
			PlayerPrefs.Save();
			Engine.log("[quit]");
			Engine.quitRequested = true;
		}
	}

	public enum SleepTimeout { NeverSleep = -1, SystemSetting = -2 }

	public static class Screen
	{
		/// <summary>
		/// The screen size is fixed at 1280 by 720 in this stub, unlike Unity, which reports the
		/// real display or window.
		/// </summary>
		public static int width => 1280;
		public static int height => 720;
		public static SleepTimeout sleepTimeout { get; set; }
	}

	public static class Debug
	{
		public static void Log(object message) => Engine.log(message?.ToString() ?? "Null");
	}

	public class YieldInstruction { }

	public class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class AsyncOperation : YieldInstruction
	{
		internal int scene;
		public float progress { get; internal set; }
		public bool isDone { get; internal set; }
	}

	public struct LayerMask
	{
		public int value;
		public static implicit operator int(LayerMask m) => m.value;
		public static implicit operator LayerMask(int v) => new LayerMask { value = v };
		/// <summary>
		/// Only the names "Player" and "Default" are known here; Unity looks the name up in the
		/// project's layer settings.
		/// </summary>
		public static int NameToLayer(string name) => name == "Player" ? 8 : name == "Default" ? 0 : -1;
	}
}
