// Stand-in for the Unity engine (not the engine itself): time, the application and its scenes,
// assets, input, saved preferences, logging and coroutine waits.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		public static float smoothDeltaTime { get; internal set; }
		public static float timeSinceLevelLoad { get; internal set; }
		/// <summary>0 freezes time: scaled time, waits and the frame's deltaTime stand still.</summary>
		public static float timeScale = 1;
	}

	public static class Application
	{
		public static int targetFrameRate;
		public static int loadedLevel { get; internal set; }
		public static string loadedLevelName { get; internal set; } = "";
		/// <summary>The scene changes when the current frame step ends.</summary>
		public static void LoadLevel(int index) { Engine.pending = Tuple.Create(index, index >= 0 && index < Engine.scenes.Length ? Engine.scenes[index] : ""); }
		public static void LoadLevel(string name) { Engine.pending = Tuple.Create(Array.IndexOf(Engine.scenes, name), name); }
	}

	public static class Screen { public static int sleepTimeout; }
	public static class SleepTimeout { public const int NeverSleep = -1; }

	public static class Resources
	{
		/// <summary>The asset the host registered under that path, else a blank one named after the path's last part.</summary>
		public static Object Load(string path, Type systemTypeInstance)
		{
			if (Engine.assets.TryGetValue(path, out Object asset)) return asset;
			string name = path.Split('/').Last();
			if (systemTypeInstance != typeof(GameObject)) return new Material { name = name };
			GameObject blank = new GameObject(name);
			Engine.scene.Remove(blank);
			return blank;
		}
	}

	public enum KeyCode { None, F, B, Space, Alpha1, Alpha2, UpArrow, DownArrow, LeftArrow, RightArrow }
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
	public struct Touch { public TouchPhase phase; }

	/// <summary>Reads what the host holds (Engine.Hold, Engine.touches, Engine.acceleration).</summary>
	public static class Input
	{
		static readonly Dictionary<string, KeyCode> names = new Dictionary<string, KeyCode> {
			{ "up", KeyCode.UpArrow }, { "down", KeyCode.DownArrow }, { "left", KeyCode.LeftArrow }, { "right", KeyCode.RightArrow },
			{ "space", KeyCode.Space }, { "b", KeyCode.B }, { "f", KeyCode.F }, { "1", KeyCode.Alpha1 }, { "2", KeyCode.Alpha2 } };
		public static bool GetKey(KeyCode key) { return Engine.held.Contains(key); }
		public static bool GetKey(string name) { return GetKey(names[name]); }
		public static bool GetKeyDown(KeyCode key) { return Engine.pressed.Contains(key); }
		public static bool GetKeyDown(string name) { return GetKeyDown(names[name]); }
		public static bool GetKeyUp(KeyCode key) { return Engine.released.Contains(key); }
		/// <summary>"Horizontal" from the left and right arrows, "Vertical" from down and up: -1, 0 or 1.</summary>
		public static float GetAxis(string axisName)
		{
			bool horizontal = axisName == "Horizontal";
			return (GetKey(horizontal ? KeyCode.RightArrow : KeyCode.UpArrow) ? 1 : 0) - (GetKey(horizontal ? KeyCode.LeftArrow : KeyCode.DownArrow) ? 1 : 0);
		}
		public static int touchCount { get { return Engine.touches.Count; } }
		public static Touch GetTouch(int index) { return Engine.touches[index]; }
		public static Vector3 acceleration { get { return Engine.acceleration; } }
	}

	/// <summary>Kept in memory for the run.</summary>
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();
		public static void SetInt(string key, int value) { prefs[key] = value; }
		public static int GetInt(string key, int defaultValue) { return prefs.TryGetValue(key, out object v) ? (int)v : defaultValue; }
		public static void SetFloat(string key, float value) { prefs[key] = value; }
		public static float GetFloat(string key, float defaultValue) { return prefs.TryGetValue(key, out object v) ? (float)v : defaultValue; }
		public static void DeleteAll() { prefs.Clear(); }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
	}

	public class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
}
