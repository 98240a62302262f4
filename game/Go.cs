/*
 * Moves this object from the arrow keys: up ramps thrust, sideways keys shift it and the Justin
 * object, 1 and 2 pick a camera, and audio pitch follows thrust.
 */
using UnityEngine;

[System.Serializable]
public class Go : MonoBehaviour {
	public Rigidbody RigidBody;
	public float thrust;
	public float left;
	public float right;
	public int LastHash;
	public GameObject justin;
	public Animator anim;
	public Camera MainCamera;

	public Camera FirstCamera;
	public Camera SecondCamera;

	public void Start (){
		RigidBody = GetComponent<Rigidbody>();
		thrust = 0;
		justin = GameObject.Find("Justin");
	}

	public void  Update (){
		if(Input.GetKeyDown("1")){
			FirstCamera.enabled = true;
			SecondCamera.enabled = false;
		}
		if(Input.GetKeyDown("2")){
			FirstCamera.enabled = false;
			SecondCamera.enabled = true;
		}

		// Thrust changes by 0.01 per frame, so it takes about 50 frames to reach 0.5. The clamp
		// below removes any small negative value left by float decay.
		if (Input.GetKey("up")) {
			if (thrust < 0.5f) {
				thrust += 0.01f;
			}
		} else {
			if (thrust > 0) {
				thrust -= 0.01f;
			}
		}
		if (thrust < 0f) thrust = 0;
		
		
		if (Input.GetKey("right")) {
			if (justin.transform.localPosition.x < 0.6f) {
				justin.transform.Translate (0.05f, 0, 0);
			}
			right = 0.2f;
		} else {
			right = 0;
		}
		
		
		if (Input.GetKey("left")) {
			left = 0.2f;
			if (justin.transform.localPosition.x > -0.6f) {
				justin.transform.Translate (-0.05f, 0, 0);
			}
		} else {
			left = 0;
		}
		
		// Movement only runs while world x is between 230 and 240. A step past an edge is pulled
		// back to 230 or 240, so the next frame still passes this check.
		if (transform.position.x <= 240 && transform.position.x >= 230) {
			transform.Translate ((right - left), 0, (1 * thrust));
			if (transform.position.x < 230) {
				var newPosition = transform.position;
				newPosition.x = 230;
				transform.position = newPosition;
			}
			if (transform.position.x > 240) {
				var newPosition = transform.position;
				newPosition.x = 240;
				transform.position = newPosition;
			}
		}
		
		if (Input.GetKey("space")){
			Debug.Log("Space pressed");
		}
		
		// Pitch runs from 1 at rest to about 1.5 at full thrust.
		MainCamera.GetComponent<AudioSource>().pitch = 1 + (1 * thrust);
	}
}
