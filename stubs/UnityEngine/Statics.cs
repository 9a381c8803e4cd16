// Stand-in for the Unity engine: the static services that the scripts in src/ call. Loading a level,
// opening an address, quitting and Debug.Log print a line each; no window, network or disk.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		public static float time, deltaTime, timeScale = 1;
	}

	/// <summary>Kept in memory for the run.</summary>
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, int> values = new Dictionary<string, int>();

		public static int GetInt(string key, int defaultValue = 0)
		{
			int value;
			return values.TryGetValue(key, out value) ? value : defaultValue;
		}

		public static void SetInt(string key, int value) { values[key] = value; }
		public static bool HasKey(string key) { return values.ContainsKey(key); }
		public static void DeleteAll() { values.Clear(); }
	}

	public static class Screen
	{
		public static int width = 800, height = 480;
	}

	public static class Application
	{
		public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
		public static string loadedLevelName { get; internal set; }

		/// <summary>The index of a level is the order in which it was first loaded.</summary>
		public static int loadedLevel { get { return Engine.levels.IndexOf(loadedLevelName); } }

		/// <summary>The level loads at the end of the frame.</summary>
		public static void LoadLevel(string name)
		{
			Console.WriteLine("LoadLevel " + name);
			Engine.levelToLoad = name;
		}

		public static void LoadLevel(int index) { LoadLevel(Engine.levels[index]); }
		public static void OpenURL(string url) { Console.WriteLine("OpenURL " + url); }
		public static void Quit() { Console.WriteLine("Quit"); }
	}

	public static class Input
	{
		public static Touch[] touches { get { return Engine.touches; } }
		public static int touchCount { get { return Engine.touches.Length; } }
		public static Touch GetTouch(int index) { return Engine.touches[index]; }
		public static bool GetKeyUp(KeyCode key) { return Engine.keysUp.Contains(key); }
	}

	public class GUIStyle
	{
		public int fontSize;
	}

	public class GUISkin : Object
	{
		readonly Dictionary<string, GUIStyle> styles = new Dictionary<string, GUIStyle>();
		public GUIStyle label = new GUIStyle(), button = new GUIStyle();

		public GUIStyle GetStyle(string styleName)
		{
			styles.TryAdd(styleName, new GUIStyle());
			return styles[styleName];
		}
	}

	/// <summary>Draws nothing; a control answers the click that the host placed inside it for this frame.</summary>
	public static class GUI
	{
		public static GUISkin skin = new GUISkin();

		public static bool Button(Rect position, string text, GUIStyle style)
		{
			return Engine.click.HasValue && position.Contains(Engine.click.Value);
		}

		public static bool Toggle(Rect position, bool value, string text)
		{
			return Button(position, text, null) ? !value : value;
		}

		public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode, bool alphaBlend, float imageAspect) { }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogWarning(object message) { Console.WriteLine(message); }
	}
}
