// Stand-in for the Unity engine: Application, RuntimePlatform, Debug, PlayerPrefs (in memory), Resources, QualitySettings, GUI, attributes.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum RuntimePlatform
	{
		LinuxPlayer,
		IPhonePlayer,
		Android,
	}

	public static class Application
	{
		// Settable by the host; a desktop player unless set.
		public static RuntimePlatform platform { get; set; }
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
		public static void LogWarning(object message) => Console.WriteLine(message);
	}

	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> values = new Dictionary<string, object>();

		public static string GetString(string key, string defaultValue = "") => values.TryGetValue(key, out object v) && v is string s ? s : defaultValue;
		public static int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
		public static float GetFloat(string key, float defaultValue = 0f) => values.TryGetValue(key, out object v) && v is float f ? f : defaultValue;
		public static void SetString(string key, string value) => values[key] = value;
		public static void SetInt(string key, int value) => values[key] = value;
		public static void SetFloat(string key, float value) => values[key] = value;
		public static void DeleteAll() => values.Clear();
		/// <summary>
		/// Writes nothing; values live only for this run, while Unity's Save writes them to disk.
		/// </summary>
		public static void Save() { }
	}

	public static class Resources
	{
		/// <summary>
		/// Returns nothing and frees nothing here; Unity's version returns an AsyncOperation.
		/// </summary>
		public static void UnloadUnusedAssets() { }
	}

	public static class QualitySettings
	{
		static int level;

		public static int GetQualityLevel() => level;
		public static void SetQualityLevel(int index, bool applyExpensiveChanges = true) => level = index;
	}

	// Draws nothing; the host clicks a button by its label.
	public static class GUI
	{
		static readonly List<string> clicks = new List<string>();

		public static void Box(Rect position, string text) { }

		// True once for each click the host made on that label.
		public static bool Button(Rect position, string text) => clicks.Remove(text);

		public static void Click(string label) => clicks.Add(label);

		internal static void Clear() => clicks.Clear();
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HideInInspector : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Field)]
	public abstract class PropertyAttribute : Attribute
	{
	}

	public class TooltipAttribute : PropertyAttribute
	{
		public TooltipAttribute(string tooltip) { }
	}
}
