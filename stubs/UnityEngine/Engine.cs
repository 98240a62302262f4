// Stand-in for the Unity engine (not the engine itself). HOST SIDE: what the engine does for the
// game and what a host (the example, the tests) calls in place of the Unity player: the frame step,
// the script lifecycle, coroutines and Invoke, the scene list and scene loading, registered assets
// and held input.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		class Routine { public MonoBehaviour owner; public IEnumerator routine; public string method; public float due; public int frame; }

		internal static List<GameObject> scene = new List<GameObject>();
		internal static Dictionary<string, Object> assets = new Dictionary<string, Object>();
		internal static Tuple<int, string> pending;
		internal static HashSet<KeyCode> held = new HashSet<KeyCode>(), pressed = new HashSet<KeyCode>(), released = new HashSet<KeyCode>();
		static List<Routine> routines = new List<Routine>();
		static int frame;

		/// <summary>The build's scene list: a scene's index is its build index.</summary>
		public static string[] scenes = new string[0];
		/// <summary>Called with the scene's name each time one is loaded, so the host can set it up.</summary>
		public static Action<string> sceneLoaded;
		public static List<Touch> touches = new List<Touch>();
		public static Vector3 acceleration;

		/// <summary>Makes the object an asset that Resources.Load finds under that path; it leaves the scene.</summary>
		public static void Register(string path, Object asset)
		{
			assets[path] = asset;
			if (asset is GameObject g) foreach (Transform t in g.GetComponentsInChildren<Transform>(true)) scene.Remove(t.gameObject);
		}

		/// <summary>Unloads the current scene's objects and makes the named scene current.</summary>
		public static void Load(string name) { Load(Array.IndexOf(scenes, name), name); }
		static void Load(int index, string name)
		{
			foreach (GameObject g in scene.ToArray()) { g.destroyed = true; Destroyed(g); }
			scene.Clear();
			routines.Clear();
			Application.loadedLevel = index;
			Application.loadedLevelName = name;
			Time.timeSinceLevelLoad = 0;
			if (sceneLoaded != null) sceneLoaded(name);
		}

		public static void Hold(KeyCode key) { held.Add(key); pressed.Add(key); }
		public static void Release(KeyCode key) { held.Remove(key); released.Add(key); }

		/// <summary>
		/// One frame: scaled time advances; then Awake for every script not yet awake, Start for those
		/// not yet started, FixedUpdate (not at time scale 0) and Update, each only while the script is
		/// enabled and its object active; then due coroutines and Invokes. A scene asked for during the
		/// frame loads at its end.
		/// </summary>
		public static void Step(float seconds = 1f / 30)
		{
			frame++;
			Time.deltaTime = Time.smoothDeltaTime = seconds * Time.timeScale;
			Time.time += Time.deltaTime;
			Time.timeSinceLevelLoad += Time.deltaTime;
			MonoBehaviour[] behaviours = scene.SelectMany(g => g.components).OfType<MonoBehaviour>().ToArray();
			foreach (MonoBehaviour b in behaviours)
				if (!b.awoken && Live(b)) { b.awoken = true; Call(b, "Awake", null); }
			foreach (MonoBehaviour b in behaviours)
				if (b.awoken && !b.started && b.enabled && Live(b)) { b.started = true; Call(b, "Start", null); }
			foreach (string message in Time.timeScale == 0 ? new[] { "Update" } : new[] { "FixedUpdate", "Update" })
				foreach (MonoBehaviour b in behaviours)
					if (b.started && b.enabled && Live(b)) Call(b, message, null);
			foreach (Routine r in routines.ToArray())
			{
				if (!Live(r.owner)) routines.Remove(r);
				else if (r.frame < frame && Time.time >= r.due)
				{
					routines.Remove(r);
					if (r.method != null) Call(r.owner, r.method, null);
					else Resume(r);
				}
			}
			pressed.Clear();
			released.Clear();
			if (pending != null)
			{
				Tuple<int, string> level = pending;
				pending = null;
				Load(level.Item1, level.Item2);
			}
		}

		static bool Live(MonoBehaviour b) { return !b.destroyed && !b.go.destroyed && b.go.activeInHierarchy; }

		/// <summary>Calls the named method, public or private, declared by the script's class or a base class.</summary>
		internal static object Call(MonoBehaviour b, string name, object value)
		{
			for (Type t = b.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
			{
				MethodInfo m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
				if (m != null)
					return m.Invoke(b, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length == 0 ? null : new[] { value }, null);
			}
			return null;
		}

		internal static void StartCoroutine(MonoBehaviour owner, IEnumerator routine) { Resume(new Routine { owner = owner, routine = routine }); }
		static void Resume(Routine r)
		{
			if (!r.routine.MoveNext()) return;
			WaitForSeconds wait = r.routine.Current as WaitForSeconds;
			r.due = Time.time + (wait == null ? 0 : wait.seconds);
			r.frame = frame;
			routines.Add(r);
		}
		internal static void Invoke(MonoBehaviour owner, string method, float time)
		{
			routines.Add(new Routine { owner = owner, method = method, due = Time.time + time, frame = frame });
		}

		internal static void Destroy(Object obj)
		{
			if (obj is MonoBehaviour b) Destroyed(b);
			obj.destroyed = true;
			if (obj is Component c) c.go.components.Remove(c);
			if (!(obj is GameObject g)) return;
			Destroyed(g);
			foreach (Transform child in g.transform.children.ToArray()) Destroy(child.gameObject);
			g.transform.SetParent(null);
			scene.Remove(g);
		}

		/// <summary>Sends OnDestroy, once, to each awoken script that goes with the object.</summary>
		static void Destroyed(GameObject g) { foreach (MonoBehaviour b in g.GetComponents<MonoBehaviour>()) Destroyed(b); }
		static void Destroyed(MonoBehaviour b)
		{
			if (!b.awoken || b.destroyed) return;
			b.destroyed = true;
			Call(b, "OnDestroy", null);
		}

		/// <summary>Copies an object; a game object with its whole hierarchy, components and their fields.</summary>
		internal static Object Clone(Object original)
		{
			if (!(original is GameObject g))
			{
				Object copy = original.Copy();
				copy.name = original.name + "(Clone)";
				return copy;
			}
			GameObject clone = CloneTree(g, null);
			clone.name = g.name + "(Clone)";
			return clone;
		}
		static GameObject CloneTree(GameObject original, Transform parent)
		{
			GameObject copy = new GameObject(original.name) { tag = original.tag };
			copy.SetActive(original.activeSelf);
			Transform from = original.transform, to = copy.transform;
			to.SetParent(parent);
			to.localPosition = from.localPosition;
			to.localRotation = from.localRotation;
			to.localScale = from.localScale;
			foreach (Component c in original.components.Skip(1))
			{
				Component component = (Component)c.Copy();
				component.go = copy;
				if (component is MonoBehaviour b) b.awoken = b.started = false;
				copy.components.Add(component);
			}
			foreach (Transform child in from.children) CloneTree(child.gameObject, to);
			return copy;
		}
	}
}
