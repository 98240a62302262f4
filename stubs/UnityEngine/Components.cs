// Stand-in for the Unity engine (not the engine itself): the built-in components the game's
// scripts use. Nothing is rendered, heard or simulated: they hold the state the scripts read.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Camera : Behaviour { public float farClipPlane = 1000; }
	public class Canvas : Behaviour { }
	public class Light : Behaviour { public float range = 10; }
	public class TextMesh : Component { public string text = ""; }
	public class Rigidbody : Component { public bool useGravity = true; }
	public class MeshRenderer : Component { public Material sharedMaterial; }
	public class Material : Object { public Color color = new Color(1, 1, 1, 1); }

	public class AudioListener : Behaviour { public static float volume = 1; }

	/// <summary>Plays from Play until Stop or Pause; a sound never ends by itself.</summary>
	public class AudioSource : Behaviour
	{
		public float volume = 1, pitch = 1;
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
		public void Pause() { isPlaying = false; }
	}

	public class Collider : Behaviour { }
	public class BoxCollider : Collider { }
	public class CapsuleCollider : Collider { }

	public class CharacterController : Collider
	{
		public void Move(Vector3 motion) { transform.position = transform.position + motion; }
		/// <summary>Moves at that speed across the ground; there is no ground to fall to.</summary>
		public bool SimpleMove(Vector3 speed)
		{
			transform.position = transform.position + new Vector3(speed.x, 0, speed.z) * Time.deltaTime;
			return true;
		}
	}

	/// <summary>What the host hands OnCollisionEnter and OnCollisionStay: the object hit.</summary>
	public class Collision
	{
		public GameObject gameObject { get; }
		public Collision(GameObject other) { gameObject = other; }
	}

	public static class Physics { public static Vector3 gravity = new Vector3(0, -9.81f, 0); }

	/// <summary>Holds the current state and the one being crossed to; the host plays states as animations end.</summary>
	public class Animator : Behaviour
	{
		string current = "", next = "";
		readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
		public void Play(string stateName) { Play(stateName, -1, 0); }
		public void Play(string stateName, int layer, float normalizedTime) { current = stateName; next = ""; }
		public void CrossFade(string stateName, float transitionDuration) { next = stateName; }
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo(current); }
		public AnimatorStateInfo GetNextAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo(next); }
		public void SetBool(string name, bool value) { bools[name] = value; }
		public bool GetBool(string name) { return bools.TryGetValue(name, out bool value) && value; }
		public void StopPlayback() { }
	}

	public struct AnimatorStateInfo
	{
		readonly string state;
		public AnimatorStateInfo(string state) { this.state = state; }
		public bool IsName(string name) { return state == name; }
	}
}
