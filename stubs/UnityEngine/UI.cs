// Stand-in for the Unity engine's UI and events (not the engine itself): the widgets the game's
// scripts use, and the namespace CityPauseResume imports.
using System.Collections.Generic;

namespace UnityEngine.UI
{
	public class Text : Behaviour { public string text = ""; }

	public class Button : Behaviour { public Events.UnityEvent onClick = new Events.UnityEvent(); }
}

namespace UnityEngine.Events
{
	public delegate void UnityAction();

	/// <summary>A button's click: the host calls Invoke when the player presses it.</summary>
	public class UnityEvent
	{
		readonly List<UnityAction> listeners = new List<UnityAction>();
		public void AddListener(UnityAction call) { listeners.Add(call); }
		public void Invoke() { foreach (UnityAction call in listeners.ToArray()) call(); }
	}
}

namespace UnityEngine.SceneManagement
{
	/// <summary>Nothing of it is called: it only gives the imported namespace a type.</summary>
	public static class SceneManager { }
}
