// Stand-in for the Unity engine (not rebuilt): values, input, time, saved preferences, plain components.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

		public static Vector3 zero { get { return new Vector3(); } }

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }

		public static Vector3 Lerp(Vector3 a, Vector3 b, float t) { return new Vector3(Mathf.Lerp(a.x, b.x, t), Mathf.Lerp(a.y, b.y, t), Mathf.Lerp(a.z, b.z, t)); }
		public override string ToString() { return string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1})", x, y, z); }
	}

	/// <summary>Holds the euler angles themselves: the scripts only build, blend and read them.</summary>
	public struct Quaternion
	{
		/// <summary>
		/// Holds the angles as given, so they can be negative or past 360, and Lerp blends each
		/// angle on its own, where Unity stores a unit quaternion, reports angles from 0 to 360 and
		/// interpolates the rotation.
		/// </summary>
		public Vector3 eulerAngles;

		public static Quaternion Euler(Vector3 euler) { return new Quaternion { eulerAngles = euler }; }

		public static Quaternion Lerp(Quaternion a, Quaternion b, float t) { return Euler(Vector3.Lerp(a.eulerAngles, b.eulerAngles, t)); }
	}

	public static class Mathf
	{
		public static float Clamp(float value, float min, float max) { return Math.Max(min, Math.Min(max, value)); }
		public static float Lerp(float a, float b, float t) { return a + (b - a) * Clamp(t, 0, 1); }
	}

	public static class Random
	{
		static readonly System.Random random = new System.Random();

		public static int Range(int min, int max) { return random.Next(min, max); }
	}

	public static class Time
	{
		public static float timeScale = 1f, deltaTime, time, fixedDeltaTime = 0.02f;
	}

	/// <summary>
	/// Only two keys exist, so press and release accept just Space and Escape, where Unity's
	/// KeyCode has a member for every key.
	/// </summary>
	public enum KeyCode { Space, Escape }

	/// <summary>Set by the host: keys held, touch axes, the device's tilt.</summary>
	public static class Input
	{
		public static Vector3 acceleration;
		public static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();

		public static bool GetKey(KeyCode key) { return held.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return up.Contains(key); }

		/// <summary>
		/// An axis never set reads 0 here, where Unity throws for an axis that isn't set up.
		/// </summary>
		public static float GetAxis(string axisName) { return axes.TryGetValue(axisName, out float value) ? value : 0; }

		public static void SetKey(KeyCode key, bool pressed)
		{
			if (pressed ? held.Add(key) : held.Remove(key))
				(pressed ? down : up).Add(key);
		}

		internal static void EndFrame() { down.Clear(); up.Clear(); }
	}

	public static class Application
	{
		public static string loadedLevelName, openedURL;
		public static bool quit;

		public static void LoadLevel(string name) { Engine.nextScene = name; }
		public static void OpenURL(string url) { openedURL = url; }
		public static void Quit() { quit = true; }
	}

	/// <summary>Keeps its ints in a small file, one "key=value" a line, so they last from run to run.</summary>
	public static class PlayerPrefs
	{
		const string file = "PlayerPrefs.txt";
		static readonly Dictionary<string, int> Values = File.Exists(file) ? File.ReadAllLines(file).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1])) : new Dictionary<string, int>();

		public static int GetInt(string key, int defaultValue) { return Values.TryGetValue(key, out int value) ? value : defaultValue; }

		public static void SetInt(string key, int value) { Values[key] = value; }
		public static void DeleteAll() { Values.Clear(); }
		/// <summary>
		/// Values reach the file only here; Unity also writes them out when the application quits.
		/// </summary>
		public static void Save() { File.WriteAllLines(file, Values.Select(p => p.Key + "=" + p.Value)); }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.Error.WriteLine(message); }
	}

	public enum AndroidActivityIndicatorStyle { InversedLarge }

	public static class Handheld
	{
		public static bool spinning;

		public static void SetActivityIndicatorStyle(AndroidActivityIndicatorStyle style) { }
		public static void StartActivityIndicator() { spinning = true; }
	}

	public static class AudioListener { public static bool pause; }
	public static class RenderSettings { public static Material skybox; }

	public class WaitForSeconds
	{
		public readonly float seconds;

		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class Collision { public GameObject gameObject; }

	public struct RaycastHit { }
	public class AudioClip : Object { }
	public class Material : Object { }
	public class Sprite : Object { }
	public class Light : Behaviour { }
	public class GUIText : Behaviour { }

	public class Camera : Behaviour
	{
		public static Camera main { get { return GameObject.FindGameObjectsWithTag("MainCamera").Select(o => o.GetComponent<Camera>()).FirstOrDefault(); } }
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool isPlaying;

		public void Play() { isPlaying = true; }
	}

	public class Animator : Behaviour
	{
		public string state;

		public void Play(string stateName) { state = stateName; }
	}

	public class Rigidbody : Component
	{
		/// <summary>All the force added so far; nothing here integrates it into motion.</summary>
		public Vector3 force;

		public void AddRelativeForce(float x, float y, float z) { force += new Vector3(x, y, z); }
	}

	public class ParticleEmitter : Component { public bool emit; public float minEmission, maxEmission; }
	public class ParticleSystem : Component { public bool enableEmission; }
}

namespace UnityEngine.UI
{
	public class Text : Component { public string text; }
	public class Image : Component { public Sprite sprite; }

	/// <summary>The host calls onClick; it doesn't click a hidden or disabled button.</summary>
	public class Button : Behaviour { public Action onClick; }

	public class Slider : Component
	{
		float current;
		public float maxValue = 1f;

		public float value
		{
			get { return current; }
			set { current = Mathf.Clamp(value, 0, maxValue); }
		}
	}
}

namespace UnityEngine.Advertisements { }
