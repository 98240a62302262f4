// The tests' one scene set-up helper: a fresh scene with the speech bubble, shared state reset.
using System;
using UnityEngine;
using UnityEngine.UI;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

static class Scene
{
	public static BubbleMessageController bubble;

	/// <summary>Loads an empty scene of that name holding the bubble, with time running, no keys
	/// held, no saved progress, no queued message and control given.</summary>
	public static void Load(string name, params string[] buildList)
	{
		Engine.scenes = buildList.Length > 0 ? buildList : new[] { name };
		Engine.sceneLoaded = null;
		Engine.Load(name);
		Time.timeScale = 1;
		PlayerPrefs.DeleteAll();
		Engine.touches.Clear();
		Engine.acceleration = Vector3.zero;
		foreach (KeyCode key in Enum.GetValues(typeof(KeyCode))) Engine.Release(key);
		bubble = new GameObject("Bubble").AddComponent<BubbleMessageController>();
		bubble.bubble = new GameObject("BubblePanel");
		bubble.messageText = new GameObject("BubbleText").AddComponent<Text>();
		for (int i = 0; i < 20; i++) bubble.dismissMessage();
	}

	/// <summary>A new object holding a component of that type.</summary>
	public static T Add<T>(string name) where T : Component { return new GameObject(name).AddComponent<T>(); }

	public static void Run(int frames, float seconds = 1f / 30) { for (int i = 0; i < frames; i++) Engine.Step(seconds); }
}
