/*
 * Destroys its GameObject timeOut seconds after Awake; if detachChildren is set, the children are
 * unparented first and survive.
 */
using UnityEngine;

[System.Serializable]
public class TimedObjectDestructor : MonoBehaviour {
	public float timeOut = 1f;
	public bool detachChildren = false;

	public void  Awake (){
		Invoke ("DestroyNow", timeOut);
	}

	public void  DestroyNow (){
		if (detachChildren) {
			transform.DetachChildren ();
		}
		DestroyObject (gameObject);
	}
}
