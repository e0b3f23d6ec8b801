// Stand-in for the Unity engine's IMGUI, input, PlayerPrefs and the components that only keep
// state (audio, animation, sprites, particles, UI text), written for this project: only the
// members that its scripts and host call. Nothing is drawn or heard; GUI records each call.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Screen
	{
		public const int width = 1280, height = 720;
	}

	public class Texture : Object { }
	public class GUISkin : Object { }
	public class AudioClip : Object { }

	public class GUIStyle
	{
		public string name;
		public static implicit operator GUIStyle(string name) => new GUIStyle { name = name };
	}

	/// <summary>One GUI call of a frame: kind is label, button or texture; text is the caption or
	/// the texture's name; alpha is GUI.color's at the call.</summary>
	public record Drawn(string kind, Rect rect, string text, string style, float alpha);

	public static class GUI
	{
		public static GUISkin skin;
		public static Color color = Color.white;
		internal static readonly List<Drawn> frame = new List<Drawn>();
		internal static Vector2? click;

		static void Draw(string kind, Rect position, string text, GUIStyle style) => frame.Add(new Drawn(kind, position, text, style?.name, color.a));

		public static void Label(Rect position, string text, GUIStyle style = null) => Draw("label", position, text, style);
		public static void DrawTexture(Rect position, Texture image) => Draw("texture", position, image?.name, null);
		public static bool Button(Rect position, Texture image, GUIStyle style = null) => Button(position, image?.name, style);

		/// <summary>True in the pass where the host's click lies inside the button.</summary>
		public static bool Button(Rect position, string text, GUIStyle style = null)
		{
			Draw("button", position, text, style);
			if (click is not Vector2 point || !position.Contains(point))
				return false;
			click = null;
			return true;
		}
	}

	public enum KeyCode { Space, Escape, LeftControl, LeftArrow, RightArrow }

	public static class Input
	{
		internal static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), pressed = new HashSet<KeyCode>();
		internal static HashSet<KeyCode> down = new HashSet<KeyCode>();

		public static bool GetKeyDown(KeyCode key) => down.Contains(key);

		/// <summary>"Horizontal": 1 while RightArrow is held, -1 while LeftArrow is, else 0.</summary>
		public static float GetAxisRaw(string axisName) =>
			axisName == "Horizontal" ? (held.Contains(KeyCode.RightArrow) ? 1 : 0) - (held.Contains(KeyCode.LeftArrow) ? 1 : 0) : 0;
	}

	/// <summary>Kept in a plain text file, one "key, i or s, value" line per key, tab separated.</summary>
	public static class PlayerPrefs
	{
		static string path;
		static Dictionary<string, object> values = new Dictionary<string, object>();

		internal static void Open(string file)
		{
			path = file;
			values = File.Exists(file)
				? File.ReadLines(file).Select(line => line.Split('\t', 3)).ToDictionary(p => p[0], p => p[1] == "i" ? (object)int.Parse(p[2]) : p[2])
				: new Dictionary<string, object>();
		}

		public static int GetInt(string key) => values.TryGetValue(key, out var value) && value is int number ? number : 0;
		public static string GetString(string key) => values.TryGetValue(key, out var value) && value is string text ? text : "";
		public static void SetInt(string key, int value) => Set(key, value);
		public static void SetString(string key, string value) => Set(key, value);

		static void Set(string key, object value)
		{
			values[key] = value;
			File.WriteAllLines(path, values.Select(kv => kv.Key + "\t" + (kv.Value is int ? "i" : "s") + "\t" + kv.Value));
		}
	}

	public class AudioListener : Behaviour { }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1;
		/// <summary>How many times a clip was started from its beginning.</summary>
		public int timesPlayed;
		public void Play() => timesPlayed++;
	}

	public class Animator : Behaviour
	{
		readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
		public void SetBool(string name, bool value) => bools[name] = value;
		public bool GetBool(string name) => bools.TryGetValue(name, out var value) && value;
	}

	public class Animation : Behaviour
	{
		/// <summary>How many times an animation was started, and the last one named.</summary>
		public int timesPlayed;
		public string lastPlayed;
		public bool Play(string animation = null)
		{
			timesPlayed++;
			lastPlayed = animation;
			return true;
		}
	}

	public class SpriteRenderer : Component
	{
		public Color color = Color.white;
	}

	/// <summary>Plays for duration seconds of scaled time from its creation.</summary>
	public class ParticleSystem : Component
	{
		public float duration = 1;
		float born;
		void Awake() => born = Time.time;
		public bool isPlaying => Time.time - born < duration;
	}

	/// <summary>Editor drawing: OnDrawGizmos is never called here.</summary>
	public static class Gizmos
	{
		public static Color color;
		public static void DrawWireSphere(Vector3 center, float radius) { }
	}
}

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text;
	}
}
